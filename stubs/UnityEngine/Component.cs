// Stand-in for the Unity engine: UnityEngine.Component and Behaviour (enabled toggles OnEnable/OnDisable).

namespace UnityEngine
{
    public class Component : Object
    {
        GameObject owner;

        // Lifecycle state, driven by EngineLoop.
        internal bool Awoken;
        internal bool EnableCalled;   // OnEnable ran and OnDisable has not yet
        internal bool Started;

        internal void Attach(GameObject go) { owner = go; }

        public GameObject gameObject => owner;

        public Transform transform => owner == null ? null : owner.transform;

        internal override string GetObjectName() { return owner == null ? base.GetObjectName() : owner.name; }

        internal override void SetObjectName(string value)
        {
            if (owner == null) base.SetObjectName(value);
            else owner.name = value;
        }

        public T GetComponent<T>() { return owner.GetComponent<T>(); }

        public T GetComponentInChildren<T>() { return owner.GetComponentInChildren<T>(); }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return owner.GetComponentsInChildren<T>(includeInactive); }
    }

    public class Behaviour : Component
    {
        bool enabledFlag = true;

        public bool enabled
        {
            get { return enabledFlag; }
            set
            {
                if (enabledFlag == value) return;
                enabledFlag = value;
                EngineLoop.EnabledChanged(this);
            }
        }

        /// <summary>Sets enabled without messages (used when cloning).</summary>
        internal void SetEnabledSilently(bool value) { enabledFlag = value; }
    }
}
