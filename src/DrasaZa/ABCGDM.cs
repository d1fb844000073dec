/*
 * Holds app-wide state in one instance that survives scene loads: server endpoint URLs, response
 * data objects filled elsewhere, UI sprites, sound clips and per-user settings.
 * InitAlteFenGlobalData starts everything. It copies the server root from GDM and builds every
 * endpoint URL from it. It then starts coroutines that fill audioDic and Scene_Label over several
 * frames, and assigns the audioPlayerSign that PlayAudio needs. Login, payment and preference
 * values are not held in fields but read and written through PlayerPrefs on every access, so they
 * persist between sessions. Quiz answer counters and the lyric position are plain fields that
 * Restoration clears together.
 */
using DrasaZa.FM;
using DrasaZa.MonoSingleton;
using DrasaZa.AudioSystem;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using UnityEngine.Networking;
using System.Text;

namespace DrasaZa
{
    /// <summary>
    /// Other code reaches the instance through MonoSingletonDontDestroy&lt;ABCGDM&gt;.My, as
    /// FTEVideoManger does, and reads or writes these public members directly.
    /// </summary>
    public class ABCGDM :MonoSingletonDontDestroy<ABCGDM>
    {
        /// <summary>
        /// 远程服务器 根目录 audio 
        /// </summary>
        public static string SeverRootPath;

        /// <summary>
        /// 是否连接互联网
        /// </summary>
        public bool isOffNetwork;

        /// <summary>
        /// ABC dTime 配置
        /// </summary>
        public ConfData confData;

        /// <summary>
        /// 挑分内容
        /// </summary>
        public List<string> lookList;

        /// <summary>
        /// FM列表存储  一经加载不再更改
        /// </summary>
        public FMMenuData fMList;

        /// <summary>
        /// 编辑孩子信息实例
        /// </summary>
        public Edit_Baby_Info edit_Baby_Info;

        /// <summary>
        /// 获取所有绘本
        /// </summary>
        public Get_AllPictureBook get_AllPictureBook;

        /// <summary>
        /// 获取列表,返回视频的文件结构
        /// </summary>
        public Get_List get_List;

        /// <summary>
        /// 支付信息存储
        /// </summary>
        public Get_Payment_Info get_Payment_Info;

        /// <summary>
        /// 统计阅读时间的数据实例
        /// </summary>
        public Get_Stat_Num get_Stat_Num;

        public Get_Topic get_Topic;

        /// <summary>
        /// FTE 返还
        /// </summary>
        public GetList getList;

        public GetList2 getList2;

        /// <summary>
        /// FTE 返还
        /// </summary>
        public GetReadTime getReadTime;

        /// <summary>
        /// 注册
        /// </summary>
        public GuestLogin guestLogin;

        /// <summary>
        /// 获取支付信息
        /// </summary>
        public Info info;

        /// <summary>
        /// 学习报告详情的实例
        /// </summary>
        public Learning_Report_Details_DayData learning_Report_Details_DayData;

        /// <summary>
        /// 书架场景返回的数据实例
        /// </summary>
        public Level_List level_List;

        /// <summary>
        /// 登陆
        /// </summary>
        public Login login;

        public OrderList orderList;

        /// <summary>
        /// 订单号
        /// </summary>
        public OrderRoot orderRoot;

        /// <summary>
        /// 跳转到支付链接的回返
        /// </summary>
        public PayAdd payAdd;

        /// <summary>
        /// 双人PK报告对象
        /// </summary>
        public Pk_Report pk_Report;

        /// <summary>
        /// 获取整本书的音频对应的歌词列表
        /// </summary>
        public Play_List play_List;

        /// <summary>
        /// 获取图片的token
        /// </summary>
        public Qiniu_Token qiniu_Token;

        public Quiz quiz;

        // 报告数据实例
        public Report report;


        /// <summary>
        /// 书架场景返回的数据实例
        /// </summary>
        public Scene_Shelf scene_Shelf;

        /// <summary>
        /// 课程场景返回的数据实例
        /// </summary>
        public Theme_BookRack_Data theme_BookRack_Data;

        /// <summary>
        /// 设置页面的实例
        /// </summary>
        public Setting setting;

        public Topic topic;

        /// <summary>
        /// 用户积分信息
        /// </summary>
        public User_Treasure_Information user_Treasure_Information;

        public Word_List word_List;

        public Word_Report_Root word_Report_Root;

