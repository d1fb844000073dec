// Stand-in for the WeChat open SDK (com.tencent.mm.opensdk), reached by name through AndroidJavaObject:
// WXAPIFactory.createWXAPI, IWXAPI (WeChat counts as installed, registerApp succeeds, sendReq accepts a
// well-formed pay request) and PayReq. A request is only recorded: nothing is ever paid and no result
// comes back.
using System.Collections.Generic;
using UnityEngine;

namespace AndroidStandIns
{
    [JavaClass("com.tencent.mm.opensdk.openapi.WXAPIFactory")]
    public sealed class WXAPIFactory
    {
        public static IWXAPI createWXAPI(object context, string appId) { return new IWXAPI(appId); }
    }

    [JavaClass("com.tencent.mm.opensdk.openapi.IWXAPI")]
    public sealed class IWXAPI
    {
        /// <summary>Test hook: every pay request sendReq accepted, in order. Cleared by EngineLoop.Reset.</summary>
        internal static readonly List<PayReq> Requests = new List<PayReq>();

        static IWXAPI()
        {
            EngineLoop.OnReset += () => Requests.Clear();
        }

        private readonly string appId;
        private bool registered;

        internal IWXAPI(string appId) { this.appId = appId; }

        public bool registerApp(string appId)
        {
            registered = !string.IsNullOrEmpty(appId) && (string.IsNullOrEmpty(this.appId) || this.appId == appId);
            return registered;
        }

        public bool isWXAppInstalled() { return true; }

        /// <summary>Accepts a pay request (false before registerApp or when a field is missing); never pays.</summary>
        public bool sendReq(object request)
        {
            PayReq pay = request as PayReq;
            if (!registered || pay == null || !pay.checkArgs())
                return false;
            Requests.Add(pay);
            return true;
        }
    }

    [JavaClass("com.tencent.mm.opensdk.modelpay.PayReq")]
    public sealed class PayReq
    {
        public string appId;
        public string partnerId;
        public string prepayId;
        public string packageValue;
        public string nonceStr;
        public string timeStamp;
        public string sign;

        public bool checkArgs()
        {
            return !string.IsNullOrEmpty(appId) && !string.IsNullOrEmpty(partnerId) && !string.IsNullOrEmpty(prepayId)
                && !string.IsNullOrEmpty(packageValue) && !string.IsNullOrEmpty(nonceStr) && !string.IsNullOrEmpty(timeStamp)
                && !string.IsNullOrEmpty(sign);
        }
    }
}
