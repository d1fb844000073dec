using System.Collections.Generic;
using UnityEngine;
using DrasaZa;

/// <summary>
/// Update, Data and AndroidLevelListItem are in the global namespace and are not marked
/// Serializable, so Unity's JsonUtility does not fill them as nested objects.
/// </summary>
public class Update
{
    public string remoteApiVersion;
    public int updateType;
    public string updateTitle;
    public string updateTip;
    public string appURL;
}

public class AndroidLevelListItem
{
    public string level;
    public string name;
}

public class Data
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
    /// <summary>
    /// This field and those below it appear only here, not in ConfData_Data.
    /// </summary>
    public string mobileRegular;
    //設置彈窗裡往往上說明
    public string wechatName;
    //Tip
    public string wechatNotice;
    public Update update;
    public string level_grade;
    public List<string> level_config;
    //獨立等級列表
    public List<AndroidLevelListItem> androidLevelList;
    //游客解锁绘本本数
    public int unlockNum;
    //体验天数
    public int experienceDays;
    //Visitor account status 0_沒正式開課體驗帳號 ; 1_開課體驗帳號尚在體驗期 ; 2_開課體驗帳號已經過期
    public int guest_status;
}

/// <summary>
/// Reading ConfData2 with JsonUtility leaves data null because Data is not Serializable.
/// </summary>
public class ConfData2 : AbstractData
{
    public Data data;
}
