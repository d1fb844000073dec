// Stand-in for the Unity engine: UnityEngine.JsonUtility with Unity's serializer rules, over Newtonsoft.Json.
// Public fields and [SerializeField] non-public fields (not static/const/readonly/[NonSerialized]); no properties;
// nested objects only of [Serializable] class/struct types (always instantiated on read); List<T> and arrays of
// serializable elements; no dictionaries, interfaces or object fields; enums as numbers; missing keys keep the
// instance's values; invalid JSON throws ArgumentException.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    public static class JsonUtility
    {
        const int MaxDepth = 10;

        public static string ToJson(object obj) => ToJson(obj, false);

        public static string ToJson(object obj, bool prettyPrint)
        {
            if (obj == null) return "";
            Type t = obj.GetType();
            if (t.IsPrimitive || t == typeof(string) || t.IsEnum || t.IsArray || IsList(t)) return "{}";
            StringWriter sw = new StringWriter(CultureInfo.InvariantCulture);
            using (JsonTextWriter w = new JsonTextWriter(sw))
            {
                w.Formatting = prettyPrint ? Formatting.Indented : Formatting.None;
                w.Indentation = 4;
                WriteObject(w, obj, t, 0);
            }
            return sw.ToString();
        }

        public static T FromJson<T>(string json) => (T)FromJson(json, typeof(T));

        public static object FromJson(string json, Type type)
        {
            if (string.IsNullOrEmpty(json)) return type.IsValueType ? Activator.CreateInstance(type) : null;
            if (type == null) throw new ArgumentNullException(nameof(type));
            if (typeof(Object).IsAssignableFrom(type))
                throw new ArgumentException("Cannot deserialize JSON to new instances of type '" + type.Name + ".'");
            JObject root = ParseObject(json);
            object target = NewInstance(type);
            ReadObject(root, ref target, type, 0);
            return target;
        }

        static JObject ParseObject(string json)
        {
            JToken token;
            try
            {
                using (JsonTextReader reader = new JsonTextReader(new StringReader(json)))
                {
                    reader.DateParseHandling = DateParseHandling.None;
                    token = JToken.ReadFrom(reader, new JsonLoadSettings { CommentHandling = CommentHandling.Ignore });
                    while (reader.Read())
                        if (reader.TokenType != JsonToken.Comment) throw new JsonReaderException("The document root must not be followed by other values.");
                }
            }
            catch (JsonException e)
            {
                throw new ArgumentException("JSON parse error: " + e.Message);
            }
            if (!(token is JObject obj)) throw new ArgumentException("JSON must represent an object type.");
            return obj;
        }

        // ---------------- which fields and types Unity serializes ----------------

        static List<FieldInfo> SerializedFields(Type type)
        {
            List<Type> chain = new List<Type>();
            for (Type t = type; t != null && t != typeof(object) && t != typeof(ValueType); t = t.BaseType) chain.Insert(0, t);
            List<FieldInfo> result = new List<FieldInfo>();
            foreach (Type t in chain)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
                    if (f.Name.Contains("<")) continue; // compiler-generated backing fields
                    if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    if (!IsSerializableFieldType(f.FieldType, true)) continue;
                    result.Add(f);
                }
            }
            return result;
        }

        static bool IsList(Type t) => t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);

        static bool IsSimple(Type t) => t.IsPrimitive || t.IsEnum || t == typeof(string);

        static bool IsSerializableClass(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t.IsArray || t.IsInterface || t.IsAbstract) return false;
            if (t.IsGenericType || t == typeof(object) || typeof(Object).IsAssignableFrom(t)) return false;
            if (typeof(Delegate).IsAssignableFrom(t) || t.IsPointer) return false;
            return t.IsDefined(typeof(SerializableAttribute), false) || IsEngineStruct(t);
        }

        /// <summary>
        /// Only these five engine structs are built in here, and any other engine type counts only
        /// if it carries [Serializable]. Unity's serializer also supports further engine structs
        /// such as Vector4, Rect and Bounds.
        /// </summary>
        static bool IsEngineStruct(Type t) =>
            t == typeof(Vector2) || t == typeof(Vector3) || t == typeof(Quaternion) || t == typeof(Color) || t == typeof(Color32);

        static bool IsSerializableFieldType(Type t, bool allowCollection)
        {
            if (t == typeof(IntPtr) || t == typeof(UIntPtr)) return false;
            if (IsSimple(t)) return true;
            if (allowCollection)
            {
                if (t.IsArray) return t.GetArrayRank() == 1 && IsSerializableFieldType(t.GetElementType(), false);
                if (IsList(t)) return IsSerializableFieldType(t.GetGenericArguments()[0], false);
            }
            return IsSerializableClass(t);
        }

        static object NewInstance(Type type)
        {
            if (type.IsValueType) return Activator.CreateInstance(type);
            ConstructorInfo ctor = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            return ctor != null ? ctor.Invoke(null) : RuntimeHelpers.GetUninitializedObject(type);
        }

        // ---------------- writing ----------------

        static void WriteObject(JsonWriter w, object obj, Type type, int depth)
        {
            w.WriteStartObject();
            if (depth <= MaxDepth)
            {
                foreach (FieldInfo f in SerializedFields(type))
                {
                    w.WritePropertyName(f.Name);
                    WriteValue(w, f.GetValue(obj), f.FieldType, depth);
                }
            }
            w.WriteEndObject();
        }

        static void WriteValue(JsonWriter w, object value, Type type, int depth)
        {
            if (type == typeof(string)) { w.WriteValue((string)value ?? ""); return; }
            if (type.IsEnum) { w.WriteValue(Convert.ToInt64(value, CultureInfo.InvariantCulture)); return; }
            if (type == typeof(bool)) { w.WriteValue((bool)value); return; }
            if (type == typeof(char)) { w.WriteValue((int)(char)value); return; }
            if (type == typeof(float)) { WriteFloat(w, (float)value); return; }
            if (type == typeof(double)) { w.WriteValue((double)value); return; }
            if (type.IsPrimitive) { w.WriteRawValue(Convert.ToString(value, CultureInfo.InvariantCulture)); return; }
            if (type.IsArray || IsList(type))
            {
                Type elem = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
                w.WriteStartArray();
                if (value != null)
                    foreach (object item in (IEnumerable)value) WriteValue(w, item, elem, depth);
                w.WriteEndArray();
                return;
            }
            WriteObject(w, value ?? NewInstance(type), type, depth + 1);
        }

        static void WriteFloat(JsonWriter w, float f)
        {
            if (float.IsNaN(f) || float.IsInfinity(f)) { w.WriteValue((double)f); return; }
            w.WriteRawValue(f.ToString("R", CultureInfo.InvariantCulture));
        }

        // ---------------- reading ----------------

        static void ReadObject(JObject json, ref object target, Type type, int depth)
        {
            if (depth > MaxDepth) return;
            foreach (FieldInfo f in SerializedFields(type))
            {
                JToken token = json[f.Name];
                object current = f.GetValue(target);
                object value;
                if (token == null)
                    value = FillMissing(current, f.FieldType, depth);
                else
                    value = ReadValue(token, current, f.FieldType, depth);
                f.SetValue(target, value);
            }
        }

        /// <summary>A key that is absent keeps the field's value; nested objects and collections are never null.</summary>
        static object FillMissing(object current, Type type, int depth)
        {
            if (current != null || IsSimple(type) || type.IsValueType) return current;
            if (type.IsArray) return Array.CreateInstance(type.GetElementType(), 0);
            if (IsList(type)) return Activator.CreateInstance(type);
            if (depth + 1 > MaxDepth) return null;
            object o = NewInstance(type);
            ReadObject(new JObject(), ref o, type, depth + 1);
            return o;
        }

        /// <summary>An array or List of the given type holding the items (also used by the prefab loader).</summary>
        internal static object MakeCollection(Type type, Type elem, List<object> items)
        {
            if (type.IsArray)
            {
                Array a = Array.CreateInstance(elem, items.Count);
                for (int i = 0; i < items.Count; i++) a.SetValue(items[i], i);
                return a;
            }
            IList list = (IList)Activator.CreateInstance(type);
            foreach (object item in items) list.Add(item);
            return list;
        }

        static object ReadValue(JToken token, object current, Type type, int depth)
        {
            if (type == typeof(string))
            {
                if (token.Type == JTokenType.Null) return current;
                if (token is JValue sv) return Convert.ToString(sv.Value, CultureInfo.InvariantCulture);
                return current;
            }
            if (IsSimple(type) || type == typeof(char))
            {
                if (!(token is JValue v) || v.Value == null) return current;
                try
                {
                    if (type.IsEnum)
                    {
                        if (v.Type != JTokenType.Integer && v.Type != JTokenType.Float) return current;
                        return Enum.ToObject(type, Convert.ToInt64(v.Value, CultureInfo.InvariantCulture));
                    }
                    if (type == typeof(bool))
                    {
                        if (v.Type == JTokenType.Boolean) return (bool)v.Value;
                        if (v.Type == JTokenType.Integer) return Convert.ToInt64(v.Value) != 0;
                        return current;
                    }
                    if (type == typeof(char)) return (char)Convert.ToInt32(v.Value, CultureInfo.InvariantCulture);
                    if (type == typeof(float) || type == typeof(double) || type == typeof(decimal))
                        return Convert.ChangeType(Convert.ToDouble(v.Value, CultureInfo.InvariantCulture), type, CultureInfo.InvariantCulture);
                    // Integer fields: a fractional number is truncated.
                    double d = Convert.ToDouble(v.Value, CultureInfo.InvariantCulture);
                    if (v.Type == JTokenType.Integer) return Convert.ChangeType(v.Value, type, CultureInfo.InvariantCulture);
                    return Convert.ChangeType(Math.Truncate(d), type, CultureInfo.InvariantCulture);
                }
                catch (Exception e) when (e is FormatException || e is InvalidCastException || e is OverflowException)
                {
                    return current;
                }
            }
            if (type.IsArray || IsList(type))
            {
                Type elem = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
                List<object> items = new List<object>();
                if (token is JArray arr)
                    foreach (JToken item in arr) items.Add(ReadValue(item, DefaultOf(elem), elem, depth));
                else if (current != null)
                    return current;
                return MakeCollection(type, elem, items);
            }
            // nested serializable object
            object target = current ?? NewInstance(type);
            if (token is JObject obj) ReadObject(obj, ref target, type, depth + 1);
            else if (current == null) ReadObject(new JObject(), ref target, type, depth + 1);
            return target;
        }

        static object DefaultOf(Type t)
        {
            if (t == typeof(string)) return "";
            if (t.IsValueType) return Activator.CreateInstance(t);
            return null;
        }
    }
}
