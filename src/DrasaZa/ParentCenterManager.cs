/*
 * Drives the parent-center screen. On Start it registers six slide-in panels, highlights the saved
 * rest-reminder button, then waits for GARTARIX's GetInfo request. Inside that callback it fills
 * the child-info, report, account and settings views from data held on ABCGDM. Navigation depth is
 * kept in currentPanelName: Button_Main slides a panel in and the button column aside, and
 * Button_GoBack undoes one level. The learning report combines a read-time request, which builds a
 * timeline of at most seven entries, with a list request that GetReportList reissues whenever the
 * mode or the clicked time changes. Detail rows carry report ids so InputBook can fetch one read
 * or PK report, and the settings handlers push edits back through GARTARIX and ABCGDM.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DrasaZa.MonoSingleton;
using DrasaZa.Networking;
using UnityEngine.SceneManagement;
using DrasaZa.AudioSystem;
using UnityEngine.UI;
using UnityEngine.Events;
using DG.Tweening;
using System;
using DrasaZa;
using DrasaZa.TalkingData;

namespace DrasaZa
{
    namespace ParentCenter
    {


        /// <summary>
        /// The birthday handlers write their fields through
        /// MonoSingleton&lt;ParentCenterManager&gt;.My rather than through this, and SetDayContent
        /// reads them back the same way.
        /// </summary>
        public class ParentCenterManager : MonoSingleton<ParentCenterManager>
        {
            /// <summary>
            /// Search time sent by GetListData; within this class only InputTimeLineGetData sets
            /// it, when a timeline entry is clicked.
            /// </summary>
            public string userInputNeedSearchTime;
            /// <summary>
            /// Query mode for GetListData: InputDay, InputWeek, InputMonth and inputSum set "1",
            /// "2", "3" and "4", and SetDataforGetList treats "4" as the summary layout.
            /// </summary>
            public string currentSearchType;
            /// <summary>
            /// Text placed before the read-time caption outside summary mode; InputDay sets it to
            /// the newest day, and a timeline click sets it to the clicked time.
            /// </summary>
            public string currentDay;
            /// <summary>
            /// Timeline entry clicked last; ButtonInputTimeLine uses it to reset the previous
            /// entry's sprite before it highlights the new one.
            /// </summary>
            public GameObject currentinputline;
            public string currentInputTime;
            /// <summary>
            /// 生日年
            /// </summary>
            public string birthday_Year;

            /// <summary>
            /// 生日月
            /// </summary>
            public string birthday_Month;

            /// <summary>
            /// 生日日
            /// </summary>
            public string birthday_Day;

            [Tooltip("关闭休息提醒图片默认状态")]
            public Sprite rest_0_state_0;
            [Tooltip("关闭休息提醒图片开启状态")]
            public Sprite rest_0_state_1;
            [Tooltip("开启休息提醒图片默认状态")]
            public Sprite rest_1_state_0;
            [Tooltip("开启休息提醒图片开启状态")]
            public Sprite rest_1_state_1;
            [Tooltip("休息提醒关闭按钮")]
            public GameObject rest_0;
            [Tooltip("休息提醒15分钟按钮")]
            public GameObject rest_15;
            [Tooltip("休息提醒30分钟按钮")]
            public GameObject rest_30;
            [Tooltip("休息提醒45分钟按钮")]
            public GameObject rest_45;
            /// <summary>
            /// 保存按下的按钮的名字（ParentCenter_Buttons里面的按钮名）
            /// </summary>
            public string currentInputButtonName;
            /// <summary>
            /// 儿童中心面板名称（ParentCenter面板）
            /// </summary>
            public string currentPanelName;
            public ConfData confData;
            Sprite gendu;
            /// <summary>
            /// 保存休息提醒中被设置的按钮
            /// </summary>
            public List<GameObject> restButtonList = new List<GameObject>();
            Sprite pk_btn;
            public GetList getList;
            public Dropdown ChildInfo_Level;
            /// <summary>
            /// 保存年Dropdown
            /// </summary>
            private Dropdown Dropdown_year;
            /// <summary>
            /// 保存月Dropdown
            /// </summary>
            private Dropdown Dropdown_month;
            /// <summary>
            /// 保存日Dropdown
            /// </summary>
            private Dropdown Dropdown_day;

            AudioPlayerSign audioPlayerSign;
            /// <summary>
            /// Seven labels indexed by grade: GetEditBabyInfo reads levelName[grade], so grade 2
            /// shows "level B". InitBabyGrdeHelp writes the same seven labels by hand in the same
            /// order.
            /// </summary>
            public string[] levelName = { "level aa", "level A", "level B", "level C", "level D", "level E", "level F" };

            /// <summary>
            /// 保存Panel的字典
            /// </summary>
            public Dictionary<string, GameObject> panelDic = new Dictionary<string, GameObject>();
            /// <summary>
            /// Audio toggle sprites loaded in InitSetInfo: sprite1 is shown while the switch label
            /// reads 开, and sprite2 while it reads 关.
            /// </summary>
            Sprite sprite1;
            Sprite sprite2;
            /// <summary>
            /// Order matters here. InitPanelList must fill panelDic before any slide call. Inside
            /// the GetInfo callback, Init must run before InitChildInfo, because
            /// InitBirthdayDropDown writes through the Dropdown fields that Init assigns. All the
            /// view setup that reads ABCGDM.My.info or confData is deferred to that callback; only
            /// the panel list and the rest-button highlight run at once.
            /// </summary>
            private void Start()
            {
                audioPlayerSign = gameObject.GetComponent<AudioPlayerSign>();
                InitPanelList();
                InitSettingRestButtonState();
                StartCoroutine(MonoSingletonDontDestroy<GARTARIX>.My.GetInfo(
                    end =>
                    {
                        Init();
                        InitChildInfo();
                        GetqrCode();
                        InitLearningReport();
                        InitUserInfo();
                        InitSetInfo();
                    }
                    ));
            }

            /// <summary>
            /// 初始化孩子信息界面
            /// </summary>
            public void InitChildInfo()
            {
                // Help labels are filled whatever the login type. The guest overlay is hidden for
                // regular logins and left as the scene has it for guests.
                InitBabyGrdeHelp();
                if (!MonoSingletonDontDestroy<ABCGDM>.My.isGuestLogin)// not guest login
                {
                    MonoSingletonDontDestroy<GM>.My.GetGameObject("Panel_GustLogin_C").SetActive(false);
                }
                InitUserIcon();
                // Name, sex, grade and birthday controls are filled only when a birthday is
                // stored; with none, they keep the defaults that Init set.
                if (!string.IsNullOrEmpty(MonoSingletonDontDestroy<ABCGDM>.My.info.data.baby_birthday))
                {
                    InitBirthdayDropDown();
                    InitChildName();
                    InitChildSex();
                    InitChildGred();
                }
            }
            /// <summary>
            /// 初始化报告界面
            /// </summary>
            public void InitLearningReport()
            {
                // Both row icons must be loaded before GetReportList creates detail rows, since
                // CreatDatalOne assigns gendu or pk_btn according to the row's type.
                gendu = Resources.Load<Sprite>("gendu_btn@2x");
                pk_btn = Resources.Load<Sprite>("pk_btn");
                if (!MonoSingletonDontDestroy<ABCGDM>.My.isGuestLogin)// not guest login
                {
                    MonoSingletonDontDestroy<GM>.My.GetGameObject("Panel_GustLogin_L").SetActive(false);
                }
                // The summary scroll view starts hidden; only inputSum shows it.
                MonoSingletonDontDestroy<GM>.My.SetGameObjectSelfActive("ScrollViewStudyReportdAll", false);
                // Chained steps: read-time data must arrive before InputDay can build the day
                // timeline and pick currentDay. InputDay must also set currentSearchType to "1"
                // before GetReportList sends its query. Passing true skips the StopAllCoroutines
                // step in GetReportList.
                StartCoroutine(GetUserPlayTime(
                    delegate
                    {
                        InputDay();
                        StartCoroutine(GetReportList(true));
                    }
                    ));
            }



            /// <summary>
            /// 初始化用户信息
            /// </summary>
            public void InitUserInfo()
            {
                if (!MonoSingletonDontDestroy<ABCGDM>.My.isGuestLogin)// not guest login
                {
                    MonoSingletonDontDestroy<GM>.My.GetGameObject("Panel_GustLogin_U").SetActive(false);
                }

                //判断是否为购买成功
                if (MonoSingletonDontDestroy<ABCGDM>.My.isPaySuccess)
                {
                    Button_Main("Button_AccountManagement");
                    MonoSingletonDontDestroy<ABCGDM>.My.isPaySuccess = false;
                }
                // The same spare_date goes to both the regular and the VIP label, because only one
                // of the two groups stays visible below.
                MonoSingletonDontDestroy<GM>.My.GetOrAddComponent<Text>("TextUserManagerDay").text = MonoSingletonDontDestroy<ABCGDM>.My.info.data.spare_date.ToString();

                MonoSingletonDontDestroy<GM>.My.GetOrAddComponent<Text>("TextUserManagerDay_vip").text = MonoSingletonDontDestroy<ABCGDM>.My.info.data.spare_date.ToString();


                // The free book count is unlockNum times levelNumber; for example, 5 and 7 give
                // "35", shown as 免费阅读35绘本.
                string num = (MonoSingletonDontDestroy<ABCGDM>.My.confData.data.unlockNum * MonoSingletonDontDestroy<ABCGDM>.My.levelNumber).ToString();

                MonoSingletonDontDestroy<GM>.My.GetOrAddComponent<Text>("Text_UserBooks").text = "免费阅读" + num + "绘本";
                // subcribe equal to 1 hides the regular group and shows start_date——end_date; any
                // other value hides the VIP group instead.
                if (MonoSingletonDontDestroy<ABCGDM>.My.info.data.subcribe == 1)
                {
                    MonoSingletonDontDestroy<GM>.My.SetGameObjectSelfActive("putongUser", false);
                    MonoSingletonDontDestroy<GM>.My.GetOrAddComponent<Text>("Text_UserBooks_Vip").text = MonoSingletonDontDestroy<ABCGDM>.My.info.data.start_date + "——" + MonoSingletonDontDestroy<ABCGDM>.My.info.data.end_date;
                }
                else
                {
                    MonoSingletonDontDestroy<GM>.My.SetGameObjectSelfActive("ViPUser", false);

                }
                MonoSingletonDontDestroy<GM>.My.GetOrAddComponent<Text>("Text_PhoneNumber").text = MonoSingletonDontDestroy<ABCGDM>.My.info.data.phone;

            }
            /// <summary>
            /// 初始化设置界面
            /// </summary>
            public void InitSetInfo()
            {
                // ButtonAudioSound reuses these two sprites, so InitSetInfo must run before the
                // toggle is pressed.
                sprite1 = Resources.Load<Sprite>("time");
                sprite2 = Resources.Load<Sprite>("ButtonRest15Mini");
                // The buttons are appended rather than replacing the list, so a second call would
                // list each button twice; SetSettingRestButton would then just paint each one
                // twice.
                restButtonList.Add(rest_0);
                restButtonList.Add(rest_15);
                restButtonList.Add(rest_30);
                restButtonList.Add(rest_45);

                // The cancel button is shown only for non-guest logins.
                if (MonoSingletonDontDestroy<ABCGDM>.My.isGuestLogin)
                {
                    MonoSingletonDontDestroy<GM>.My.GetGameObject("ButtonCancel").SetActive(false);
                }
                else
                {
                    MonoSingletonDontDestroy<GM>.My.GetGameObject("ButtonCancel").SetActive(true);
                }

                // A missing AudioSwitch key counts as 1, so a fresh install shows the switch as
                // on.
                if (PlayerPrefs.GetInt("AudioSwitch", 1) == 1)
                {
                    MonoSingletonDontDestroy<GM>.My.GetOrAddComponent<Image>("ButtonAudioToggle").sprite = sprite1;
                    MonoSingletonDontDestroy<GM>.My.GetOrAddComponent<Text>("Text_AudioSwitch").text = "开";
                }
                else
                {
                    MonoSingletonDontDestroy<GM>.My.GetOrAddComponent<Image>("ButtonAudioToggle").sprite = sprite2;
                    MonoSingletonDontDestroy<GM>.My.GetOrAddComponent<Text>("Text_AudioSwitch").text = "关";
                }
            }
            /// <summary>
            /// 初始化关于我们界面
            /// </summary>
            public void InitAboutUs()
            {
                // Prefixes the configured wechatName with its caption; the text comes from
                // ABCGDM's confData, not from this class's confData field.
                MonoSingletonDontDestroy<GM>.My.GetOrAddComponent<Text>("weixinname").text = "微信公众号：" + MonoSingletonDontDestroy<ABCGDM>.My.confData.data.wechatName;
            }
            private void Update()
            {
            }
            /// <summary>
            /// 获取用户听读/阅读时长
            /// </summary>
            /// <returns></returns>
            public IEnumerator GetUserPlayTime(Action End)
            {
                // The callback stores the parsed read-time data on ABCGDM before it calls End, so
                // End can read getReadTime. If the request never calls back, End never runs.
                yield return MonoSingletonDontDestroy<GARTARIX>.My.GetReadTime((data) =>
                {
                    MonoSingletonDontDestroy<ABCGDM>.My.getReadTime = data.Get<GetReadTime, SwitchJson>();
                    End();
                });
            }
            /// <summary>
            /// 获取用户信息以及儿童信息
            /// </summary>
            /// <returns></returns>
            public IEnumerator GetInfo()
            {
                // Yields the nested request so the caller resumes after it; the parsed Info
                // replaces ABCGDM.My.info.
                yield return MonoSingletonDontDestroy<GARTARIX>.My.GetInfo((data) =>
                {
                    MonoSingletonDontDestroy<ABCGDM>.My.info = data.Get<Info, SwitchJson>();

                });
            }

            /// <summary>
            /// 获取配置数据
            /// </summary>
            /// <returns></returns>
            public IEnumerator GetConfData()
            {
                // Same pattern for configuration: the parsed ConfData replaces ABCGDM.My.confData
                // before the yield completes.
                yield return MonoSingletonDontDestroy<GARTARIX>.My.GetConfigData((data) =>
                {
                    MonoSingletonDontDestroy<ABCGDM>.My.confData = data.Get<ConfData, SwitchJson>();
                });
            }



            /// <summary>
            /// 开始时调用
            /// 获取列表（周，月，全部）
            /// </summary>
            /// <returns></returns>
            public IEnumerator GetListData()
            {
                // Sends the literal "1" and "20" together with the current search time and mode.
                // GetReportList reads ABCGDM.My.getList after this yields, so it relies on the
                // callback having stored it by then.
                yield return MonoSingletonDontDestroy<GARTARIX>.My.GetListOne("1", "20", userInputNeedSearchTime, currentSearchType, (data) =>
                  {
                      MonoSingletonDontDestroy<ABCGDM>.My.getList = data.Get<GetList, SwitchJson>();
                  });
            }
            /// <summary>
            /// 初始化
            /// </summary>
            public void Init()
            {
                // The three Dropdown fields are assigned only here; InitBirthdayDropDown,
                // SetChildInfo and the Get handlers dereference them, so Init must run first.
                Dropdown_year = MonoSingletonDontDestroy<GM>.My.GetOrAddComponent<Dropdown>("Dropdown_year");
                Dropdown_month = MonoSingletonDontDestroy<GM>.My.GetOrAddComponent<Dropdown>("Dropdown_month");
                Dropdown_day = MonoSingletonDontDestroy<GM>.My.GetOrAddComponent<Dropdown>("Dropdown_day");

                // Year and month options are built before the days; SetDayContent falls back to 31
                // days until both birthday_Year and birthday_Month are set.
                SetYearContent();
                SetMonthContent();
                SetDayContent();
            }
            /// <summary>
            /// 初始化年级帮助面板
            /// </summary>
            public void InitBabyGrdeHelp()
            {
                int childCount = MonoSingletonDontDestroy<GM>.My.GetOrAddComponent<Transform>("Content_Help").childCount;
                GameObject Content_Help = MonoSingletonDontDestroy<GM>.My.GetOrAddComponent<Transform>("Content_Help").gameObject;
                // Child i of Content_Help receives androidLevelList[i].name followed by the label.
                // Both the content and the config list therefore need at least seven entries, in
                // the same order as levelName.
                InitBabyGrdeHelpOne(Content_Help, 0, "level aa");
                InitBabyGrdeHelpOne(Content_Help, 1, "level A");
                InitBabyGrdeHelpOne(Content_Help, 2, "level B");
                InitBabyGrdeHelpOne(Content_Help, 3, "level C");
                InitBabyGrdeHelpOne(Content_Help, 4, "level D");
                InitBabyGrdeHelpOne(Content_Help, 5, "level E");
                InitBabyGrdeHelpOne(Content_Help, 6, "level F");
                // The help panel is hidden once its texts are written; ButtonOpenHelpPanel shows
                // it.
                MonoSingletonDontDestroy<GM>.My.SetGameObjectSelfActive("Panel_help", false);
            }
            public void InitBabyGrdeHelpOne(GameObject gameObject, int index, string levelName)
            {
                // With entry 1 named N, child 1 reads "N— level A".
                gameObject.transform.GetChild(index).GetComponent<Text>().text = MonoSingletonDontDestroy<ABCGDM>.My.confData.data.androidLevelList[index].name + "— " + levelName;
            }
            /// <summary>
            /// 判断生日是否为空
            /// </summary>
            public void InitBirthdayDropDown()
            {
                // baby_birthday is split on '-' into year, month and day, so "YYYY-06-09" puts
                // YYYY, 06 and 09 into the captions. Only the captions change, not Dropdown.value,
                // so the text shown and the selected option index can differ. SetChildInfo later
                // saves the captions.
                if (!string.IsNullOrEmpty(MonoSingletonDontDestroy<ABCGDM>.My.info.data.baby_birthday))
                {
                    Dropdown_year.itemText.text = MonoSingletonDontDestroy<ABCGDM>.My.info.data.baby_birthday.Split('-')[0];
                    Dropdown_year.captionText.text = MonoSingletonDontDestroy<ABCGDM>.My.info.data.baby_birthday.Split('-')[0] + "";
                    Dropdown_month.captionText.text = MonoSingletonDontDestroy<ABCGDM>.My.info.data.baby_birthday.Split('-')[1] + "";
                    Dropdown_day.captionText.text = MonoSingletonDontDestroy<ABCGDM>.My.info.data.baby_birthday.Split('-')[2] + "";
                }
            }
            /// <summary>
            /// 初始化儿童姓名
            /// </summary>
            public void InitChildName()
            {
                MonoSingletonDontDestroy<GM>.My.GetOrAddComponent<InputField>("InputFieldNameChildrenInformation").text = MonoSingletonDontDestroy<ABCGDM>.My.info.data.baby_name;
            }
            /// <summary>
            /// 初始化儿童性别
            /// </summary>
            public void InitChildSex()
            {
                // baby_sex 1 shows 男, and every other value, including 0, shows 女. SetChildInfo
                // maps the text back to 1 or 2.
                if (MonoSingletonDontDestroy<ABCGDM>.My.info.data.baby_sex == 1)
                {
                    MonoSingletonDontDestroy<GM>.My.GetOrAddComponent<Text>("Text_Sex").text = "男";
                }
                else
                {
                    MonoSingletonDontDestroy<GM>.My.GetOrAddComponent<Text>("Text_Sex").text = "女";
                }
            }

            /// <summary>
            /// 初始化年级
            /// </summary>
            public void InitChildGred()
            {
                // grade is used directly as the option index, the same index that SetChildInfo
                // sends back and that levelName is read with.
                MonoSingletonDontDestroy<GM>.My.GetOrAddComponent<Dropdown>("DropdownPreschoolChildrenInformation").value = (MonoSingletonDontDestroy<ABCGDM>.My.info.data.grade);
            }
            /// <summary>
            /// ClearOptions resets the value to 0, so after rebuilding, option 0 is the current
            /// year. With no stored birthday the caption still shows 2000 while the value stays at
            /// 0.
            /// </summary>
            private void SetYearContent()
            {
                Dropdown_year.ClearOptions();
                List<string> yearList = new List<string>();

                // The year list runs from this year down to 1981. 1980 is excluded.
                for (int i = DateTime.Now.Year; i > 1980; i--)
                {
                    yearList.Add(i.ToString());
                }
                Dropdown_year.AddOptions(yearList);
                if (string.IsNullOrEmpty(MonoSingletonDontDestroy<ABCGDM>.My.info.data.baby_birthday))
                {
                    Dropdown_year.captionText.text = 2000 + "";
                }
                else
                {
                    Dropdown_year.captionText.text = MonoSingletonDontDestroy<ABCGDM>.My.info.data.baby_birthday.Split('-')[0];
                }

            }
            /// <summary>
            /// Options run from 1 to 12 without leading zeros, while a stored birthday's month
            /// caption keeps its zero, for example "06".
            /// </summary>
            private void SetMonthContent()
            {
                Dropdown_month.ClearOptions();
                List<string> monthList = new List<string>();
                for (int i = 1; i < 13; i++)
                {
                    monthList.Add(i.ToString());
                }
                Dropdown_month.AddOptions(monthList);
                if (string.IsNullOrEmpty(MonoSingletonDontDestroy<ABCGDM>.My.info.data.baby_birthday))
                {
                    Dropdown_month.captionText.text = 1 + "";
                }
                else
                {
                    Dropdown_month.captionText.text = MonoSingletonDontDestroy<ABCGDM>.My.info.data.baby_birthday.Split('-')[1];
                }

            }
            /// <summary>
            /// 设置日
            /// </summary>
            private void SetDayContent()
            {
                // Rebuilds the day list. When the year and month picked through GetYear and
                // GetMonth are both set, DaysInMonth gives the count: year 2016 with month 2 gives
                // 29 options, and 2017 gives 28. Otherwise there are 31 options.
                Dropdown dropdown_day = MonoSingletonDontDestroy<GM>.My.GetOrAddComponent<Dropdown>("Dropdown_day");
                dropdown_day.ClearOptions();
                // birthday_Month is read from this instance and birthday_Year through the
                // singleton; both must hold digit strings, because int.Parse reads them.
                if (!string.IsNullOrEmpty(birthday_Month) && !string.IsNullOrEmpty(MonoSingleton<ParentCenterManager>.My.birthday_Year))
                {
                    int count = DateTime.DaysInMonth(int.Parse(MonoSingleton<ParentCenterManager>.My.birthday_Year), int.Parse(MonoSingleton<ParentCenterManager>.My.birthday_Month));
                    List<string> dayList = new List<string>();
                    for (int i = 1; i <= count; i++)
                    {
                        dayList.Add(i.ToString());
                    }
                    dropdown_day.AddOptions(dayList);
                    // The caption falls back to 1 when no birthday is stored; otherwise it keeps
                    // the stored day text.
                    if (string.IsNullOrEmpty(MonoSingletonDontDestroy<ABCGDM>.My.info.data.baby_birthday))
                    {
                        dropdown_day.captionText.text = 1 + "";
                    }
                    else
                    {
                        dropdown_day.captionText.text = MonoSingletonDontDestroy<ABCGDM>.My.info.data.baby_birthday.Split('-')[2];
                    }

                }
                else
                {

                    dropdown_day.ClearOptions();
                    List<string> dayList = new List<string>();
                    for (int i = 1; i <= 31; i++)
                    {
                        dayList.Add(i.ToString());
                    }
                    dropdown_day.AddOptions(dayList);
                    if (string.IsNullOrEmpty(MonoSingletonDontDestroy<ABCGDM>.My.info.data.baby_birthday))
                    {
                        dropdown_day.captionText.text = 1 + "";
                    }
                    else
                    {
                        dropdown_day.captionText.text = MonoSingletonDontDestroy<ABCGDM>.My.info.data.baby_birthday.Split('-')[2];
                    }
                }
            }
            private void InitUserIcon()
            {
                // The sprite is taken as already present on ABCGDM; nothing here loads or
                // downloads it.
                MonoSingletonDontDestroy<GM>.My.GetOrAddComponent<Image>("ButtonHeadPortrait").sprite = MonoSingletonDontDestroy<ABCGDM>.My.userIcon;
            }
            public void GetqrCode()
            {
                MonoSingletonDontDestroy<GM>.My.GetOrAddComponent<Image>("Image_qrcode").sprite = MonoSingletonDontDestroy<ABCGDM>.My.qrcode;
            }
            public void InitVisitorPanel()
            {

            }
            public void InitChildInfoHelpPanel()
            {

            }
            /// <summary>
            /// 设置性别文本
            /// </summary>
            /// <param name="sexID"></param>
            /// <param name="SexText"></param>
            public void SetChildInfoUserSex(int sexID, Text SexText)
            {
                // Same mapping as InitChildSex: 1 writes 男 into the given Text, and any other id
                // writes 女.
                if (sexID == 1)
                {
                    SexText.text = "男";
                }
                else
                {
                    SexText.text = "女";
                }
            }
            /// <summary>
            /// 小孩信息
            /// </summary>
            public void InitChildInfoLevelInfo()
            {

            }
            /// <summary>
            ///  小孩年龄信息
            /// </summary>
            public void InitChildInfoBirthdayInfo()
            {

            }
            private void SetDataforGetList(GetList getList)
            {
                // Summary mode ("4") swaps the caption and shows the day count; the other modes
                // put currentDay before the caption.
                if (currentSearchType == "4")
                {
                    MonoSingletonDontDestroy<GM>.My.GetOrAddComponent<Text>("TextReadText").text = "综合阅读时长";
                    MonoSingletonDontDestroy<GM>.My.GetOrAddComponent<Text>("ReadDays").text = getList.data.info.readDay + "   Days ";
                }
                else
                {
                    MonoSingletonDontDestroy<GM>.My.GetOrAddComponent<Text>("TextReadText").text = currentDay + "     阅读时长";
                }
                string time;
                // Any nonzero time under 60 is shown as 1, so short reading never displays 0. A
                // time of 0 stays "0", and 120 gives "2".
                if (getList.data.info.readTime < 60 && getList.data.info.readTime != 0)
                {
                    time = "1";
                }
                else
                {
                    time = (getList.data.info.readTime / 60).ToString();
                }
                MonoSingletonDontDestroy<GM>.My.GetOrAddComponent<Text>("TextStudyReportMini").text = time;
                // The remaining labels copy readNum, wordNum, readScore and pkScore unchanged.
                MonoSingletonDontDestroy<GM>.My.GetOrAddComponent<Text>("TextStudyBen").text = getList.data.info.readNum.ToString();
                MonoSingletonDontDestroy<GM>.My.GetOrAddComponent<Text>("TextWord").text = getList.data.info.wordNum.ToString();
                MonoSingletonDontDestroy<GM>.My.GetOrAddComponent<Text>("TextFollow").text = getList.data.info.readScore.ToString();
                MonoSingletonDontDestroy<GM>.My.GetOrAddComponent<Text>("TextPK").text = getList.data.info.pkScore.ToString();
            }
            public void CreatDatalOne(GetList getList, int index, GameObject detalOne, Transform parent)
            {
                // The row is instantiated even when book_name is null; in that case it is left
                // exactly as the prefab shows it.
                GameObject Obj_Detal = GameObject.Instantiate(detalOne, parent);

                // Rows rely on the prefab's child order: 0 date, 2 cover, 3 and 4 book name, 5
                // cat_name, 6 score, 7 type icon, 8 the InputBook handler, and 9 the score
                // caption.
                if (getList.data.list[index].book_name != null)
                {
                    Obj_Detal.transform.GetChild(0).GetComponent<Text>().text = SetTime(getList.data.list[index].read_date);
                    Obj_Detal.transform.GetChild(3).GetComponent<Text>().text = getList.data.list[index].book_name;
                    Obj_Detal.transform.GetChild(4).GetComponent<Text>().text = getList.data.list[index].book_name;
                    Obj_Detal.transform.GetChild(5).GetComponent<Text>().text = getList.data.list[index].cat_name;
                    Obj_Detal.transform.GetChild(6).GetComponent<Text>().text = getList.data.list[index].score.ToString() + " 分";
                    // The InputBook component keeps the report id, type and date, so a click can
                    // fetch and label the detail report without the list.
                    Obj_Detal.transform.GetChild(8).GetComponent<InputBook>().repotsn = getList.data.list[index].report_sn;
                    Obj_Detal.transform.GetChild(8).GetComponent<InputBook>().PKorRead = getList.data.list[index].type;
                    Obj_Detal.transform.GetChild(8).GetComponent<InputBook>().mytime = getList.data.list[index].read_date.ToString();

                    if (Obj_Detal != null)
                    {
                        // The cover downloads asynchronously. The callback re-checks Obj_Detal
                        // because Unity's == null is true for destroyed objects, so a row removed
                        // by DestroyDetalGOB before the download ends is skipped instead of
                        // throwing.
                        StartCoroutine(MonoSingletonDontDestroy<GM>.My.DownLoad<Sprite>(null, getList.data.list[index].pic, data =>
                        {
                            if (Obj_Detal != null)
                            {
                                // The same sprite goes to the row and to InputBook, which later
                                // passes it to the detail panel as myImage.
                                Obj_Detal.transform.GetChild(2).GetComponent<Image>().sprite = data.Get<Sprite, SwitchAssets>();
                                Obj_Detal.transform.GetChild(8).GetComponent<InputBook>().myimage = data.Get<Sprite, SwitchAssets>();
                            }
                        }));
                    }
                    // Type 2 gets the gendu icon and the 听读 caption, and type 4 gets the pk icon
                    // and the PK caption; other types keep the prefab's icon and caption.
                    if (getList.data.list[index].type == 2)
                    {
                        Obj_Detal.transform.GetChild(7).GetComponent<Image>().sprite = gendu;
                        Obj_Detal.transform.GetChild(9).GetComponent<Text>().text = "听读分数 :";
                    }
                    else if (getList.data.list[index].type == 4)
                    {
                        Obj_Detal.transform.GetChild(7).GetComponent<Image>().sprite = pk_btn;
                        Obj_Detal.transform.GetChild(9).GetComponent<Text>().text = "PK分数 :";
                    }
                }
            }
            /// <summary>
            /// 键入时间
            /// </summary>
            /// <param name="time"></param>
            /// <returns></returns>
            public string SetTime(int time)
            {
                // Reads the decimal digits of time as YYYYMMDD. The first four pass through as the
                // year, while month and day go through int.Parse to drop leading zeros, so
                // YYYY0305 gives YYYY年3月5日. A number with fewer than eight digits throws
                // IndexOutOfRangeException.
                string result =
                    time.ToString()[0].ToString() +
                            time.ToString()[1].ToString() +
                                time.ToString()[2].ToString() +
                                    time.ToString()[3].ToString() +
                                        "年" +
                                            int.Parse(
                                                (time.ToString()[4].ToString() +
                                                    time.ToString()[5].ToString())
                                                    ).ToString() +
                                                        "月" +
                                                            int.Parse(
                                                                (time.ToString()[6].ToString() +
                                                                    time.ToString()[7].ToString())
                                                                ).ToString() + "日";
                return result;
            }
            /// <summary>
            /// 初始化休息提醒按钮状态
            /// </summary>
            public void InitSettingRestButtonState()
            {
                // A nonzero IntervalTime highlights the object named ButtonRestMini_ followed by
                // that number, so 30 gives ButtonRestMini_30; zero highlights ButtonRestClose_0.
                if (MonoSingletonDontDestroy<ABCGDM>.My.IntervalTime != 0)
                {
                    MonoSingletonDontDestroy<GM>.My.GetOrAddComponent<Image>("ButtonRestMini_" + MonoSingletonDontDestroy<ABCGDM>.My.IntervalTime.ToString(), true).sprite = rest_1_state_1;
                }
                else
                {
                    MonoSingletonDontDestroy<GM>.My.GetOrAddComponent<Image>("ButtonRestClose_" + MonoSingletonDontDestroy<ABCGDM>.My.IntervalTime.ToString(), true).sprite = rest_0_state_1;
                }
            }

            public void SetReadUI(Report reportData, string myTime, Sprite myImage)
            {
                // The score is copied as is. A duration below 60 always shows 1, including 0,
                // unlike SetDataforGetList; 180 gives "3".
                MonoSingletonDontDestroy<GM>.My.GetOrAddComponent<Text>("TextStudyReport_readPanel").text = reportData.data.score.ToString();
                string time;
                if (reportData.data.duration < 60)
                {
                    time = "1";
                }
                else
                {
                    time = (reportData.data.duration / 60).ToString();
                }
                MonoSingletonDontDestroy<GM>.My.GetOrAddComponent<Text>("TextStudytime_readpanel").text = time;
                MonoSingletonDontDestroy<GM>.My.GetOrAddComponent<Text>("TextWord_readPanel").text = reportData.data.book.words_num.ToString();
                // myTime goes through GetDay(string), so it needs at least eight characters laid
                // out as YYYYMMDD.
                MonoSingletonDontDestroy<GM>.My.GetOrAddComponent<Text>("Text_time").text = GetDay(myTime);
                MonoSingletonDontDestroy<GM>.My.GetOrAddComponent<Image>("Image_BookIcon_readPanel").sprite = myImage;
                // The book name fills both the title label and the name label.
                MonoSingletonDontDestroy<GM>.My.GetOrAddComponent<Text>("Text_bookName_readPanel").text = reportData.data.book.book_name;
                MonoSingletonDontDestroy<GM>.My.GetOrAddComponent<Text>("Text_Name_readPanel").text = reportData.data.book.book_name;
                MonoSingletonDontDestroy<GM>.My.GetOrAddComponent<Text>("Text_BookLevel_readPanel").text = reportData.data.book.cat_name;
                MonoSingletonDontDestroy<GM>.My.GetOrAddComponent<Text>("Text_BookScene_readPanel").text = reportData.data.book.scene_name;
            }
            public void SetPKUI(Pk_Report pkReportData, string myTime, Sprite myImage)
            {
                // Writes the same panel labels as SetReadUI, since both report types share the
                // detail panel.
                MonoSingletonDontDestroy<GM>.My.GetOrAddComponent<Text>("TextStudyReport_readPanel").text = pkReportData.data.score.ToString();
                string time;
                if (pkReportData.data.duration < 60)
                {
                    time = "1";
                }
                else
                {
                    time = (pkReportData.data.duration / 60).ToString();
                }
                MonoSingletonDontDestroy<GM>.My.GetOrAddComponent<Text>("TextStudytime_readpanel").text = time;
                MonoSingletonDontDestroy<GM>.My.GetOrAddComponent<Text>("TextWord_readPanel").text = pkReportData.data.book.words_num.ToString();
                // GetReoprtData replaces this summary text right after SetPKUI returns, so the
                // text written there is what stays on screen.
                MonoSingletonDontDestroy<GM>.My.GetOrAddComponent<Text>("Text_Detal").text = "<color=#EBB75BFF>" + MonoSingletonDontDestroy<ABCGDM>.My.info.data.baby_name +
                    "</color>:\n本次完成阅读<color=#EBB75BFF>" + time +
                    "</color>分钟，朗读<color=#EBB75BFF>" + pkReportData.data.book.words_num +
                    "</color>个英文单词，听读平均分<color=#EBB75BFF>" + pkReportData.data.score + "</color>分";
                MonoSingletonDontDestroy<GM>.My.GetOrAddComponent<Text>("Text_time").text = GetDay(myTime);
                MonoSingletonDontDestroy<GM>.My.GetOrAddComponent<Image>("Image_BookIcon_readPanel").sprite = myImage;
                MonoSingletonDontDestroy<GM>.My.GetOrAddComponent<Text>("Text_bookName_readPanel").text = pkReportData.data.book.book_name;
                MonoSingletonDontDestroy<GM>.My.GetOrAddComponent<Text>("Text_Name_readPanel").text = pkReportData.data.book.book_name;
                MonoSingletonDontDestroy<GM>.My.GetOrAddComponent<Text>("Text_BookLevel_readPanel").text = pkReportData.data.book.cat_name;
                MonoSingletonDontDestroy<GM>.My.GetOrAddComponent<Text>("Text_BookScene_readPanel").text = pkReportData.data.book.scene_name;
            }
            /// <summary>
            /// 获取具体的阅读信息（绘本）
            /// </summary>
            /// <param name="repotsn"></param>
            /// <param name="pkOrRead"></param>
            /// <param name="pkReportData"></param>
            /// <param name="reportData"></param>
            /// <returns></returns>
            public IEnumerator GetReoprtData(string repotsn, int pkOrRead, Pk_Report pkReportData, Report reportData, Sprite myImage, string myReadtime, string myTime)
            {
                // pkOrRead picks the report: 4 loads a PK report, 2 a read report, and any other
                // value does nothing. The callbacks overwrite the pkReportData and reportData
                // arguments, so the code after each yield depends on the callback having run by
                // then.
                if (pkOrRead == 4)
                {
                    // Content_pkshow is looked up before the request, so the page rows can be
                    // rebuilt as soon as the data arrives.
                    Transform parentTF = MonoSingletonDontDestroy<GM>.My.GetOrAddComponent<Transform>("Content_pkshow");
                    yield return MonoSingletonDontDestroy<GARTARIX>.My.GetPKReport(repotsn, data =>
                    {
                        pkReportData = data.Get<Pk_Report, SwitchJson>();
                        // Showing Down_PK here pairs with InputBook, which hides both bottom
                        // groups when the panel opens.
                        MonoSingletonDontDestroy<GM>.My.SetGameObjectSelfActive("Down_PK", true);
                    });
                    SetPKUI(pkReportData, myTime, myImage);
                    string time;
                    if (pkReportData.data.duration < 60)
                    {
                        time = "1";
                    }
                    else
                    {
                        time = (pkReportData.data.duration / 60).ToString();
                    }
                    // Unlike the read branch, the child's name here comes from the report itself,
                    // not from ABCGDM's info.
                    MonoSingletonDontDestroy<GM>.My.GetOrAddComponent<Text>("Text_Detal").text = "<color=#FFa900>" + pkReportData.data.baby_name +
                        "</color>:\n本次完成阅读<color=#FFa900>" + time +
                        "</color>分钟，朗读<color=#FFa900>" + pkReportData.data.book.words_num +
                        "</color>个英文单词，PK平均分<color=#FFa900>" + pkReportData.data.score + "</color>分";

                    // Old page rows are destroyed before new ones are made. Destroy defers removal
                    // to the end of the frame, so counting up with GetChild(i) still visits every
                    // old child.
                    for (int i = 0; i < parentTF.childCount; i++)
                    {
                        Destroy(parentTF.GetChild(i).gameObject);
                    }
                    GameObject PK_reportobj = Resources.Load<GameObject>("PK_report");
                    // One PK_report row per page: child 0 gets the page text, child 2 the score,
                    // and child 1 a tint taken from three score bands.
                    for (int i = 0; i < pkReportData.data.book.bookpages.Count; i++)
                    {
                        GameObject PK_report = Instantiate(PK_reportobj, parentTF);
                        PK_report.transform.GetChild(0).GetComponent<Text>().text = pkReportData.data.book.bookpages[i].page_content;
                        PK_report.transform.GetChild(2).GetComponent<Text>().text = pkReportData.data.book.bookpages[i].score.ToString();
                        // The bands are 60 or less, above 60 and below 85, and 85 or more, so 60
                        // falls in the first band and 85 in the third; exactly one branch matches
                        // any score.
                        if (pkReportData.data.book.bookpages[i].score <= 60)
                        {
                            PK_report.transform.GetChild(1).GetComponent<Image>().color = new Color(0f, 0.7f, 0.83f);
                        }
                        if (pkReportData.data.book.bookpages[i].score > 60 && pkReportData.data.book.bookpages[i].score < 85)
                        {
                            PK_report.transform.GetChild(1).GetComponent<Image>().color = new Color(0.47f, 0.68f, 0.33f);
                        }
                        if (pkReportData.data.book.bookpages[i].score >= 85)
                        {
                            PK_report.transform.GetChild(1).GetComponent<Image>().color = new Color(0.57f, 0.33f, 0.68f);
                        }
                    }
                }
                if (pkOrRead == 2)
                {
                    // Same pattern for a read report: the callback stores the parsed Report and
                    // shows the Down_read group.
                    yield return MonoSingletonDontDestroy<GARTARIX>.My.GetReport(repotsn, data =>
                    {
                        reportData = data.Get<Report, SwitchJson>();
                        MonoSingletonDontDestroy<GM>.My.SetGameObjectSelfActive("Down_read", true);
                    });
                    // SetReadUI fills the shared labels first; the summary and word list below
                    // then overwrite Text_Detal and set Text_wordDatel.
                    SetReadUI(reportData, myTime, myImage);
                    string time;
                    if (reportData.data.duration < 60)
                    {
                        time = "1";
                    }
                    else
                    {
                        time = (reportData.data.duration / 60).ToString();
                    }
                    MonoSingletonDontDestroy<GM>.My.GetOrAddComponent<Text>("Text_Detal").text = "<color=#EBB75BFF>" + MonoSingletonDontDestroy<ABCGDM>.My.info.data.baby_name +
                            "</color>:\n本次完成阅读<color=#EBB75BFF>" + time +
                            "</color>分钟，朗读<color=#EBB75BFF>" + reportData.data.book.words_num +
                            "</color>个英文单词，听读平均分<color=#EBB75BFF>" + reportData.data.score + "</color>分";
                    string detal = null;
                    // Joins storyWords with a full-width comma, so cat, dog, sun becomes
                    // cat，dog，sun. An empty list leaves detal null, so only the color tags are
                    // written.
                    for (int i = 0; i < reportData.data.book.storyWords.Count; i++)
                    {
                        detal += reportData.data.book.storyWords[i];
                        if (i != reportData.data.book.storyWords.Count - 1)
                        {
                            detal += "，";
                        }
                    }
                    MonoSingletonDontDestroy<GM>.My.GetOrAddComponent<Text>("Text_wordDatel").text = "<color=#EBB75BFF>" + detal + "</color>";
                }

            }

            /// <summary>
            /// 加载注册场景
            /// </summary>
            public void LoadingTheRegster()
            {
            }
            public void InitPanelList()
            {
                // Dictionary.Add throws on a repeated key, so this must run once per instance.
                // SetPanelMoveIn and SetPanelMoveOut look panels up here and throw
                // KeyNotFoundException for any other name.
                panelDic.Add("Panel_ChildrenInformation", MonoSingletonDontDestroy<GM>.My.GetGameObject("Panel_ChildrenInformation"));
                panelDic.Add("Panel_LearningReport", MonoSingletonDontDestroy<GM>.My.GetGameObject("Panel_LearningReport"));
                panelDic.Add("Panel_ReadDetal", MonoSingletonDontDestroy<GM>.My.GetGameObject("Panel_ReadDetal"));
                panelDic.Add("Panel_AccountManagement", MonoSingletonDontDestroy<GM>.My.GetGameObject("Panel_AccountManagement"));
                panelDic.Add("Panel_Setting", MonoSingletonDontDestroy<GM>.My.GetGameObject("Panel_Setting"));
                panelDic.Add("Panel_AbortUs", MonoSingletonDontDestroy<GM>.My.GetGameObject("Panel_AbortUs"));
            }

            /// <summary>
            /// 跳转登录界面
            /// </summary>
            public void ButtonGotoLogin()
            {
                // Confirm clears the stored player data before loading the Register scene; cancel
                // is an empty action.
                MonoSingletonDontDestroy<GM>.My.popUICore.InstantiatePopUI(EPopUI.MidiumPopUI, DrasaZa.Apply.Pop.EDestoryType.All, 0f, string.Empty, "是否退出登录？",
    () => { MonoSingletonDontDestroy<ABCGDM>.My.ClearPlayerInfoData(); MonoSingletonDontDestroy<GM>.My.LoadNextScene("Register"); }, "确认",
() => { }, "取消",
null, null);
            }
            /// <summary>
            /// 点击 帮助
            /// </summary>
            public void ButtonOpenHelpPanel()
            {
                // Logs the click before the help panel is shown.
                MonoSingletonDontDestroy<GARTARIX>.My.SetTalkingDataEvent("ParentCenter", "ButtonOpenHelpPanel");
                MonoSingletonDontDestroy<GM>.My.SetGameObjectSelfActive("Panel_help", true);
            }
            /// <summary>
            /// 关闭 帮助
            /// </summary>
            public void ButtonCloseHelpPanel()
            {
                MonoSingletonDontDestroy<GM>.My.SetGameObjectSelfActive("Panel_help", false);
            }
            public void SaveChildInfoButton()
            {
            }
            /// <summary>
            /// 获取列表
            /// </summary>
            /// <returns></returns>
            public IEnumerator GetReportList(bool isfirst)
            {
                // Waits for the list request, then fills the summary labels from
                // ABCGDM.My.getList.
                yield return GetListData();
                SetDataforGetList(MonoSingletonDontDestroy<ABCGDM>.My.getList);
                // On later loads, StopAllCoroutines halts this component's earlier routines, such
                // as a SetDetalData still adding rows or pending cover downloads. The new
                // SetDetalData starts after that call, so it is not stopped itself.
                // UnloadUnusedAssets then frees assets that are no longer referenced.
                if (!isfirst)
                {
                    StopAllCoroutines();
                    Resources.UnloadUnusedAssets();
                }
                StartCoroutine(SetDetalData(MonoSingletonDontDestroy<ABCGDM>.My.getList));
            }
            /// <summary>
            /// 查询日
            /// </summary>
            public void InputDay()
            {
                // Sets daily mode before the timeline is built; the next GetReportList uses it.
                this.currentSearchType = "1";
                var TimeLineOne = Resources.Load<GameObject>("timeline");
                Transform ContentDay = MonoSingletonDontDestroy<GM>.My.GetGameObject("ContentDay").transform;
                SetDaysLineUI(TimeLineOne);
                // currentDay becomes the newest day's read_date; with no days it keeps its
                // previous value.
                if (MonoSingletonDontDestroy<ABCGDM>.My.getReadTime.data.Days.Count != 0)
                    currentDay = MonoSingletonDontDestroy<ABCGDM>.My.getReadTime.data.Days[MonoSingletonDontDestroy<ABCGDM>.My.getReadTime.data.Days.Count - 1].read_date;
            }
            /// <summary>
            ///  设置天时间线
            /// </summary>
            /// <param name="time"></param>
            public void SetDaysLineUI(GameObject time)
            {
                // Shows at most the last seven entries: with 10 days, i runs from 3 to 9, and with
                // 4 it runs from 0 to 3.
                int itemShownum;
                //生成时间线
                if (MonoSingletonDontDestroy<ABCGDM>.My.getReadTime.data.Days.Count > 7)
                    itemShownum = 7;
                else
                    itemShownum = MonoSingletonDontDestroy<ABCGDM>.My.getReadTime.data.Days.Count;
                for (int i = MonoSingletonDontDestroy<ABCGDM>.My.getReadTime.data.Days.Count - itemShownum; i < MonoSingletonDontDestroy<ABCGDM>.My.getReadTime.data.Days.Count; i++)
                {
                    GameObject textUI = GameObject.Instantiate(time, MonoSingletonDontDestroy<GM>.My.GetGameObject("ContentDay").transform);
                    // read_date is split on '/' and its second and third parts are joined, so a
                    // value a/b/c shows b/c; each entry needs at least two slashes.
                    textUI.transform.GetChild(0).GetComponent<Text>().text = MonoSingletonDontDestroy<ABCGDM>.My.getReadTime.data.Days[i].read_date.Split('/')[1] +
                                                                            "/" +
                                                                            MonoSingletonDontDestroy<ABCGDM>.My.getReadTime.data.Days[i].read_date.Split('/')[2];
                    textUI.transform.GetChild(3).GetComponent<TimeLineInput>().mytime = MonoSingletonDontDestroy<ABCGDM>.My.getReadTime.data.Days[i].read_date;
                    // Any entry whose label matches the newest entry's label is shown as 今天
                    // instead.
                    if (textUI.transform.GetChild(0).GetComponent<Text>().text == MonoSingletonDontDestroy<ABCGDM>.My.getReadTime.data.Days[MonoSingletonDontDestroy<ABCGDM>.My.getReadTime.data.Days.Count - 1].read_date.Split('/')[1] +
                                                                            "/" +
                                                                            MonoSingletonDontDestroy<ABCGDM>.My.getReadTime.data.Days[MonoSingletonDontDestroy<ABCGDM>.My.getReadTime.data.Days.Count - 1].read_date.Split('/')[2])
                        textUI.transform.GetChild(0).GetComponent<Text>().text = "今天";
                    // fillAmount is reset, then set to read_time/3600 when nonzero, so 1800 gives
                    // 0.5. Unity clamps Image.fillAmount to the range 0 to 1, so 7200 fills the
                    // bar.
                    textUI.transform.GetChild(2).GetComponent<Image>().fillAmount = 0;
                    if (MonoSingletonDontDestroy<ABCGDM>.My.getReadTime.data.Days[i].read_time != 0)
                    {
                        textUI.transform.GetChild(2).GetComponent<Image>().fillAmount = (float)MonoSingletonDontDestroy<ABCGDM>.My.getReadTime.data.Days[i].read_time / 60 / 60;
                    }
                }
            }
            /// <summary>
            /// 查寻周
            /// </summary>
            public void InputWeek()
            {
                // Only sets weekly mode and rebuilds the timeline; no list request is made until
                // an entry is clicked.
                this.currentSearchType = "2";
                var TimeLineOne = Resources.Load<GameObject>("timeline");
                Transform ContentDay = MonoSingletonDontDestroy<GM>.My.GetGameObject("ContentDay").transform;
                SetWeekLineUI(TimeLineOne);
            }
            /// <summary>
            /// 设置周时间线
            /// </summary>
            /// <param name="time"></param>
            public void SetWeekLineUI(GameObject time)
            {
                int itemShownum;
                //生成时间线
                if (MonoSingletonDontDestroy<ABCGDM>.My.getReadTime.data.Weeks.Count > 7)
                    itemShownum = 7;
                else
                    itemShownum = MonoSingletonDontDestroy<ABCGDM>.My.getReadTime.data.Weeks.Count;
                for (int i = MonoSingletonDontDestroy<ABCGDM>.My.getReadTime.data.Weeks.Count - itemShownum; i < MonoSingletonDontDestroy<ABCGDM>.My.getReadTime.data.Weeks.Count; i++)
                {
                    GameObject textUI = GameObject.Instantiate(time, MonoSingletonDontDestroy<GM>.My.GetGameObject("ContentDay").transform);
                    // A fixed year prefix and its slash are replaced by a space for the label; a
                    // read_date without that prefix is shown in full.
                    textUI.transform.GetChild(0).GetComponent<Text>().text = MonoSingletonDontDestroy<ABCGDM>.My.getReadTime.data.Weeks[i].read_date.Replace("2018/", " ");
                    textUI.transform.GetChild(3).GetComponent<TimeLineInput>().mytime = MonoSingletonDontDestroy<ABCGDM>.My.getReadTime.data.Weeks[i].read_date;
                    // The entry matching the newest week's label is shown as 本周.
                    if (textUI.transform.GetChild(0).GetComponent<Text>().text == MonoSingletonDontDestroy<ABCGDM>.My.getReadTime.data.Weeks[MonoSingletonDontDestroy<ABCGDM>.My.getReadTime.data.Weeks.Count - 1].read_date.Replace("2018/", " "))
                        textUI.transform.GetChild(0).GetComponent<Text>().text = "本周";
                    textUI.transform.GetChild(2).GetComponent<Image>().fillAmount = 0;
                    if (MonoSingletonDontDestroy<ABCGDM>.My.getReadTime.data.Weeks[i].read_time != 0)
                    {
                        // The week bar uses read_time/18000, so 9000 gives 0.5.
                        textUI.transform.GetChild(2).GetComponent<Image>().fillAmount = (float)MonoSingletonDontDestroy<ABCGDM>.My.getReadTime.data.Weeks[i].read_time / 300 / 60;
                    }
                }
            }
            /// <summary>
            /// 查询月
            /// </summary>
            public void InputMonth()
            {
                // Only sets monthly mode and rebuilds the timeline, as in InputWeek.
                this.currentSearchType = "3";
                var TimeLineOne = Resources.Load<GameObject>("timeline");
                Transform ContentDay = MonoSingletonDontDestroy<GM>.My.GetGameObject("ContentDay").transform;
                SetMonthLineUI(TimeLineOne);
            }
            /// <summary>
            /// 生成月的时间线UI
            /// </summary>
            /// <param name="time"></param>
            public void SetMonthLineUI(GameObject time)
            {
                int itemShownum;
                //生成时间线
                if (MonoSingletonDontDestroy<ABCGDM>.My.getReadTime.data.Months.Count > 7)
                    itemShownum = 7;
                else
                    itemShownum = MonoSingletonDontDestroy<ABCGDM>.My.getReadTime.data.Months.Count;
                for (int i = MonoSingletonDontDestroy<ABCGDM>.My.getReadTime.data.Months.Count - itemShownum; i < MonoSingletonDontDestroy<ABCGDM>.My.getReadTime.data.Months.Count; i++)
                {
                    GameObject textUI = GameObject.Instantiate(time, MonoSingletonDontDestroy<GM>.My.GetGameObject("ContentDay").transform);
                    // The label is the second '/' part followed by 月, so a/b/c shows b月; the
                    // newest entry's match shows 本月.
                    textUI.transform.GetChild(0).GetComponent<Text>().text = MonoSingletonDontDestroy<ABCGDM>.My.getReadTime.data.Months[i].read_date.Split('/')[1] + "月";
                    textUI.transform.GetChild(3).GetComponent<TimeLineInput>().mytime = MonoSingletonDontDestroy<ABCGDM>.My.getReadTime.data.Months[i].read_date;
                    if (textUI.transform.GetChild(0).GetComponent<Text>().text == MonoSingletonDontDestroy<ABCGDM>.My.getReadTime.data.Months[MonoSingletonDontDestroy<ABCGDM>.My.getReadTime.data.Months.Count - 1].read_date.Split('/')[1] + "月")
                        textUI.transform.GetChild(0).GetComponent<Text>().text = "本月";
                    textUI.transform.GetChild(2).GetComponent<Image>().fillAmount = 0;
                    if (MonoSingletonDontDestroy<ABCGDM>.My.getReadTime.data.Months[i].read_time != 0)
                    {
                        // The month bar uses read_time/72000, so 36000 gives 0.5.
                        textUI.transform.GetChild(2).GetComponent<Image>().fillAmount = (float)MonoSingletonDontDestroy<ABCGDM>.My.getReadTime.data.Months[i].read_time / 1200 / 60;
                    }
                }
            }
            /// <summary>
            /// 查询总和
            /// </summary>
            public void inputSum()
            {
                // Shows the summary scroll view; ButtonForDate hides it again before switching to
                // any other mode.
                MonoSingletonDontDestroy<GM>.My.SetGameObjectSelfActive("ScrollViewStudyReportdAll", true);
                this.currentSearchType = "4";
                StartCoroutine(InitSum());

            }
            /// <summary>
            /// 物体移动
            /// </summary>
            /// <param name="MoveOBJ"></param>
            /// <param name="EndPos"></param>
            /// <param name="time"></param>
            public void SetOBJMove(GameObject MoveOBJ, Transform EndPos, float time)
            {
                // Tweens only the x of the world position toward EndPos over time seconds with
                // InOutCirc easing; y and z stay where they are.
                MoveOBJ.transform.DOMoveX(EndPos.position.x, time).SetEase(Ease.InOutCirc);
            }
            /// <summary>
            /// 设置Panel入场动画
            /// </summary>
            /// <param name="panelName"></param>
            public void SetPanelMoveIn(string panelName)
            {
                // Panels slide in to the Position marker and out to PanelStart, taking 0.2 s each
                // way.
                SetOBJMove(panelDic[panelName], MonoSingletonDontDestroy<GM>.My.GetOrAddComponent<Transform>("Position"), 0.2f);
            }
            /// <summary>
            /// 设置Panel出场动画
            /// </summary>
            /// <param name="panelName"></param>
            public void SetPanelMoveOut(string panelName)
            {
                SetOBJMove(panelDic[panelName], MonoSingletonDontDestroy<GM>.My.GetOrAddComponent<Transform>("PanelStart"), 0.2f);
            }
            /// <summary>
            /// 设置标题
            /// </summary>
            public void SetTital(GameObject button)
            {
                // The title comes from the button's first child Text, so each main button needs
                // one at child 0.
                MonoSingletonDontDestroy<GM>.My.GetOrAddComponent<Text>("Text_tital").text = button.transform.GetChild(0).GetComponent<Text>().text;
            }

            /// <summary>
            /// 数据初始化总和
            /// </summary>
            /// <returns></returns>
            public IEnumerator InitSum()
            {
                // Runs the list refresh as a separate coroutine and waits for it; passing false
                // lets GetReportList stop earlier row fillers.
                yield return StartCoroutine(GetReportList(false));
            }
            public void InitCid(int LevelDropDpwnValue)
            {
                // Cid is the grade index plus 3, so index 0 stores 3 and index 6 stores 9.
                // SetChildInfo calls this right after starting the upload, without waiting for its
                // result.
                MonoSingletonDontDestroy<ABCGDM>.My.Cid = LevelDropDpwnValue + 3;
            }
            /// <summary>
            /// 清除content
            /// </summary>
            public void ClearContent()
            {
                // Clears only the timeline container ContentDay; detail rows in Content_Detal are
                // removed by DestroyDetalGOB or ButtonForDate. Destroy is deferred, so indexing by
                // i still reaches every child.
                GameObject Content_DetalTF = MonoSingletonDontDestroy<GM>.My.GetGameObject("ContentDay");
                for (int i = 0; i < Content_DetalTF.transform.childCount; i++)
                {
                    Destroy(Content_DetalTF.transform.GetChild(i).gameObject);
                }
            }
            /// <summary>
            /// 点击时间轴
            /// </summary>
            /// <param name="mytime"></param>
            /// <returns></returns>
            public IEnumerator InputTimeLineGetData(string mytime)
            {
                // The clicked time becomes both the caption label and the search time for the next
                // list query.
                this.currentDay = mytime;
                this.userInputNeedSearchTime = mytime;
                yield return GetReportList(false);
            }

            public IEnumerator SetDetalData(GetList getList)
            {
                GameObject datalOne = Resources.Load<GameObject>("Button_Detal");
                Transform ParentTF = MonoSingletonDontDestroy<GM>.My.GetOrAddComponent<Transform>("Content_Detal");
                // Rows are made a few per frame: the routine yields after indices 3, 6, 9 and so
                // on, so the first frame makes rows 0 to 3 and each later frame makes three.
                for (int i = 0; i < getList.data.list.Count; i++)
                {
                    if (getList.data.list.Count == 0)
                    {
                        break;
                    }
                    CreatDatalOne(getList, i, datalOne, ParentTF);
                    if (i % 3 == 0 && i != 0)
                    {
                        yield return null;
                    }
                }
            }
            /// <summary>
            /// 设置休息时间
            /// </summary>
            /// <param name="restTime"></param>
            public void SetSettingRestTime(int restTime)
            {
                // The event name carries the value, for example SettingRestTime15.
                MonoSingletonDontDestroy<GARTARIX>.My.SetTalkingDataEvent("ParentCenter", "SettingRestTime" + restTime);
                // 0 turns reminders off and stores 0; any other value becomes the new interval and
                // turns them on. InitSettingRestButtonState reads ABCGDM.IntervalTime the next
                // time the scene starts.
                if (restTime != 0)
                {
                    MonoSingletonDontDestroy<GARTARIX>.My.RestMonitoring.intervalTime = restTime;
                    MonoSingletonDontDestroy<GARTARIX>.My.RestMonitoring.IfOpenSwitch = true;
                    MonoSingletonDontDestroy<ABCGDM>.My.IntervalTime = restTime;
                }
                else
                {
                    MonoSingletonDontDestroy<GARTARIX>.My.RestMonitoring.IfOpenSwitch = false;
                    MonoSingletonDontDestroy<ABCGDM>.My.IntervalTime = 0;
                }
            }
            /// <summary>
            /// 设置表对应的休息按钮
            /// </summary>
            /// <param name="clickButtonName"></param>
            public void SetSettingRestButton(string clickButtonName)
            {
                // Each listed button is compared by name with the clicked one. The clicked one
                // gets the selected sprite and the others the default one, with the close style
                // used wherever the part of the name after '_' is "0". Every name needs an
                // underscore.
                for (int i = 0; i < restButtonList.Count; i++)
                {
                    if (restButtonList[i].name == clickButtonName)
                    {
                        if (clickButtonName.Split('_')[1] == "0")
                        {
                            restButtonList[i].GetComponent<Image>().sprite = rest_0_state_1;
                        }
                        else
                        {
                            restButtonList[i].GetComponent<Image>().sprite = rest_1_state_1;
                        }
                    }
                    else
                    {
                        if (restButtonList[i].name.Split('_')[1] == "0")
                        {
                            restButtonList[i].GetComponent<Image>().sprite = rest_0_state_0;
                        }
                        else
                        {
                            restButtonList[i].GetComponent<Image>().sprite = rest_1_state_0;
                        }
                    }
                }
            }
            public void ButtonForDate(string memberName)
            {
                // Every mode starts by hiding the summary view; only ButtonSum shows it again,
                // through inputSum.
                MonoSingletonDontDestroy<GM>.My.SetGameObjectSelfActive("ScrollViewStudyReportdAll", false);
                switch (memberName)
                {
                    // Day, week and month only rebuild the timeline from the read-time data
                    // already held; they leave the detail rows in place and fetch nothing.
                    case "ButtonDay":
                        ClearContent();
                        InputDay();
                        break;
                    case "ButtonWeek":
                        ClearContent();
                        InputWeek();
                        break;
                    case "ButtonMouth":
                        ClearContent();
                        InputMonth();
                        break;
                    case "ButtonSum":
                        // The summary case destroys the detail rows after a 0.1 s delay, then
                        // clears the timeline and refetches in mode 4.
                        Transform Content_Detal = MonoSingletonDontDestroy<GM>.My.GetOrAddComponent<Transform>("Content_Detal");
                        for (int i = 0; i < Content_Detal.childCount; i++)
                        {
                            Destroy(Content_Detal.GetChild(i).gameObject, 0.1f);
                        }
                        ClearContent();
                        inputSum();
                        break;
                }
            }

            public void ButtonInputTimeLine(string mytime, GameObject gameObject)
            {
                // The previous entry's parent child 2 gets the plain line sprite unless it is the
                // same entry; the clicked entry then gets the selected sprite.
                if (currentinputline != null)
                {
                    if (currentinputline != gameObject)
                        currentinputline.transform.parent.GetChild(2).GetComponent<Image>().sprite = Resources.Load<Sprite>("zengzhang_line");
                }
                gameObject.transform.parent.GetChild(2).GetComponent<Image>().sprite = Resources.Load<Sprite>("zengzhang_line_sel");

                currentinputline = gameObject;
                // An empty mytime only moves the highlight; otherwise the old detail rows are
                // destroyed and the list for that time is fetched.
                if (!string.IsNullOrEmpty(mytime))
                {
                    GameObject Content_DetalTF = MonoSingletonDontDestroy<GM>.My.GetGameObject("Content_Detal");
                    DestroyDetalGOB(Content_DetalTF);
                    currentInputTime = mytime;
                    StartCoroutine(InputTimeLineGetData(mytime));//添加数据
                }
            }

            /// <summary>
            /// 更新孩子信息
            /// </summary>
            /// <param name="birthday"></param>
            /// <param name="name"></param>
            /// <param name="sex"></param>
            /// <param name="grade"></param>
            /// <param name="schoolType"></param>
            /// <returns></returns>
            public IEnumerator UploadBabyInfo(string birthday, string name, string sex, string grade, string schoolType)
            {
                // The extra "0" is passed after schoolType as given, and the parsed result is
                // stored on ABCGDM for GetEditBabyInfo to check.
                yield return MonoSingletonDontDestroy<GARTARIX>.My.PostEditBabyInfo(birthday, name, sex, grade, schoolType, "0", data =>
                {
                    MonoSingletonDontDestroy<ABCGDM>.My.edit_Baby_Info = data.Get<Edit_Baby_Info, SwitchJson>();
                });
            }
            /// <summary>
            /// 保存设置里的孩子信息
            /// </summary>
            public void SetChildInfo()
            {
                // The name is checked first: a rejected name returns before the TalkingData label
                // event, the upload and the Cid update.
                MonoSingletonDontDestroy<GARTARIX>.My.SetTalkingDataEvent("ParentCenter", "ChildInfo_Save");
                string name = MonoSingletonDontDestroy<GM>.My.GetOrAddComponent<InputField>("InputFieldNameChildrenInformation").text;
                if (!VerifyChildName(name))
                {
                    return;
                }
                TalkingDataPlugin.TrackEventWithLabel("TDEvent_userInfo_modifyInformation", "default");
                // Sex is read back from the label: 男 gives 1, 女 gives 2, and anything else 0.
                string sexStr = MonoSingletonDontDestroy<GM>.My.GetOrAddComponent<Text>("Text_Sex").text;
                int sexInt = 0;
                if (sexStr == "男")
                {
                    sexInt = 1;
                }
                else if (sexStr == "女")
                {
                    sexInt = 2;
                }
                Dropdown dropdown = MonoSingletonDontDestroy<GM>.My.GetOrAddComponent<Dropdown>("DropdownPreschoolChildrenInformation");
                int grade = dropdown.value;
                // The birthday is sent as the three captions joined by '-', either as loaded, such
                // as YYYY-06-09, or after a dropdown change, such as YYYY-6-9. member_id is passed
                // as a string.
                StartCoroutine(GetEditBabyInfo(Dropdown_year.captionText.text + "-" + Dropdown_month.captionText.text + "-" + Dropdown_day.captionText.text, name, sexInt.ToString(),
                    grade.ToString(), MonoSingletonDontDestroy<ABCGDM>.My.info.data.member_id.ToString(), "0"));
                InitCid(grade);
            }
            /// <summary>
            /// 切换音效开关
            /// </summary>
            /// <param name="gameObject"></param>
            public void ButtonAudioSound(GameObject gameObject)
            {
                MonoSingletonDontDestroy<GARTARIX>.My.SetTalkingDataEvent("ParentCenter", "SettingAudioSound");
                // The current state is read from the label: 开 means on, so the press turns it off,
                // stores 0 and sets volume 0 for the name of GARTARIX's GameObject. Otherwise the
                // same steps run with 1.
                if (MonoSingletonDontDestroy<GM>.My.GetOrAddComponent<Text>("Text_AudioSwitch").text == "开")
                {
                    MonoSingletonDontDestroy<ABCGDM>.My.AudioSwitchValue = 0;
                    MonoSingletonDontDestroy<GM>.My.GetOrAddComponent<Image>(gameObject).sprite = sprite2;
                    MonoSingletonDontDestroy<GM>.My.GetOrAddComponent<Text>("Text_AudioSwitch").text = "关";
                    MonoSingletonDontDestroy<GM>.My.SetVolume(MonoSingletonDontDestroy<GARTARIX>.My.gameObject.name, 0);
                }
                else
                {
                    MonoSingletonDontDestroy<ABCGDM>.My.AudioSwitchValue = 1;
                    MonoSingletonDontDestroy<GM>.My.GetOrAddComponent<Image>(gameObject).sprite = sprite1;
                    MonoSingletonDontDestroy<GM>.My.GetOrAddComponent<Text>("Text_AudioSwitch").text = "开";
                    MonoSingletonDontDestroy<GM>.My.SetVolume(MonoSingletonDontDestroy<GARTARIX>.My.gameObject.name, 1);
                }
            }
            /// <summary>
            ///  按钮休息时间设置
            /// </summary>
            /// <param name="gameObject"></param>
            public void ButtonRestTime(GameObject gameObject)
            {
                // The name must end in '_' and a number: a name like ButtonRestMini_30 highlights
                // that button and sets a 30 interval. A non-numeric part throws FormatException.
                SetSettingRestButton(gameObject.name);
                SetSettingRestTime(int.Parse(gameObject.name.Split('_')[1]));
            }
            /// <summary>
            ///儿童性别设置
            /// </summary>
            /// <param name="gameObject"></param>
            public void ButtonSetSex(GameObject gameObject)
            {
                // Only an object named Image_Boy sets 男; any other object sets 女.
                if (gameObject.name == "Image_Boy")
                {
                    MonoSingletonDontDestroy<GM>.My.GetOrAddComponent<Text>("Text_Sex").text = "男";
                }
                else
                {
                    MonoSingletonDontDestroy<GM>.My.GetOrAddComponent<Text>("Text_Sex").text = "女";
                }
            }

            /// <summary>
            /// 上传孩子信息并提示结果
            /// </summary>
            /// <param name="birthday"></param>
            /// <param name="name"></param>
            /// <param name="sex"></param>
            /// <param name="grade"></param>
            /// <param name="member_id"></param>
            /// <param name="schoolType"></param>
            /// <returns></returns>
            public IEnumerator GetEditBabyInfo(string birthday, string name, string sex, string grade, string member_id, string schoolType)
            {
                // Waits for the upload, then checks msg: only the exact text success counts. On
                // success the advice reads levelName[grade], so grade must parse to a number from
                // 0 to 6.
                yield return UploadBabyInfo(birthday, name, sex, grade, schoolType);
                if (MonoSingletonDontDestroy<ABCGDM>.My.edit_Baby_Info.msg == "success")
                {
                    MonoSingletonDontDestroy<GM>.My.popUICore.InstantiatePopUI(EPopUI.SmallPopUI, DrasaZa.Apply.Pop.EDestoryType.First, 0.5f, "保存成功！", "\n根据您的信息，推荐您从" + levelName[int.Parse(grade)] + "开始学习", () => { }, "确认", null, null);
                }
                else
                {
                    MonoSingletonDontDestroy<GM>.My.popUICore.InstantiatePopUI(EPopUI.SmallPopUI, DrasaZa.Apply.Pop.EDestoryType.First, 0.5f, "保存失败", "您输入的格式有误", () => { }, "确认", null, null);

                }
            }

            /// <summary>
            /// 跳转对应的学习界面（道具或者绘本）
            /// </summary>
            /// <param name="repotsn"></param>
            public void InputBook(string repotsn, int pkOrRead, Pk_Report pkReportData, Report reportData, Sprite myImage, string myReadtime, string myTime)
            {
                MonoSingletonDontDestroy<GARTARIX>.My.SetTalkingDataEvent("ParentCenter", "LearnDetal");
                // pkOrRead 0 is ignored entirely, with no panel change.
                if (pkOrRead != 0)
                {
                    TalkingDataPlugin.TrackEventWithLabel("TDEvent_report_particulars", "default");
                    StartCoroutine(GetReoprtData(repotsn, pkOrRead, pkReportData, reportData, myImage, myReadtime, myTime));
                    // The panel slides in while the report loads. Both bottom groups are hidden
                    // here, and GetReoprtData shows the one that matches the loaded type.
                    SetPanelMoveIn("Panel_ReadDetal");
                    currentPanelName = "Panel_ReadDetal";
                    MonoSingletonDontDestroy<GM>.My.GetOrAddComponent<Text>("Text_tital").text = "读物信息";
                    MonoSingletonDontDestroy<GM>.My.SetGameObjectSelfActive("Down_read", false);
                    MonoSingletonDontDestroy<GM>.My.SetGameObjectSelfActive("Down_PK", false);
                }
            }

            /// <summary>
            /// 进入对应小面板
            /// </summary>
            public void Button_Main(string buttonName)
            {
                // Only entering the learning report sends this extra TalkingData event.
                if (buttonName == "Button_LearningReport")
                {
                    TalkingDataPlugin.TrackEventWithLabel("TDEvent_report_enterReport", "default");
                }
                currentInputButtonName = buttonName;
                SetTital(MonoSingletonDontDestroy<GM>.My.GetGameObject(buttonName));
                // The panel name is Panel_ plus the part after the first underscore, so
                // Button_Setting gives Panel_Setting, which must be a panelDic key.
                currentPanelName = "Panel_" + currentInputButtonName.Split('_')[1];
                TalkingDataPlugin.TrackPageBegin("ParentCenterPanel" + currentPanelName);
                SetPanelMoveIn(currentPanelName);
                // The main button column slides to ButtonMove over 0.3 s; Button_GoBack returns it
                // to Position.
                SetOBJMove(MonoSingletonDontDestroy<GM>.My.GetGameObject("Buttons"), MonoSingletonDontDestroy<GM>.My.GetGameObject("ButtonMove").transform, 0.3f);
            }
            /// <summary>
            /// 返回主界面
            /// </summary>
            public void Button_GoBack()
            {
                // Back walks one level: from the detail panel to the learning report, from any
                // other panel to the main buttons, and with no panel open it leaves for
                // LibraryScene.
                if (!string.IsNullOrEmpty(currentPanelName))
                {
                    TalkingDataPlugin.TrackPageEnd("ParentCenterPanel" + currentPanelName);
                    SetPanelMoveOut(currentPanelName);
                    // Returning from detail leaves the report panel in place, and the main buttons
                    // stay aside until the report panel itself is left.
                    if (currentPanelName == "Panel_ReadDetal")
                    {
                        MonoSingletonDontDestroy<GM>.My.GetOrAddComponent<Text>("Text_tital").text = "学习报告";
                        currentPanelName = "Panel_LearningReport";
                    }
                    else
                    {
                        SetOBJMove(MonoSingletonDontDestroy<GM>.My.GetGameObject("Buttons"), MonoSingletonDontDestroy<GM>.My.GetOrAddComponent<Transform>("Position"), 0.3f);
                        MonoSingletonDontDestroy<GM>.My.GetOrAddComponent<Text>("Text_tital").text = "家长中心";
                        currentPanelName = null;
                    }
                    MonoSingletonDontDestroy<ABCGDM>.My.PlayAudio("back");
                }
                else
                {
                    MonoSingletonDontDestroy<ABCGDM>.My.PlayAudio("back");
                    MonoSingletonDontDestroy<GM>.My.LoadNextScene("LibraryScene");
                }
            }
            /// <summary>
            /// 年选择
            /// </summary>
            public void GetYear()
            {
                // Stores the selected option's text. The day list is rebuilt only when the month
                // changes.
                MonoSingleton<ParentCenterManager>.My.birthday_Year = Dropdown_year.options[Dropdown_year.value].text;
            }
            /// <summary>
            /// 月选择
            /// </summary>
            public void GetMonth()
            {
                // After the month is stored, SetDayContent rebuilds the day options for the stored
                // year and this month.
                MonoSingleton<ParentCenterManager>.My.birthday_Month = Dropdown_month.options[Dropdown_month.value].text;
                SetDayContent();
            }
            /// <summary>
            /// 日选择
            /// </summary>
            public void GetDay()
            {
                // Stores the selected day option's text; SetChildInfo reads the captions, not this
                // field.
                MonoSingleton<ParentCenterManager>.My.birthday_Day = Dropdown_day.options[Dropdown_day.value].text;
            }
            /// <summary>
            /// 获取这个月的天数
            /// </summary>
            /// <param name="month"></param>
            /// <returns></returns>
            public int GetDay(int month)
            {
                // Fixed table: 31 for months 1, 3, 5, 7, 8, 10 and 12, 28 for month 2, and 30 for
                // any other value, including 0 or 13.
                if (month == 1 || month == 3 || month == 5 || month == 7 || month == 8 || month == 10 || month == 12)
                {
                    return 31;
                }
                else if (month == 2)
                {
                    return 28;
                }
                else
                {
                    return 30;
                }
            }
            /// <summary>
            /// 验证昵称
            /// </summary>
            /// <param name="childName"></param>
            /// <returns></returns>
            public bool VerifyChildName(string childName)
            {
                // Accepted lengths run from 3 to 20 inclusive, counted in UTF-16 chars: 2 chars
                // are rejected and 20 are accepted. On failure a toast is shown and false is
                // returned.
                if (childName.Length > 20 || childName.Length < 3)
                {
                    MonoSingletonDontDestroy<GM>.My.popUICore.InstantiatePopUI(EPopUI.ToostPopUI, DrasaZa.Apply.Pop.EDestoryType.UserDefined, 1f, "请输入正确昵称", string.Empty, null, null, null, null, null, null);
                    return false;
                }
                return true;
            }
            /// <summary>
            /// 销毁content 对象
            /// </summary>
            /// <param name="Content_DetalTF"></param>
            public void DestroyDetalGOB(GameObject Content_DetalTF)
            {
                // Destroy is deferred to the end of the frame, so counting up by index still
                // reaches every child.
                for (int i = 0; i < Content_DetalTF.transform.childCount; i++)
                {
                    GameObject.Destroy(Content_DetalTF.transform.GetChild(i).gameObject);
                }
            }

            /// <summary>
            /// 关闭全部面板
            /// </summary>
            public void CloseAllPanel()
            {
                // For each child of Buttons, the panel named Panel_ plus the part after '_' is
                // deactivated, so Button_Setting deactivates Panel_Setting.
                GameObject Panells = MonoSingletonDontDestroy<GM>.My.GetGameObject("Buttons");
                for (int i = 0; i < Panells.transform.childCount; i++)
                {
                    MonoSingletonDontDestroy<GM>.My.SetGameObjectSelfActive("Panel_" + Panells.transform.GetChild(i).gameObject.name.Split('_')[1], false);
                }
            }
            /// <summary>
            /// 打开对应的面板
            /// </summary>
            /// <param name="name"></param>
            public void OpenPanel(string name)
            {

            }
            /// <summary>
            /// 设置时间格式
            /// </summary>
            /// <param name="myday"></param>
            /// <returns></returns>
            public string GetDay(string myday)
            {
                string myReadTheData;
                // Indices 4 to 7 hold the month and day digits. A '0' at index 4 drops the month's
                // leading zero, and a '0' at index 6 drops the day's, so YYYY0305 gives 3月5日. When
                // index 4 is not '0', all four digits are kept, so YYYY1105 gives 11月05日.
                if (myday[4] == '0')
                {
                    if (myday[6] == '0')
                    {
                        myReadTheData = myday[5] + "月" + myday[7] + "日";
                    }
                    else
                    {
                        myReadTheData = myday[5] + "月" + myday[6] + myday[7] + "日";
                    }
                }
                else
                {
                    // ToString on the first char makes the sum a string; adding char to char would
                    // add their codes as numbers.
                    myReadTheData = myday[4].ToString() + myday[5] + "月" + myday[6] + myday[7] + "日";
                }
                return myReadTheData;
            }
        }
    }
}
