using DrasaZa.MonoSingleton;
using UnityEngine;

namespace DrasaZa.Debugging
{
    /// <summary>
    /// Shows the measured frame rate in an IMGUI label while ShowFPS is true.
    /// </summary>
    public class FPSCalc : MonoSingleton<FPSCalc>
    {
        public bool ShowFPS = false;

        /// <summary>
        /// How often should the number update?
        /// </summary>

        public float updateInterval = 0.1f;

        // Used to track how much time has passed
        float lastInterval;

        // Frames drawn over the interval
        int frames;

        // Current FPS
        float fps;

        public static void SetVisible(bool visible)
        {
            // Reading My creates the component if none exists, so calling SetVisible is enough to
            // set it up.
            if (MonoSingleton<FPSCalc>.My.ShowFPS != visible)
            {
                MonoSingleton<FPSCalc>.My.ShowFPS = visible;
            }
        }
        /// <summary>
        /// Start delayed to let the other scripts settle down.
        /// </summary>

        void Start()
        {
            lastInterval = Time.realtimeSinceStartup;
            frames = 0;
        }

        void OnGUI()
        {
            if (ShowFPS)
            {
                // Above 30 is green, above 15 is yellow, and 15 or below is red.
                if (fps > 30.0f)
                {
                    GUI.color = Color.green;
                }
                else if (fps > 15.0f)
                {
                    GUI.color = Color.yellow;
                }
                else
                {
                    GUI.color = Color.red;
                }
                GUILayout.Label(fps.ToString("f0"));
            }
        }

        /// <summary>
        /// Ignore time-scale
        /// https://forum.unity.com/threads/displaying-fps.42206/
        /// </summary>

        void Update()
        {
            if (ShowFPS)
            {
                // Count the number of frames that have passed
                ++frames;
                // This is unscaled real time, so the reading ignores Time.timeScale.
                float timeNow = Time.realtimeSinceStartup;

                // If we have passed the interval, update the number
                if (timeNow > lastInterval + updateInterval)
                {
                    // This is the average over the elapsed span, which can exceed updateInterval:
                    // 6 frames over 0.12 s gives 50.
                    fps = frames / (timeNow - lastInterval);
                    frames = 0;
                    lastInterval = timeNow;
                }
            }
        }
    }
}
