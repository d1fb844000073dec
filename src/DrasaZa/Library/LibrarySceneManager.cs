/*
 * Runs the library screen. Start calls Init, which reads login, config and shelf state held in
 * ABCGDM, then fills the scene and level dropdowns and builds the animated background. It then
 * loads a shelf and fills book slots, finding each slot's row from the number in its object name.
 * Clicking a book fetches its info and drops in a preview panel; from there DownLoadZip streams
 * the archive and extracts it on a worker thread, and DownLoadZipInput moves on to reading.
 * ABCGDM.My.Sid and Cid are shared state: the scene dropdown sets Sid, the level dropdown sets
 * Cid, and each change reloads the shelf. Alongside run a first-time guide that loops voice clips
 * through InvokeRepeating, expiry and VIP pop-ups, and slide animations for the shelf.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using DG.Tweening;
using DrasaZa.Apply.Pop;
using DrasaZa.AudioSystem;
using DrasaZa.MonoSingleton;
using DrasaZa.Networking;
using DrasaZa.TalkingData;
using UnityEngine;
using UnityEngine.UI;


namespace DrasaZa.Library
{
  /// <summary>
  /// Derives from MonoSingleton&lt;LibrarySceneManager&gt;, and SetSceneDropDown and
  /// ChangeOpenStatusInLibraryScene reach this same instance again through
  /// MonoSingleton&lt;LibrarySceneManager&gt;.My.
  /// </summary>
  public class LibrarySceneManager : MonoSingleton<LibrarySceneManager>
  {
    //-------------------------------------预制件-------------------------------
    //书页掉下的目标空物体
    [Tooltip("书页掉下的目标空物体")] public Transform downLoadTarget;

    //Level的下拉控件
    public Dropdown myLeveldrop;

    //领域的下拉控件
    public Dropdown myScenedrop;

    /// <summary>
    /// Guide voice clips used by index: 0 by PlayerAudio0 (point at a book), 1 by PlayerAudio1, 2
    /// by GuidEnterBook and PlayerAudio2, 3 by PlayerAudio3 (change shelf). The inspector array
    /// therefore needs at least four entries, or those calls throw IndexOutOfRangeException.
    /// </summary>
    public AudioClip[] audioClip;

    /// <summary>
    /// Init overwrites any inspector value with the AudioPlayerSign on this same GameObject. Update
    /// calls Stop on it every frame while a stop condition holds, so looping guide clips are cut
    /// off for as long as that lasts.
    /// </summary>
    public AudioPlayerSign audioPlayerSign;

    //-------------------------------------以下是其他声明-------------------------
    public Dictionary<string, string> dicSceneAndColor = new Dictionary<string, string>();

    /// <summary>
    /// Not read or written by any method below.
    /// </summary>
    private List<Dropdown.OptionData> levelList = new List<Dropdown.OptionData>();

    /// <summary>
    /// Scratch list that InitDropDownForScene clears and refills on each call before handing it to
    /// the scene dropdown.
    /// </summary>
    private List<Dropdown.OptionData> sceneList = new List<Dropdown.OptionData>();

    /// <summary>
    /// Level names gathered by SetLevelList in first-seen order. InitDropDownLevel reads it by
    /// position, in step with confData.data.androidLevelList.
    /// </summary>
    public List<string> currentLevelList = new List<string>();

    public Sprite DownloadIcon;

    /// <summary>
    /// Sid strings in scene-dropdown order. Init looks up the current Sid here, and the position it
    /// finds becomes the scene dropdown's starting index.
    /// </summary>
    private List<string> sidlist = new List<string>();

    /// <summary>
    /// Starts true and flips on each OnApplicationPause call. It is true again on every second
    /// call, which is when OnStopClosePanel runs.
    /// </summary>
    private bool isIn = true;

    /// <summary>
    /// Handshake with the extraction thread in DownLoadZip. It is set false before the thread
    /// starts and true by the thread once Save returns, while the coroutine yields each frame until
    /// it reads true.
    /// </summary>
    private bool threadLock;

    /// <summary>
    /// Index in the normal level list, kept in step with Cid as Cid - 3. For example, Cid 5 gives
    /// index 2, and SetLevelDropDown turns index 2 back into Cid 5.
    /// </summary>
    public int dropDownLevelNomalValue;

    /// <summary>
    /// Index in the high level list, kept as Cid - 10. For example, Cid 12 gives index 2.
    /// SetSceneDropDown uses this to restore the level when Sid is 0.
    /// </summary>
    public int dropDownLevelHighValue;


    /// <summary>
    /// Position of ABCGDM.My.Sid in sidlist. For example, Sid 7 is the fourth entry, so the value
    /// is 3. Start assigns it to the scene dropdown.
    /// </summary>
    public int dropDownSceneValue;

    /// <summary>
    /// Set true when OpenTheDownPanel reopens a book on return and false by CloseDownLoadPanel.
    /// Nothing else in this class reads it.
    /// </summary>
    public bool isGoBack;

    /// <summary>
    /// Set true by ExpireJudge when no days remain. JudgeSecondLogin requires it to be false, so
    /// the notice pop-up never follows an expiry pop-up.
    /// </summary>
    public bool isTimeOver;

    //页面滑动相关参数
    //绘本书架
    private string bookShelf = "SV_BookShelf";

    //绘本书架上方的按钮
    private string top = "Top";

    //页面边界上的按钮
    private string left = "Left";

    /// <summary>
    /// Object names that ChangeOpenStatusInFMScene slides between its status markers, as bookShelf
    /// and top are for the library shelf.
    /// </summary>
    private string fmMainObject = "FMMainBody";

    private string scrollViewFM = "ScrollViewFM";

    /// <summary>
    /// Shelf base sprite for books not in lookList. Init loads it from Resources; InitBookImage
    /// chooses between this and bookImage2.
    /// </summary>
    public Sprite bookImage1;

    /// <summary>
    /// Shelf base sprite for books already in lookList, meaning books opened through
    /// DownLoadZipInput.
    /// </summary>
    public Sprite bookImage2;

    /// <summary>
    /// Options shown when Sid is not 0. InitDropDownLevel builds this list and hightLevel only
    /// once, and the final option added here is the one SetLevelDropDown treats as a jump to the
    /// Sid 0 view.
    /// </summary>
    private List<Dropdown.OptionData> nomalLevel = new List<Dropdown.OptionData>();

    /// <summary>
    /// Options shown when Sid is 0: the levels in currentLevelList that have no configured Android
    /// name.
    /// </summary>
    private List<Dropdown.OptionData> hightLevel = new List<Dropdown.OptionData>();

    /// <summary>
    /// Whether the library shelf is out. Each toggle method flips it at its end, right after
    /// starting its tweens rather than when they finish.
    /// </summary>
    public bool ifHasOpened = true;

    private bool currentStatus = true;

    /// <summary>
    /// Set to true after the second-login notice and after a registered user's lock pop-up; no
    /// method here sets it back. From then on Update stops guide audio every frame.
    /// </summary>
    private bool isneedaudiostop;

    /// <summary>
    /// Set when the level dropdown's final option switched the view to Sid 0, and cleared when
    /// SetSceneDropDown handles a non-zero Sid. It suppresses the extra shelf reload at the end of
    /// SetSceneDropDown.
    /// </summary>
    private bool isInputLevelLast;

    private float time;

    /// <summary>
    /// Each call appends all seven entries again, so Init calls it once; the order has to match the
    /// scene options that InitDropDownForScene builds from getList2.
    /// </summary>
    public void InitSidList()
    {
      sidlist.Add("5");
      sidlist.Add("9");
      sidlist.Add("3");
      sidlist.Add("7");
      sidlist.Add("91");
      sidlist.Add("1");
      sidlist.Add("0");
    }

    /// <summary>
    /// Every frame, audio stops while offline, after isneedaudiostop has been set, or while
    /// RestMonitoring reports a rest state.
    /// </summary>
    private void Update()
    {
      if (ABCGDM.My.isOffNetwork || isneedaudiostop || RestMonitoring.My.InRestState)
      {
        audioPlayerSign.Stop();
      }
    }

    /// <summary>
    /// Dictionary.Add throws ArgumentException on a repeated key, so a second call on the same
    /// instance fails. SetSceneDropDown looks up the selected option's text here, and a text that
    /// is not a key throws KeyNotFoundException.
    /// </summary>
    public void DicSceneAndColorInit()
    {
      //第一层的下拉菜单
      dicSceneAndColor.Add("Nature", "5");
      dicSceneAndColor.Add("Science", "9");
      dicSceneAndColor.Add("Exploration", "3");
      dicSceneAndColor.Add("Life", "7");
      dicSceneAndColor.Add("People", "91");

      //第二层下拉菜单
      dicSceneAndColor.Add("Stories", "1");
      dicSceneAndColor.Add("Advanced Readers", "0");
    }

    /// <summary>
    /// The shelf request uses the cid argument and the Sid currently in ABCGDM.My, not currentsid.
    /// Once it answers, InitAllBook refills every slot from scene_Shelf.
    /// </summary>
    public void LoadCurrentIndexPage(string currentsid, string currentcid)
    {
      //加载书架在加载绘本信息
      StartCoroutine(GARTARIX.My.GetSceneShelf(currentcid, "4", "999", ABCGDM.My.Sid.ToString(),
        n => { StartCoroutine(InitAllBook(null)); }));
    }

    //重置关卡的下拉菜单
    public void SetLevelList()
    {
      //将currentLevelList 里面存储的关卡放到currendLevelList里面去
      for (int i = 0; i < ABCGDM.My.getList2.data.Count; i++)
      {
        // Levels of each data entry are collected in order until a name that is already in the
        // list turns up.
        for (int j = 0; j < ABCGDM.My.getList2.data[i].level.Count; j++)
        {
          if (currentLevelList.Contains(ABCGDM.My.getList2.data[i].level[j].cat_name))
          {
            // The first repeat ends the scan of this entry. For example, with entries [A, B] and
            // [A, B, C], the second entry stops at A, so C is not collected.
            break;
          }

          currentLevelList.Add(ABCGDM.My.getList2.data[i].level[j].cat_name);
        }
      }
    }

    //第一层的下拉菜单
    public void InitDropDownForScene( Dropdown dropdownScene)
    {
      // The list is a field, so clearing it keeps earlier options out of this batch; AddOptions
      // then appends the batch to whatever the dropdown already holds.
      sceneList.Clear();
      Dropdown.OptionData data = new Dropdown.OptionData();
      for (int i = 0; i < ABCGDM.My.getList2.data.Count; i++)
      {
        // The i-th name is paired with the i-th Scene_Label sprite, so Scene_Label needs at least
        // as many entries as getList2.data.
        data = new Dropdown.OptionData(ABCGDM.My.getList2.data[i].name, ABCGDM.My.Scene_Label[i]);
        sceneList.Add(data);
      }

      dropdownScene.AddOptions(sceneList);
      // Tracking for the previous scene is ended before currentSceneName becomes the caption of
      // the currently selected option.
      TalkingDataPlugin.TrackPageEnd(ABCGDM.My.currentSceneName);
      ABCGDM.My.currentSceneName = dropdownScene.captionText.text;
    }

    //设置关卡的下拉菜单(从currentLevelList里面选取)
    public void InitDropDownLevel(Dropdown LevelDropDown)
    {
      // The same background sprite is used for every level option.
      Sprite nomalBg = Resources.Load<Sprite>("Line_level-kuang@2x");
      // Both lists are built only while both are empty, so later calls just switch which list the
      // dropdown shows.
      if (nomalLevel.Count == 0 && hightLevel.Count == 0)
      {
        Dropdown.OptionData pData;
        for (int i = 0; i < currentLevelList.Count; i++)
        {
          // A level goes to the normal list only when androidLevelList has an entry at the same
          // index with a non-empty name. For example, with levels [A, B, C] and two named config
          // entries, A and B go to nomalLevel and C goes to hightLevel.
          if (i < ABCGDM.My.confData.data.androidLevelList.Count &&
              !string.IsNullOrEmpty(ABCGDM.My.confData.data.androidLevelList[i].name))
          {
            pData = new Dropdown.OptionData("Level  " + currentLevelList[i] + "       " + ABCGDM.My.confData.data.androidLevelList[i].name, nomalBg);
            nomalLevel.Add(pData);
          }
          else
          {
            pData = new Dropdown.OptionData("Level  " + currentLevelList[i], nomalBg);
            hightLevel.Add(pData);
          }
        }
        // A fixed final option is added after the real levels, so nomalLevel always has one more
        // entry than the levels it lists.
        nomalLevel.Add(new Dropdown.OptionData("Level  G—W     高阶  ", nomalBg));
      }
      // Sid 0 selects the high list; every other Sid selects the normal list. ClearOptions runs
      // first so the lists replace the current options rather than add to them.
      if (ABCGDM.My.Sid != 0)
      {
        LevelDropDown.ClearOptions();
        LevelDropDown.AddOptions(nomalLevel);
      }
      else
      {
        LevelDropDown.ClearOptions();
        LevelDropDown.AddOptions(hightLevel);
      }
    }

    /// <summary>
    /// Both purchase badges are hidden first, then shown again from the data of the active login
    /// kind: the guestLogin data for guests, the info data otherwise.
    /// </summary>
    public void GetBuyNowStatus()
    {
      GM.My.SetGameObjectSelfActive("BuyNow", false);
      GM.My.SetGameObjectSelfActive("BuyNowLable_7days", false);
      if ((ABCGDM.My.isGuestLogin && ABCGDM.My.guestLogin.data.is_showPay == 1) ||
          (ABCGDM.My.isGuestLogin == false && ABCGDM.My.info.data.is_showPay == 1))
      {
        GM.My.SetGameObjectSelfActive("BuyNow", true);
      }

      // The warning applies when 1 to 7 days remain, and 0 is left to ExpireJudge. The FTE guide
      // is cancelled and disabled for this session, and a reminder pop-up may be raised.
      if ((ABCGDM.My.isGuestLogin && ABCGDM.My.guestLogin.data.spare_date <= 7 && ABCGDM.My.guestLogin.data.spare_date != 0) || (ABCGDM.My.isGuestLogin == false && ABCGDM.My.info.data.spare_date <= 7 && ABCGDM.My.info.data.spare_date != 0))
      {
        CancelFTE();
        ABCGDM.My.FTEUsable = false;
        GM.My.SetGameObjectSelfActive("BuyNowLable", false);
        GM.My.SetGameObjectSelfActive("BuyNowLable_7days", true);
        if (ABCGDM.My.isGuestLogin)
        {
          // For guests, the pop-up appears only when GuidIndex is 3, and notice picks its wording.
          // A registered user's call below passes notice != 0 as the condition for showing it.
          CreateEffectiveReminderPop(true, ABCGDM.My.GuidIndex == 3,
            !(ABCGDM.My.guestLogin.data.notice == 0));

          GM.My.GetOrAddComponent<Text>("Text_days", false).text =
            ABCGDM.My.guestLogin.data.spare_date.ToString();
          // Only exactly one day uses the singular label; 2 to 7 use the plural.
          if (ABCGDM.My.guestLogin.data.spare_date == 1)
          {
            GM.My.GetOrAddComponent<Text>("Text_dayOrDays", false).text = "Day";
          }
          else
          {
            GM.My.GetOrAddComponent<Text>("Text_dayOrDays", false).text = "Days";
          }
        }
        else
        {
          CreateEffectiveReminderPop(false, (!(ABCGDM.My.info.data.notice == 0)), true);

          GM.My.GetOrAddComponent<Text>("Text_days", false).text = ABCGDM.My.info.data.spare_date.ToString();
          if (ABCGDM.My.info.data.spare_date == 1)
          {
            GM.My.GetOrAddComponent<Text>("Text_dayOrDays", false).text = "Day";
          }
          else
          {
            GM.My.GetOrAddComponent<Text>("Text_dayOrDays", false).text = "Days";
          }
        }
      }
    }

    /// <summary>
    /// Prepares the scene: data lists, networking and rest monitoring, hidden panels, cached
    /// sprites and the two dropdown references. Then it runs the expiry, purchase, update and
    /// new-user checks, which may raise pop-ups or start the guide. Start has to call this before
    /// it touches myLeveldrop or myScenedrop.
    /// </summary>
    public void Init()
    {
      GM.My.SetGameObjectSelfActive("MainGroundGlass", false);
      audioPlayerSign = GetComponent<AudioPlayerSign>();
      InitSidList();
      SetLevelList();
      GARTARIX.My.RestMonitoring.InitRestFunc();

      NetMonitoring();
      DicSceneAndColorInit();
      SetDownLoadPanel();


      this.bookImage1 = Resources.Load<Sprite>("book");
      this.bookImage2 = Resources.Load<Sprite>("book_y@2x");
      GM.My.GetOrAddComponent<Image>("ButtonParentCenter", false).sprite = ABCGDM.My.userIcon;
      if (!ABCGDM.My.isGuestLogin)
      {
        GM.My.SetGameObjectSelfActive("Button_Login", false);
      }

      myLeveldrop = GM.My.GetOrAddComponent<Dropdown>("DropdownLevel", true);
      myScenedrop = GM.My.GetOrAddComponent<Dropdown>("DropdownScene", true);
      GM.My.GetGameObject("FTEGuidePointBook").SetActive(false);
      GM.My.GetGameObject("FTEGuideOpenBook").SetActive(false);
      GM.My.GetGameObject("FTEChangeBookShelf").SetActive(false);
      SetScanOverUI(false);
      // A non-zero haveBookid means the scene is returning to an open book, which IsReadOrGameBack
      // reopens. The expiry check waits until that panel is closed, and CloseDownLoadPanel runs it
      // then.
      if (ABCGDM.My.haveBookid == 0)
      {
        ExpireJudge();
      }

      GetBuyNowStatus();
      CheckUpdate();
      IsNewUser();
      // Only the index for the list now in use is derived from Cid; the other keeps its previous
      // value, 0 on a fresh instance.
      if (ABCGDM.My.Sid != 0)
      {
        dropDownLevelNomalValue = ABCGDM.My.Cid - 3;
      }
      else
      {
        dropDownLevelHighValue = ABCGDM.My.Cid - 10;
      }

      // IndexOf returns -1 when the current Sid is not in sidlist.
      dropDownSceneValue = sidlist.IndexOf(ABCGDM.My.Sid.ToString());
    }

    //开局激活两个下拉菜单以及初始化level
    public void Start()
    {
      // Init has to run first because it caches the dropdowns and the saved indexes used below.
      Init();
      //设置第一层的菜单
      ABCGDM.My.currentSceneName = "Nature";
      SetBackImage(ABCGDM.My.currentSceneName);
      SetBackAnim();
      InitDropDownLevel(myLeveldrop);
      // Cid 3 maps to level index 0, which is where a freshly filled dropdown already sits, so the
      // shelf is loaded directly. Any other Cid is applied by assigning its index to the dropdown.
      if (ABCGDM.My.Cid == 3)
      {
        LoadCurrentIndexPage(ABCGDM.My.Sid.ToString(), ABCGDM.My.Cid.ToString());
      }
      else
      {
        ChangeTheDropDownValue(myLeveldrop, dropDownLevelNomalValue);
      }

      //第一层的下拉菜单数据
      InitDropDownForScene(myScenedrop);
      ChangeTheDropDownValue(myScenedrop, dropDownSceneValue);
      IsReadOrGameBack();

      //自动填充滑动条，全局
      ABCGDM.My.levelNumber = myLeveldrop.options.Count - 1;
    }

    public void OnGUI()
    {
    }

    //判断是否是从阅读页面返回的
    private void IsReadOrGameBack()
    {
      // The saved ID is cleared right after the coroutine starts. The coroutine runs to its first
      // yield and writes the ID back once the book info has loaded.
      if (ABCGDM.My.haveBookid != 0)
      {
        StartCoroutine(OpenTheDownPanel(ABCGDM.My.haveBookid));
        ABCGDM.My.haveBookid = 0;
      }
    }

    //设置下载面板
    public void SetDownLoadPanel()
    {
      GM.My.SetGameObjectSelfActive("Panel_DownLoad", false);
      GM.My.SetGameObjectSelfActive("Image_CloseDownLoadPanel", false);
      GM.My.SetGameObjectSelfActive("Image_DownLoadMark", false);
    }

    //根据点击的图片，修改其他引用
    public IEnumerator GetCurrentBookInfo(string currentInputBookID)
    {
      // Waits for the request and stores the parsed BookInfo in ABCGDM.My.currentBookInfo. Callers
      // read currentBookInfo, including its code, after the yield.
      yield return GARTARIX.My.GetBookInfo(currentInputBookID, "0",
        data => { ABCGDM.My.currentBookInfo = data.Get<BookInfo, SwitchJson>(); });
    }

    //刷新详情页
    public IEnumerator RefreshCurrentBookInfo(string currentInputBookID)
    {
      // Same request and storage as GetCurrentBookInfo; OpenTheDownPanel uses this one.
      yield return GARTARIX.My.GetBookInfo(currentInputBookID, "0",
        data => { ABCGDM.My.currentBookInfo = data.Get<BookInfo, SwitchJson>(); });
    }

    /// <summary>
    /// Looks up "SceneBack/&lt;scene&gt;_BG" in Resources. A scene with no such sprite gets a null
    /// sprite, because Resources.Load returns null when nothing is found.
    /// </summary>
    public void SetBackImage(string sceneName)
    {
      GM.My.GetOrAddComponent<Image>("BackImage", false).sprite =
        Resources.Load<Sprite>("SceneBack/" + sceneName + "_BG");
    }

    public void SetDownLoadBG()
    {
      // "Others" and "Advanced Readers" share one panel background; every other scene uses
      // "DownLoadBG/<scene>_DL".
      if (ABCGDM.My.currentSceneName == "Others" || ABCGDM.My.currentSceneName == "Advanced Readers")
      {
        GM.My.GetOrAddComponent<Image>("Image_CloseDownLoadPanel", false).sprite =
          Resources.Load<Sprite>("DownLoadBG/Advanced Readers_DL");
      }
      else
      {
        GM.My.GetOrAddComponent<Image>("Image_CloseDownLoadPanel", false).sprite =
          Resources.Load<Sprite>("DownLoadBG/" + ABCGDM.My.currentSceneName + "_DL");
      }
    }


    //设置动画背景，前景
    public void SetBackAnim()
    {
      // Only child 0 of each anchor is removed. Unity's Destroy takes effect at the end of the
      // frame, so childCount still includes the old child until then.
      if (GM.My.GetGameObject("BackAnim").transform.childCount != 0)
        //如果动画背景已经存在，销毁动画背景
      {
        Destroy(GM.My.GetGameObject("BackAnim").transform.GetChild(0).gameObject);
      }

      if (GM.My.GetGameObject("FrontAnim").transform.childCount != 0)
        //如果动画前景已经存在，销毁动画前景
      {
        Destroy(GM.My.GetGameObject("FrontAnim").transform.GetChild(0).gameObject);
      }

      TalkingDataPlugin.TrackPageBegin(ABCGDM.My.currentSceneName);
      TalkingDataPlugin.TrackEventWithLabel("TDEvent_theme_" + ABCGDM.My.currentSceneName, "default");
      // The background prefab is "ZPrefab/<scene>" and the foreground prefab adds "FG" to that
      // path. Both are created as children of their anchors.
      Instantiate(ABCGDM.My.AddOrGetAnim("ZPrefab/" + ABCGDM.My.currentSceneName), GM.My.GetGameObject("BackAnim").transform);
      Instantiate(ABCGDM.My.AddOrGetAnim("ZPrefab/" + ABCGDM.My.currentSceneName + "FG"), GM.My.GetGameObject("FrontAnim").transform);
    }

    //设置正在dowmload的面板
    public void InitBookInfoImage(string bookid)
    {
      // PK buttons stay hidden until it is known that the book's audio is on the device.
      ShowTig(false);
      // A cached cover is reused only when its name matches the name GetBigIconName gives for the
      // current book. A downloaded cover is given that name, so reopening the same book skips the
      // download.
      if (ABCGDM.My.currentBigBookIcon != null &&
          ABCGDM.My.currentBigBookIcon.name == ABCGDM.My.GetBigIconName(ABCGDM.My.currentInputBookID))
      {
        GM.My.GetOrAddComponent<Image>("Image_BookIcon", false).sprite = ABCGDM.My.currentBigBookIcon;
      }
      else
      {
        StartCoroutine(GM.My.LoadOrDownLoadAndSave<Sprite, SaveBytes>(null,
          ABCGDM.My.currentBookInfo.data.pic,
          ABCGDM.My.GetBigIconSavePath(ABCGDM.My.currentInputBookID), n =>
          {
            ABCGDM.My.currentBigBookIcon = n.Get<Sprite, SwitchAssets>();
            ABCGDM.My.currentBigBookIcon.name = ABCGDM.My.GetBigIconName(ABCGDM.My.currentInputBookID);
            GM.My.GetOrAddComponent<Image>("Image_BookIcon", false).sprite = ABCGDM.My.currentBigBookIcon;
          }));
      }

      // The text fields are filled only when bookid is the book now selected, so a call for a
      // different ID changes only the cover.
      if (bookid == ABCGDM.My.currentInputBookID)
      {
        if (!string.IsNullOrEmpty(ABCGDM.My.currentBookInfo.data.illustrator) &&
            !string.IsNullOrEmpty(ABCGDM.My.currentBookInfo.data.author))
        {
          GM.My.GetOrAddComponent<Text>("Text_bookdetail", false).text =
            "Written by " + ABCGDM.My.currentBookInfo.data.author + "\nIllustrated by " +
            ABCGDM.My.currentBookInfo.data.illustrator;
        }
        else if (!string.IsNullOrEmpty(ABCGDM.My.currentBookInfo.data.author))
        {
          GM.My.GetOrAddComponent<Text>("Text_bookdetail", false).text = "Written by " + ABCGDM.My.currentBookInfo.data.author;
        } 

        GM.My.GetOrAddComponent<Text>("Text_level", false).text =
          "Level : " + ABCGDM.My.currentBookInfo.data.cat_name;
        GM.My.GetOrAddComponent<Text>("Text_Tatal", false).text = ABCGDM.My.currentBookInfo.data.book_name;
        GM.My.GetOrAddComponent<Text>("Text_time", false).text = "Time :  " +
                                                                 ABCGDM.My.currentBookInfo.data.read_time.ToString() +
                                                                 "  mins";
        GM.My.GetOrAddComponent<Text>("Text_Words", false).text = "Words : " +
                                                                  ABCGDM.My.currentBookInfo.data.words_num.ToString();
        // The first scene entry is shown as the theme, so data.scene needs at least one element.
        GM.My.GetOrAddComponent<Text>("Text_Theme", false).text = ABCGDM.My.currentBookInfo.data.scene[0];
        //若已经下载
        if (GARTARIX.My.IsHaveAudio(int.Parse(ABCGDM.My.currentInputBookID)) == true)
        {
          GM.My.GetOrAddComponent<Text>("Text_DownLoadText", false).text = "START";
          GM.My.SetGameObjectSelfActive("Image_circle", false);

          if (ABCGDM.My.currentBookInfo.data.cid < 10)
          {
            ShowTig(true);
          }

          if (ABCGDM.My.currentBookInfo.data.topic == 1)
          {
            GM.My.GetGameObject("Botton_Word").gameObject.SetActive(true);
          }

          // A scanned book goes through the time-limit check in InitGamesButton; for other books
          // every practice lock is cleared.
          if (ABCGDM.My.isScanBook)
          {
            InitGamesButton();
          }
          else
          {
            SetScanOverUI(false);
          }
        }
        else
        {
          GM.My.GetOrAddComponent<Text>("Text_DownLoadText", false).text = "Download";
          ShowTig(false);
          // An unsubscribed user who scanned a book not yet downloaded still sees the days left
          // for practice.
          if (ABCGDM.My.info.data.subcribe == 0 && ABCGDM.My.isScanBook)
          {
            InitReminder();
          }
        }
      }
    }

    //下载相关代码
    public IEnumerator DownLoadZip()
    {
      // Steps in order: start the download, show its progress, show the extraction text, extract
      // on a worker thread, then show the PK and word buttons. DownLoadZipInput waits for all of
      // this before loading the reading scene.
      TalkingDataPlugin.TrackEventWithLabel("TDEvent_book_download", "default");
      GM.My.SetGameObjectSelfActive("Image_DownLoadMark", true);
      NetworkingSend networkingSend = null;
      // The poll loop below reads networkingSend straight away, so this needs the second callback
      // to have stored the request before StartCoroutine returns.
      StartCoroutine(GM.My.DownLoad<UnityEngine.Object>(ABCGDM.My.currentInputBookID + "zip", ABCGDM.My.currentBookInfo.data.zipfile,
        n => { }, n => { networkingSend = n; }));
      //加载条
      Image downloadbar = GM.My.GetOrAddComponent<Image>("Image_LoadingBar", false);
      Text downloadFigure = GM.My.GetOrAddComponent<Text>("LoadingFigure", false);

      // Progress is copied into the bar once per frame until the request finishes or reports 1.
      while (!networkingSend.async.isDone && networkingSend.async.progress < 1f)
      {
        yield return null;
        downloadbar.fillAmount = networkingSend.async.progress;
        if (downloadbar.fillAmount < 1f)
        {
          // The label is floored and only written below 1, so it never shows 100%. For example,
          // progress 0.537 shows "53%".
          downloadFigure.text = (Math.Floor(downloadbar.fillAmount * 100f)).ToString() + "%";
        }

        GM.My.GetOrAddComponent<Text>("Text_DownLoadText", false).text = "Loading";
      }
      
      UnZipEffect(downloadFigure);

      downloadbar.fillAmount = 1f;
      GM.My.GetOrAddComponent<Text>("Text_DownLoadText", false).text = "START";
      GM.My.SetGameObjectSelfActive("Image_circle", false);
      yield return null;
      // A local copy fixes the book ID the thread saves under, so a later change to
      // currentInputBookID does not affect it.
      string currentInputBookID = ABCGDM.My.currentInputBookID;
      threadLock = false;
      // Save runs on a separate thread, so the frame loop keeps running during extraction. The
      // coroutine polls threadLock once per frame and continues on the frame after the thread sets
      // it.
      Thread thr = new Thread(() =>
      {
        networkingSend.Save<SaveUnZip>(currentInputBookID,
          new string[] {"<zip-password>"});
        threadLock = true;
      });
      thr.Start();
      while (!threadLock)
      {
        yield return null;
      }

      // As for a book already downloaded, only a cid below 10 shows the PK buttons.
      if (ABCGDM.My.currentBookInfo.data.cid < 10)
      {
        ShowTig(true);
      }
      if (ABCGDM.My.currentBookInfo.data.topic == 1)
      {
        GM.My.GetGameObject("Botton_Word").gameObject.SetActive(true);
      }
    }
    //上传下载图书
    public void UpLoad(System.Action<NetworkingSend> end)
    {
      // Reports the current book through PostAddDownloadBookServer and passes the response on to
      // end, if end is not null.
      StartCoroutine(GARTARIX.My.PostAddDownloadBookServer(ABCGDM.My.currentInputBookID,
        data =>
        {
          end?.Invoke(data);
        }));
    }

    /// <summary>
    /// Loops the text's scale down by 0.1 and back with Yoyo; -1 loops means it repeats until the
    /// tween is killed.
    /// </summary>
    public void UnZipEffect(Text text)
    {
      text.transform.DOBlendableScaleBy(new Vector3(-0.1f, -0.1f,0f), 0.5f).SetLoops((-1), LoopType.Yoyo);
      text.fontSize = 14;
      text.text = "解压中";
    }

    /// <summary>
    /// Shows or hides the single and double PK buttons, and always hides the word button, the three
    /// lock overlays, the reminder and the pay button. Callers that need the word button show it
    /// again afterwards.
    /// </summary>
    public void ShowTig( bool OpenOrOff)
    {
      GM.My.GetGameObject("Botton_One").gameObject.SetActive(OpenOrOff);
      GM.My.SetGameObjectSelfActive("Botton_OnePKLock", false);
      GM.My.SetGameObjectSelfActive("Botton_TwoPKLock", false);
      GM.My.SetGameObjectSelfActive("Botton_WordPKLock", false);
      GM.My.SetGameObjectSelfActive("Text_Reminder", false);
      GM.My.SetGameObjectSelfActive("Button_GOTOPAY", false);
      GM.My.GetGameObject("Botton_Two").gameObject.SetActive(OpenOrOff);

      GM.My.GetGameObject("Botton_Word").gameObject.SetActive(false);
    }

    /// <summary>
    /// Reopens the panel for a book on return. It sets the scene name and book ID, prepares and
    /// animates the panel, waits for the book info, then fills the panel. Setting haveBookid again
    /// at the end undoes the clearing done in IsReadOrGameBack.
    /// </summary>
    public IEnumerator OpenTheDownPanel(int bookid)
    {
      ABCGDM.My.currentSceneName = "Nature";
      ABCGDM.My.currentInputBookID = bookid.ToString();
      SetDownLoadBG();
      isGoBack = true;
      ResetDownPanel();
      DownLoadMove(downLoadTarget);
      // A user info refresh starts in parallel, and nothing waits for it to finish.
      StartCoroutine(GARTARIX.My.GetInfo(n => { }));
      yield return RefreshCurrentBookInfo(bookid.ToString());
      TalkingDataPlugin.TrackPageEnd(ABCGDM.My.currentSceneName);
      GM.My.SetGameObjectSelfActive("Panel_DownLoad", true);
      GM.My.SetGameObjectSelfActive("DownLoadbook", true);

      InitBookInfoImage(bookid.ToString());
      ABCGDM.My.haveBookid = bookid;
      SetHighestScore();
      //已读数
      GM.My.GetGameObject("Text_ReadNumber").GetComponent<Text>()
        .text = $"已读:<color=#BA3F3FFF>{ABCGDM.My.currentBookInfo.data.read_num}</color>人";
    }

    //重置下载面板
    public void ResetDownPanel()
    {
      // Blanks every detail field and shows the placeholder cover, so nothing from the previous
      // book shows while new info loads.
      GM.My.GetOrAddComponent<Text>("Text_bookdetail", false).text = string.Empty;
      GM.My.GetOrAddComponent<Text>("Text_level", false).text = string.Empty;
      GM.My.GetOrAddComponent<Text>("Text_Words", false).text = string.Empty;
      GM.My.GetOrAddComponent<Text>("Text_Theme", false).text = string.Empty;
      GM.My.GetOrAddComponent<Text>("Text_time", false).text = string.Empty;
      GM.My.GetOrAddComponent<Text>("Text_DownLoadText", false).text = "Download";
      GM.My.SetGameObjectSelfActive("Botton_Word", false);
      GM.My.SetGameObjectSelfActive("Botton_One", false);
      GM.My.SetGameObjectSelfActive("Botton_Two", false);
      GM.My.GetOrAddComponent<Image>("Image_BookIcon", false).sprite =
                Resources.Load<Sprite>("yulan_jiazai_logo@2x");
    }

    //移动
    public void DownLoadMove(Transform target)
    {
      // At guide step 2, opening a book stops the change-shelf hint and its looping audio.
      if (ABCGDM.My.GuidIndex == 2)
      {
        CancelInvoke();
        GM.My.GetGameObject("FTEChangeBookShelf").SetActive(false);
        audioPlayerSign.Stop();
      }

      GM.My.SetGameObjectSelfActive("Image_DownLoadMark", true);
      // Only the target's world y is used; the book drops straight down from wherever it is now.
      float endPosY = target.position.y;
      GameObject imageDownLoad = GM.My.GetGameObject("Image_CloseDownLoadPanel");
      Image target2 = imageDownLoad.GetComponent<Image>();
      GM.My.SetGameObjectSelfActive("Panel_DownLoad", true);
      imageDownLoad.SetActive(true);
      // The panel image starts fully transparent and fades in over one second while the book drops
      // with a bounce. The marker is hidden when the drop finishes.
      target2.color = new Color(1f, 1f, 1f, 0f);
      target2.DOFade(1f, 1f).SetEase(Ease.InOutCirc);
      GM.My.GetOrAddComponent<Transform>("DownLoadbook", false).DOMoveY(endPosY, 1, false).SetEase(Ease.OutBounce).OnComplete(() =>
      {
        GM.My.SetGameObjectSelfActive("Image_DownLoadMark", false);
      });
    }

    //网络相关的处理
    public void NetMonitoring()
    {
      GARTARIX.My.NetMonitoringSwitch = true;
    }

    public void JudgeSecondLogin()
    {
      // The WeChat notice is shown when the user is logged in, the stored login count is 2, a
      // notice text is configured, the guide is no longer running and the period has not run out.
      if (ABCGDM.My.ifLogin && PlayerPrefs.GetInt("loginTimes") == 2 &&
          !string.IsNullOrEmpty(ABCGDM.My.confData.data.wechatNotice) &&
          ABCGDM.My.notInFTE == true && isTimeOver == false)
      {
        ABCGDM.My.LoginTimes = 3;

        CancelFTE();
        isneedaudiostop = true;
        GM.My.popUICore.InstantiatePopUI(EPopUI.SmallPopUI_New, EDestoryType.First, 0,
          "温馨提示", "<color=#953821><size=24>" + ABCGDM.My.confData.data.wechatNotice + "</size></color>",
          () =>
          {
          }, "好的", null, null, null, null);
      }
    }

    /// <summary>
    /// A best score of 0 hides the badge; any other value is written into the badge's child Text.
    /// </summary>
    private void SetHighestScore()
    {
      if (ABCGDM.My.currentBookInfo.data.read_score_max == 0)
      {
        GM.My.SetGameObjectSelfActive("Image_HighestScore", false);
      }
      else
      {
        GM.My.SetGameObjectSelfActive("Image_HighestScore", true);
        GM.My.GetGameObject("Image_HighestScore").transform.GetComponentInChildren<Text>().text =
          ABCGDM.My.currentBookInfo.data.read_score_max.ToString();
      }
    }

    //书架绘本的点击事件
    public IEnumerator BookInput(GameObject Book)
    {
      // Handles a click on a shelf book: resets the preview state, resolves the book from its slot
      // name, fetches its info, and shows the panel only when the response code is 200.
      GARTARIX.My.SetTalkingDataEvent("Library", "BookInput");
      TalkingDataPlugin.TrackPageBegin("PreviewBook");
      ABCGDM.My.isScanBook = false;
      SetScanOverUI(false);
      GM.My.SetGameObjectSelfActive("Button_GOTOPAY", false);
      //点击绘本预览图后将下载图书预览的位置移动到初始位置
      GameObject downLoadChild = GM.My.GetGameObject("DownLoadbook");
      // The preview book goes back to its start marker before each drop, so DownLoadMove always
      // animates from the same place.
      downLoadChild.transform.position = GM.My.GetOrAddComponent<Transform>("DownLoadStar", false).position;
      TalkingDataPlugin.TrackEventWithLabel("TDEvent_library_readBook", "default");
      // Microphone permission is requested when a book is opened from the shelf.
      Application.RequestUserAuthorization(UserAuthorization.Microphone);
      GM.My.SetGameObjectSelfActive("Image_DownLoadMark", true);
      GM.My.SetGameObjectSelfActive("DownLoadbook", true);
      // A slot name such as "Book_4" carries a 1-based row number, so 4 reads scene_Shelf row
      // index 3.
      string index = Book.name.Split('_')[1];
      var bookid = ABCGDM.My.scene_Shelf.data.rows[int.Parse(index) - 1].id.ToString();
      ABCGDM.My.currentInputBookID = bookid;
      yield return GetCurrentBookInfo(ABCGDM.My.currentInputBookID.ToString());

      TalkingDataPlugin.TrackPageEnd(ABCGDM.My.currentSceneName);
      // The scene name follows the book's first scene before the response code is checked.
      ABCGDM.My.currentSceneName = ABCGDM.My.currentBookInfo.data.scene[0];
      if (ABCGDM.My.currentBookInfo.code == 200) //如果请求成功
      {
        ResetDownPanel();
        ABCGDM.My.haveBookid = ABCGDM.My.scene_Shelf.data.rows[int.Parse(index) - 1].id;
        GM.My.SetGameObjectSelfActive("Panel_DownLoad", true);
        SetDownLoadBG(); //背景图片
        DownLoadMove(GM.My.GetOrAddComponent<Transform>("DownLoadTarget", false)); //移动
        InitBookInfoImage(bookid);
        SetHighestScore();
        //已读数
        StringBuilder str = new StringBuilder();
        str.AppendFormat("已读: <color=#BA3F3FFF>{0}</color>人", ABCGDM.My.currentBookInfo.data.read_num);
        GM.My.GetGameObject("Text_ReadNumber").GetComponent<Text>().text = str.ToString();
      }
    }

    //二维码编辑的跳转
    public IEnumerator EnterQRCodeScene()
    {
      // A registered user's info is refreshed before the QRCode scene loads. A guest instead sees
      // a pop-up showing qrcode_date days, whose confirm button marks isScanGoLogin and moves to
      // Register.
      if (!ABCGDM.My.isGuestLogin)
      {
        Debug.Log("123");
        yield return StartCoroutine(GARTARIX.My.GetInfo(null));
        GM.My.LoadNextScene("QRCode");
      }
      else
      {
        GM.My.popUICore.InstantiatePopUI(EPopUI.MidiumPopUI_qrcode, EDestoryType.First, 0,
          ABCGDM.My.confData.data.qrcode_date.ToString() + "天", string.Empty, () =>
          {
            ABCGDM.My.isScanGoLogin = true;
            GM.My.LoadNextScene("Register");
          }, null, null, null,
          f =>
          {
            DestroyPop();
            f.DestorySelf();
          }, null);
      }
    }

    public void BuyNow()
    {
      GM.My.LoadNextScene("Pay");
    }

    public void ParentButtonInput()
    {
      GM.My.LoadNextScene("ParentCenter");
    }

    public void FMButtonInput()
    {
      GM.My.LoadNextScene("FM");
    }

    //标记
    public void GetFunctionByName(string name)
    {
      // Maps a button name to its target scene. The two PK entries differ only in the event label
      // and isSinglePK, and a name not listed here does nothing.
      switch (name)
      {
        case "Botton_One":
          TalkingDataPlugin.TrackEventWithLabel("TDEvent_book_singlePK_enter", "default");
          GM.My.LoadNextScene("PK");
          ABCGDM.My.isSinglePK = true;
          break;
        case "Botton_Two":
          TalkingDataPlugin.TrackEventWithLabel("TDEvent_book_doublePK_enter", "default");
          GM.My.LoadNextScene("PK");
          ABCGDM.My.isSinglePK = false;
          break;
        case "Botton_Quiz":
          GM.My.LoadNextScene("Quiz");
          break;
        case "Botton_Word":
          TalkingDataPlugin.TrackEventWithLabel("TDEvent_book_wordPK_enter", "default");
          GM.My.LoadNextScene("Words");
          break;
        case "Button_DownLoad":
          GM.My.LoadNextScene("ReadWords");
          break;
      }
    }

    /// <summary>
    /// Moves the preview book back to its start marker and hides the panel image.
    /// </summary>
    public void RestoreDownLoadPanel()
    {
      GameObject DownLoadChild = GM.My.GetGameObject("DownLoadbook");
      DownLoadChild.transform.position = GM.My.GetOrAddComponent<Transform>("DownLoadStar", false).position;
      GM.My.GetOrAddComponent<Image>("Image_CloseDownLoadPanel", false).color = new Color(255f, 255f, 255f, 0f);
      GM.My.SetGameObjectSelfActive("Image_CloseDownLoadPanel", false);
    }

    //下载面板上的button
    public void CloseDownLoadPanel()
    {
      // Closing the panel during guide step 2 moves the guide on to the change-shelf hint.
      if (ABCGDM.My.GuidIndex == 2)
      {
        GuidChangeBookShelf();
      }
      TalkingDataPlugin.TrackPageEnd("PreviewBook");
      ABCGDM.My.PlayAudio("back");
      RestoreDownLoadPanel();
      // Clearing haveBookid stops IsReadOrGameBack from reopening this book next time.
      ABCGDM.My.haveBookid = 0;
      // The background is rebuilt only when the back anchor has no child.
      if (GM.My.GetOrAddComponent<Transform>("BackAnim", false).childCount == 0)
      {
        SetBackImage(ABCGDM.My.currentSceneName);
        SetBackAnim();
      }

      isGoBack = false;
      // Expiry is checked here as well as in Init, which skips the check while returning to an
      // open book.
      ExpireJudge();
    }

    private void OnApplicationPause()
    {
      isIn = !isIn;
      if (isIn)
      {
        OnStopClosePanel();
      }
    }

    public void OnStopClosePanel()
    {
    }

    /// <summary>
    /// Downloads and extracts only when the audio is missing. It then reports the book, records it
    /// once in lookList so its shelf base switches to bookImage2, and opens the reading scene.
    /// </summary>
    public IEnumerator DownLoadZipInput()
    {
      TalkingDataPlugin.TrackEventWithLabel("TDEvent_library_startReading", "default");
      if (GARTARIX.My.IsHaveAudio(int.Parse(ABCGDM.My.currentInputBookID)) == false)
      {
        yield return StartCoroutine(DownLoadZip());
      }

      GARTARIX.My.PostAddDownloadBookServer();
      if (!ABCGDM.My.lookList.Contains(ABCGDM.My.currentInputBookID))
      {
        ABCGDM.My.lookList.Add(ABCGDM.My.currentInputBookID);
      }

      GM.My.LoadNextScene("ReadWords");
    }

    //钦点一个dropdown的初始value
    public void ChangeTheDropDownValue(Dropdown dropdown, int value)
    {
      // Writes the index into the dropdown's value.
      dropdown.value = value;
    }

    //关卡下拉菜单的逻辑
    public void SetLevelDropDown()
    {
      // Reacts to the level dropdown in one of three ways. With Sid 0, index i gives Cid i + 10
      // (for example, 2 gives 12). The final option switches the scene dropdown to its last entry
      // with Sid 0. Any other index i gives Cid i + 3 (for example, 2 gives 5). Both Cid branches
      // reload the shelf.
      StopCoroutines();
      TalkingDataPlugin.TrackEventWithLabel("TDEvent_Level_" + ABCGDM.My.currentLevel, "default");
      if (ABCGDM.My.Sid == 0)
      {
        ABCGDM.My.Cid = myLeveldrop.value + 10;
        dropDownLevelHighValue = myLeveldrop.value;
        LoadCurrentIndexPage(ABCGDM.My.Sid.ToString(), ABCGDM.My.Cid.ToString());
      }
      else if (myLeveldrop.value == myLeveldrop.options.Count - 1)
      {
        ABCGDM.My.Sid = 0;
        isInputLevelLast = true;
        ChangeTheDropDownValue(myScenedrop, myScenedrop.options.Count - 1);
      }
      else
      {
        ABCGDM.My.Cid = myLeveldrop.value + 3;
        dropDownLevelNomalValue = myLeveldrop.value;
        LoadCurrentIndexPage(ABCGDM.My.Sid.ToString(), ABCGDM.My.Cid.ToString());
      }
    }

    //停止Button_GamesContent下得所有协程
    public void StopCoroutines()
    {
      // Stops every coroutine on this component, including a shelf fill, a download or a panel
      // opening in progress, so a new shelf load does not run alongside an older one.
      StopAllCoroutines();
    }

    //领域下拉菜单的逻辑
    public void SetSceneDropDown()
    {
      // Picking a scene moves the guide to index 3 and stops its hint, looping audio and running
      // coroutines.
      ABCGDM.My.GuidIndex = 3;
      GM.My.GetGameObject("FTEChangeBookShelf").SetActive(false);
      CancelInvoke();
      MonoSingleton<LibrarySceneManager>.My.audioPlayerSign.Stop();
      StopCoroutines();

      // The selected option's text is looked up in dicSceneAndColor and parsed. For example,
      // "Life" gives Sid 7.
      ABCGDM.My.Sid = int.Parse(dicSceneAndColor[myScenedrop.options[myScenedrop.value].text]);
      if (ABCGDM.My.Sid == 0)
      {
        // The Sid 0 view restores the saved high index and derives Cid as that index plus 10.
        InitDropDownLevel(myLeveldrop);
        ABCGDM.My.Cid = dropDownLevelHighValue + 10;
        ChangeTheDropDownValue(myLeveldrop, dropDownLevelHighValue);
      }
      else
      {
        InitDropDownLevel(myLeveldrop);
        isInputLevelLast = false;
        // When Cid already matches the saved normal index, the shelf is loaded directly. Otherwise
        // Cid is derived from the saved index and that index is assigned to the level dropdown.
        if (ABCGDM.My.Cid == dropDownLevelNomalValue + 3)
        {
          LoadCurrentIndexPage(ABCGDM.My.Sid.ToString(), ABCGDM.My.Cid.ToString());
        }
        else
        {
          ABCGDM.My.Cid = dropDownLevelNomalValue + 3;
          ChangeTheDropDownValue(myLeveldrop, dropDownLevelNomalValue);
        }
      }

      // When the two saved indexes are equal and the switch did not come from the level dropdown's
      // final option, the shelf is loaded once more here.
      if (dropDownLevelNomalValue == dropDownLevelHighValue && isInputLevelLast == false)
      {
        LoadCurrentIndexPage(ABCGDM.My.Sid.ToString(), ABCGDM.My.Cid.ToString());
      }

      TalkingDataPlugin.TrackPageEnd(ABCGDM.My.currentSceneName);
      // The new caption becomes the scene name that SetBackImage, SetBackAnim and SetDownLoadBG
      // read.
      ABCGDM.My.currentSceneName = myScenedrop.captionText.text;

      GM.My.GetOrAddComponent<Image>("Image_ClolorBall", false).sprite =
        Resources.Load<Sprite>("ColorBall/ColorBall_" + myScenedrop.options[myScenedrop.value].text);
      SetBackImage(ABCGDM.My.currentSceneName);
      SetBackAnim();
    }

    #region 加载图书

    //加载单个绘本的封面
    public void InitBookIcon(GameObject bookIcon, Action loadEnd)
    {
      // Finds the slot's row from the number after the first '_' and downloads that row's cover.
      // loadEnd runs only from the download callback, so a slot past the last row never calls it;
      // InitBook filters those slots out first.
      int bookid = -1;
      if (ABCGDM.My.scene_Shelf.data.rows.Count >= int.Parse(bookIcon.name.Split('_')[1]))
      {
        bookid = ABCGDM.My.scene_Shelf.data.rows[int.Parse(bookIcon.name.Split('_')[1]) - 1].id;
        string pic = ABCGDM.My.scene_Shelf.data.rows[int.Parse(bookIcon.name.Split('_')[1]) - 1].pic;
        StartCoroutine(GM.My.DownLoad<Sprite>(null, pic, data =>
          {
            bookIcon.GetComponent<Image>().sprite = data.Get<Sprite, SwitchAssets>();
            loadEnd?.Invoke();
          }, null));
      }
    }

    //加载单个绘本等级够时是否加锁
    public bool IsBookNeedLock(GameObject bookLock)
    {
      // Subscribers of either login kind never see a lock.
      if (ABCGDM.My.isGuestLogin)
      {
        if (ABCGDM.My.guestLogin.data.subcribe == 1)
        {
          return false;
        }
      }
      else
      {
        if (ABCGDM.My.info.data.subcribe == 1)
        {
          return false;
        }
      }

      // For everyone else a book is locked unless Sid is 5 and the number after the second '_' is
      // at most unlockNum. For example, with unlockNum 5 and Sid 5, "_1_3" is open and "_1_6" is
      // locked; with any other Sid every book is locked.
      if (ABCGDM.My.Sid == 0 ||
          ABCGDM.My.Sid != 5 ||
          int.Parse(bookLock.name.Split('_')[2]) >
          ABCGDM.My.confData.data.unlockNum)
      {
        return true;
      }

      return false;
    }

    public void InitBookLock(GameObject bookLock)
    {
      bookLock.SetActive(IsBookNeedLock(bookLock));
    }

    //加载单个绘本是否已读底部图片
    public void InitBookImage(GameObject bookImage)
    {
      // Slots past the last row keep their current sprite.
      if (ABCGDM.My.scene_Shelf.data.rows.Count >= int.Parse(bookImage.name.Split('_')[1]))
      {
        Sprite bookResources;
        //已读底板
        string bookCount = bookImage.name.Split('_')[1];

        if (!ABCGDM.My.lookList.Contains(ABCGDM.My.scene_Shelf.data.rows[int.Parse(bookCount) - 1].id.ToString()))
        {
          bookResources = bookImage1;
        }
        else
        {
          bookResources = bookImage2;
        }

        bookImage.GetComponent<Image>().sprite = bookResources;
      }
    }

    //加载单个绘本的名称
    public void InitBookName(GameObject bookText)
    {
      // Slots past the last row keep their current text.
      if (ABCGDM.My.scene_Shelf.data.rows.Count >= int.Parse(bookText.name.Split('_')[1]))
      {
        var bookName = "";
        string bookCount = bookText.name.Split('_')[1];
        bookName = ABCGDM.My.scene_Shelf.data.rows[int.Parse(bookCount) - 1].book_name;
        bookText.GetComponent<Text>().text = bookName;
      }
    }

    //加载一个绘本
    public void InitBook(GameObject book, Action initEnd)
    {
      // The slot's children are expected in this order: 0 base, 1 cover, 2 name, 3 lock. An empty
      // slot is hidden and reports completion at once; a filled slot reports completion when its
      // cover arrives.
      book.SetActive(true);
      if (ABCGDM.My.scene_Shelf.data.rows.Count < int.Parse(book.name.Split('_')[1]))
      {
        book.SetActive(false);
        initEnd?.Invoke();
      }
      else
      {
        InitBookImage(book.transform.GetChild(0).gameObject);
        InitBookIcon(book.transform.GetChild(1).gameObject,
          initEnd); //因为有协程,外放initEnd    
        InitBookName(book.transform.GetChild(2).gameObject);
        InitBookLock(book.transform.GetChild(3).gameObject);
      }
    }

    //加载绘本一页的滚轴
    public IEnumerator InitBookShelf(GameObject bookShelf, Action initEnd)
    {
      // Shelf n holds rows 3n-2 to 3n, and it is shown when rows - 3n > -3, that is when it holds
      // at least one book. For example, with 7 rows shelf 3 gives -2 and is shown, while shelf 4
      // gives -5 and is hidden.
      bookShelf.SetActive(true);
      int currentBookCount = bookShelf.transform.childCount;
      if (ABCGDM.My.scene_Shelf.data.rows.Count - int.Parse(bookShelf.name.Split('_')[1]) * 3 > -3)
      {
        List<bool> aLock = new List<bool>();
        for (int j = 0; j < currentBookCount; j++)
        {
          InitBook(bookShelf.transform.GetChild(j).gameObject, () =>
          {
            aLock.Add(true);
          });
        }

        // Each slot's completion callback adds one entry, so the wait ends once every slot has
        // reported. A cover that never arrives keeps this shelf waiting.
        while (aLock.Count != currentBookCount)
        {
          yield return null;
        }
      }
      else
      {
        bookShelf.SetActive(false);
      }

      initEnd?.Invoke();
    }

    //加载全部绘本
    public IEnumerator InitAllBook(Action initEnd)
    {
      // Shelves are filled one after another; each shelf finishes its cover downloads before the
      // next one starts.
      GameObject bookShelf = GM.My.GetGameObject("BookShelf_Content");
      for (int i = 0; i < bookShelf.transform.childCount; i++)
      {
        yield return InitBookShelf(bookShelf.transform.GetChild(i).gameObject, null);
      }

      initEnd?.Invoke();
      // Releases assets that nothing refers to any more after every shelf has been filled.
      Resources.UnloadUnusedAssets();
    }

    #endregion

    /// <summary>
    /// Records the click on a locked book, then shows the VIP pop-up that matches the login kind.
    /// </summary>
    public void Button_BookLock()
    {
      GARTARIX.My.SetTalkingDataEvent("Library","ButtonBookLock");
      BookLockPop(ABCGDM.My.isGuestLogin);
    }

    //打开和关闭书架
    public void ChangeOpenStatusInLibraryScene()
    {
      // Slides the shelf and the top bar to their other marker in 0.7 s. The edge button runs a
      // two-stage move through LeftStatus3 and then to its final marker, and its arrow turns at
      // the end.
      if (!ifHasOpened)
      {
        if (ABCGDM.My.GuidIndex == 2)
        {
          CancelInvoke();
          GM.My.GetGameObject("FTEChangeBookShelf").SetActive(false);
          MonoSingleton<LibrarySceneManager>.My.audioPlayerSign.Stop();
        }
        GM.My.GetGameObject(bookShelf).transform.DOMove(GM.My.GetGameObject("BookShelfStatus1").transform.position,
          0.7f, false);
        GM.My.GetGameObject(top).transform.DOMove(GM.My.GetGameObject("TopStatus2").transform.position, 0.7f,
          false);
        GM.My.GetGameObject(left).transform.DOMove(GM.My.GetGameObject("LeftStatus3").transform.position,
          0.08f,
          false).OnComplete(() =>
          {
            GM.My.GetGameObject(left).transform.DOMove(GM.My.GetGameObject("LeftStatus1").transform.position, 0.6f, false);
            GM.My.GetGameObject("ButtonUp").transform.localEulerAngles = new Vector3(0f, 0f, 0f);
          });
      }
      else
      {
        // Hiding the shelf during guide step 2 shows the change-shelf hint and repeats clip 3
        // every 60 seconds.
        if (ABCGDM.My.GuidIndex == 2)
        {
          CancelInvoke();
          GM.My.GetGameObject("FTEChangeBookShelf").SetActive(true);
          InvokeRepeating("PlayerAudio3", 0f, 60f);
        }
       
        GM.My.GetGameObject(bookShelf).transform.DOMove(GM.My.GetGameObject("BookShelfStatus2").transform.position,
          0.7f, false);
        GM.My.GetGameObject(top).transform.DOMove(GM.My.GetGameObject("TopStatus1").transform.position, 0.7f,
          false);
        GM.My.GetGameObject(left).transform.DOMove(GM.My.GetGameObject("LeftStatus3").transform.position,
          0.6f,
          false).OnComplete(() =>
          {
            GM.My.GetGameObject(left).transform.DOMove(GM.My.GetGameObject("LeftStatus2").transform.position, 0.08f,
              false);
            GM.My.GetGameObject("ButtonUp").transform.localEulerAngles = new Vector3(0f, 0f, 180f);
          });
      }

      // The state flips at once; the tweens above are still running at this point.
      ifHasOpened = !ifHasOpened;
    }
    /// <summary>
    /// Plays only the edge button's two-stage move and arrow turn and flips ifHasOpened, without
    /// moving the shelf or the top bar.
    /// </summary>
    public void ChangeSelf()
    {
      if (!ifHasOpened)
      {

        GM.My.GetGameObject(left).transform.DOMove(GM.My.GetGameObject("LeftStatus3").transform.position,
          0.08f,
          false).OnComplete(() =>
          {
            GM.My.GetGameObject(left).transform.DOMove(GM.My.GetGameObject("LeftStatus1").transform.position, 0.6f, false);
            GM.My.GetGameObject("ButtonUp").transform.localEulerAngles = new Vector3(0f, 0f, 0f);
          });
      }
      else
      {
        
        GM.My.GetGameObject(left).transform.DOMove(GM.My.GetGameObject("LeftStatus3").transform.position,
          0.6f,
          false).OnComplete(() =>
          {
            GM.My.GetGameObject(left).transform.DOMove(GM.My.GetGameObject("LeftStatus2").transform.position, 0.08f,
              false);
            GM.My.GetGameObject("ButtonUp").transform.localEulerAngles = new Vector3(0f, 0f, 180f);
          });
      }

      ifHasOpened = !ifHasOpened;
    }

    /// <summary>
    /// The same two-stage edge button motion as in the library, but moving the FM main body and
    /// scroll view between their FM markers.
    /// </summary>
    public void ChangeOpenStatusInFMScene()
    {
      if (!ifHasOpened)
      {
        GM.My.GetGameObject(fmMainObject).transform.DOMove(GM.My.GetGameObject("FMMainBodyStatus1").transform.position,
          0.7f,
          false);
        GM.My.GetGameObject(scrollViewFM).transform.DOMove(GM.My.GetGameObject("FMScrollStatus3").transform.position,
          0.7f,
          false);
        GM.My.GetGameObject(left).transform.DOMove(GM.My.GetGameObject("LeftStatus3").transform.position, 0.08f,
          false).OnComplete(() =>
        {
          GM.My.GetGameObject(left).transform.DOMove(GM.My.GetGameObject("LeftStatus1").transform.position, 0.6f,
            false);
          GM.My.GetGameObject("ButtonUp").transform.localEulerAngles = new Vector3(0f, 0f, 0f);
        });
      }
      else
      {
        GM.My.GetGameObject(fmMainObject).transform.DOMove(GM.My.GetGameObject("FMMainBodyStatus2").transform.position,
          0.7f,
          false);
        GM.My.GetGameObject(scrollViewFM).transform.DOMove(GM.My.GetGameObject("FMScrollStatus1").transform.position,
          0.7f,
          false);
        GM.My.GetGameObject(left).transform.DOMove(GM.My.GetGameObject("LeftStatus3").transform.position,
          0.6f,
          false).OnComplete(() =>
        {
          GM.My.GetGameObject(left).transform.DOMove(GM.My.GetGameObject("LeftStatus2").transform.position, 0.08f,
            false);
          GM.My.GetGameObject("ButtonUp").transform.localEulerAngles = new Vector3(0f, 0f, 180f);
        });
      }

      ifHasOpened = !ifHasOpened;
    }

    /// <summary>
    /// Runs the guide step stored in GuidIndex; values other than 0, 1 and 2 do nothing.
    /// </summary>
    private void CheckFTEState()
    {
      switch (ABCGDM.My.GuidIndex)
      {
        case 0:
          GuidPointBook();
          break;
        case 1:
          GuidPointBook();
          ABCGDM.My.GuidIndex = 2;
          // Stepping from 1 to 2 turns a stored login count of 2 back to 1, so JudgeSecondLogin,
          // which needs 2, does not fire.
          if (PlayerPrefs.GetInt("loginTimes") == 2)
          {
            PlayerPrefs.SetInt("loginTimes", 1);
          }
          break;
        case 2:
          // On return from the guide's picture book, step 6 is posted and the sub-game intro is
          // shown. Otherwise the guide is marked as finished and the change-shelf hint starts.
          if (ABCGDM.My.IFReturnFromFTEPicBook)
          {
            TalkingDataPlugin.TrackEventWithLabel("TDEvent_FTE", "6");
            StartCoroutine(GARTARIX.My.PostFTE(6, a =>
            {
            }));
            NewTalent();
          }
          else
          {
            ABCGDM.My.notInFTE = true;
            GuidChangeBookShelf();
            break;
          }
          break;
      }
    }

    /// <summary>
    /// The PlayerAudio methods are started by name through InvokeRepeating, so renaming one stops
    /// its loop from playing.
    /// </summary>
    private void PlayerAudio0()
    {
      audioPlayerSign.PlayOrPause(audioClip[0], null, null, null, null, null);
    }

    private void PlayerAudio1()
    {
      audioPlayerSign.PlayOrPause(audioClip[1], null, null, null, null, null);
    }

    private void PlayerAudio2()
    {
      audioPlayerSign.PlayOrPause(audioClip[2], null, null, null, null, null);
    }

    private void PlayerAudio3()
    {
      audioPlayerSign.PlayOrPause(audioClip[3], null, null, null, null, null);
    }

    //指引玩家点击绘本 
    public void GuidPointBook()
    {
      // Posts guide step 1, clears any earlier repeating clip and shows the point-at-book hint.
      // Clip 0 then plays now and every 60 seconds.
      TalkingDataPlugin.TrackEventWithLabel("TDEvent_FTE", "1");
      StartCoroutine(GARTARIX.My.PostFTE(1, a => {  }));

      CancelInvoke();
      Debug.Log(11);
      GM.My.GetGameObject("FTEGuidePointBook").SetActive(true);
      InvokeRepeating("PlayerAudio0", 0f, 60f);
    }

    //指引玩家打开绘本 
    public void GuidEnterBook()
    {
      // Posts guide step 2 and replaces the point hint with the open-book hint. Clip 2 plays once
      // and clip 1 is scheduled to repeat every 60 seconds.
      TalkingDataPlugin.TrackEventWithLabel("TDEvent_FTE", "2");
      StartCoroutine(GARTARIX.My.PostFTE(2, a => {  }));
      CancelInvoke();
      GM.My.GetGameObject("FTEGuideOpenBook").SetActive(true);
      GM.My.GetGameObject("FTEGuidePointBook").SetActive(false);
      audioPlayerSign.PlayOrPause(audioClip[2], null, null, null, null, null);
      InvokeRepeating("PlayerAudio1", 0f, 60f);
    }

    //子游戏介绍
    private void NewTalent()
    {
      // Clears the return flag so CheckFTEState does not show this intro again. The prefab is
      // created under Canvas and renamed, which removes Unity's "(Clone)" suffix.
      CancelInvoke();
      ABCGDM.My.IFReturnFromFTEPicBook = false;
      var a = Resources.Load("NewTalent", typeof(GameObject));
      GameObject b =
        Instantiate(a, GM.My.GetGameObject("Canvas").transform) as GameObject;

      if (b != null)
        b.name = "NewTalent";
      PlayerAudio2();
    }

    //指引玩家切换绘本书架
    public void GuidChangeBookShelf()
    {
      // A shelf that is still out is closed first, so the hint points at the closed shelf.
      if (ifHasOpened)
      {
        ChangeOpenStatusInLibraryScene();
      }

      GM.My.GetGameObject("FTEGuideOpenBook").SetActive(false);
      GameObject noticeChangeShelf =
        GM.My.GetGameObject("FTEChangeBookShelf");
      noticeChangeShelf.SetActive(true);
      CancelInvoke();
      InvokeRepeating("PlayerAudio3", 0f, 60f);
    }

    /// <summary>
    /// Stops every repeating guide clip, hides the change-shelf hint and stops the current clip.
    /// </summary>
    private void CancelFTE()
    {
      CancelInvoke();
      GM.My.GetGameObject("FTEChangeBookShelf").SetActive(false);
      audioPlayerSign.Stop();
    }

    //销毁弹窗的时候，若是在指引状态下，则将状态置为3
    private void DestroyPop()
    {
      // Runs when a pop-up is dismissed. At guide step 2, with neither book hint showing, the
      // guide goes on to the change-shelf hint.
      if (ABCGDM.My.GuidIndex == 2 && !GM.My.GetGameObject("FTEGuidePointBook").activeSelf &&
          !GM.My.GetGameObject("FTEGuideOpenBook").activeSelf)
      {
        GuidChangeBookShelf();
      }
    }

    //创建检验到期时间时的pop
    //在pop上提示还剩多少天过期,前往充值
    public void CreateEffectiveReminderPop(bool isGuest, bool isPop, bool noticeType)
    {
      // IsNeedOpenPop works as a once-only flag: after the first pop-up it is 1 and later calls
      // return at once. Calls with isPop false return without setting it.
      if (ABCGDM.My.IsNeedOpenPop == 1 || !isPop)
      {
        return;
      }

      ABCGDM.My.IsNeedOpenPop = 1;
      CancelFTE();
      if (!isGuest)
      {
        // Registered users get one pay button; the discount sentence is added only when notice is
        // not 0.
        if (ABCGDM.My.info.data.notice != 0)
        {
          GM.My.popUICore.InstantiatePopUI(EPopUI.MidiumPopUITwo,
            EDestoryType.First, 0, string.Empty,
            "您的使用期只剩余" + ABCGDM.My.info.data.spare_date + "天,快快充值吧～\n现在开通一年会员有" + ABCGDM.My.info.data.notice + "折优惠哦！",
            () => { GM.My.LoadNextScene("Pay"); }, "开通VIP", null, null, fa =>
            {
              DestroyPop();
              fa.DestorySelf();
            }, null);
        }
        else
        {
          GM.My.popUICore.InstantiatePopUI(EPopUI.MidiumPopUITwo,
            EDestoryType.First, 0, string.Empty,
            "您的使用期只剩余" + ABCGDM.My.info.data.spare_date + "天,快快充值吧～！",
            () => { GM.My.LoadNextScene("Pay"); }, "开通VIP", null, null, fa =>
            {
              DestroyPop();
              fa.DestorySelf();
            }, null);
        }
      }
      else
      {
        // Guests get a login button and a pay button, and noticeType decides whether the discount
        // sentence appears.
        if (noticeType)
        {
          GM.My.popUICore.InstantiatePopUI(EPopUI.MidiumPopUIThree,
            EDestoryType.All, 0, string.Empty, "\n您的使用期只剩余" + ABCGDM.My.guestLogin.data.spare_date + "天，快快充值吧～\n现在开通一年会员有" +
                                               ABCGDM.My.guestLogin.data.notice + "折优惠哦！\n若有已付费账号，建议您先去登录哦",
            () => { GM.My.LoadNextScene("Register"); }, "去登录",
            () => { GM.My.LoadNextScene("Pay"); }, "开通VIP", fa =>
            {
              DestroyPop();
              fa.DestorySelf();
            }, null);
        }
        else
        {
          GM.My.popUICore.InstantiatePopUI(EPopUI.MidiumPopUIThree,
            EDestoryType.All, 0, string.Empty,
            "\n您的使用期只剩余" + ABCGDM.My.guestLogin.data.spare_date + "天，快快充值吧～\n若有已付费账号，建议您先去登录哦",
            () => { GM.My.LoadNextScene("Register"); }, "切换账号",
            () => { GM.My.LoadNextScene("Pay"); }, "开通VIP", fa =>
            {
              DestroyPop();
              fa.DestorySelf();
            }, null);
        }
      }
    }

    //用户点击加锁的绘本时提示开通VIP或登录
    public void BookLockPop(bool isGuestLogin)
    {
      // Any running guide audio and hint are cancelled before the pop-up. Guests get login and pay
      // buttons, registered users only pay; in both cases a non-zero notice adds the discount
      // line.
      CancelFTE();
      if (isGuestLogin)
      {
        if (ABCGDM.My.guestLogin.data.notice != 0)
        {
          GM.My.popUICore.InstantiatePopUI(EPopUI.MidiumPopUIThree,
              EDestoryType.All, 0, string.Empty,
              "开通VIP，享受会员权益\n现在开通VIP有" + ABCGDM.My.guestLogin.data.notice + "折优惠哦！\n若有已付费账号，建议先去登录",
              () => { GM.My.LoadNextScene("Register"); }, "去登录",
              () => { GM.My.LoadNextScene("Pay"); }, "开通VIP", fa =>
              {
                DestroyPop();
                fa.DestorySelf();
              }, null);
        }
        else
        {
          GM.My.popUICore.InstantiatePopUI(EPopUI.MidiumPopUIThree,
            EDestoryType.All, 0, string.Empty,
            "开通VIP，享受会员权益\n若有已付费账号，建议先去登录哦",
            () => { GM.My.LoadNextScene("Register"); }, "去登录",
            () => { GM.My.LoadNextScene("Pay"); }, "开通VIP", fa =>
            {
              DestroyPop();
              fa.DestorySelf();
            }, null);
        }
      }
      else
      {
        if (ABCGDM.My.info.data.notice != 0)
        {
          GM.My.popUICore.InstantiatePopUI(EPopUI.MidiumPopUITwo,
          EDestoryType.First, 0, string.Empty,
          "开通VIP，享受会员权益\n现在开通VIP有" + ABCGDM.My.info.data.notice + "折优惠哦！",
          () => { GM.My.LoadNextScene("Pay"); }, "开通VIP", null, null, fa =>
          {
            // Only a registered user's dismissal sets isneedaudiostop, so guide audio stays
            // stopped from then on.
            isneedaudiostop = true;
            DestroyPop();
            fa.DestorySelf();
          }, null);
        }
        else
        {
          GM.My.popUICore.InstantiatePopUI(EPopUI.MidiumPopUITwo,
          EDestoryType.First, 0, string.Empty,
          "开通VIP，享受会员权益",
          () => { GM.My.LoadNextScene("Pay"); }, "开通VIP", null, null, fa =>
          {
            isneedaudiostop = true;
            DestroyPop();
            fa.DestorySelf();
          }, null);
        }
      }
    }

    private void IsNewUser()
    {
      //新用户的判断，以及弹窗
      if (ABCGDM.My.isNewUser && ABCGDM.My.edit_Baby_Info.data.notice != "0" &&
          !string.IsNullOrEmpty(ABCGDM.My.edit_Baby_Info.data.notice))
      {
        CancelFTE();
        GM.My.popUICore.InstantiatePopUI(EPopUI.SpecPopUI,
          EDestoryType.First, 0, string.Empty, ABCGDM.My.edit_Baby_Info.data.notice,
          () =>
          {
            ABCGDM.My.isNewUser = false;
            DestroyPop();
          }, "开始阅读吧", null, null, null, null);
      }
    }

    //到期检测
    private void ExpireJudge()
    {
      // Zero days left for the active login kind ends the guide and covers the screen. The pop-up
      // offers switching account (which clears player data), paying, or entering the QR code scene
      // through its third callback.
      if ((!ABCGDM.My.isGuestLogin && ABCGDM.My.info.data.spare_date == 0) || (ABCGDM.My.isGuestLogin && ABCGDM.My.guestLogin.data.spare_date == 0))
      {
        CancelFTE();
        isTimeOver = true;
        ABCGDM.My.FTEUsable = false;
        GM.My.SetGameObjectSelfActive("MainGroundGlass", true);
        GM.My.popUICore.InstantiatePopUI(EPopUI.MidiumPopUI_timeOver,
          EDestoryType.All, 0, string.Empty, "伤心…使用期已结束\n \n开通VIP，享受会员权益",
          () => { ABCGDM.My.ClearPlayerInfoData(); GM.My.LoadNextScene("Register"); }, "切换账号",
          () => { GM.My.LoadNextScene("Pay"); }, "开通VIP", fa =>
          {
            Debug.Log("qrcoide");
            StartCoroutine(EnterQRCodeScene());
            DestroyPop();
            fa.DestorySelf();
          }, null);
        // The QR code button is hidden once the current timestamp is past qrcode_end_time, and
        // always for guests.
        int endTime = ABCGDM.My.info.data.qrcode_end_time;
        int currentTime = int.Parse(GlobalFunctionStatic.CreateTimesTamp());
        Debug.Log(endTime + "||" + currentTime);
        if (currentTime - endTime > 0 || ABCGDM.My.isGuestLogin)
        {
          GM.My.SetGameObjectSelfActive("Button_gotolook", false);
        }
      }
      else
      {
        // While days remain, the second-login notice is checked instead.
        JudgeSecondLogin();
      }
    }

    //判断本地的版本，检查更新
    public void CheckUpdate()
    {
      Debug.Log(ABCGDM.My.LocalApiVersion);
      // int.Parse throws FormatException when the configured remote version is not a whole number.
      if (ABCGDM.My.LocalApiVersion < int.Parse(ABCGDM.My.confData.data.updateAndroid.remoteApiVersion))
      {
        System.DateTime start = System.TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));
        long theTime = (long)(System.DateTime.Now - start).TotalSeconds;
        int temID = System.DateTime.Now.DayOfYear;
        Debug.Log(temID + ":" + ABCGDM.My.lastPoPUpdateUITime);
        // The update prompt appears at most once per calendar day, compared by day of year, also
        // across a new year. Each button on the prompt stores today's day so the prompt is not
        // shown again that day.
        if (temID != ABCGDM.My.lastPoPUpdateUITime)
        {
          OpenUpdatePop();
        }
        else if (ABCGDM.My.FTEUsable)
        {
          CheckFTEState();
        }
      }
      else
      {
        if (ABCGDM.My.FTEUsable)
        {
          CheckFTEState();
        }
      }
    }

    /// <summary>
    /// Offers an update. If the store opens, today is recorded and, while the guide is usable, its
    /// index is set to 2. If it cannot open, today is still recorded and a short toast names the
    /// store. Closing records today and continues the guide.
    /// </summary>
    public void OpenUpdatePop()
    {
      GM.My.popUICore.InstantiatePopUI(EPopUI.SmallPopUI_New_Two, EDestoryType.All, 0,
        ABCGDM.My.confData.data.updateAndroid.updateTitle,
        ABCGDM.My.confData.data.updateAndroid.updateTip,
        () =>
        {
          if (GARTARIX.My.JumpStore())
          {
            ABCGDM.My.lastPoPUpdateUITime = System.DateTime.Now.DayOfYear;
            if (ABCGDM.My.FTEUsable)
            {
              ABCGDM.My.GuidIndex = 2;
            }
            GARTARIX.My.SetTalkingDataEvent("Update","UpdateApp");
          }
          else
          {
            ABCGDM.My.lastPoPUpdateUITime = System.DateTime.Now.DayOfYear;
            GM.My.popUICore.InstantiatePopUI(EPopUI.ToostPopUI, EDestoryType.UserDefined, 1f,
                "未安装" + GARTARIX.My.GetCurrentStoreChineseName()
               , null, null, null, null, null, null, null);
          }
        },
        "立即更新", () =>
        {
          GARTARIX.My.SetTalkingDataEvent("Update","close");
          ABCGDM.My.lastPoPUpdateUITime = System.DateTime.Now.DayOfYear;
          if (ABCGDM.My.FTEUsable)
          {
            CheckFTEState();
          }
        }, null, null, null);
    }

    public void SetDownPanelReminderAndGotoPay()
    {
    }

    //设置趣味练习按钮及提示
    public void InitGamesButton()
    {
        // Subscribers see no practice reminder. For others, more than limit_date days since
        // qrcode_start_time locks the PK buttons; for example, with limit 7 an elapsed 8 days
        // (691200 s) is over 604800 s.
        Debug.Log(ABCGDM.My.info.data.qrcode_start_time + "时间" + int.Parse(GlobalFunctionStatic.CreateTimesTamp()) + ":" + ABCGDM.My.confData.data.limit_date * 86400);
        if (ABCGDM.My.info.data.subcribe != 0)
        {
          GM.My.SetGameObjectSelfActive("Text_Reminder", false);
          GM.My.SetGameObjectSelfActive("Button_GOTOPAY", false);
          return;
        }
            Debug.Log(int.Parse(GlobalFunctionStatic.CreateTimesTamp()) - ABCGDM.My.info.data.qrcode_start_time);
            if (int.Parse(GlobalFunctionStatic.CreateTimesTamp()) - ABCGDM.My.info.data.qrcode_start_time > 
                ABCGDM.My.confData.data.limit_date * 86400)
            {
              Debug.Log("kaiqi");
              SetScanOverUI(true);
            }

            InitReminder();
    }

    public void InitReminder()
    {
            // Users who never scanned (qrcode_start_time 0) get no reminder.
            if (ABCGDM.My.info.data.qrcode_start_time != 0)
            {
                GM.My.SetGameObjectSelfActive("Text_Reminder", true);
                GM.My.SetGameObjectSelfActive("Button_GOTOPAY", true);
                var b = 0;
                if (ABCGDM.My.info.data.qrcode_start_time == 0)
                {
                    b = 0;
                }
                else
                {
                    // Integer division drops partial days. For example, limit 7 with 200000 s
                    // elapsed gives 7 - 2 = 5; after 9 days it gives -2 and the VIP text is shown.
                    b = (
                      ABCGDM.My.confData.data.limit_date -
                       (int.Parse(GlobalFunctionStatic.CreateTimesTamp()) - ABCGDM.My.info.data.qrcode_start_time) / 86400);
                    Debug.Log(b);
                }

                if (b >= 0)
                {
                    GM.My.GetOrAddComponent<Text>("Text_Reminder", false).text =
                      "趣味练习可用期限：仅剩<color=#CB4A53>" + b +
                      "</color>天";
                }
                else
                {
                    GM.My.GetOrAddComponent<Text>("Text_Reminder", false).text =
                      "开通VIP，可享受绘本所有趣味活动权限!";
                }
            }
    }

    //设置 activity：理解，quiz：说活动，pk单人，pk双人
    public void SetScanOverUI(bool active)
    {

      // Shows or hides the lock overlays on both PK buttons. The word lock is shown only for topic
      // 1 books, and the reminder only for users who have scanned; the pay button is always
      // hidden.
      GM.My.SetGameObjectSelfActive("Botton_OnePKLock", active);
      GM.My.SetGameObjectSelfActive("Botton_TwoPKLock", active);
      if (active && ABCGDM.My.currentBookInfo.data.topic == 1)
      {
        GM.My.SetGameObjectSelfActive("Botton_WordPKLock", true);
      }
      else
      {
        GM.My.SetGameObjectSelfActive("Botton_WordPKLock", false);
      }

      if (active && ABCGDM.My.info.data.qrcode_start_time != 0)
      {
        GM.My.SetGameObjectSelfActive("Text_Reminder", true);
      }
      else
      {
        GM.My.SetGameObjectSelfActive("Text_Reminder", false);
      }

      GM.My.SetGameObjectSelfActive("Button_GOTOPAY", false);
    }

    private enum CurrentScene
    {
      LibraryScene,
      FmScene
    }
  }
}
