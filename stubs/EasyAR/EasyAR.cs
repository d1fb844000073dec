// Stand-in for the EasyAR SDK (namespace EasyAR): the base behaviours src derives from, ARBuilder
// and Engine. The SDK's licence check stays in force: every key is refused and no AR is built.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace EasyAR
{
    public class Target
    {
    }

    public abstract class TargetAbstractBehaviour : MonoBehaviour
    {
    }

    public abstract class ImageTargetBaseBehaviour : TargetAbstractBehaviour
    {
    }

    public abstract class ObjectTargetBaseBehaviour : TargetAbstractBehaviour
    {
    }

    public abstract class ARCameraBaseBehaviour : MonoBehaviour
    {
        public event Action<ARCameraBaseBehaviour, TargetAbstractBehaviour, Target> TargetFound;
        public event Action<ARCameraBaseBehaviour, TargetAbstractBehaviour, Target> TargetLost;
        public event Action<ARCameraBaseBehaviour, string> TextMessage;

        /// <summary>Test hook: the camera "reads" a QR code with this text. Nothing else raises it.</summary>
        internal void RaiseTextMessage(string text)
        {
            TextMessage?.Invoke(this, text);
        }
    }

    public abstract class ImageTrackerBaseBehaviour : MonoBehaviour
    {
        public event Action<ImageTrackerBaseBehaviour, ImageTargetBaseBehaviour, Target, bool> TargetLoad;
        public event Action<ImageTrackerBaseBehaviour, ImageTargetBaseBehaviour, Target, bool> TargetUnload;
    }

    public abstract class ARSceneBaseBehaviour : MonoBehaviour { }
    public abstract class ARSceneTrackerBaseBehaviour : MonoBehaviour { }
    public abstract class CameraDeviceBaseBehaviour : MonoBehaviour { }
    public abstract class CloudRecognizerBaseBehaviour : MonoBehaviour { }
    public abstract class ObjectTrackerBaseBehaviour : MonoBehaviour { }
    public abstract class QRCodeScannerBaseBehaviour : MonoBehaviour { }
    public abstract class RealityPlaneBaseBehaviour : MonoBehaviour { }
    public abstract class RecorderBaseBehaviour : MonoBehaviour { }
    public abstract class RenderCameraBaseBehaviour : MonoBehaviour { }
    public abstract class VideoPlayerBaseBehaviour : MonoBehaviour { }

    public class ARBuilder
    {
        private static ARBuilder instance;
        private List<ARCameraBaseBehaviour> cameras;
        private List<ImageTrackerBaseBehaviour> trackers;

        static ARBuilder()
        {
            EngineLoop.OnReset += () => instance = null;
        }

        public static ARBuilder Instance
        {
            get
            {
                if (instance == null)
                    instance = new ARBuilder();
                return instance;
            }
        }

        /// <summary>The scene's live cameras (unless a list was set).</summary>
        public List<ARCameraBaseBehaviour> ARCameraBehaviours
        {
            get { return cameras ?? new List<ARCameraBaseBehaviour>(UnityEngine.Object.FindObjectsOfType<ARCameraBaseBehaviour>()); }
            set { cameras = value; }
        }

        /// <summary>The scene's live image trackers (unless a list was set).</summary>
        public List<ImageTrackerBaseBehaviour> ImageTrackerBehaviours
        {
            get { return trackers ?? new List<ImageTrackerBaseBehaviour>(UnityEngine.Object.FindObjectsOfType<ImageTrackerBaseBehaviour>()); }
            set { trackers = value; }
        }

        /// <summary>Checks the licence key. No key is valid here, so this always refuses.</summary>
        public bool InitializeEasyAR(string key)
        {
            return false;
        }

        /// <summary>Builds the AR session; without an accepted licence (there is none) it fails.</summary>
        public bool EasyBuild()
        {
            return false;
        }
    }

    public static class Engine
    {
        internal static bool Paused { get; private set; }

        public static void Pause() { Paused = true; }

        public static void Resume() { Paused = false; }

        public static void OnApplicationQuit() { Paused = false; }
    }
}
