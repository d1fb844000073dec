/*
 * Keeps process-wide state in a singleton that persists across scenes. InitGlobal fills in the
 * runtime paths, a generated GUID, the device identifier, the current Android activity, and the
 * speech engine's stop listener. Members that read those fields, such as UserElement reading
 * myGUID, see null until InitGlobal has run. The class also exposes fixed configuration strings, a
 * stack-trace helper and a seconds-since-epoch helper. ObjectData is a separate holder that tags
 * an untyped object with a type, a group and a name.
 */
using DrasaZa.SpeechSys;
using System.Diagnostics;
using UnityEngine;

namespace DrasaZa
{
    public class ObjectData
    {
        public string type;
        public string groupName;
        public string objectName;
        public object myObject;

        public ObjectData(string type, string groupName, string objectName, object myObject)
        {
            this.type = type;
            this.groupName = groupName;
            this.objectName = objectName;
            this.myObject = myObject;
        }
    }

    /// <summary>
    /// 全局数据类
    /// </summary>
    public class GDM : DrasaZa.MonoSingleton.MonoSingletonDontDestroy<GDM>
    {
        public string localReadAndWritePath;
        public string localWWWPersistentPath;
        public string localWWWSteamingAssetsPath;
        public string localTemporaryPath;
        public string myGUID;
        public string myUUID;
        public AndroidJavaObject currentActive;
        public StopListener stopListener;

        /// <summary>
        /// 全局数据初始化
        /// </summary>
        public void InitGlobal()
        {
            localReadAndWritePath = GlobalFunctionStatic.GetReadAndWritePathInRunTime();
            localWWWPersistentPath = GlobalFunctionStatic.GetWWWPathInRunTimeInPersistentPath();
            localWWWSteamingAssetsPath = GlobalFunctionStatic.GetWWWPathInRunTimeInStreamingAssets();
            localTemporaryPath = GlobalFunctionStatic.GetTemporaryFilePathInRunTime();
            myGUID = GlobalFunctionStatic.GetGUID();
            myUUID = SystemInfo.deviceUniqueIdentifier;
            Log.My.PostDebug(new object[] { "UUID", myUUID});
            currentActive = GlobalFunctionStatic.GetActive();
            // The speech engine is initialised for local sentence evaluation before the stop
            // listener is registered. Both returned strings are logged together.
            string result = Speech.InitSpeech(VoiceEvalTypeEnum.EVAL_TYPE_LOCAL_SENT);
            // The listener comes back through the out parameter and is stored directly in the
            // stopListener field.
            string regist = Speech.SetOnVoiceEvalStopListener(out this.stopListener);
            Log.My.PostDebug(new object[] { result, regist });
        }

        #region 修改项
        #region TalkingData
        public string TalkingDataAppAnalytics => "YOUR_TALKINGDATA_APP_ID";

        public string TalkingDataADTracking => "YOUR_TALKINGDATA_ADTRACKING_ID";

        #endregion

        #region 微信支付
        /// <summary>
        /// 应用APPID
        /// </summary>
        public string WeiXinPayAppID => "YOUR_WEIXIN_APP_ID";
        /// <summary>
        /// API密钥
        /// </summary>
        public string WeiXinPayAPIKey => "YOUR_WEIXIN_PAY_API_KEY";

        #endregion

        /// <summary>
        /// 网站服务器API根路径
        /// </summary>
        public string SeverRootPath => "http://api.learnapp.example/v2";

        /// <summary>
        /// This is a plain field rather than an expression-bodied property like the values above,
        /// so it can be reassigned at run time.
        /// </summary>
        public string checkFromWeiXin = "https://api.mch.weixin.qq.com/pay/orderquery";

        #endregion
        #region 不修改项
        /// <summary>
        /// Skipping one frame drops this getter from the trace, and true captures file and line
        /// information.
        /// </summary>
        public StackTrace CurrentStack => new StackTrace(1, true);

        public long GetCurrentTime(System.DateTime time)
        {
            // The Unix epoch is converted with the current time zone's local conversion. The
            // subtraction therefore measures from that shifted epoch, and the cast truncates
            // fractions. For example, a time 90.7 seconds after it returns 90.
            System.DateTime currentTime = System.TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));
            long temp = (long)(time - currentTime).TotalSeconds;
            return temp;
        }
        #endregion


    }
}