        /// <summary>
        /// 默认课程等级
        /// </summary>
        public int levelNumber = 0;

        /// <summary>
        /// 全局配置信息
        /// </summary>
        public string confDataPath;

        /// <summary>
        /// 编辑孩子信息
        /// </summary>
        public string edit_Baby_InfoPath;

        /// <summary>
        /// 获取挑分列表
        /// </summary>
        public string getListPath;

        public string getList2Path;

        /// <summary>
        /// 获取挑分阅读时长报表
        /// </summary>
        public string getReadTimePath;

        /// <summary>
        /// 游客登陆
        /// </summary>
        public string guestLoginPath;

        /// <summary>
        /// 游客注册上传
        /// </summary>
        public string touristRegister;

        /// <summary>
        /// 用户信息
        /// </summary>
        public string infoPath;

        /// <summary>
        /// 书架场景内容请求地址
        /// </summary>
        public string level_ListPath;

        /// <summary>
        /// 登陆
        /// </summary>
        public string loginPath;

        /// <summary>
        /// 订单列表
        /// </summary>
        public string oderListPath;

        public string payAddPath;

        /// <summary>
        /// 双人PK报告
        /// </summary>
        public string pk_ReportPath;

        /// <summary>
        /// 获取七牛token
        /// </summary>
        public string qiniu_TokenPath;

        public string quizPath;

        /// <summary>
        /// 报告
        /// </summary>
        public string reportPath;

        /// <summary>
        /// 书页内容
        /// </summary>
        public string scene_ShelfPath;

        /// <summary>
        /// 课程页面内容
        /// </summary>
        public string topicPath;

        /// <summary>
        /// 课程阅读统计
        /// </summary>
        public string addBookPath;

        /// <summary>
        /// 课程语音统计
        /// </summary>
        public string addAudioPath;

        /// <summary>
        /// 获取FM列表
        /// </summary>
        public string getFMListPath;

        /// <summary>
        /// 获取支付数据 用于V4.0更新
        /// </summary>
        public string getPaymentInfoPath;

        /// <summary>
        /// 短信验证码接口
        /// </summary>
        public string postPhoneVerificationPath;

        /// <summary>
        /// PK报告接口请求
        /// </summary>
        public string postAddPKPath;
       

        /// <summary>
        /// 发送验证码 V4.1.2
        /// </summary>
        public string postSendCode;

        /// <summary>
        /// 获取订单信息加密串
        /// </summary>
        public string postCreateOrder;

        /// <summary>
        /// 获取支付订单数据
        /// </summary>
        public string getCreateOrder;

        public string postScorePass;

        /// <summary>
        /// iName
        /// </summary>
        public string getBookInfo;

        public string checkOrderToServerPath;

        // 5.0
        // FTE 统计接口
        public string postFTE;

        //5.1
        //开关：设置页
        public bool AudioSwitch;
        //是否是扫码登录
        public bool isScanGoLogin;

        private string currentcid;

        public GetReadWordScore getReadWordScore;

        // 书页页码
        public string currentPage_content;

        // 当前书的唯一ID
        public string currentInputBookID;

        public string currentLevel;

        /// <summary>
        /// FTE回退的标记
        /// </summary>
        public bool iFReturnFromFTEPicBook;

        /// <summary>
        /// 游客用户支付
        /// </summary>
        public bool isVisitorPay;

        public string source = "3";

        // 读书 阅读 使用的分值
        public float scoreLine = 85;

        // 当前进入的场景
        public string currentSceneName;

        //bookinfo 用于读书界面
        public BookInfo currentBookInfo;

        /// <summary>
        /// 录音时长
        /// </summary>
        public float minRecord;

        /// <summary>
        /// 单人PK标记位
        /// </summary>
        public bool isSinglePK;

        public Sprite userIcon;

        //获取单本商品对象
        public GetCommodityDataV2 getCommodityDatav2;

        //请求创建订单的数据对象
        public GetCreateOrderData getCreateOrderData;
        
        /// <summary>
        /// 订单微信支付回调用的prepayId
        /// </summary>
        public string weiXinPayPreID;

        // 存放获取的场景标签图片
        public List<Sprite> Scene_Label = new List<Sprite>();

        public int haveBookid;

        public bool isNewUser;

        public bool ifLogin;

