// Stand-in for the app's Android helper Java class com.common.ioi.AndroidTools (reached by name
// through AndroidJavaObject): permissions are granted; installed app stores and packages come from
// the settings STANDIN_STORES and STANDIN_PACKAGES (comma lists of package names).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace AndroidStandIns
{
    [JavaClass("com.common.ioi.AndroidTools")]
    public sealed class AndroidTools
    {
        /// <summary>Test hook: each launchAppDetail call (app package, market package). Cleared by EngineLoop.Reset.</summary>
        internal static readonly List<(string AppPkg, string MarketPkg)> Launches = new List<(string AppPkg, string MarketPkg)>();

        static AndroidTools()
        {
            EngineLoop.OnReset += () => Launches.Clear();
        }

        private static string[] Setting(string name)
        {
            return (Environment.GetEnvironmentVariable(name) ?? string.Empty)
                .Split(',').Select(s => s.Trim()).Where(s => s.Length > 0).ToArray();
        }

        public bool isVoicePermission() { return true; }

        public bool isCameraPermission() { return true; }

        public int getApplicationStoreNumber(object context) { return Setting("STANDIN_STORES").Length; }

        public string getApplicationStoreList(int index) { return Setting("STANDIN_STORES")[index]; }

        /// <summary>An installed app store is an installed package too.</summary>
        public bool isPkgInstalled(object context, string pkgName)
        {
            return Setting("STANDIN_PACKAGES").Contains(pkgName) || Setting("STANDIN_STORES").Contains(pkgName);
        }

        public void launchAppDetail(string appPkg, string marketPkg, object context)
        {
            Launches.Add((appPkg, marketPkg));
        }
    }
}
