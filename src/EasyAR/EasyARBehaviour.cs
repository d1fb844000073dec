/*
 * Sets up EasyAR once with the inspector key on Awake, then forwards application pause, resume and
 * quit to Engine.
 */
using UnityEngine;

namespace EasyAR
{
    public class EasyARBehaviour : MonoBehaviour
    {
        /// <summary>
        /// The EasyAR License Key.
        /// </summary>
        [TextArea(1, 10)]
        public string Key;

        /// <summary>
        /// Makes Initialize run only once per component, whether Awake or another caller reaches it
        /// first.
        /// </summary>
        private bool initialized = false;

        protected virtual void Awake()
        {
            Initialize();
        }

        /// <summary>
        /// Call on pause.
        /// </summary>
        /// <param name="pause">if <c>true</c> pause.</param>
        protected virtual void OnApplicationPause(bool pause)
        {
            // Unity passes true when the app loses focus and false when it comes back.
            if (pause)
            {
                Engine.Pause();
            }
            else
            {
                Engine.Resume();
            }
        }

        protected virtual void OnApplicationQuit()
        {
            Engine.OnApplicationQuit();
        }

        public void Initialize()
        {
            if (initialized)
            {
                return;
            }
            // Set before building, so a failed build is logged but never retried on a later call.
            initialized = true;
            ARBuilder.Instance.InitializeEasyAR(Key);
            if (!ARBuilder.Instance.EasyBuild())
            {
                Debug.LogError("fail to build AR");
            }
        }
    }
}
