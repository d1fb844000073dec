// Stand-in for the Unity engine: UnityEngine.Input and Touch, driven by the host/tests through internal setters.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 rawPosition { get; set; }
        public int tapCount { get; set; }
        public TouchPhase phase { get; set; }
    }

    public sealed class Input
    {
        static Touch[] touches = new Touch[0];
        static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

        static Input()
        {
            EngineLoop.OnFrameEnd += FrameEnded;
            EngineLoop.OnReset += Clear;
        }

        /// <summary>Position of the (simulated) mouse; follows the first touch while one is set.</summary>
        public static Vector3 mousePosition { get; internal set; }

        public static int touchCount => touches.Length;

        public static Touch GetTouch(int index)
        {
            if (index < 0 || index >= touches.Length) throw new ArgumentException("Index out of bounds.");
            return touches[index];
        }

        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);

        /// <summary>Sets the touches seen until the end of the current frame (none: no touch).</summary>
        internal static void SetTouches(params Touch[] newTouches)
        {
            touches = newTouches ?? new Touch[0];
            if (touches.Length > 0) mousePosition = touches[0].position;
        }

        /// <summary>Marks a key as pressed down during the current frame.</summary>
        internal static void SetKeyDown(KeyCode key) { keysDown.Add(key); }

        static void FrameEnded()
        {
            touches = new Touch[0];
            keysDown.Clear();
        }

        static void Clear()
        {
            FrameEnded();
            mousePosition = Vector3.zero;
        }
    }
}
