// Stand-in for the Unity engine: the player loop that the host and tests drive (Unity runs this itself).
//
// Internal hooks for the other stand-ins (and host/tests):
//   EngineLoop.OnReset            event raised by Reset() after every object is gone: clear your static registries.
//   EngineLoop.OnFrameEnd         event raised at the very end of each Frame() (after time advanced).
//   EngineLoop.LiveObjects()      every live GameObject in the scenes (incl. inactive ones, not prefab assets), creation order.
//   EngineLoop.LiveComponents()   every live component on those objects.
//   EngineLoop.FindActive(type)   components (or GameObjects) of a type on objects active in hierarchy.
//   EngineLoop.TimeNow            simulated seconds (double) behind Time.time.
//   EngineLoop.Guard(action)      runs engine-dispatched script code; an exception is logged (Debug.LogError) as Unity does.
//   EngineLoop.ApplicationQuit()  sends OnApplicationQuit to every active script.
//   GameObject.CreateAsset(name)  a GameObject outside every scene (prefab asset: no lifecycle, not found by Find*);
//                                 build prefab children with CreateAsset too and SetParent(assetParent, false).
//   Object.IsNull(o)              Unity's fake-null test.
//   Transform.Children            sibling-ordered child list; Transform.SetParentCore(p, stays) reparents without messages.
//   SceneManager.sceneLoaded      an Action<Scene, LoadSceneMode>; Reset() clears its handlers.
// Frame order: pending scene loads, Start, Update, coroutines, Invoke timers, LateUpdate, WaitForEndOfFrame
// coroutines, end-of-frame destroys, then time += FrameStep, FrameCount++, OnFrameEnd.
// Code run between frames (host/tests) counts as running just before the next frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static partial class EngineLoop
    {
        public static float FrameStep { get; set; } = 1f / 30f;

        public static int FrameCount { get; private set; }

        internal static double TimeNow;

        /// <summary>True while Frame() runs; between frames (host/test code) counts as before the next frame.</summary>
        internal static bool InFrame;

        /// <summary>The first frame after "now": the next Frame() call when between frames.</summary>
        internal static int NextFrame => InFrame ? FrameCount + 1 : FrameCount;

        internal static event Action OnReset;

        internal static event Action OnFrameEnd;

        internal const double TimeEpsilon = 1e-5;

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<KeyValuePair<Object, double>> pendingDestroys = new List<KeyValuePair<Object, double>>();

        // ---- driving ----

        public static void Frame()
        {
            InFrame = true;
            try { FrameBody(); }
            finally { InFrame = false; }
            if (OnFrameEnd != null) Guard(OnFrameEnd);
        }

        static void FrameBody()
        {
            SceneManager.ProcessLoads();
            RunStarts();
            RunMessage(m => m.Update);
            Coroutines.RunFramePhase();
            Invokes.Run();
            RunMessage(m => m.LateUpdate);
            Coroutines.RunEndOfFramePhase();
            RunDestroys();
            TimeNow += FrameStep;
            FrameCount++;
        }

        public static void RunFrames(int n)
        {
            for (int i = 0; i < n; i++) Frame();
        }

        /// <summary>Runs frames until cond() is true (checked before each frame); false if maxFrames ran without it.</summary>
        public static bool RunUntil(Func<bool> cond, int maxFrames = 3000)
        {
            for (int i = 0; i < maxFrames; i++)
            {
                if (cond()) return true;
                Frame();
            }
            return cond();
        }

        /// <summary>Destroys every object (DontDestroyOnLoad ones too), leaves one empty active scene named "",
        /// resets time and raises OnReset (PlayerPrefs, Input and other registries clear themselves there).</summary>
        public static void Reset()
        {
            // OnDestroy handlers may create objects; repeat a few times, then drop what is left.
            for (int pass = 0; pass < 10 && objects.Count > 0; pass++)
                foreach (GameObject go in objects.ToArray())
                    if (!Object.IsNull(go) && go.transform.ParentRaw == null) DestroyNow(go);
            foreach (GameObject go in objects) if (!go.IsAsset) go.Destroyed = true;
            objects.Clear();
            pendingDestroys.Clear();
            Coroutines.Clear();
            Invokes.Clear();
            SceneManager.ResetScenes();
            TimeNow = 0;
            FrameCount = 0;
            if (OnReset != null) Guard(OnReset);
        }

        internal static void ApplicationQuit()
        {
            foreach (Component c in LiveComponents())
            {
                MethodInfo m = Messages.Of(c.GetType()).OnApplicationQuit;
                if (m != null && c.gameObject.activeInHierarchy) Call(c, m);
            }
        }

        // ---- registry ----

        internal static void Register(GameObject go) { objects.Add(go); }

        internal static IEnumerable<GameObject> LiveObjects()
        {
            foreach (GameObject go in objects.ToArray())
                if (!go.Destroyed && !go.IsAsset) yield return go;
        }

        internal static IEnumerable<Component> LiveComponents()
        {
            foreach (GameObject go in LiveObjects())
                foreach (Component c in go.Components.ToArray())
                    if (!c.Destroyed) yield return c;
        }

        internal static IEnumerable<Object> FindActive(Type type)
        {
            foreach (GameObject go in LiveObjects())
            {
                if (!go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) yield return go;
                foreach (Component c in go.Components.ToArray())
                    if (!c.Destroyed && type.IsInstanceOfType(c)) yield return c;
            }
        }

        // ---- script calls ----

        internal static void Guard(Action action)
        {
            try { action(); }
            catch (Exception e) { LogException(e); }
        }

        internal static void LogException(Exception e)
        {
            if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
            Debug.LogError(e.GetType().FullName + ": " + e.Message + "\n" + e.StackTrace);
        }

        internal static object Call(object target, MethodInfo method, params object[] args)
        {
            try { return method.Invoke(target, args.Length == 0 ? null : args); }
            catch (Exception e) { LogException(e); return null; }
        }

        static bool IsEnabled(Component c) { return !(c is Behaviour b) || b.enabled; }

        // ---- lifecycle ----

        internal static void AwakeAndEnable(Component c)
        {
            Messages m = Messages.Of(c.GetType());
            if (!c.Awoken)
            {
                c.Awoken = true;
                if (m.Awake != null) Call(c, m.Awake);
            }
            if (Object.IsNull(c) || !c.gameObject.activeInHierarchy) return;
            if (IsEnabled(c) && !c.EnableCalled)
            {
                c.EnableCalled = true;
                if (m.OnEnable != null) Call(c, m.OnEnable);
            }
        }

        /// <summary>The object just became active in hierarchy: Awake/OnEnable through its active subtree.</summary>
        internal static void Activate(GameObject root)
        {
            List<GameObject> list = new List<GameObject>(root.Walk(false));
            foreach (GameObject go in list)
                foreach (Component c in go.Components.ToArray())
                    if (!c.Destroyed && go.activeInHierarchy) AwakeAndEnable(c);
        }

        /// <summary>The object just became inactive in hierarchy: OnDisable through its subtree, coroutines stop.</summary>
        internal static void Deactivate(GameObject root)
        {
            List<GameObject> list = new List<GameObject>(root.Walk(true));
            foreach (GameObject go in list)
                foreach (Component c in go.Components.ToArray())
                {
                    if (c is MonoBehaviour mb) Coroutines.StopAll(mb);
                    Disable(c);
                }
        }

        static void Disable(Component c)
        {
            if (!c.EnableCalled) return;
            c.EnableCalled = false;
            MethodInfo m = Messages.Of(c.GetType()).OnDisable;
            if (m != null) Call(c, m);
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (b.Destroyed || b.gameObject == null || !b.Awoken || !b.gameObject.activeInHierarchy) return;
            if (b.enabled) AwakeAndEnable(b);
            else Disable(b);
        }

        static void RunStarts()
        {
            for (int pass = 0; pass < 20; pass++)
            {
                bool any = false;
                foreach (Component c in LiveComponents())
                {
                    if (c.Started || !c.EnableCalled || c.Destroyed) continue;
                    c.Started = true;
                    any = true;
                    MethodInfo start = Messages.Of(c.GetType()).Start;
                    if (start == null) continue;
                    object result = Call(c, start);
                    if (result is IEnumerator routine && c is MonoBehaviour mb && !Object.IsNull(mb))
                        mb.StartCoroutine(routine);
                }
                if (!any) break;
            }
        }

        static void RunMessage(Func<Messages, MethodInfo> pick)
        {
            foreach (Component c in LiveComponents())
            {
                if (!c.Started || !c.EnableCalled || c.Destroyed) continue;
                MethodInfo m = pick(Messages.Of(c.GetType()));
                if (m != null) Call(c, m);
            }
        }

        // ---- destroy ----

        internal static void ScheduleDestroy(Object obj, double due)
        {
            pendingDestroys.Add(new KeyValuePair<Object, double>(obj, due));
        }

        static void RunDestroys()
        {
            foreach (KeyValuePair<Object, double> p in pendingDestroys.ToArray())
            {
                if (TimeNow + TimeEpsilon < p.Value) continue;
                pendingDestroys.Remove(p);
                DestroyNow(p.Key);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (Object.IsNull(obj)) return;
            if (obj is GameObject go) DestroyGameObject(go);
            else if (obj is Transform) return;
            else if (obj is Component c) DestroyComponent(c);
            else obj.Destroyed = true;
        }

        static void DestroyGameObject(GameObject go)
        {
            if (go.Destroying) return;
            List<GameObject> list = new List<GameObject>(go.Walk(true));
            foreach (GameObject g in list) g.Destroying = true;
            foreach (GameObject g in list)
                foreach (Component c in g.Components.ToArray())
                {
                    if (c is MonoBehaviour mb) { Coroutines.StopAll(mb); Invokes.CancelAll(mb); }
                    Disable(c);
                }
            foreach (GameObject g in list)
                foreach (Component c in g.Components.ToArray())
                {
                    MethodInfo m = Messages.Of(c.GetType()).OnDestroy;
                    if (c.Awoken && m != null) Call(c, m);
                }
            Transform t = go.transform;
            if (t.ParentRaw != null) t.ParentRaw.Children.Remove(t);
            t.ParentRaw = null;
            foreach (GameObject g in list)
            {
                foreach (Component c in g.Components) c.Destroyed = true;
                g.Destroyed = true;
            }
            objects.RemoveAll(g => g.Destroyed);
        }

        static void DestroyComponent(Component c)
        {
            if (c is MonoBehaviour mb) { Coroutines.StopAll(mb); Invokes.CancelAll(mb); }
            Disable(c);
            MethodInfo m = Messages.Of(c.GetType()).OnDestroy;
            if (c.Awoken && m != null) Call(c, m);
            c.gameObject.Components.Remove(c);
            c.Destroyed = true;
        }

        // ---- messages found by reflection ----

        internal sealed class Messages
        {
            static readonly Dictionary<Type, Messages> cache = new Dictionary<Type, Messages>();

            public MethodInfo Awake, OnEnable, Start, Update, LateUpdate, OnDisable, OnDestroy, OnApplicationQuit;

            public static Messages Of(Type type)
            {
                if (cache.TryGetValue(type, out Messages m)) return m;
                m = new Messages
                {
                    Awake = Find(type, "Awake"),
                    OnEnable = Find(type, "OnEnable"),
                    Start = Find(type, "Start"),
                    Update = Find(type, "Update"),
                    LateUpdate = Find(type, "LateUpdate"),
                    OnDisable = Find(type, "OnDisable"),
                    OnDestroy = Find(type, "OnDestroy"),
                    OnApplicationQuit = Find(type, "OnApplicationQuit"),
                };
                cache[type] = m;
                return m;
            }

            /// <summary>A parameterless instance method of that name at any access level, nearest class first.</summary>
            internal static MethodInfo Find(Type type, string name)
            {
                const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
                for (Type t = type; t != null && t != typeof(Object); t = t.BaseType)
                {
                    MethodInfo m = t.GetMethod(name, flags, null, Type.EmptyTypes, null);
                    if (m != null && !m.IsGenericMethodDefinition) return m;
                }
                return null;
            }
        }
    }
}
