// Stand-in for the Unity engine: UnityEngine.MonoBehaviour — coroutines, Invoke timers, print.
using System;
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Coroutines.Start(this, routine, null);
        }

        public Coroutine StartCoroutine(string methodName)
        {
            return StartCoroutineByName(methodName, false, null);
        }

        public Coroutine StartCoroutine(string methodName, object value)
        {
            return StartCoroutineByName(methodName, true, value);
        }

        Coroutine StartCoroutineByName(string methodName, bool withArg, object value)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            MethodInfo method = null;
            for (Type t = GetType(); t != null && method == null; t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(flags))
                    if (m.Name == methodName && m.GetParameters().Length == (withArg ? 1 : 0) && typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
                    {
                        method = m;
                        break;
                    }
            if (method == null)
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            IEnumerator routine = (IEnumerator)EngineLoop.Call(this, method, withArg ? new[] { value } : new object[0]);
            return routine == null ? null : Coroutines.Start(this, routine, methodName);
        }

        /// <summary>Stops the coroutines of this behaviour that were started with this method name.</summary>
        public void StopCoroutine(string methodName) { Coroutines.Stop(this, co => co.MethodName == methodName); }

        public void StopAllCoroutines() { Coroutines.StopAll(this); }

        public void InvokeRepeating(string methodName, float time, float repeatRate) { Invokes.Add(this, methodName, time, repeatRate); }

        public void CancelInvoke() { Invokes.CancelAll(this); }

        public static void print(object message) { Debug.Log(message); }
    }
}