        /// <summary>
        /// 用户录取将得三次之后 不再播放教程指引页面
        /// </summary>
        public int IsNeedOpenPop
        {
            get
            {
                // The key is suffixed with MemberID, so each logged-in member keeps a separate
                // counter. With no member ID the key is the bare prefix, which is shared by all
                // logged-out use. The value reads 0 until it is first set.
                return PlayerPrefs.GetInt("IsNeedOpenPop"+ MemberID, 0);
            }
            set
            {
                PlayerPrefs.SetInt("IsNeedOpenPop"+ MemberID, value);
            }
        }

        /// <summary>
        /// 存储动画预制体
        /// </summary>
        public Dictionary<string, GameObject> AnimDic = new Dictionary<string, GameObject>();

        // 存储当前书是否支持录音上传
        public bool IsPushScore {
            get
            {
                // Reads the currently opened book, so currentBookInfo and its data must be
                // assigned before this is read, or it throws NullReferenceException; only the
                // value 1 counts as true.
                return currentBookInfo.data.isRecordingScore == 1;
            }
        }
        public AudioPlayerSign audioPlayerSign;

        // 是不是不是免费indication 在fte中
        public bool NeedPayMark = false;

        public bool FTEUsable = true;

        public bool notInFTE = true;

        public AndroidJavaObject mainActive;
        //记录项目的初始的folder路径
        public string appPath;

        #region 初始化
        /// <summary>
        /// Order matters here. SeverRootPath must be copied before InitPathString, because every
        /// endpoint field is built by concatenating it. If the order were reversed, a null root
        /// would concatenate as empty and each URL would become a bare route such as
        /// "/api/api/conf-data". The volume applied at the end uses the saved AudioSwitchValue,
        /// which is 1 until the player changes it.
        /// </summary>
        public void InitAlteFenGlobalData()
        {
            SeverRootPath = MonoSingletonDontDestroy<GDM>.My.SeverRootPath;
            InitPathString();
            // 获取声音文件
            StartCoroutine(GetAudio());
            // 获取关卡颜色球
            StartCoroutine(InitColorBall());
            // 加载所有需要的图标
            InitSprite();
            //初始化录音相关变量
            InitRecord();
            // 全局加载
            audioPlayerSign = MonoSingletonDontDestroy<GM>.My.GetAudio(gameObject.name, 0);

            //  全局音频设置
            MonoSingletonDontDestroy<GM>.My.SetVolume(MonoSingletonDontDestroy<GARTARIX>.My.gameObject.name, AudioSwitchValue);
        }

        /// <summary>
        /// Caches prefabs loaded from Resources by path. The first request loads and stores the
        /// prefab, and later requests return the same object without reloading. If nothing at that
        /// path loads as a GameObject, null is stored and every later call for that name returns
        /// the cached null.
        /// </summary>
        public GameObject AddOrGetAnim(string name)
        {
            if (AnimDic.ContainsKey(name))
            {
                return AnimDic[name];
            }
            else
            {
                AnimDic.Add(name, Resources.Load(name) as GameObject);
                return AnimDic[name];
            }
        }

        /// <summary>
        /// Fills Scene_Label so that index n holds Scene_n, for 0 through 6, and callers can index
        /// the list by that number. Three sprites load, then one frame passes before the other
        /// four, so for that frame only indices 0 to 2 exist. The list is appended to, never reset,
        /// so a second run adds duplicates at indices 7 to 13.
        /// </summary>
        public IEnumerator InitColorBall()
        {
            // 存储关卡颜色球 
            Scene_Label.Add(Resources.Load<Sprite>("Scene_Label/Scene_0"));
            Scene_Label.Add(Resources.Load<Sprite>("Scene_Label/Scene_1"));
            Scene_Label.Add(Resources.Load<Sprite>("Scene_Label/Scene_2"));
            yield return null;
            Scene_Label.Add(Resources.Load<Sprite>("Scene_Label/Scene_3"));
            Scene_Label.Add(Resources.Load<Sprite>("Scene_Label/Scene_4"));
            Scene_Label.Add(Resources.Load<Sprite>("Scene_Label/Scene_5"));
            Scene_Label.Add(Resources.Load<Sprite>("Scene_Label/Scene_6"));
        }

