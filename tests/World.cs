// Shared test support: one server stand-in per test run, a fresh engine per test, and a one-line
// maker of named, signed objects as a scene would hold them.
using System;
using System.Collections;
using DrasaZa;
using DrasaZa.GameObjectSystem;
using StandIn.Host;
using StandIn.Server;
using UnityEngine;
using UnityEngine.SceneManagement;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace StandIn.Tests
{
    public static class World
    {
        static ServerInstance server;

        /// <summary>The server stand-in, started in-process on a free loopback port.</summary>
        public static ServerInstance Server
        {
            get
            {
                if (server == null)
                {
                    server = StandInServer.Start();
                    Environment.SetEnvironmentVariable("STANDIN_HOSTS", server.HostsSetting);
                }
                return server;
            }
        }

        /// <summary>A fresh engine (no objects, no PlayerPrefs) pointed at the server stand-in.</summary>
        public static void Fresh()
        {
            _ = Server;
            Environment.SetEnvironmentVariable("STANDIN_NETWORK", null);
            EngineLoop.Reset();
        }

        /// <summary>Boots as the host does and runs until the library opens with a guest session.</summary>
        public static void BootToLibrary(Action<Scene> onScene = null)
        {
            Fresh();
            if (onScene != null)
                SceneManager.sceneLoaded += (s, m) => onScene(s);
            Boot.CreateBootObject();
            if (!EngineLoop.RunUntil(() => SceneManager.GetActiveScene().name == "LibraryScene", 3000))
                throw new Exception("boot stopped in " + SceneManager.GetActiveScene().name);
        }

        /// <summary>An active object with a GameObjectSign (so GM finds it by name) and a component.</summary>
        public static T Make<T>(string name, Transform parent = null) where T : Component
        {
            var go = new GameObject(name);
            if (parent != null)
                go.transform.SetParent(parent, false);
            go.AddComponent<GameObjectSign>();
            return typeof(T) == typeof(Transform) ? go.transform as T : go.GetComponent<T>() ?? go.AddComponent<T>();
        }

        /// <summary>Runs one of the app's coroutines (on GARTARIX) to its end within maxFrames frames.</summary>
        public static void Run(IEnumerator routine, int maxFrames = 600)
        {
            bool done = false;
            GARTARIX.My.StartCoroutine(Wrap(routine, () => done = true));
            Xunit.Assert.True(EngineLoop.RunUntil(() => done, maxFrames));
        }

        static IEnumerator Wrap(IEnumerator routine, Action end) { yield return routine; end(); }

        /// <summary>Runs frames until the active scene has the given name.</summary>
        public static bool RunToScene(string name, int maxFrames = 3000) =>
            EngineLoop.RunUntil(() => SceneManager.GetActiveScene().name == name, maxFrames);
    }
}
