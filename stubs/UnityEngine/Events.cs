// Stand-in for the Unity engine: UnityEngine.Events — UnityAction and UnityEvent with runtime listeners
// (AddListener / Invoke).
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    [Serializable]
    public abstract class UnityEventBase
    {
        // Runtime listeners are not serialised in Unity, so a copy of the event (Instantiate) does not carry
        // them: they are kept beside the event object, not in it.
        static readonly ConditionalWeakTable<UnityEventBase, List<Delegate>> runtimeCalls = new ConditionalWeakTable<UnityEventBase, List<Delegate>>();

        internal List<Delegate> Calls => runtimeCalls.GetValue(this, _ => new List<Delegate>());

        internal void AddCall(Delegate d) { if (d != null) Calls.Add(d); }

        // Listeners added or removed while the event runs take effect from the next Invoke.
        internal Delegate[] Snapshot() => Calls.ToArray();
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) { AddCall(call); }

        public void Invoke()
        {
            foreach (var d in Snapshot()) ((UnityAction)d)();
        }
    }

    [Serializable]
    public abstract class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) { AddCall(call); }

        public void Invoke(T0 arg0)
        {
            foreach (var d in Snapshot()) ((UnityAction<T0>)d)(arg0);
        }
    }
}
