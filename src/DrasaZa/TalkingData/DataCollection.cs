/*
 * Forwards analytics calls to a Java agent through Unity's Android bridge. Init creates the agent
 * object, and every later method calls static Java methods through it, so Init must succeed first.
 */
namespace DrasaZa.TalkingData
{
    using UnityEngine;

    /// <summary>
    /// 數據采集
    /// </summary>
    public static class DataCollection
    {
        private static AndroidJavaObject dataCollection;

        /// <summary>
        /// 初始化
        /// </summary>
        public static string Init(string appID, string channelID = "1106718720")
        {
            // Holds the label of the current step, so a failure message names the step that threw.
            var str = string.Empty;
            try
            {
                str = "newDataCollection";
                dataCollection = new AndroidJavaObject("com.example.mylibrary.AnalyticAgent");
                str = "初始化数据采集";
                // CallStatic invokes the static Java init method on the agent's class, passing
                // GDM.My.currentActive first.
                dataCollection.CallStatic("init", GDM.My.currentActive, appID, channelID);
                return str + "成功";
            }
            catch (System.Exception e)
            {
                return str + ":" + e.Message;
            }
        }

        /// <summary>
        /// 設置用戶賬號
        /// </summary>
        /// <param name="accountID">賬號Id</param>
        /// <param name="type">類型：0-未登入,1-遊客,2-以Email登入,3-乙手機號碼登入,4-第三方.</param>
        /// <param name="acountName">賬號名稱</param>
        public static void OnRegister(string accountID, int type, string acountName)
        {
            // Unlike the other calls here, this passes only the account fields and not
            // GDM.My.currentActive.
            dataCollection.CallStatic("onRegister", accountID, type, acountName);
        }

        /// <summary>
        /// 自定義事件統計接口
        /// </summary>
        /// <param name="arg1">參數1</param>
        /// <param name="arg2">參數2</param>
        /// <param name="keyStr">Key</param>
        /// <param name="valueStr">Value</param>
        public static void OnEvent(string arg1, string arg2, string keyStr, string valueStr)
        {
            dataCollection.CallStatic("onEvent", GDM.My.currentActive, arg1, arg2, keyStr, valueStr);
        }

        /// <summary>
        /// 頁面統計
        /// </summary>
        /// <param name="pageName">自定義</param>
        public static void OnPageStart(string pageName)
        {
            // OnPageEnd passes the same arguments to the Java onPageEnd method.
            dataCollection.CallStatic("onPageStart", GDM.My.currentActive, pageName);
        }

        public static void OnPageEnd(string pageName)
        {
            dataCollection.CallStatic("onPageEnd", GDM.My.currentActive, pageName);
        }
    }
}
