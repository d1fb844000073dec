// Stand-in for the Unity engine: UnityEngine.SceneManagement — scenes are named groups of root objects; a load
// destroys or keeps objects as Unity does and raises sceneLoaded, where the host/tests build the scene's objects.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single = 0,
        Additive = 1,
    }

    internal sealed class SceneRecord
    {
        public readonly string Name;

        public SceneRecord(string name) { Name = name; }
    }

    public struct Scene
    {
        internal SceneRecord Record;

        internal Scene(SceneRecord record) { Record = record; }

        public string name => Record == null ? null : Record.Name;

        /// <summary>The scene's root objects, inactive ones included.</summary>
        public GameObject[] GetRootGameObjects()
        {
            List<GameObject> roots = new List<GameObject>();
            foreach (GameObject go in EngineLoop.LiveObjects())
                if (go.transform.ParentRaw == null && go.SceneOfRoot == Record) roots.Add(go);
            return roots.ToArray();
        }
    }

    public class SceneManager
    {
        sealed class LoadOperation : AsyncOperation
        {
            public string SceneName;
            public LoadSceneMode Mode;
            public int ReadyFrame;
        }

        static readonly List<SceneRecord> loaded = new List<SceneRecord> { new SceneRecord("") };
        static SceneRecord active = loaded[0];
        static SceneRecord dontDestroyOnLoad = new SceneRecord("DontDestroyOnLoad");
        static SceneRecord loadingScene;   // while sceneLoaded runs, new objects go into the scene being loaded
        static readonly List<LoadOperation> queue = new List<LoadOperation>();

        /// <summary>Raised after a scene load; handlers build the scene's objects. Cleared by EngineLoop.Reset().</summary>
        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        public static int sceneCount => loaded.Count;

        public static Scene GetActiveScene() { return new Scene(active); }

        public static Scene GetSceneAt(int index)
        {
            if (index < 0 || index >= loaded.Count) throw new ArgumentException("Invalid scene index " + index);
            return new Scene(loaded[index]);
        }

        /// <summary>Loads on the next frame, as Unity does.</summary>
        public static AsyncOperation LoadSceneAsync(string sceneName) { return Enqueue(sceneName, LoadSceneMode.Single); }

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode) { return Enqueue(sceneName, mode); }

        static AsyncOperation Enqueue(string sceneName, LoadSceneMode mode)
        {
            LoadOperation op = new LoadOperation { SceneName = sceneName, Mode = mode, ReadyFrame = EngineLoop.NextFrame };
            queue.Add(op);
            return op;
        }

        /// <summary>Called at the start of each frame: loads requested on an earlier frame reach 0.9 and, when
        /// allowSceneActivation is true, activate (in request order; a held-back load holds the later ones).</summary>
        internal static void ProcessLoads()
        {
            while (queue.Count > 0)
            {
                LoadOperation op = queue[0];
                if (EngineLoop.FrameCount < op.ReadyFrame) return;
                op.Progress = 0.9f;
                if (!op.allowSceneActivation) return;
                queue.RemoveAt(0);
                Load(op.SceneName, op.Mode);
                op.Progress = 1f;
                op.Done = true;
            }
        }

        static void Load(string sceneName, LoadSceneMode mode)
        {
            SceneRecord scene = new SceneRecord(sceneName);
            if (mode == LoadSceneMode.Single)
            {
                // OnDestroy handlers may create objects; repeat until the old scenes are empty.
                for (int pass = 0; pass < 10; pass++)
                {
                    bool any = false;
                    foreach (SceneRecord old in loaded.ToArray())
                        foreach (GameObject root in new Scene(old).GetRootGameObjects())
                        {
                            any = true;
                            EngineLoop.DestroyNow(root);
                        }
                    if (!any) break;
                }
                loaded.Clear();
                active = scene;
            }
            loaded.Add(scene);
            loadingScene = scene;
            try
            {
                if (sceneLoaded != null) EngineLoop.Guard(() => sceneLoaded(new Scene(scene), mode));
            }
            finally
            {
                loadingScene = null;
            }
        }

        internal static SceneRecord SceneForNewObjects() { return loadingScene ?? active; }

        internal static void MoveToDontDestroyOnLoad(GameObject root) { root.SceneOfRoot = dontDestroyOnLoad; }

        internal static void ResetScenes()
        {
            queue.Clear();
            loaded.Clear();
            loaded.Add(new SceneRecord(""));
            active = loaded[0];
            dontDestroyOnLoad = new SceneRecord("DontDestroyOnLoad");
            loadingScene = null;
            sceneLoaded = null;
        }
    }
}
