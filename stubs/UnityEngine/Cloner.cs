// Stand-in for the Unity engine: Instantiate's deep copy of a GameObject hierarchy. Scripts are built fresh (their
// constructors and field initialisers run, as in Unity), then serialized fields — and every field of the engine
// stand-ins' own components — are copied; lists, arrays and [Serializable] objects are copied deeply, and references to
// objects inside the copied hierarchy are pointed at their copies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Cloner
    {
        static readonly MethodInfo memberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

        internal static GameObject CloneGameObject(GameObject original, Transform parent)
        {
            return CloneGameObject(original, parent, null, out Component _);
        }

        internal static GameObject CloneGameObject(GameObject original, Transform parent, Component wanted, out Component wantedClone)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            List<GameObject> made = new List<GameObject>();
            GameObject root = Shell(original, null, map, made);
            root.IsAssetRoot = true;   // no lifecycle while the copy is being built

            foreach (KeyValuePair<Object, Object> pair in map)
                if (pair.Key is Component c && !(c is Transform))
                    CopyFields(c, (Component)pair.Value, map);

            root.name = original.name + "(Clone)";
            if (parent == null)
            {
                root.transform.position = original.transform.position;
                root.transform.rotation = original.transform.rotation;
            }
            foreach (GameObject go in made) EngineLoop.Register(go);
            root.IsAssetRoot = false;
            root.SceneOfRoot = UnityEngine.SceneManagement.SceneManager.SceneForNewObjects();
            if (parent != null) root.transform.SetParentCore(parent, false);
            if (root.activeInHierarchy) EngineLoop.Activate(root);

            wantedClone = wanted == null ? null : (Component)map[wanted];
            return root;
        }

        static GameObject Shell(GameObject original, GameObject parentClone, Dictionary<Object, Object> map, List<GameObject> made)
        {
            GameObject go = GameObject.CreateDetached(original.name);
            made.Add(go);
            go.ActiveSelfFlag = original.ActiveSelfFlag;
            map[original] = go;
            if (parentClone != null) go.transform.SetParentCore(parentClone.transform, false);
            go.transform.CopyLocalFrom(original.transform);
            map[original.transform] = go.transform;
            foreach (Component c in original.Components)
            {
                if (c is Transform || c.Destroyed) continue;
                Component copy = (Component)SerializedFields.NewInstance(c.GetType());
                copy.Attach(go);
                go.Components.Add(copy);
                map[c] = copy;
            }
            foreach (Transform child in original.transform.Children)
                Shell(child.gameObject, go, map, made);
            return go;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            if (from is Behaviour b) ((Behaviour)to).SetEnabledSilently(b.enabled);
            foreach (FieldInfo f in SerializedFields.Fields(from.GetType()))
            {
                if (f.IsStatic) continue;
                if (IsStandIn(f.DeclaringType) || SerializedFields.IsSerialized(f))
                    f.SetValue(to, CopyValue(f.GetValue(from), map, 0));
            }
        }

        static bool IsStandIn(Type t) { return t.Assembly == typeof(Object).Assembly; }

        static object CopyValue(object value, Dictionary<Object, Object> map, int depth)
        {
            if (value == null) return null;
            if (value is Object uo) return map.TryGetValue(uo, out Object mapped) ? mapped : uo;
            Type t = value.GetType();
            if (t.IsPrimitive || t.IsEnum || value is string || value is Delegate) return value;
            if (depth >= SerializedFields.MaxDepth) return value;
            if (t.IsArray && t.GetArrayRank() == 1)
            {
                Array a = (Array)value;
                Array copy = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) copy.SetValue(CopyValue(a.GetValue(i), map, depth + 1), i);
                return copy;
            }
            if (SerializedFields.IsList(t))
            {
                IList copy = (IList)Activator.CreateInstance(t);
                foreach (object e in (IList)value) copy.Add(CopyValue(e, map, depth + 1));
                return copy;
            }
            if (t.IsValueType && !t.IsDefined(typeof(SerializableAttribute), false)) return value;
            if (IsStandIn(t))
            {
                // Engine-side data (events, option lists...): every field copied.
                object copy = memberwiseClone.Invoke(value, null);
                for (Type k = t; k != null && k != typeof(object); k = k.BaseType)
                    foreach (FieldInfo f in k.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        f.SetValue(copy, CopyValue(f.GetValue(value), map, depth + 1));
                return copy;
            }
            if (SerializedFields.IsSerializableClass(t) || t.IsValueType)
            {
                // The app's [Serializable] data: a fresh instance with the serialized fields copied.
                object copy = t.IsValueType ? value : SerializedFields.NewInstance(t);
                foreach (FieldInfo f in SerializedFields.Fields(t))
                    if (SerializedFields.IsSerialized(f)) f.SetValue(copy, CopyValue(f.GetValue(value), map, depth + 1));
                return copy;
            }
            return value;   // dictionaries and other unserialized objects are shared, as references
        }
    }
}
