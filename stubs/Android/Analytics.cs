// Stand-ins for two Android analytics Java classes reached by name through AndroidJavaObject:
// com.tendcloud.appcpa.TalkingDataAppCpa (TalkingData ad tracking) and
// com.example.mylibrary.AnalyticAgent (data collection). They send nothing; calls are recorded.
using System.Collections.Generic;
using UnityEngine;

namespace AndroidStandIns
{
    [JavaClass("com.tendcloud.appcpa.TalkingDataAppCpa")]
    public sealed class TalkingDataAppCpa
    {
        /// <summary>Test hook: every call (method name, arguments). Cleared by EngineLoop.Reset.</summary>
        internal static readonly List<(string Method, object[] Args)> Recorded = new List<(string Method, object[] Args)>();

        static TalkingDataAppCpa()
        {
            EngineLoop.OnReset += () => Recorded.Clear();
        }

        public static void init(object context, string appId, string channelId) { Recorded.Add(("init", new object[] { appId, channelId })); }
        public static void onRegister(string userId) { Recorded.Add(("onRegister", new object[] { userId })); }
        public static void onLogin(string userId) { Recorded.Add(("onLogin", new object[] { userId })); }
        public static void onReceiveDeepLink(string link) { Recorded.Add(("onReceiveDeepLink", new object[] { link })); }

        public static void onPay(string userId, string orderId, int amount, string currency, string payType)
        {
            Recorded.Add(("onPay", new object[] { userId, orderId, amount, currency, payType }));
        }
    }

    [JavaClass("com.example.mylibrary.AnalyticAgent")]
    public sealed class AnalyticAgent
    {
        /// <summary>Test hook: every call (method name, arguments without the context). Cleared by EngineLoop.Reset.</summary>
        internal static readonly List<(string Method, object[] Args)> Recorded = new List<(string Method, object[] Args)>();

        static AnalyticAgent()
        {
            EngineLoop.OnReset += () => Recorded.Clear();
        }

        public static void init(object context, string appId, string channelId) { Recorded.Add(("init", new object[] { appId, channelId })); }
        public static void onRegister(string accountId, int type, string accountName) { Recorded.Add(("onRegister", new object[] { accountId, type, accountName })); }

        public static void onEvent(object context, string arg1, string arg2, string key, string value)
        {
            Recorded.Add(("onEvent", new object[] { arg1, arg2, key, value }));
        }

        public static void onPageStart(object context, string pageName) { Recorded.Add(("onPageStart", new object[] { pageName })); }
        public static void onPageEnd(object context, string pageName) { Recorded.Add(("onPageEnd", new object[] { pageName })); }
    }
}
