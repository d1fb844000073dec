using System.Collections.Generic;
using UnityEngine;
using System;

namespace DrasaZa
{
    /// <summary>
    /// Config reply model. A field whose JSON type differs from its C# type is left at its default
    /// or fails to parse.
    /// </summary>
    [Serializable]
    public class ConfData_Data
    {
        //Level list version
        public int level_version;
        //Library expire time
        public int library_expiretime;
        //All book index list version
        public int library_all_book_index_list_version;
        //Scan status
        public int scan_status;
        //Current date
        public string date;
        //Status
        public int update_status;
        //Qrcode_path
        public string wx_qrcode_path;
        //BookShelf cid and sid
        public List<string> lookList;
        //Visitor account status 0_沒正式開課體驗帳號 ; 1_開課體驗帳號尚在體驗期 ; 2_開課體驗帳號已經過期
        public int guest_status;
        //獨立等級列表
        public List<AndroidLevelListItem> androidLevelList;
        /// <summary>
        /// The lowercase type name is kept because it has to match the class declared below.
        /// </summary>
        public updateAndroid updateAndroid;
        //体验天数
        public string experienceDays;
        //游客解锁绘本本数
        public int unlockNum;
        //設置彈窗裡往往上說明
        public string wechatName;
        //Tip
        public string wechatNotice;

        //二维码倒计时显示
        public int qrcode_date;
        //二维码限制提示：4次/天 三次/天 ……
        public int limit_date;
    }

    /// <summary>
    /// A class of the same name exists in the global namespace in ConfData2; code that imports both
    /// namespaces must qualify the name.
    /// </summary>
    [Serializable]
    public class AndroidLevelListItem
    {
        public string level;
        public string name;
    }

    [Serializable]
    public class updateAndroid
    {
        public string remoteApiVersion;
        public string updateTitle;
        public string updateTip;
        public string appURL;
    }

    [Serializable]
    public class ConfData : AbstractData
    {
        public ConfData_Data data;
    }
}
