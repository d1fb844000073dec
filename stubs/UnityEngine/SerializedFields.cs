// Stand-in for the Unity engine: what Unity's serializer does to a script's fields when it comes from a scene or
// prefab — null serialized fields get values (strings "", lists/arrays empty, [Serializable] classes new instances,
// recursively up to depth 7). Instantiate copies through the same rules (see Cloner).
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class SerializedFields
    {
        internal const int MaxDepth = 7;
        const BindingFlags DeclaredInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        /// <summary>Public or [SerializeField] instance fields that Unity serializes.</summary>
        internal static bool IsSerialized(FieldInfo f)
        {
            if (f.IsStatic || f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false)) return false;
            return f.IsPublic || f.IsDefined(typeof(SerializeField), true);
        }

        /// <summary>Instance fields declared by the type and its bases, stopping before the engine's own base classes.</summary>
        internal static IEnumerable<FieldInfo> Fields(Type type)
        {
            for (Type t = type; t != null && t != typeof(object) && !IsEngineBase(t); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(DeclaredInstance))
                    yield return f;
        }

        static bool IsEngineBase(Type t)
        {
            return t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour);
        }

        static bool IsSystemType(Type t)
        {
            string ns = t.Namespace ?? "";
            return ns == "System" || ns.StartsWith("System.");
        }

        internal static bool IsList(Type t) { return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>); }

        /// <summary>A plain [Serializable] class of the app (not an engine object, not a system type).</summary>
        internal static bool IsSerializableClass(Type t)
        {
            return t.IsClass && !t.IsAbstract && !t.IsArray && t != typeof(string)
                && !typeof(Object).IsAssignableFrom(t) && !typeof(Delegate).IsAssignableFrom(t)
                && !IsSystemType(t) && t.IsDefined(typeof(SerializableAttribute), false);
        }

        static bool IsSerializableStruct(Type t)
        {
            return t.IsValueType && !t.IsPrimitive && !t.IsEnum && !IsSystemType(t)
                && t.Namespace != "UnityEngine" && t.IsDefined(typeof(SerializableAttribute), false);
        }

        internal static object NewInstance(Type t)
        {
            try { return Activator.CreateInstance(t, true); }
            catch (MissingMethodException) { return RuntimeHelpers.GetUninitializedObject(t); }
        }

        internal static void InitComponent(Component c) { InitObject(c, 0); }

        static void InitObject(object o, int depth)
        {
            foreach (FieldInfo f in Fields(o.GetType()))
            {
                if (!IsSerialized(f)) continue;
                object value = f.GetValue(o);
                if (value == null)
                {
                    value = DefaultFor(f.FieldType, depth);
                    if (value != null) f.SetValue(o, value);
                }
                else if (depth + 1 < MaxDepth && (IsSerializableClass(f.FieldType) || IsSerializableStruct(f.FieldType)))
                {
                    InitObject(value, depth + 1);
                    if (f.FieldType.IsValueType) f.SetValue(o, value);   // write the boxed struct back
                }
            }
        }

        static object DefaultFor(Type t, int depth)
        {
            if (t == typeof(string)) return "";
            if (t.IsArray && t.GetArrayRank() == 1) return Array.CreateInstance(t.GetElementType(), 0);
            if (IsList(t)) return Activator.CreateInstance(t);
            if (IsSerializableClass(t) && depth + 1 < MaxDepth)
            {
                object o = NewInstance(t);
                InitObject(o, depth + 1);
                return o;
            }
            return null;
        }
    }
}
