// Stand-in for the TalkingData App Analytics Unity SDK (TalkingDataPlugin, TalkingDataOrder,
// TalkingDataAccountType), in namespace DrasaZa.TalkingData where src reaches it. It sends
// nothing: each call is recorded in TalkingDataPlugin.Recorded for tests.
using System.Collections.Generic;
using UnityEngine;

namespace DrasaZa.TalkingData
{
    public enum TalkingDataAccountType
    {
        REGISTERED = 1,
    }

    public class TalkingDataOrder
    {
        internal string OrderId;
        internal int Total;
        internal string CurrencyType;
        internal readonly List<(string Id, string Category, string Name, int UnitPrice, int Amount)> Items =
            new List<(string Id, string Category, string Name, int UnitPrice, int Amount)>();

        public static TalkingDataOrder CreateOrder(string orderId, int total, string currencyType)
        {
            return new TalkingDataOrder { OrderId = orderId, Total = total, CurrencyType = currencyType };
        }

        public TalkingDataOrder AddItem(string itemId, string category, string name, int unitPrice, int amount)
        {
            Items.Add((itemId, category, name, unitPrice, amount));
            return this;
        }
    }

    public static class TalkingDataPlugin
    {
        /// <summary>Test hook: every call made, in order (method name and its arguments). Cleared by EngineLoop.Reset.</summary>
        internal static readonly List<(string Method, object[] Args)> Recorded = new List<(string Method, object[] Args)>();

        static TalkingDataPlugin()
        {
            EngineLoop.OnReset += () => Recorded.Clear();
        }

        private static void Record(string method, params object[] args)
        {
            Recorded.Add((method, args));
        }

        public static void SessionStarted(string appKey, string channelId)
        {
            Record("SessionStarted", appKey, channelId);
        }

        public static void OnLogin(string accountId, TalkingDataAccountType type, string name)
        {
            Record("OnLogin", accountId, type, name);
        }

        public static void OnRegister(string accountId, TalkingDataAccountType type, string name)
        {
            Record("OnRegister", accountId, type, name);
        }

        public static void OnPlaceOrder(string accountId, TalkingDataOrder order)
        {
            Record("OnPlaceOrder", accountId, order);
        }

        public static void OnOrderPaySucc(string accountId, string payType, TalkingDataOrder order)
        {
            Record("OnOrderPaySucc", accountId, payType, order);
        }

        public static void TrackEvent(string actionId)
        {
            Record("TrackEvent", actionId);
        }

        public static void TrackEventWithLabel(string actionId, string actionLabel)
        {
            Record("TrackEventWithLabel", actionId, actionLabel);
        }

        public static void TrackEventWithParameters(string actionId, string actionLabel, Dictionary<string, object> parameters)
        {
            // The SDK sends the parameters away rather than keeping them, while this stub stores
            // them; it copies the dictionary at call time so that a caller who reuses or changes
            // it later leaves the recorded arguments as they were.
            Record("TrackEventWithParameters", actionId, actionLabel,
                parameters == null ? null : new Dictionary<string, object>(parameters));
        }

        public static void TrackPageBegin(string pageName)
        {
            Record("TrackPageBegin", pageName);
        }

        public static void TrackPageEnd(string pageName)
        {
            Record("TrackPageEnd", pageName);
        }
    }
}
