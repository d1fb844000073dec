// Stand-in for the Unity engine: UnityEngine.Time, simulated by EngineLoop (a fixed step per frame).
namespace UnityEngine
{
    public sealed class Time
    {
        public static float time => (float)EngineLoop.TimeNow;

        public static float deltaTime => EngineLoop.FrameStep;

        public static float realtimeSinceStartup => (float)EngineLoop.TimeNow;
    }
}
