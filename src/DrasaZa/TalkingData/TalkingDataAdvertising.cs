/*
 * Forwards attribution events to static methods of a Java class through Unity's bridge.
 * CreateAgent must run before any other method, since each one calls through the object it stores.
 */
namespace DrasaZa.TalkingData
{
    using UnityEngine;

    public static class TalkingDataAdvertising
    {
        private static AndroidJavaObject androidJava;
        public static void CreateAgent()
        {
            androidJava = new AndroidJavaObject("com.tendcloud.appcpa.TalkingDataAppCpa");
        }
        public static void Init(string appId, string channelId)
        {
            // Only Init passes GDM.My.currentActive; the other methods pass just their own
            // arguments.
            androidJava.CallStatic("init", GDM.My.currentActive, appId, channelId);
        }
        public static void onRegister(string userId)
        {
            androidJava.CallStatic("onRegister", userId);
        }
        public static void onLogin(string userId)
        {
            androidJava.CallStatic("onLogin", userId);
        }
        public static void onReceiveDeepLink(string link)
        {
            androidJava.CallStatic("onReceiveDeepLink", link);
        }
        public static void onPay(string userId, string orderId, int amount, string currency, string payType)
        {
            androidJava.CallStatic("onPay", userId, orderId, amount, currency, payType);
        }
    }
}
