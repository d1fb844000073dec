// Stand-in for the Unity engine: the host's touch input — EngineLoop.Click / PointerDown / PointerUp send the
// pointer events that Unity's touch input module sends for one finger on a GameObject, and PressBack presses
// the Android Back key (Escape) for the next frame. With a Collider on the object it also gets the OnMouse* messages
// that Unity sends for a touch (mouse simulated by touches). ClickGUI presses an IMGUI button by its label.
using System;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public static partial class EngineLoop
    {
        static PointerEventData heldPointer;
        static GameObject heldTarget;
        static bool pointerHooked;

        /// <summary>A tap on go: pointer enter, down, up, click and exit, with one touch down while they run.</summary>
        public static void Click(GameObject go)
        {
            if (go == null) throw new ArgumentNullException(nameof(go));
            PointerDown(go);
            PointerUp(go);
        }

        /// <summary>Puts one finger down on go (enter + down). The touch stays down through the following frames
        /// (phase Stationary after the first) until PointerUp.</summary>
        public static void PointerDown(GameObject go)
        {
            if (go == null) throw new ArgumentNullException(nameof(go));
            HookPointer();
            if (heldPointer != null) PointerUp(heldTarget);

            Vector2 position = go.transform.position;
            SetTouch(position, TouchPhase.Began);
            EventSystems.EventSystem.PointerTargets.Clear();
            EventSystems.EventSystem.PointerTargets.Add(go);

            var raycast = new RaycastResult { gameObject = go, screenPosition = position };
            var data = new PointerEventData(EventSystems.EventSystem.current)
            {
                position = position,
                pressPosition = position,
                pointerCurrentRaycast = raycast,
                pointerPressRaycast = raycast,
            };
            heldPointer = data;
            heldTarget = go;

            // Enter goes to go and each ancestor that handles it.
            for (Transform t = go.activeInHierarchy ? go.transform : null; t != null; t = t.parent)
                ExecuteEvents.Execute(t.gameObject, data, ExecuteEvents.pointerEnterHandler);
            data.pointerEnter = go;

            SendMouse(go, "OnMouseEnter");
            SendMouse(go, "OnMouseDown");
            var pressed = ExecuteEvents.ExecuteHierarchy(go, data, ExecuteEvents.pointerDownHandler);
            data.pointerPress = pressed ?? ExecuteEvents.GetEventHandler<IPointerClickHandler>(go);
        }

        /// <summary>Lifts the finger put down by PointerDown (up, click on go's click handler, exit), then no touch.</summary>
        public static void PointerUp(GameObject go)
        {
            if (go == null) throw new ArgumentNullException(nameof(go));
            var data = heldPointer ?? new PointerEventData(EventSystems.EventSystem.current)
            {
                position = go.transform.position,
                pointerCurrentRaycast = new RaycastResult { gameObject = go, screenPosition = go.transform.position },
            };
            heldPointer = null;
            heldTarget = null;
            try
            {
                SetTouch(data.position, TouchPhase.Ended);
                if (!EventSystems.EventSystem.PointerTargets.Contains(go))
                {
                    EventSystems.EventSystem.PointerTargets.Clear();
                    EventSystems.EventSystem.PointerTargets.Add(go);
                }

                ExecuteEvents.ExecuteHierarchy(go, data, ExecuteEvents.pointerUpHandler);
                data.clickCount = 1;
                ExecuteEvents.ExecuteHierarchy(go, data, ExecuteEvents.pointerClickHandler);
                data.pointerPress = null;
                // On a touch screen lifting the finger also leaves the object.
                ExecuteEvents.ExecuteHierarchy(data.pointerEnter ?? go, data, ExecuteEvents.pointerExitHandler);
                data.pointerEnter = null;
                SendMouse(go, "OnMouseUp");
                SendMouse(go, "OnMouseUpAsButton");
                SendMouse(go, "OnMouseExit");
            }
            finally
            {
                Input.SetTouches();
                EventSystems.EventSystem.PointerTargets.Clear();
            }
        }

        /// <summary>The Android Back key (KeyCode.Escape) reads as pressed down during the next frame.</summary>
        public static void PressBack()
        {
            Input.SetKeyDown(KeyCode.Escape);
        }

        /// <summary>Presses the IMGUI button labelled label: one OnGUI pass over the enabled behaviours of active
        /// objects, in which GUI.Button with that label returns true.</summary>
        public static void ClickGUI(string label)
        {
            GUI.pressed = label;
            try
            {
                foreach (GameObject go in new System.Collections.Generic.List<GameObject>(LiveObjects()))
                    if (go.activeInHierarchy)
                        foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
                            if (mb.enabled && Messages.Find(mb.GetType(), "OnGUI") is System.Reflection.MethodInfo m) Call(mb, m);
            }
            finally { GUI.pressed = null; }
        }

        /// <summary>Unity sends OnMouse* only to an object with a Collider (active, to enabled behaviours).</summary>
        static void SendMouse(GameObject go, string message)
        {
            if (Object.IsNull(go) || !go.activeInHierarchy || go.GetComponent<Collider>() == null) return;
            foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
                if (mb.enabled && Messages.Find(mb.GetType(), message) is System.Reflection.MethodInfo m) Call(mb, m);
        }

        static void SetTouch(Vector2 position, TouchPhase phase)
        {
            Input.SetTouches(new Touch { fingerId = 0, position = position, rawPosition = position, phase = phase, tapCount = 1 });
        }

        static void HookPointer()
        {
            if (pointerHooked) return;
            pointerHooked = true;
            // Input clears its touches at frame end; this runs after it (subscribed later) and keeps a held finger down.
            _ = Input.touchCount;
            OnFrameEnd += () =>
            {
                if (heldPointer == null || heldTarget == null) return;
                SetTouch(heldPointer.position, TouchPhase.Stationary);
                SendMouse(heldTarget, "OnMouseDrag");
            };
            OnReset += () => { heldPointer = null; heldTarget = null; };
        }
    }
}
