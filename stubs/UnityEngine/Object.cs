// Stand-in for the Unity engine: UnityEngine.Object — instance ids, names, Unity's "fake null" for destroyed
// objects, Destroy / DontDestroyOnLoad / Instantiate / FindObjectOfType.
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        static int nextInstanceId = 1;

        internal int InstanceId;
        internal bool Destroyed;
        string objectName = "";

        public Object()
        {
            InstanceId = nextInstanceId++;
        }

        public string name
        {
            get { return GetObjectName(); }
            set { SetObjectName(value); }
        }

        internal virtual string GetObjectName() { return objectName; }
        internal virtual void SetObjectName(string value) { objectName = value ?? ""; }

        public override string ToString()
        {
            return IsNull(this) ? "null" : name + " (" + GetType().FullName + ")";
        }

        // ---- fake null ----

        internal static bool IsNull(Object o) { return (object)o == null || o.Destroyed; }

        public static implicit operator bool(Object o) { return !IsNull(o); }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = IsNull(a), bNull = IsNull(b);
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        // ---- destroy ----

        /// <summary>Destroys the object at the end of the current frame.</summary>
        public static void Destroy(Object obj) { Destroy(obj, 0f); }

        /// <summary>Destroys the object at the end of the first frame that is at least t simulated seconds later.</summary>
        public static void Destroy(Object obj, float t)
        {
            if (IsNull(obj)) return;
            if (obj is Transform)
            {
                Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
                return;
            }
            EngineLoop.ScheduleDestroy(obj, Time.time + Math.Max(0f, t));
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject;
            if ((object)go == null && target is Component c) go = c.gameObject;
            if (IsNull(go)) return;
            SceneManager.MoveToDontDestroyOnLoad(go.transform.root.gameObject);
        }

        // ---- instantiate ----

        public static Object Instantiate(Object original, Transform parent) { return InstantiateCore(original, parent); }

        public static T Instantiate<T>(T original) where T : Object { return (T)InstantiateCore(original, null); }

        public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)InstantiateCore(original, parent); }

        static Object InstantiateCore(Object original, Transform parent)
        {
            if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            if (original is GameObject go) return Cloner.CloneGameObject(go, parent);
            if (original is Component comp)
            {
                GameObject clone = Cloner.CloneGameObject(comp.gameObject, parent, comp, out Component cloneComp);
                return (object)clone == null ? null : cloneComp;
            }
            // Plain assets (sprites, textures, clips...): a shallow copy with its own identity.
            Object copy = (Object)original.MemberwiseClone();
            copy.ResetIdentity();
            copy.name = original.name + "(Clone)";
            return copy;
        }

        void ResetIdentity()
        {
            InstanceId = nextInstanceId++;
            Destroyed = false;
        }

        // ---- find ----

        public static Object FindObjectOfType(Type type)
        {
            foreach (Object o in EngineLoop.FindActive(type)) return o;
            return null;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return (T)FindObjectOfType(typeof(T));
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            List<T> list = new List<T>();
            foreach (Object o in EngineLoop.FindActive(typeof(T))) list.Add((T)o);
            return list.ToArray();
        }
    }

    /// <summary>Thrown when a destroyed object is used.</summary>
    public class MissingReferenceException : Exception
    {
        public MissingReferenceException(string message) : base(message) { }
    }
}