        /// <summary>
        /// Each sprite is loaded only while its field is still empty (a Unity object tests false
        /// when null or destroyed). Sprites assigned in the Inspector are therefore kept, and
        /// repeated calls change nothing.
        /// </summary>
        public void InitSprite()
        {
            if (!play) play = Resources.Load<Sprite>("reading_stop");
            if (!pause) pause = Resources.Load<Sprite>("reading_play");
            if (!recording) recording = Resources.Load<Sprite>("bofang");
            if (!record) record = Resources.Load<Sprite>("Button_luyin_btn@2x");
            if (!playFM) playFM = Resources.Load<Sprite>("zanting_M@2x");
            if (!pauseFM) pauseFM = Resources.Load<Sprite>("bofang_M@2x");
            if (!nomarl) nomarl = Resources.Load<Sprite>("Button_P2@2x");
            if (!repeat) repeat = Resources.Load<Sprite>("Button_P@2x");
        }

        #region 录音
        public string source_id
        {
            get
            {
                return "8";
            }
        }

        /// <summary>
        /// Sets the minimum recording length to half a second; recordMinSeconds has the same
        /// default but is a separate field that this method does not touch.
        /// </summary>
        public void InitRecord()
        {
            minRecord = 0.5f;
        }
        #endregion

        #endregion

        #region 属性
        public bool isGuestLogin
        {
            get
            {
                // The stored phone alone decides guest status, not the token or member ID, and
                // PlayerPrefs returns an empty string for a missing key, which counts here the
                // same as null.
                if (string.IsNullOrEmpty(Phone)) return true;
                return false;
            }
        }

        public string version
        {
            get
            {
                return "5";
            }
        }

        public string AlteFenKey
        {
            get { return "YOUR_API_KEY"; }
        }
        #endregion

        /// <summary>
        /// 初始化Path
        /// </summary>
        public void InitPathString()
        {
            
            // 全局配置
            confDataPath = SeverRootPath + "/api/api/conf-data";
            // 编辑孩子信息
            edit_Baby_InfoPath = SeverRootPath + "/member/member/edit-baby-info";
            // “阅读报告”列表
            getListPath = SeverRootPath + "/member/report/list";
            // Every URL is the root plus a fixed route, so changing SeverRootPath later leaves
            // these fields stale until InitPathString runs again.
            getList2Path = SeverRootPath + "/book/scene/list2";
            //获取挑分绘本
            getReadTimePath = SeverRootPath + "/member/report/time";
            //注册接口
            guestLoginPath = SeverRootPath + "/member/passport/guest-login";
            // 游客注册上传
            touristRegister =  SeverRootPath + "/member/passport/guest-register";
            infoPath = SeverRootPath + "/member/member/info";
            level_ListPath = SeverRootPath + "/member/word/level-list";
            loginPath = SeverRootPath + "/member/passport/login";
            oderListPath = SeverRootPath + "/member/member/order-list";
            payAddPath = SeverRootPath + "/pay/order/add";
            pk_ReportPath = SeverRootPath + "/member/member/pk-report";
            qiniu_TokenPath = SeverRootPath + "/api/api/qiniu-token";
            quizPath = SeverRootPath + "/member/score/quiz";
            reportPath = SeverRootPath + "/member/member/report";
            scene_ShelfPath = SeverRootPath + "/book/book/scene-shelf";
            topicPath = SeverRootPath + "/topic/topic/book-topic";
            // 5.0 更改ReadTime 上传参数
            addBookPath = SeverRootPath + "/member/look/add";
            addAudioPath = SeverRootPath + "/member/score/add";
            getFMListPath = SeverRootPath + "/member/fm/get-list";
            // V4.0
            getPaymentInfoPath = SeverRootPath + "/pay/order/get-payment-info";
            // V4.1.2
            postPhoneVerificationPath = SeverRootPath + "/member/message/check";
            postAddPKPath = SeverRootPath + "/member/score/pk-add";
            postSendCode = SeverRootPath + "/member/message/send";
            // postCreateOrder repeats payAddPath's route and getCreateOrder repeats
            // getPaymentInfoPath's, so each pair always points at the same endpoint.
            postCreateOrder = SeverRootPath + "/pay/order/add";
            getCreateOrder = SeverRootPath + "/pay/order/get-payment-info";
            // V4.2
            postScorePass = SeverRootPath + "/member/score/pass";
            // V4.2.0 
            getBookInfo = SeverRootPath + "/book/book/info";
            // 验证订单
            checkOrderToServerPath = SeverRootPath + "/pay/order/get-status";

            // FTE 统计接口
            postFTE = SeverRootPath + "/stat/stat/add-fte";
        }

        #region 成员方法

