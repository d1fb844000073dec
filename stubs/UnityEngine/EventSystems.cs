// Stand-in for the Unity engine: UnityEngine.EventSystems — UIBehaviour, EventSystem, pointer event data,
// the handler interfaces and ExecuteEvents (dispatch to the active, enabled components of a GameObject).
// The "raycast" answers the object(s) that the host's EngineLoop.Click / PointerDown targets.
using System;
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler { }
    public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }

    public abstract class UIBehaviour : MonoBehaviour
    {
        internal bool IsActiveAndEnabled() => enabled && gameObject.activeInHierarchy;
    }

    public class EventSystem : UIBehaviour
    {
        static readonly List<EventSystem> systems = new List<EventSystem>();

        // What the pointer is over, nearest first: set by the host's click for the time it dispatches.
        internal static readonly List<GameObject> PointerTargets = new List<GameObject>();

        static EventSystem()
        {
            EngineLoop.OnReset += () => { systems.Clear(); PointerTargets.Clear(); };
        }

        public static EventSystem current
        {
            get { return systems.Count > 0 ? systems[0] : null; }
            set
            {
                int index = systems.IndexOf(value);
                if (index >= 0)
                {
                    systems.RemoveAt(index);
                    systems.Insert(0, value);
                }
            }
        }

        protected virtual void OnEnable() { systems.Add(this); }
        protected virtual void OnDisable() { systems.Remove(this); }

        /// <summary>
        /// Unlike Unity, which asks every registered raycaster and sorts their hits, this lists
        /// only the objects the host put in PointerTargets, skipping null and inactive ones. Each
        /// result's index is its place in that list, and its screen position is the event's
        /// position, or zero when eventData is null.
        /// </summary>
        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
        {
            raycastResults.Clear();
            for (int i = 0; i < PointerTargets.Count; i++)
            {
                var go = PointerTargets[i];
                if (go != null && go.activeInHierarchy)
                    raycastResults.Add(new RaycastResult { gameObject = go, index = i, screenPosition = eventData?.position ?? Vector2.zero });
            }
        }
    }

    public class BaseEventData
    {
        /// <summary>
        /// The event system passed in is ignored here, whereas Unity's BaseEventData keeps it for
        /// its module and selection members.
        /// </summary>
        public BaseEventData(EventSystem eventSystem) { }
    }

    public class PointerEventData : BaseEventData
    {
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }

        public Vector2 position { get; set; }
        public Vector2 pressPosition { get; set; }
        public RaycastResult pointerCurrentRaycast { get; set; }
        public RaycastResult pointerPressRaycast { get; set; }
        public GameObject pointerEnter { get; set; }
        public GameObject pointerPress { get; set; }
        public int clickCount { get; set; }
    }

    public struct RaycastResult
    {
        GameObject target;
        public GameObject gameObject { get { return target; } set { target = value; } }
        public int index;
        public Vector2 screenPosition;
    }

    public static class ExecuteEvents
    {
        public delegate void EventFunction<T1>(T1 handler, BaseEventData eventData);

        public static EventFunction<IPointerEnterHandler> pointerEnterHandler { get; } = (h, e) => h.OnPointerEnter((PointerEventData)e);
        public static EventFunction<IPointerExitHandler> pointerExitHandler { get; } = (h, e) => h.OnPointerExit((PointerEventData)e);
        public static EventFunction<IPointerDownHandler> pointerDownHandler { get; } = (h, e) => h.OnPointerDown((PointerEventData)e);
        public static EventFunction<IPointerUpHandler> pointerUpHandler { get; } = (h, e) => h.OnPointerUp((PointerEventData)e);
        public static EventFunction<IPointerClickHandler> pointerClickHandler { get; } = (h, e) => h.OnPointerClick((PointerEventData)e);

        // The components of target that receive T: those implementing it that are active and enabled.
        static List<T> Handlers<T>(GameObject target) where T : IEventSystemHandler
        {
            var list = new List<T>();
            if (target == null || !target.activeInHierarchy) return list;
            foreach (var c in target.GetComponents<Component>())
            {
                if (!(c is T handler)) continue;
                if (c is Behaviour b && !b.enabled) continue;
                list.Add(handler);
            }
            return list;
        }

        public static bool Execute<T>(GameObject target, BaseEventData eventData, EventFunction<T> functor) where T : IEventSystemHandler
        {
            var handlers = Handlers<T>(target);
            foreach (var handler in handlers)
            {
                // As in Unity, a handler that throws is logged and the others still run.
                try { functor(handler, eventData); }
                catch (Exception e) { Debug.LogException(e); }
            }
            return handlers.Count > 0;
        }

        // The nearest object from root upwards that has a handler for T (Unity's bubbling).
        internal static GameObject GetEventHandler<T>(GameObject root) where T : IEventSystemHandler
        {
            // An inactive object is never under the pointer, so nothing above it hears of it either.
            if (root == null || !root.activeInHierarchy) return null;
            for (Transform t = root.transform; t != null; t = t.parent)
                if (Handlers<T>(t.gameObject).Count > 0) return t.gameObject;
            return null;
        }

        internal static GameObject ExecuteHierarchy<T>(GameObject root, BaseEventData eventData, EventFunction<T> functor) where T : IEventSystemHandler
        {
            var handlerObject = GetEventHandler<T>(root);
            if (handlerObject != null) Execute(handlerObject, eventData, functor);
            return handlerObject;
        }
    }
}
