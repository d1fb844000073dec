// Stand-in for the Unity engine: yield instructions for coroutines (simulated time) and AsyncOperation.
using System.Collections;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float Seconds;

        public WaitForSeconds(float seconds) { Seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    /// <summary>Waits (frame by frame) while keepWaiting is true; the loop runs it as a nested IEnumerator.</summary>
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }

        public object Current => null;

        public bool MoveNext() { return keepWaiting; }

        public virtual void Reset() { }
    }

    /// <summary>An asynchronous operation; scene loads set progress/done through the internal setters,
    /// subclasses (web requests) override isDone and progress.</summary>
    public class AsyncOperation : YieldInstruction
    {
        internal bool Done;
        internal float Progress;

        public virtual bool isDone => Done;

        public virtual float progress => Progress;

        public bool allowSceneActivation { get; set; } = true;

        public int priority { get; set; }
    }
}