        /// <summary>
        /// 是否从FTE绘本中返回
        /// </summary>
        public bool IFReturnFromFTEPicBook { get => iFReturnFromFTEPicBook; set => iFReturnFromFTEPicBook = value; }
        /// <summary>
        /// Covers cid 10 through 30 inclusive: 10 and 30 count, 9 and 31 do not. It needs
        /// currentBookInfo.data to be assigned.
        /// </summary>
        public bool IsHighBook
        {
            get
            {
                return currentBookInfo.data.cid >= 10 && currentBookInfo.data.cid <= 30;
            }
        }


        /// <summary>
        /// 音频的初始化
        /// </summary>
        /// <returns></returns>
        public IEnumerator GetAudio()
        {
            // Dictionary.Add throws ArgumentException on a key already present, so this coroutine
            // can complete only once per instance. A missing clip is stored as null rather than
            // skipped.
            audioDic.Add("launchAnimation", Resources.Load<AudioClip>("Sounds/launchAnimation"));
            audioDic.Add("back", Resources.Load<AudioClip>("Sounds/back"));
            audioDic.Add("countdown", Resources.Load<AudioClip>("Sounds/countdown"));
            audioDic.Add("finish", Resources.Load<AudioClip>("Sounds/finish"));
            audioDic.Add("getcards", Resources.Load<AudioClip>("Sounds/getcards"));
            // Clips are added in batches with a frame between them, over about four frames. Until
            // the last batch is added, PlayAudio with a later name such as "youwin" finds no key.
            yield return null;
            audioDic.Add("getprize", Resources.Load<AudioClip>("Sounds/getprize"));
            audioDic.Add("gradelevelclick", Resources.Load<AudioClip>("Sounds/gradelevelclick"));
            audioDic.Add("open_book", Resources.Load<AudioClip>("Sounds/open_book"));
            audioDic.Add("pkstart", Resources.Load<AudioClip>("Sounds/pkstart"));
            audioDic.Add("push_two", Resources.Load<AudioClip>("Sounds/push_two"));
            yield return null;
            audioDic.Add("recorder", Resources.Load<AudioClip>("Sounds/recorder"));
            audioDic.Add("right", Resources.Load<AudioClip>("Sounds/right"));
            audioDic.Add("scanqrcode", Resources.Load<AudioClip>("Sounds/scanqrcode"));
            audioDic.Add("scoreincrease", Resources.Load<AudioClip>("Sounds/scoreincrease"));
            yield return null;
            audioDic.Add("showword", Resources.Load<AudioClip>("Sounds/showword"));
            audioDic.Add("study_report", Resources.Load<AudioClip>("Sounds/study_report"));
            audioDic.Add("wrong", Resources.Load<AudioClip>("Sounds/wrong"));
            audioDic.Add("youwin", Resources.Load<AudioClip>("Sounds/youwin"));
            yield return null;
        }

        /// <summary>
        /// Looks up the clip by exact key in audioDic, so an unknown or not-yet-loaded name throws
        /// KeyNotFoundException. Assigning the clip and calling Play on the one shared source
        /// replaces whatever sound is playing. audioPlayerSign must have been set by
        /// InitAlteFenGlobalData first.
        /// </summary>
        public void PlayAudio(string AudioName)
        {
            AudioClip clip = audioDic[AudioName];
            audioPlayerSign.audioSource.clip = clip;
            audioPlayerSign.audioSource.Play();
        }

        /// <summary>
        /// 合成图片名字
        /// </summary>
        /// <param name="bookid"></param>
        public string GetIconName(string bookid)
        {
            // For example, bookid "12" gives "12Icon", and GetBigIconName gives "12BigIcon".
            return bookid + "Icon";
        }

        public string GetBigIconName(string bookid)
        {
            return bookid + "BigIcon";
        }

        /// <summary>
        /// 获取保存
        /// </summary>
        /// <param name="bookid"></param>
        public string GetIconSavePath(string bookid)
        {
            // For example, bookid "12" gives "12/12Icon.png": a folder named after the book
            // holding its icon. The path is relative, and callers decide which root it joins.
            return bookid + "/" + GetIconName(bookid) +".png";
        }
        public string GetBigIconSavePath(string bookid)
        {
            return bookid + "/" + GetBigIconName(bookid) + ".png";
        }

        #endregion

        #region 保存用户登陆信息

