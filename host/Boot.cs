// The host's part of the start: what Unity's player and the app's first (unnamed) scene do before
// any script runs. It builds the boot object, adds the managers of the scenes that hold nothing
// else the code looks up, points the app's server host at the server stand-in, and runs frames.
using System;
using DrasaZa;
using DrasaZa.AlteFenMain;
using DrasaZa.FTE;
using StandIn.Server;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace StandIn.Host
{
    public static class Boot
    {
        /// <summary>Starts the server stand-in on this machine unless STANDIN_HOSTS already names one.</summary>
        public static ServerInstance StartServerIfNeeded()
        {
            if (!string.IsNullOrEmpty(Environment.GetEnvironmentVariable("STANDIN_HOSTS")))
                return null;
            var server = StandInServer.Start();
            Environment.SetEnvironmentVariable("STANDIN_HOSTS", server.HostsSetting);
            return server;
        }

        /// <summary>Adds the managers of AlteFenMain and FTEVideo when those scenes load, as the scenes hold them.</summary>
        public static void OnSceneLoaded(Scene scene, LoadSceneMode mode)
        {
            Console.WriteLine("[scene] " + scene.name);
            if (scene.name == "AlteFenMain")
                new GameObject("AlteFenMainManager").AddComponent<AlteFenMainManager>();
            else if (scene.name == "FTEVideo")
                new GameObject("FTEVideoManger").AddComponent<FTEVideoManger>();
        }

        /// <summary>Creates the boot object of the first scene: GM, its sound player (AudioPlayerSign: ABCGDM and GARTARIX use
        /// player 0 of the group named after this object for the app's whole life), GDM, ABCGDM, GARTARIX and RestMonitoring.
        /// As a scene load does, every component exists before the first Awake runs (so GM.Awake finds GDM and ABCGDM).</summary>
        public static GameObject CreateBootObject()
        {
            SceneManager.sceneLoaded -= OnSceneLoaded;
            SceneManager.sceneLoaded += OnSceneLoaded;
            var boot = new GameObject("GM");
            boot.SetActive(false);
            boot.AddComponent<GM>();
            boot.AddComponent<DrasaZa.AudioSystem.AudioPlayerSign>();
            boot.AddComponent<GDM>();
            boot.AddComponent<ABCGDM>();
            boot.AddComponent<GARTARIX>();
            boot.AddComponent<RestMonitoring>();
            boot.SetActive(true);
            return boot;
        }
    }
}
