// Stand-in for the Unity engine: UnityEngine.Application (paths, platform, reachability, URLs, quit,
// user authorisation, log and low-memory events) as the team contract describes.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public sealed class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        public delegate void LowMemoryCallback();

        public static event LogCallback logMessageReceived;
        public static event LowMemoryCallback lowMemory;

        /// <summary>URLs given to OpenURL, in order.</summary>
        internal static List<string> OpenedUrls = new List<string>();
        /// <summary>Set by Quit.</summary>
        internal static bool QuitRequested;

        static string projectDir;
        static string tempPersistent;

        static Application()
        {
            EngineLoop.OnReset += () => { OpenedUrls.Clear(); QuitRequested = false; };
        }

        /// <summary>The folder holding Assembly-CSharp.csproj (setting STANDIN_PROJECT_DIR overrides).</summary>
        internal static string ProjectDir
        {
            get
            {
                string env = Environment.GetEnvironmentVariable("STANDIN_PROJECT_DIR");
                if (!string.IsNullOrEmpty(env)) return Path.GetFullPath(env);
                if (projectDir == null)
                    projectDir = FindProject(AppContext.BaseDirectory) ?? FindProject(Directory.GetCurrentDirectory())
                        ?? Directory.GetCurrentDirectory();
                return projectDir;
            }
        }

        static string FindProject(string start)
        {
            for (DirectoryInfo d = new DirectoryInfo(start); d != null; d = d.Parent)
                if (File.Exists(Path.Combine(d.FullName, "Assembly-CSharp.csproj"))) return d.FullName;
            return null;
        }

        public static string dataPath => Path.Combine(ProjectDir, "src");
        public static string streamingAssetsPath => Path.Combine(ProjectDir, "src", "StreamingAssets");

        public static string persistentDataPath
        {
            get
            {
                string env = Environment.GetEnvironmentVariable("STANDIN_PERSISTENT");
                string path;
                if (!string.IsNullOrEmpty(env)) path = Path.GetFullPath(env);
                else
                {
                    if (tempPersistent == null)
                        tempPersistent = Path.Combine(Path.GetTempPath(), "standin-persistent-" + Guid.NewGuid().ToString("N"));
                    path = tempPersistent;
                }
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static string temporaryCachePath
        {
            get
            {
                string path = Path.Combine(persistentDataPath, "cache");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        /// <summary>
        /// Always Android here, whatever system actually runs the code.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.Android;

        public static NetworkReachability internetReachability =>
            string.Equals(Environment.GetEnvironmentVariable("STANDIN_NETWORK"), "none", StringComparison.OrdinalIgnoreCase)
                ? NetworkReachability.NotReachable
                : NetworkReachability.ReachableViaLocalAreaNetwork;

        /// <summary>
        /// Only records the URL; nothing is opened, unlike Unity.
        /// </summary>
        public static void OpenURL(string url) { OpenedUrls.Add(url); }

        /// <summary>
        /// Only sets QuitRequested and saves PlayerPrefs; the process keeps running, whereas
        /// Unity's Quit ends a built player.
        /// </summary>
        public static void Quit()
        {
            QuitRequested = true;
            PlayerPrefs.Save();
        }

        /// <summary>
        /// Always true here, unlike Unity, which reports whether the user granted access.
        /// </summary>
        public static bool HasUserAuthorization(UserAuthorization mode) => true;

        public static AsyncOperation RequestUserAuthorization(UserAuthorization mode) => new DoneOperation();

        /// <summary>Raises lowMemory, as the system does when memory runs short.</summary>
        internal static void RaiseLowMemory() { lowMemory?.Invoke(); }

        internal static bool HasLogListeners => logMessageReceived != null;

        internal static void RaiseLog(string condition, string stackTrace, LogType type)
        {
            logMessageReceived?.Invoke(condition, stackTrace, type);
        }
    }

    /// <summary>An operation that is already complete (user authorisation, asset unloading).</summary>
    internal sealed class DoneOperation : AsyncOperation
    {
        public override bool isDone => true;
        public override float progress => 1f;
    }
}