        /// <summary>
        /// 当前登录用户的ID
        /// </summary>
        public string MemberID
        {
            get
            {
                // 0 is the stored value for "no member", and the getter turns it into null; a real
                // ID such as 42 reads back as "42".
                int memberID = PlayerPrefs.GetInt("member_id", 0);
                if(memberID == 0)
                {
                    return null;
                }
                else
                {
                    return memberID.ToString();
                }
            }
            set
            {
                int memberID = 0;
                // Any value that int.TryParse rejects (null, empty, "abc", or a number beyond int
                // range) is stored as 0 and so reads back as null; ClearPlayerInfoData relies on
                // this when it assigns null.
                if (!int.TryParse(value, out memberID))
                {
                    PlayerPrefs.SetInt("member_id", 0);
                }
                else
                {
                    PlayerPrefs.SetInt("member_id", memberID);
                }
            }
        }

        public string Token
        {
            get
            {
                return PlayerPrefs.GetString("token");
            }

            set
            {
                PlayerPrefs.SetString("token", value);
            }
        }

        public string Phone
        {
            get
            {
                return PlayerPrefs.GetString("phone");
            }

            set
            {
                PlayerPrefs.SetString("phone", value);
            }
        }

        public string OrderNumber
        {
            get
            {
                return PlayerPrefs.GetString("out_trade_no");
            }

            set
            {
                PlayerPrefs.SetString("out_trade_no", value);
            }
        }
        #endregion

        #region 数据上传使用
        public int Sid
        {
            // The defaults apply only while the key is absent: Sid reads 5 and Cid reads 3 until
            // they are first assigned.
            get { return PlayerPrefs.GetInt("currentsid", 5); }
            set { PlayerPrefs.SetInt("currentsid", value); }
        }

        public int Cid
        {
            get { return PlayerPrefs.GetInt("currentcid", 3); }
            set { PlayerPrefs.SetInt("currentcid", value); }
        }
        #endregion

        #region V4.0
        /// <summary>
        /// 付费会员开通服务时需要支付的金额。接口获取
        /// </summary>
        public int TradeAmount
        {
            get
            {
                // There is no explicit default, so TradeAmount, like IntervalTime below, reads 0
                // until a value has been stored.
                return PlayerPrefs.GetInt("tradeAmount");
            }

            set
            {
                PlayerPrefs.SetInt("tradeAmount", value);
            }
        }

        /// <summary>
        /// 每次创建订单的请求时间间隔
        /// </summary>
        public int IntervalTime
        {
            get
            {
                return PlayerPrefs.GetInt("intervalTime");
            }

            set
            {
                PlayerPrefs.SetInt("intervalTime", value);
            }
        }
        public int LoginTimes
        {
            get
            {
                // Starts at 0 and is changed only by callers; nothing in this class increments it.
                return PlayerPrefs.GetInt("loginTimes", 0);
            }

            set
            {
                PlayerPrefs.SetInt("loginTimes", value);
            }
        }
        #endregion

        #region bookIcon
        /// <summary>
        /// 获取当前的Cid
        /// </summary>
        public int InitCid()
        {
            // Always returns at least 3. A logged-in user with info loaded gets info.data.level
            // raised to 3 if lower (level 1 gives 3, level 5 gives 5). A guest, or a null info,
            // gets 3. Because the guest check reads the stored phone, info left over from an
            // earlier login is ignored once the phone is cleared. info.data must be non-null when
            // info is set.
            if (info != null && !isGuestLogin)
            {
                if (info.data.level < 3) return 3;
                return info.data.level;
            }
            else
            {
                return 3;
            }
        }
        #endregion

        /// <summary>
        /// 退出登陆的时候调用
        /// </summary>
        public void ClearPlayerInfoData()
        {
            // After this, MemberID reads null, so IsNeedOpenPop switches to the shared unsuffixed
            // key. AudioSwitchValue, GuidIndex, LoginTimes and OrderNumber are not cleared and
            // survive logout.
            Phone = null;
            MemberID = null;
            Token = null;
            needPopQrcodeUI = 0;
        }
        /// <summary>
        /// 标记新手引导动画
        /// </summary>
        public int GuidIndex
        {
            get
            {
                return PlayerPrefs.GetInt("GuidIndex", 0);
            }

            set
            {
                PlayerPrefs.SetInt("GuidIndex", value);
            }
        }

