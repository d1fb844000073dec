// Parent centre (jobs C1–C7) and the library's rest mask, run from the scene's buttons against the
// server stand-in. The ParentCenter scene's objects are built in a sceneLoaded handler, as the scene holds them.
using System.Linq;
using DrasaZa;
using DrasaZa.Library;
using DrasaZa.ParentCenter;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace StandIn.Tests
{
    /// <summary>
    /// Every test boots with OnScene as the sceneLoaded handler, so the library and parent-centre
    /// objects are rebuilt on each entry. Results are read from scene objects and from the server's
    /// account and score records.
    /// </summary>
    public class ParentCenterTests
    {
        /// <summary>
        /// Every Text the manager or its buttons look up by name; the tests read several back, such
        /// as Text_tital, the report figures and the read-detail fields.
        /// </summary>
        static readonly string[] Texts = { "Text_tital", "TextReadText", "ReadDays", "TextStudyReportMini", "TextStudyBen",
            "TextWord", "TextFollow", "TextPK", "TextUserManagerDay", "TextUserManagerDay_vip", "Text_UserBooks",
            "Text_UserBooks_Vip", "Text_PhoneNumber", "Text_AudioSwitch", "Text_Sex", "TextStudyReport_readPanel",
            "TextStudytime_readpanel", "TextWord_readPanel", "Text_time", "Text_bookName_readPanel", "Text_Name_readPanel",
            "Text_BookLevel_readPanel", "Text_BookScene_readPanel", "Text_Detal", "Text_wordDatel", "weixinname" };
        static readonly string[] Plain = { "Panel_GustLogin_C", "Panel_GustLogin_L", "Panel_GustLogin_U", "Panel_help",
            "ScrollViewStudyReportdAll", "ContentDay", "Content_Detal", "Content_pkshow", "Down_read", "Down_PK",
            "putongUser", "ViPUser", "ButtonMove", "Position" };
        /// <summary>
        /// Each entry becomes a Panel_ object at x = 1000 and a Button_ with a Title child of the
        /// entry name plus 标题. With ReadDetal there are six Panel_ objects, the count C1 expects in
        /// panelDic.
        /// </summary>
        static readonly string[] Panels = { "ChildrenInformation", "LearningReport", "AccountManagement", "Setting", "AbortUs" };

        /// <summary>
        /// Set by Open to the manager of the scene just loaded; tests read the rest sprites from
        /// it.
        /// </summary>
        static ParentCenterManager pcm;

        static GameObject Obj(string name) => GM.My.GetGameObject(name);
        static T Get<T>(string name) => Obj(name).GetComponent<T>();
        static bool On(string name) => Obj(name).activeSelf;
        static string Txt(string name) => Get<Text>(name).text;
        static void Click(string name) => EngineLoop.Click(Obj(name));

        /// <summary>
        /// The caption and item texts are children named after the dropdown plus Label and Item; C3
        /// reads the shown value from the Label text.
        /// </summary>
        static Dropdown MakeDropdown(string name)
        {
            var d = World.Make<Dropdown>(name);
            (d.captionText, d.itemText) = (World.Make<Text>(name + "Label", d.transform), World.Make<Text>(name + "Item", d.transform));
            return d;
        }

        static void Make<T>(params string[] names) where T : Component { foreach (var n in names) World.Make<T>(n); }

        // The ParentCenter scene as it holds what the manager and its buttons look up.
        static void BuildParentCenter()
        {
            Make<PopCanvesType>("PopCanves");
            Make<Text>(Texts);
            Make<Transform>(Plain);
            Make<Image>("ButtonHeadPortrait", "Image_qrcode", "Image_BookIcon_readPanel");
            Make<TimeButtonInput>("ButtonDay", "ButtonWeek", "ButtonMouth", "ButtonSum");
            Make<Button_SetSex>("Image_Boy", "Image_Girl");
            Make<InputField>("InputFieldNameChildrenInformation");
            Make<ButtonSaveChildInfo>("ButtonSaveChildInfo");
            Make<Button_OpenHelpPanel>("ButtonHelp");
            Make<Button_CloseHelpPanel>("ButtonCloseHelp");
            Make<Button_GoBack>("ButtonBack");
            Make<Button_GOTOLogin>("ButtonCancel");
            World.Make<Button_LookLogin>("ButtonLookLogin", Obj("Panel_GustLogin_U").transform);
            World.Make<Image>("ButtonAudioToggle").gameObject.AddComponent<Button_AudioValue>();
            // PanelStart and the panels start at x = 1000; C2 checks that a chosen panel moves to
            // x = 0 and back to 1000.
            World.Make<Transform>("PanelStart").position = new Vector3(1000, 0, 0);
            var help = World.Make<Transform>("Content_Help");
            for (int i = 0; i < 7; i++) World.Make<Text>("Help" + i, help);
            MakeDropdown("DropdownPreschoolChildrenInformation").AddOptions(new[] { "学前", "一年级", "二年级", "三年级", "四年级", "五年级", "六年级" }.ToList());
            var buttons = World.Make<Transform>("Buttons");
            foreach (var p in Panels.Append("ReadDetal"))
                World.Make<Transform>("Panel_" + p).position = new Vector3(1000, 0, 0);
            foreach (var p in Panels)
                World.Make<Text>("Title", World.Make<Button_Main>("Button_" + p, buttons).transform).text = p + "标题";
            var m = new GameObject("ParentCenterManager").AddComponent<ParentCenterManager>();
            (m.rest_0_state_0, m.rest_0_state_1) = (Resources.Load<Sprite>("smile"), Resources.Load<Sprite>("cry"));
            (m.rest_1_state_0, m.rest_1_state_1) = (Resources.Load<Sprite>("zengzhang_line"), Resources.Load<Sprite>("zengzhang_line_sel"));
            // The four rest buttons, in the order the tuple below assigns them; Close_0 uses the
            // rest_0 sprites and the minute buttons the rest_1 sprites, as the rest theory checks.
            var rest = new[] { "ButtonRestClose_0", "ButtonRestMini_15", "ButtonRestMini_30", "ButtonRestMini_45" }
                .Select(n => World.Make<Image>(n).gameObject.AddComponent<Button_RestTime>().gameObject).ToArray();
            (m.rest_0, m.rest_15, m.rest_30, m.rest_45) = (rest[0], rest[1], rest[2], rest[3]);
            // Changing year or month calls back into the manager, which is how the day list comes
            // to hold 29 entries after February 2016 is chosen in C3.
            MakeDropdown("Dropdown_year").onValueChanged.AddListener(v => m.GetYear());
            MakeDropdown("Dropdown_month").onValueChanged.AddListener(v => m.GetMonth());
            MakeDropdown("Dropdown_day").onValueChanged.AddListener(v => m.GetDay());
        }

        static void OnScene(Scene s)
        {
            if (s.name == "ParentCenter") BuildParentCenter();
            else if (s.name == "LibraryScene")
            {
                World.Make<PopCanvesType>("PopCanves");
                World.Make<Button_GOTOParentCenter>("ButtonParentCenter");
                World.Make<Text>("TextSecond", World.Make<Transform>("RestMask"));
                GARTARIX.My.RestMonitoring.InitRestFunc(); // as LibrarySceneManager.Init does on each entry
            }
        }

        // Runs one of the app's own posts (GARTARIX) to its answer.
        static void Post(System.Func<System.Action<DrasaZa.Networking.NetworkingSend>, System.Collections.IEnumerator> call)
        {
            bool done = false;
            // Resolves once the post's callback runs, whatever the server answered; gives up after
            // 300 frames and fails.
            GARTARIX.My.StartCoroutine(call(n => done = true));
            Assert.True(EngineLoop.RunUntil(() => done, 300));
        }

        // Logs in with a new phone number through the app's own posts (a fresh account).
        static void LoginNewPhone()
        {
            // Random.Next's upper bound is exclusive, so the suffix always has eight digits and
            // the number eleven.
            string phone = "137" + System.Random.Shared.Next(10000000, 99999999);
            Post(n => GARTARIX.My.PostSendCode(phone, n));
            // Uses the code the server stored for this number, so the verification logs into a
            // fresh account.
            Post(n => GARTARIX.My.PostPhoneVerification(phone, World.Server.State.SmsCodeFor(phone), n));
        }

        static Server.Book Book => World.Server.Catalogue.Books[1];

        // A listen-and-read score and a PK result posted as the reading and PK scenes post them.
        static void ReadAndPk(int readSeconds, int pkSeconds)
        {
            // Page scores 80 and 90 average 85, and the PK's 50 and 90 average 70: the figures C4
            // reads back. Read 1800 s plus PK 600 s give 2400 s, shown as 40 minutes.
            Post(n => GARTARIX.My.PostAddAudioServer(Book.Id.ToString(), readSeconds.ToString(), "r.wav", "80,90", n));
            Post(n => GARTARIX.My.PostAddPK(Book.Id.ToString(), pkSeconds.ToString(), "p.wav", "50,90", "1", n));
        }

        // Boots to the library, logs in (unless guest), lets the account act, then taps the parent-centre button.
        static void Open(System.Action before = null, bool guest = false)
        {
            World.BootToLibrary(OnScene);
            if (!guest) LoginNewPhone();
            // Runs after login and before the parent centre opens, so the report and account data
            // already include what it posted or changed.
            before?.Invoke();
            Click("ButtonParentCenter");
            Assert.True(World.RunToScene("ParentCenter"));
            pcm = Object.FindObjectOfType<ParentCenterManager>();
            // Ready once the report list has rows or the study text is filled; the second
            // condition covers accounts with no activity. Ten more frames pass before the test
            // reads anything.
            Assert.True(EngineLoop.RunUntil(() => Obj("Content_Detal").transform.childCount > 0 || Txt("TextStudyBen") != "", 300));
            EngineLoop.RunFrames(10);
        }

        /// <summary>
        /// Parses MemberID as an int, so it needs a member id even in guest tests.
        /// </summary>
        static Server.Account Account => World.Server.State.FindAccount(int.Parse(ABCGDM.My.MemberID));

        /// <summary>
        /// Joins the title and, where present, the content of every open popup with "|", so a check
        /// can search all popups at once.
        /// </summary>
        static string PopText() => string.Join("|", Object.FindObjectsOfType<PopUIDateBase>()
            .Select(p => p.Title.text + (p.Content != null ? p.Content.text : "")));

        [Fact]
        public void C1_OpenShowsPanelsAccountDataAndGuestOverlays()
        {
            Open(guest: true);
            // Six panels, matching the six Panel_ objects built in BuildParentCenter.
            Assert.Equal(6, pcm.panelDic.Count);
            Assert.Equal(Account.SpareDate(Server.ServerState.Now()).ToString(), Txt("TextUserManagerDay"));
            // The free-book count is unlockNum times levelNumber, taken from the app's loaded
            // config.
            Assert.Equal("免费阅读" + ABCGDM.My.confData.data.unlockNum * ABCGDM.My.levelNumber + "绘本", Txt("Text_UserBooks"));
            Assert.Equal((true, true, false, false), (On("Panel_GustLogin_C"), On("Panel_GustLogin_U"), On("ButtonCancel"), On("ViPUser")));
            // Help text 2 starts with the name of the config's third level entry.
            Assert.StartsWith(ABCGDM.My.confData.data.androidLevelList[2].name, Obj("Content_Help").transform.GetChild(2).GetComponent<Text>().text);
            Click("ButtonLookLogin");
            Assert.True(World.RunToScene("Register"));
        }

        [Fact]
        public void C2_PanelSlidesInWithItsTitleAndBackReturns()
        {
            Open();
            Click("Button_LearningReport");
            EngineLoop.RunFrames(20);
            Assert.Equal(("LearningReport标题", 0f), (Txt("Text_tital"), Obj("Panel_LearningReport").transform.position.x));
            Click("ButtonBack");
            EngineLoop.RunFrames(20);
            Assert.Equal(("家长中心", 1000f), (Txt("Text_tital"), Obj("Panel_LearningReport").transform.position.x));
            Click("ButtonBack");
            Assert.True(World.RunToScene("LibraryScene"));
        }

        [Fact]
        public void C3_ChildInfoSavesBirthdayNameSexAndGrade()
        {
            Open();
            var year = Get<Dropdown>("Dropdown_year");
            Assert.Equal(System.DateTime.Now.Year.ToString(), year.options[0].text); // a child born this year
            // The year list starts at the current year and descends one per entry, so index
            // Now.Year − 2016 selects 2016; in 2025 that is index 9.
            year.value = System.DateTime.Now.Year - 2016;
            // Month index 1 is February; in leap 2016 that gives 29 days, so day index 28 is the
            // 29th.
            Get<Dropdown>("Dropdown_month").value = 1;
            var day = Get<Dropdown>("Dropdown_day");
            Assert.Equal(29, day.options.Count);
            day.value = 28;
            Get<InputField>("InputFieldNameChildrenInformation").text = "Lily";
            Click("Image_Girl");
            Get<Dropdown>("DropdownPreschoolChildrenInformation").value = 2;
            Click("ButtonSaveChildInfo");
            Assert.True(EngineLoop.RunUntil(() => PopText().Contains("保存成功"), 300));
            Assert.Contains("推荐您从level B开始学习", PopText());
            // Girl saves as sex 2 and grade index 2 as Grade 2; the birthday is stored without
            // zero padding.
            Assert.Equal(("Lily", 2, "2016-2-29", 2), (Account.BabyName, Account.BabySex, Account.BabyBirthday, Account.Grade));
            Assert.Equal(5, ABCGDM.My.Cid);

            Click("ButtonHelp");
            bool helpShown = On("Panel_help");
            Click("ButtonCloseHelp");
            Assert.Equal((true, false), (helpShown, On("Panel_help")));
            Click("ButtonBack");
            Assert.True(World.RunToScene("LibraryScene"));
            Click("ButtonParentCenter");
            Assert.True(World.RunToScene("ParentCenter"));
            // The second entry loads the saved fields back from the server and fills them in.
            Assert.True(EngineLoop.RunUntil(() => Get<InputField>("InputFieldNameChildrenInformation").text == "Lily", 300));
            Assert.Equal(("女", "2016", "2", "29"), (Txt("Text_Sex"), Txt("Dropdown_yearLabel"), Txt("Dropdown_monthLabel"), Txt("Dropdown_dayLabel")));
        }

        static Transform Rows => Obj("Content_Detal").transform;
        static Transform Line => Obj("ContentDay").transform;
        static Text Label(Transform t, int i, int child = 0) => t.GetChild(i).GetChild(child).GetComponent<Text>();
        /// <summary>
        /// A timeline bar's fill is the Image on its third child; in C4 a day bar is full at 3600
        /// s, a week bar at 18000 s and a month bar at 72000 s.
        /// </summary>
        static float Fill(int i) => Line.GetChild(i).GetChild(2).GetComponent<Image>().fillAmount;

        /// <summary>
        /// Returns how many timeline bars the chosen period shows after two frames.
        /// </summary>
        static int DateButton(string name)
        {
            Click(name);
            EngineLoop.RunFrames(2);
            return Line.childCount;
        }

        [Fact]
        public void C4_ReportTimelinesListsAndRecordDetails()
        {
            Open(() => ReadAndPk(1800, 600));
            // ButtonMove's position is what the Buttons group is expected to return to after
            // leaving the detail panel, as checked at the end of this test.
            Obj("ButtonMove").transform.position = new Vector3(-300, 0, 0);
            Assert.True(EngineLoop.RunUntil(() => Rows.childCount == 2, 100));
            // 1800 s of reading plus 600 s of PK make 2400 s today, 2400 / 3600 of a day bar.
            Assert.Equal(("今天", 2400f / 3600), (Label(Line, 0).text, Fill(0)));
            Assert.Equal(("40", "1", "85", "70"), (Txt("TextStudyReportMini"), Txt("TextStudyBen"), Txt("TextFollow"), Txt("TextPK")));
            Assert.Equal(("PK分数 :", "听读分数 :"), (Label(Rows, 0, 9).text, Label(Rows, 1, 9).text));
            Assert.Equal((1, "本周", 2400f / 18000), (DateButton("ButtonWeek"), Label(Line, 0).text, Fill(0)));
            Assert.Equal((1, "本月", 2400f / 72000), (DateButton("ButtonMouth"), Label(Line, 0).text, Fill(0)));
            // The sum view draws no bars; it changes the heading, shows the full list and counts
            // days read.
            Assert.Equal(0, DateButton("ButtonSum"));
            Assert.True(EngineLoop.RunUntil(() => Txt("TextReadText") == "综合阅读时长", 100));
            EngineLoop.RunFrames(5);
            Assert.Equal((2, true, "1   Days "), (Rows.childCount, On("ScrollViewStudyReportdAll"), Txt("ReadDays")));
            Click("Button_LearningReport");
            // Child 8 of a list row opens its detail; row 1 is the reading, row 0 the PK, as the
            // labels above show.
            EngineLoop.Click(Rows.GetChild(1).GetChild(8).gameObject);
            Assert.True(EngineLoop.RunUntil(() => On("Down_read"), 100));
            Assert.Equal(("读物信息", "85", Book.Name), (Txt("Text_tital"), Txt("TextStudyReport_readPanel"), Txt("Text_bookName_readPanel")));
            Assert.Contains(string.Join("，", Book.StoryWords()), Txt("Text_wordDatel"));
            Assert.StartsWith(System.DateTime.Now.Month + "月", Txt("Text_time"));
            Click("ButtonBack");
            EngineLoop.RunFrames(20);
            Assert.Equal(("学习报告", Obj("ButtonMove").transform.position), (Txt("Text_tital"), Obj("Buttons").transform.position));

            EngineLoop.Click(Rows.GetChild(0).GetChild(8).gameObject);
            Assert.True(EngineLoop.RunUntil(() => On("Down_PK") && Obj("Content_pkshow").transform.childCount == Book.Pages.Count, 100));
            var page = Obj("Content_pkshow").transform.GetChild(0);
            // The first page's PK score of 50 is drawn in this colour; the PK panel has one entry
            // per page of the book.
            Assert.Equal(("50", new Color(0f, 0.7f, 0.83f)), (page.GetChild(2).GetComponent<Text>().text, page.GetChild(1).GetComponent<Image>().color));
            Assert.Contains("PK平均分<color=#FFa900>70", Txt("Text_Detal"));
        }

        [Fact]
        public void TimelineGroupsActivityByDayWeekAndMonthAndATapListsThatDay()
        {
            Open(() =>
            {
                ReadAndPk(1800, 600);
                ReadAndPk(3600, 1);
                // Scores are taken in posting order: read 1800, PK 600, read 3600, PK 1. The lock
                // keeps the server thread out while times are moved back.
                lock (World.Server.State.Sync) // the account was made 20 days ago, the PK 3 and the second pair 9 days ago
                {
                    var mine = World.Server.State.Scores.Where(x => x.MemberId == Account.MemberId).ToList();
                    Account.CreateTime -= 20 * 86400;
                    mine[1].Time -= 3 * 86400;
                    mine[2].Time -= 9 * 86400;
                    mine[3].Time -= 9 * 86400;
                }
            });
            // Seven day bars end with today at index 6; the PK moved 3 days back sits at index 3.
            Assert.Equal((7, System.DateTime.Now.AddDays(-3).ToString("MM/dd"), "今天"), (Line.childCount, Label(Line, 3).text, Label(Line, 6).text));
            // Today holds the 1800 s read, three days ago the 600 s PK, and six days ago nothing.
            Assert.Equal((1800f / 3600, 600f / 3600, 0f), (Fill(6), Fill(3), Fill(0)));
            int weeks = DateButton("ButtonWeek");
            // All four scores add up to 6001 s across the week bars. The 20 days since the account
            // was made span three or four weeks depending on where week boundaries fall.
            Assert.Equal((true, 6001f / 18000, "本周"), (weeks is 3 or 4, Enumerable.Range(0, weeks).Sum(Fill), Label(Line, weeks - 1).text));
            int months = DateButton("ButtonMouth");
            Assert.Equal((6001f / 72000, "本月"), (Enumerable.Range(0, months).Sum(Fill), Label(Line, months - 1).text));
            Assert.Equal(7, DateButton("ButtonDay"));
            // Tapping day bar 3 lists only that day's activity: the single PK moved back three
            // days.
            EngineLoop.Click(Line.GetChild(3).GetChild(3).gameObject);
            Assert.True(EngineLoop.RunUntil(() => Txt("TextReadText").StartsWith(System.DateTime.Now.AddDays(-3).ToString("yyyy/MM/dd")), 100));
            EngineLoop.RunFrames(1);
            Assert.Equal((1, "PK分数 :"), (Rows.childCount, Label(Rows, 0, 9).text));
        }

        [Fact]
        public void C5_AccountShowsVipDatesAndPhoneAndLogOutGoesToRegister()
        {
            Open(() =>
            {
                var p = World.Server.Catalogue.Products[0];
                string price = p.Price.ToString(), id = p.ProductId;
                Post(n => GARTARIX.My.PostAddPay(p.ProductName, p.Type.ToString(), price, "1", "1", id, price, "APP", n));
                lock (World.Server.State.Sync)
                    World.Server.MarkOrderPaid(World.Server.State.Orders.Last(o => o.MemberId == Account.MemberId).OrderNo);
            });
            Assert.Equal((true, false, false), (On("ViPUser"), On("putongUser"), On("Panel_GustLogin_U")));
            // The VIP text runs from today to the account's expiry, both formatted as local dates.
            Assert.Equal(System.DateTime.Now.ToString("yyyy-MM-dd") + "——" + System.DateTimeOffset.FromUnixTimeSeconds(Account.ExpireTime).LocalDateTime.ToString("yyyy-MM-dd"), Txt("Text_UserBooks_Vip"));
            Assert.Equal(Account.Phone, Txt("Text_PhoneNumber"));

            Click("ButtonCancel");
            var pop = Object.FindObjectOfType<PopUIDateBase>();
            Assert.Equal("是否退出登录？", pop.Content.text);
            EngineLoop.Click(pop.Btn0.gameObject);
            Assert.True(World.RunToScene("Register"));
            // Logging out resets to guest with no member id and an empty token.
            Assert.True(ABCGDM.My.isGuestLogin && ABCGDM.My.MemberID == null && string.IsNullOrEmpty(ABCGDM.My.Token));
        }

        [Fact]
        public void C6_SoundSwitchSetsVolumeAndRestTimeShowsTheRestMaskInTheLibrary()
        {
            Open(guest: true);
            Assert.Equal("开", Txt("Text_AudioSwitch"));
            Click("ButtonAudioToggle");
            Assert.Equal(("关", 0), (Txt("Text_AudioSwitch"), PlayerPrefs.GetInt("AudioSwitch")));
            // The switch sets every audio source on GARTARIX's object to volume 0, and back to 1
            // when switched on again.
            Assert.All(GM.My.GetAudio(GARTARIX.My.gameObject.name), a => Assert.Equal(0f, a.audioSource.volume));
            EngineLoop.RunFrames(2);
            Click("ButtonAudioToggle");
            Assert.Equal(("开", 1), (Txt("Text_AudioSwitch"), PlayerPrefs.GetInt("AudioSwitch")));
            Assert.All(GM.My.GetAudio(GARTARIX.My.gameObject.name), a => Assert.Equal(1f, a.audioSource.volume));

            Click("ButtonRestMini_15");
            Click("ButtonBack");
            Assert.True(World.RunToScene("LibraryScene"));
            // With one simulated second per frame, 890 frames are just under the 15 minutes set
            // above, so the mask must still be hidden.
            EngineLoop.FrameStep = 1f; // one simulated second per frame
            try
            {
                EngineLoop.RunFrames(890);
                Assert.False(On("RestMask"));
                Assert.True(EngineLoop.RunUntil(() => On("RestMask"), 20));
                EngineLoop.RunFrames(100);
                // About 100 seconds after the mask appears the countdown reads 200, and
                // PlayerState is 1 while resting.
                Assert.Equal(("200", 1), (Txt("TextSecond"), PlayerPrefs.GetInt("PlayerState")));
                Assert.True(EngineLoop.RunUntil(() => !On("RestMask"), 210));
            }
            finally { EngineLoop.FrameStep = 1f / 30f; }
        }

        [Theory]
        [InlineData("ButtonRestClose_0", 0, false, 99999999)]
        [InlineData("ButtonRestMini_30", 30, true, 1800)]
        public void RestButtonSetsTheIntervalInMinutesAndTheLibraryCountsItInSeconds(string button, int minutes, bool on, int seconds)
        {
            Open(guest: true);
            Click(button);
            var lit = minutes == 0 ? pcm.rest_0_state_1 : pcm.rest_1_state_1;
            // The parent centre stores minutes, and the library converts them to seconds: 30
            // minutes gives 1800. Closing stores 0 and the library uses 99999999, with the switch
            // off.
            Assert.Equal((minutes, on, lit), (ABCGDM.My.IntervalTime, RestMonitoring.My.IfOpenSwitch, Obj(button).GetComponent<Image>().sprite));
            // The 15 and 30 minute buttons that were not chosen show their unselected sprite.
            Assert.Equal(pcm.rest_1_state_0, Obj(minutes == 15 ? "ButtonRestMini_30" : "ButtonRestMini_15").GetComponent<Image>().sprite);
            Click("ButtonBack");
            Assert.True(World.RunToScene("LibraryScene"));
            Assert.Equal((seconds, on), (RestMonitoring.My.intervalTime, RestMonitoring.My.IfOpenSwitch));
        }

        [Fact]
        public void RestBegunOnThisDayOfAnEarlierMonthIsNotResumed()
        {
            // Starts from a fresh world with only the mask, so the rest check runs without the
            // library or parent centre.
            World.Fresh();
            World.Make<Text>("TextSecond", World.Make<Transform>("RestMask"));
            PlayerPrefs.SetInt("intervalTime", 15);
            // The rest began at 23:59:59 on this day of the month, recorded as an earlier month's start did.
            foreach (var (key, value) in new[] { ("TimeOfRestDay", System.DateTime.Now.Day), ("TimeOfRestHour", 23), ("TimeOfRestMinute", 59), ("TimeOfRestSecond", 59) })
                PlayerPrefs.SetInt(key, value);
            // The stored start has day, hour, minute and second but no month. A start at 23:59:59
            // on today's day number is not resumed, so the mask stays hidden.
            RestMonitoring.My.InitRestFunc();
            Assert.False(On("RestMask"));
        }

        [Fact]
        public void C7_AboutUsShowsTheQrImage()
        {
            Open(guest: true);
            Assert.NotNull(ABCGDM.My.qrcode);
            // The About panel shows the very sprite object held in qrcode, not a copy.
            Assert.Same(ABCGDM.My.qrcode, Get<Image>("Image_qrcode").sprite);
        }

        [Theory]
        [InlineData("ab", false)]
        [InlineData("abc", true)]
        [InlineData("abcdefghijklmnopqrst", true)]
        [InlineData("abcdefghijklmnopqrstu", false)]
        public void NameRuleToastsAndSkipsTheSaveOutsideThreeToTwenty(string name, bool saved)
        {
            Open();
            Get<InputField>("InputFieldNameChildrenInformation").text = name;
            Click("ButtonSaveChildInfo");
            // Waits for any popup, either the success message or the name warning; the wait's
            // result is not asserted.
            EngineLoop.RunUntil(() => PopText() != "", 300);
            // A success popup maps to "", so a saved name compares as "" and a rejected one must
            // show exactly the name warning.
            Assert.Equal(saved ? "" : "请输入正确昵称", PopText().Contains("保存成功") ? "" : PopText());
            // Names of 3 to 20 characters reach the account; 2 and 21 characters leave the stored
            // name unchanged.
            Assert.Equal(saved, Account.BabyName == name);
        }
    }
}
