// Stand-in for the Unity engine: UnityEngine.GameObject — components, active state, hierarchy search, GameObject.Find.
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> Components = new List<Component>();
        internal bool ActiveSelfFlag = true;
        internal bool IsAssetRoot;          // root of a prefab asset (or of a clone being built): no lifecycle, not in scenes
        internal bool Destroying;
        internal SceneRecord SceneOfRoot;   // the scene this object belongs to while it is a root
        readonly RectTransform rectTransform;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) : this(name, false, true) { }

        GameObject(string name, bool assetRoot, bool register)
        {
            this.name = name;
            IsAssetRoot = assetRoot;
            // Every object here gets a RectTransform. In Unity a plain GameObject gets a Transform
            // and only UI objects get a RectTransform, so code that looks for a RectTransform
            // finds one on any object in this stub.
            rectTransform = new RectTransform();
            rectTransform.Attach(this);
            Components.Add(rectTransform);
            if (register)
            {
                SceneOfRoot = SceneManager.SceneForNewObjects();
                EngineLoop.Register(this);
            }
        }

        /// <summary>A GameObject outside every scene (a prefab asset): no Awake/Start/Update, not found by Find*.
        /// Build a prefab's children with CreateAsset as well and parent them under the asset root.</summary>
        internal static GameObject CreateAsset(string name) { return new GameObject(name, true, false); }

        /// <summary>An unregistered, unflagged GameObject; used while cloning (see Cloner).</summary>
        internal static GameObject CreateDetached(string name) { return new GameObject(name, false, false); }

        public GameObject gameObject => this;

        public Transform transform => rectTransform;

        internal bool IsAsset => transform.root.gameObject.IsAssetRoot;

        internal SceneRecord Scene => transform.root.gameObject.SceneOfRoot;

        /// <summary>activeSelf of this object and all its parents (ignores whether it is an asset).</summary>
        internal bool ActiveInTree
        {
            get
            {
                for (Transform t = rectTransform; t != null; t = t.ParentRaw)
                    if (!t.gameObject.ActiveSelfFlag) return false;
                return true;
            }
        }

        public bool activeSelf => ActiveSelfFlag;

        public bool activeInHierarchy => !Destroyed && ActiveInTree && !IsAsset;

        public void SetActive(bool value)
        {
            if (ActiveSelfFlag == value) return;
            bool was = activeInHierarchy;
            ActiveSelfFlag = value;
            bool now = activeInHierarchy;
            if (!was && now) EngineLoop.Activate(this);
            else if (was && !now) EngineLoop.Deactivate(this);
        }

        // ---- components ----

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type componentType)
        {
            if (IsNull(this)) throw new MissingReferenceException("The object of type 'GameObject' has been destroyed but you are still trying to access it.");
            if (typeof(Transform).IsAssignableFrom(componentType)) return rectTransform;
            if (!typeof(Component).IsAssignableFrom(componentType) || componentType.IsAbstract)
            {
                Debug.LogError("AddComponent asking for invalid type " + componentType);
                return null;
            }
            foreach (RequireComponent req in componentType.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (Type needed in new[] { req.m_Type0, req.m_Type1, req.m_Type2 })
                    if (needed != null && GetComponent(needed) == null) AddComponent(needed);

            Component c = (Component)Activator.CreateInstance(componentType, true);
            c.Attach(this);
            SerializedFields.InitComponent(c);
            Components.Add(c);
            if (activeInHierarchy) EngineLoop.AwakeAndEnable(c);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in Components)
                if (!c.Destroyed && c is T t) return t;
            return default(T);
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in Components)
                if (!c.Destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }

        public T[] GetComponents<T>()
        {
            List<T> list = new List<T>();
            foreach (Component c in Components)
                if (!c.Destroyed && c is T t) list.Add(t);
            return list.ToArray();
        }

        public T GetComponentInChildren<T>()
        {
            foreach (GameObject go in Walk(false))
            {
                T t = go.GetComponent<T>();
                if (t != null) return t;
            }
            return default(T);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            List<T> list = new List<T>();
            foreach (GameObject go in Walk(includeInactive))
                list.AddRange(go.GetComponents<T>());
            return list.ToArray();
        }

        /// <summary>This object and its descendants, depth first; inactive subtrees skipped unless includeInactive.</summary>
        internal IEnumerable<GameObject> Walk(bool includeInactive)
        {
            if (!includeInactive && !ActiveInTree) yield break;
            yield return this;
            foreach (Transform child in rectTransform.Children.ToArray())
            {
                if (!includeInactive && !child.gameObject.ActiveSelfFlag) continue;
                foreach (GameObject go in child.gameObject.Walk(includeInactive)) yield return go;
            }
        }

        // ---- find ----

        /// <summary>Finds an active GameObject by name, or by path "A/B/C" ("/A/B" starts at a root).</summary>
        public static GameObject Find(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            bool fromRoot = name.StartsWith("/");
            string[] parts = name.TrimStart('/').Split('/');
            foreach (GameObject go in EngineLoop.LiveObjects())
            {
                if (!go.activeInHierarchy || go.name != parts[0]) continue;
                if (fromRoot && go.transform.ParentRaw != null) continue;
                Transform t = go.transform;
                for (int i = 1; i < parts.Length && t != null; i++) t = t.Find(parts[i]);
                if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
            }
            return null;
        }
    }
}