        /// <summary>
        /// 关闭或者播放背景音频
        /// </summary>
        public int AudioSwitchValue
        {
            get
            {
                // Reads 1 until set, and InitAlteFenGlobalData passes it to SetVolume at startup.
                return PlayerPrefs.GetInt("AudioSwitch", 1);
            }

            set
            {
                PlayerPrefs.SetInt("AudioSwitch", value);
            }
        }

        /// <summary>
        /// 显示需要支付的二维码
        /// </summary>
        public int needPopQrcodeUI
        {
            get
            {
                return PlayerPrefs.GetInt("needPopQrcodeUI", 0);
            }

            set
            {
                PlayerPrefs.SetInt("needPopQrcodeUI", value);
            }
        }

        /// <summary>
        /// 发布版本号
        /// </summary>
        public int LocalApiVersion
        {
            get
            {
                return 3;
            }
        }

        /// <summary>
        /// 使用这个时间 记录请求的时间 轮询Status标记
        /// </summary>
        public int lastPoPUpdateUITime
        {
            get
            {
                return PlayerPrefs.GetInt("lastPoPUpdateUITime");
            }

            set
            {
                PlayerPrefs.SetInt("lastPoPUpdateUITime", value);
            }
        }

        // 当前游戏选择答案  
        private int currentChooseNumber = 0;
        public int CurrentChooseNumber
        {
            get
            {
                return currentChooseNumber;
            }

            // Every assignment shifts the old value into lastChooseNumber, even when the new value
            // is the same. Setting 3 and then 5 leaves last at 3 and current at 5; setting 5 again
            // makes last 5 as well.
            set
            {
                //当值有变化的时候，储存原始值。
                lastChooseNumber = currentChooseNumber;
                currentChooseNumber = value;
            }
        }

        // 记录上次答案
        private int lastChooseNumber = 0;
        public int LastChooseNumber
        {
            get
            {
                return lastChooseNumber;
            }
        }

        // 最大数
        public int maxNumber = 10;

        // 当前游戏正确答题个数
        public int currentDragCount = 0;

        // 恢复现场 1、纠错时 2、退出页面时
        public void Restoration()
        {
            // Clears the answer history, the correct-drag count and the lyric index together;
            // maxNumber is left unchanged.
            lastChooseNumber = 0;
            currentChooseNumber = 0;
            currentDragCount = 0;
            currentLyricsIndex = 0;
        }

        // 通过 当前的levelNumber "key"获取Value
        public void SaveRecordPath(string levelNumber, string recordPath)
        {
            // The key joins currentInputBookID, the level and a fixed suffix: book "12" at level
            // "2" gives "12:2:recordPath". currentInputBookID must name the same book when saving
            // and when reading, or the path lands under another key.
            PlayerPrefs.SetString(currentInputBookID + ":" + levelNumber + ":recordPath", recordPath);
        }

        public string GetRecordPath(string levelNumber)
        {
            // Returns an empty string when nothing was saved for this book and level.
            return PlayerPrefs.GetString(currentInputBookID + ":" + levelNumber + ":recordPath");
        }

        /// <summary>
        /// Filled only by GetAudio, whose keys are the clip names under Resources/Sounds; PlayAudio
        /// reads it.
        /// </summary>
        public Dictionary<string, AudioClip> audioDic = new Dictionary<string, AudioClip>();

        #region 评测
        public Sprite play;

        public Sprite pause;
        //语音条/录音按钮的外框
        public Sprite record;
        //语音播放的图标
        public Sprite recording;
        //录音三个阶段的时间
        public float recordMinSeconds = 0.5f;

        #endregion

        #region 测评和绘本通用
        //特效图片 
        public GameObject starPrefab;
        public GameObject starEffect;
        public GameObject highScoreEffectPrefab;
        public GameObject lowScoreEffectPrefab;

        // 当前唱到的歌词索引
        public int currentLyricsIndex;


        #endregion

        #region FM使用的Sprite
        public Sprite currentBigBookIcon;
        public Sprite playFM;

        public Sprite pauseFM;

        // 保存选中的FM目标
        public int currentFMMenuNumber;

        public PlayType FMPlayType;

        public Sprite nomarl;
        public Sprite repeat;
        #endregion

        public bool isPaySuccess;

        public bool isScanBook;

        //保存当前登录的二维码
        public Sprite qrcode;
        #region 应用调用的通用数据
        /// <summary>
        /// Created together with the manager, so it is not null unless something reassigns it.
        /// </summary>
        public GetPkScore currentGetPkScore = new GetPkScore();
        #endregion
    }
}
