// Stand-in for the Unity engine: AndroidJavaObject / AndroidJavaClass / AndroidJavaProxy. Java classes are the
// C# stand-ins in stubs/Android marked [JavaClass("java.class.Name")]; calls go to their members by name and
// argument count, and a stand-in calls a proxy back through proxy.Invoke(methodName, args).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>Names the Java class(es) a stand-in class plays ('/' and '.' alike; '$' for nested classes).</summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = false)]
    internal sealed class JavaClassAttribute : Attribute
    {
        public readonly string[] Names;
        public JavaClassAttribute(params string[] names) { Names = names; }
    }

    public sealed class AndroidJavaException : Exception
    {
        internal AndroidJavaException(string message, Exception inner = null) : base(message, inner) { }
    }

    /// <summary>
    /// Unlike Unity's AndroidJavaObject, this class is not IDisposable and holds no JNI reference,
    /// so there is nothing to dispose or release.
    /// </summary>
    public class AndroidJavaObject
    {
        // The stand-in class and (for an object) the C# instance that plays the Java object.
        internal Type JavaType;
        internal object Instance;

        public AndroidJavaObject(string className, params object[] args)
        {
            JavaType = JavaClassRegistry.Find(className);
            Instance = JavaClassRegistry.Construct(JavaType, args ?? new object[0]);
        }

        // AndroidJavaClass: the class only, for statics.
        internal AndroidJavaObject(Type type) { JavaType = type; }

        // A C# object handed back where Java gives an object.
        internal AndroidJavaObject(object instance)
        {
            Instance = instance;
            JavaType = instance.GetType();
        }

        internal static AndroidJavaObject Wrap(object value)
        {
            if (value == null) return null;
            return value as AndroidJavaObject ?? new AndroidJavaObject(value);
        }

        public void Call(string methodName, params object[] args) { JavaClassRegistry.Call(this, methodName, args, false); }

        public ReturnType Call<ReturnType>(string methodName, params object[] args)
            => JavaClassRegistry.Convert<ReturnType>(JavaClassRegistry.Call(this, methodName, args, false));

        public void CallStatic(string methodName, params object[] args) { JavaClassRegistry.Call(this, methodName, args, true); }

        public ReturnType CallStatic<ReturnType>(string methodName, params object[] args)
            => JavaClassRegistry.Convert<ReturnType>(JavaClassRegistry.Call(this, methodName, args, true));

        public void Set<FieldType>(string fieldName, FieldType val) { JavaClassRegistry.SetField(this, fieldName, val); }

        public FieldType GetStatic<FieldType>(string fieldName)
            => JavaClassRegistry.Convert<FieldType>(JavaClassRegistry.GetStatic(JavaType, fieldName));
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(JavaClassRegistry.Find(className)) { }
    }

    public class AndroidJavaProxy
    {
        public readonly AndroidJavaClass javaInterface;

        public AndroidJavaProxy(AndroidJavaClass javaInterface) { this.javaInterface = javaInterface; }

        /// <summary>Java calling the interface method: runs this object's C# method of that name (any access level).</summary>
        public virtual AndroidJavaObject Invoke(string methodName, params object[] args)
        {
            args = args ?? new object[0];
            // The method is chosen by name and argument count, with argument types used only to
            // rank candidates. Unity's proxy looks for a method matching the argument types and
            // throws a plain Exception when none is found, whereas this stub throws
            // AndroidJavaException.
            var method = JavaClassRegistry.Pick(GetType(), methodName, args, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method == null)
                throw new AndroidJavaException("No such proxy method: " + GetType().FullName + "." + methodName + " with " + args.Length + " argument(s)");
            return AndroidJavaObject.Wrap(JavaClassRegistry.InvokeMember(method, this, args));
        }
    }

    internal static class JavaClassRegistry
    {
        static readonly object gate = new object();
        static readonly Dictionary<string, Type> classes = new Dictionary<string, Type>();
        static readonly HashSet<Assembly> scanned = new HashSet<Assembly>();

        static string Key(string name) => name.Trim().Replace('/', '.').Replace('$', '.');

        internal static Type Find(string className)
        {
            if (string.IsNullOrEmpty(className))
                throw new AndroidJavaException("java.lang.ClassNotFoundException: (empty name)");
            lock (gate)
            {
                string key = Key(className);
                if (!classes.ContainsKey(key)) Scan();
                if (classes.TryGetValue(key, out var type)) return type;
            }
            throw new AndroidJavaException("java.lang.ClassNotFoundException: " + className);
        }

        // Looks at assemblies not seen yet for [JavaClass] types.
        static void Scan()
        {
            foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (!scanned.Add(assembly) || assembly.IsDynamic) continue;
                Type[] types;
                try { types = assembly.GetTypes(); }
                catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
                foreach (var type in types)
                    foreach (JavaClassAttribute attribute in type.GetCustomAttributes(typeof(JavaClassAttribute), false))
                        foreach (var name in attribute.Names)
                            classes[Key(name)] = type;
            }
        }

        internal static object Construct(Type type, object[] args)
        {
            var ctors = type.GetConstructors(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .Where(c => c.GetParameters().Length == args.Length).ToArray();
            var ctor = ctors.FirstOrDefault(c => Fits(c.GetParameters(), args)) ?? ctors.FirstOrDefault();
            if (ctor == null)
                throw new AndroidJavaException("java.lang.NoSuchMethodError: no constructor of " + type.FullName + " with " + args.Length + " argument(s)");
            try { return ctor.Invoke(Arguments(ctor.GetParameters(), args)); }
            catch (TargetInvocationException e) { throw Java(e.InnerException); }
        }

        internal static object Call(AndroidJavaObject target, string methodName, object[] args, bool isStatic)
        {
            args = args ?? new object[0];
            var flags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static;
            if (target.Instance != null) flags |= BindingFlags.Instance;
            // Static methods are always searched, and instance methods too whenever there is an
            // instance. So Call can reach a static method and CallStatic an instance one, whereas
            // Unity's Call finds only instance methods and CallStatic only static ones.
            var method = Pick(target.JavaType, methodName, args, flags, preferStatic: isStatic);
            if (method == null)
                throw new AndroidJavaException("java.lang.NoSuchMethodError: no " + (isStatic ? "static" : "non-static") + " method with name='"
                    + methodName + "' and " + args.Length + " argument(s) in " + target.JavaType.FullName);
            return InvokeMember(method, method.IsStatic ? null : target.Instance, args);
        }

        internal static object GetStatic(Type type, string name)
        {
            const BindingFlags flags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.FlattenHierarchy;
            var field = type.GetField(name, flags);
            if (field != null) return field.GetValue(null);
            var property = type.GetProperty(name, flags);
            if (property != null) return property.GetValue(null);
            throw new AndroidJavaException("java.lang.NoSuchFieldError: no static field with name='" + name + "' in " + type.FullName);
        }

        internal static void SetField(AndroidJavaObject target, string name, object value)
        {
            // Set here also reaches static fields and properties, whereas Unity's Set writes only
            // an instance field of the Java object.
            var flags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.FlattenHierarchy;
            if (target.Instance != null) flags |= BindingFlags.Instance;
            var field = target.JavaType.GetField(name, flags);
            var property = field == null ? target.JavaType.GetProperty(name, flags) : null;
            var type = field?.FieldType ?? property?.PropertyType;
            if (type == null)
                throw new AndroidJavaException("java.lang.NoSuchFieldError: no field with name='" + name + "' in " + target.JavaType.FullName);
            object converted = Arguments(new[] { type }, new[] { value })[0];
            if (field != null) field.SetValue(field.IsStatic ? null : target.Instance, converted);
            else property.SetValue(property.GetMethod != null && property.GetMethod.IsStatic ? null : target.Instance, converted);
        }

        internal static MethodInfo Pick(Type type, string name, object[] args, BindingFlags flags, bool preferStatic = false)
        {
            var candidates = new List<MethodInfo>();
            for (var t = type; t != null && t != typeof(object); t = t.BaseType)
                candidates.AddRange(t.GetMethods(flags | BindingFlags.DeclaredOnly)
                    .Where(m => m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length == args.Length));
            // A method whose parameter types do not fit still wins when it is the only one with
            // that name and count. The mismatch then shows up as a .NET error from conversion or
            // invocation, such as InvalidCastException or ArgumentException, rather than as the
            // NoSuchMethodError that Unity reports.
            return candidates.OrderBy(m => m.IsStatic == preferStatic ? 0 : 1)
                       .ThenBy(m => Fits(m.GetParameters(), args) ? 0 : 1)
                       .FirstOrDefault();
        }

        internal static object InvokeMember(MethodInfo method, object instance, object[] args)
        {
            try { return method.Invoke(instance, Arguments(method.GetParameters(), args)); }
            catch (TargetInvocationException e) { throw Java(e.InnerException); }
        }

        static Exception Java(Exception inner)
            => inner as AndroidJavaException ?? new AndroidJavaException(inner.GetType().Name + ": " + inner.Message, inner);

        static bool Fits(ParameterInfo[] parameters, object[] args)
        {
            for (int i = 0; i < parameters.Length; i++)
            {
                var p = parameters[i].ParameterType;
                var a = args[i];
                if (a == null) { if (p.IsValueType) return false; continue; }
                if (p.IsInstanceOfType(a)) continue;
                if (a is AndroidJavaObject j && j.Instance != null && p.IsInstanceOfType(j.Instance)) continue;
                if (a is IConvertible && (p.IsPrimitive || p == typeof(string) || p.IsEnum)) continue;
                return false;
            }
            return true;
        }

        // AndroidJavaObject arguments reach the stand-in as the C# object they wrap (unless it asks for
        // AndroidJavaObject itself); proxies and other values go as they are, numbers converted as needed.
        static object[] Arguments(ParameterInfo[] parameters, object[] args)
            => Arguments(parameters.Select(p => p.ParameterType).ToArray(), args);

        static object[] Arguments(Type[] parameterTypes, object[] args)
        {
            var result = new object[args.Length];
            for (int i = 0; i < args.Length; i++)
            {
                var p = parameterTypes[i];
                object a = args[i];
                if (a is AndroidJavaObject j && !typeof(AndroidJavaObject).IsAssignableFrom(p))
                    a = j.Instance;
                else if (a != null && !p.IsInstanceOfType(a) && a is IConvertible)
                    a = p.IsEnum ? Enum.ToObject(p, a) : System.Convert.ChangeType(a, p, System.Globalization.CultureInfo.InvariantCulture);
                result[i] = a;
            }
            return result;
        }

        internal static T Convert<T>(object value)
        {
            if (typeof(AndroidJavaObject).IsAssignableFrom(typeof(T))) return (T)(object)AndroidJavaObject.Wrap(value);
            if (value == null) return default(T);
            if (value is T t) return t;
            if (value is AndroidJavaObject j && j.Instance is T inner) return inner;
            return (T)System.Convert.ChangeType(value, typeof(T), System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
