// Library scene (jobs L1–L11): LibrarySceneManager and its buttons against the server stand-in.
using System;
using System.IO;
using System.Linq;
using DrasaZa;
using DrasaZa.AudioSystem;
using DrasaZa.Library;
using StandIn.Server;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace StandIn.Tests
{
    public class LibraryTests
    {
        /// <summary>
        /// The server's book catalogue, which the tests compare against what the shelves and panel
        /// show.
        /// </summary>
        static Catalogue Cat => World.Server.Catalogue;
        static GameObject Obj(string name) => GM.My.GetGameObject(name);
        static T Get<T>(string name) where T : Component => Obj(name).GetComponent<T>();
        static string Txt(string name) => Get<Text>(name).text;
        /// <summary>
        /// The newest popup found, or null when none exists; callers that may run before a popup
        /// appears use ?.
        /// </summary>
        static PopUIDateBase Pop() => UnityEngine.Object.FindObjectsOfType<PopUIDateBase>().LastOrDefault();
        /// <summary>
        /// Books fill shelves three at a time: book n sits on shelf (n-1)/3 in slot (n-1)%3, so
        /// book 4 is the first slot of the second shelf.
        /// </summary>
        static Transform Book(int n) => Obj("BookShelf_Content").transform.GetChild((n - 1) / 3).GetChild((n - 1) % 3);
        /// <summary>
        /// Child 2 of a book is its name text, child 1 its cover and child 3 its lock, matching the
        /// order BuildLibraryScene creates.
        /// </summary>
        static string BookName(int n) => Book(n).GetChild(2).GetComponent<Text>().text;
        /// <summary>
        /// A book counts as loaded when it is hidden or its cover has a sprite, so shelves with
        /// fewer than six books still pass.
        /// </summary>
        static bool ShelvesLoaded() => Enumerable.Range(1, 6).All(n => !Book(n).gameObject.activeInHierarchy
            || Book(n).GetChild(1).GetComponent<Image>().sprite != null);

        /// <summary>Boots to the library; the scene's objects are built each time LibraryScene loads.</summary>
        static void EnterLibrary(Action beforeScene = null, Action<string> onScene = null)
        {
            World.BootToLibrary(s =>
            {
                // onScene sees every scene name during boot, while beforeScene runs only for
                // LibraryScene and just before its objects are built.
                onScene?.Invoke(s.name);
                if (s.name != "LibraryScene") return;
                beforeScene?.Invoke();
                BuildLibraryScene();
            });
            // The shelves' covers must all load within 600 before any test body runs.
            Assert.True(EngineLoop.RunUntil(ShelvesLoaded, 600));
        }

        static void Make<T>(Transform parent, params string[] names) where T : Component
        {
            foreach (string n in names) World.Make<T>(n, parent);
        }

        /// <summary>The objects LibraryScene holds that the manager and its buttons look up.</summary>
        static void BuildLibraryScene()
        {
            var canvas = World.Make<Transform>("Canvas");
            World.Make<PopCanvesType>("PopCanvas");
            Make<Transform>(canvas, "BackAnim", "FrontAnim", "MainGroundGlass", "FTEChangeBookShelf", "BuyNowLable", "BuyNowLable_7days",
                "SV_BookShelf", "Top", "Left", "BookShelfStatus1", "BookShelfStatus2", "TopStatus1", "TopStatus2", "LeftStatus1",
                "LeftStatus2", "LeftStatus3", "ButtonUp", "DownLoadStar", "DownLoadTarget", "RestMask");
            Make<Image>(canvas, "BackImage", "ButtonParentCenter", "Image_ClolorBall");
            Make<Text>(canvas, "Text_days", "Text_dayOrDays");
            Make<ButtonFTEOpenBookInput>(canvas, "FTEGuidePointBook");
            Make<ButtonFTEEnterBookInput>(canvas, "FTEGuideOpenBook");
            Make<DrasaZa.ParentCenter.ButtonTOLogin>(canvas, "Button_Login");
            Make<Button_GOTOParentCenter>(canvas, "Button_GOTOParentCenter");
            Make<ButtonBuyNow>(canvas, "BuyNow");
            Make<FMButtonInput>(canvas, "Button_FM");
            Make<ParentButtonInput>(canvas, "Button_Parent");
            Make<Button_Menu>(canvas, "Button_Menu");
            Make<ButtonScan>(canvas, "Button_Scan");
            foreach (string n in new[] { "DropdownLevel", "DropdownScene" })
                World.Make<Dropdown>(n, canvas).captionText = World.Make<Text>(n + "Label", canvas);

            var panel = World.Make<Transform>("Panel_DownLoad", canvas);
            World.Make<CloseDownLoadPanel>("Image_CloseDownLoadPanel", panel).gameObject.AddComponent<Image>();
            Make<Transform>(panel, "Image_DownLoadMark");
            var book = World.Make<Transform>("DownLoadbook", panel);
            Make<Image>(book, "Image_BookIcon", "Image_LoadingBar");
            Make<Text>(book, "Text_bookdetail", "Text_level", "Text_Tatal", "Text_time", "Text_Words", "Text_Theme", "Text_ReadNumber",
                "Text_Reminder", "LoadingFigure");
            Make<Transform>(book, "Image_circle", "Botton_OnePKLock", "Botton_TwoPKLock", "Botton_WordPKLock", "Button_GOTOPAY");
            Make<PKOrQuizInput>(book, "Botton_One", "Botton_Two", "Botton_Word", "Botton_Quiz");
            World.Make<Text>("Text", World.Make<Transform>("Image_HighestScore", book));
            World.Make<Text>("Text_DownLoadText", World.Make<DownLoadZipInput>("Button_DownLoad", book).transform);

            // Shelves "Shelf_s" of books: read mark (0), cover (1), name (2), lock (3); the shelf row after '_'.
            var content = World.Make<Transform>("BookShelf_Content", canvas);
            for (int n = 1; n <= 6; n++)
            {
                // Books 1 and 4 each start a new shelf, named Shelf_1 and Shelf_2 by n/3+1; the
                // other books join the last shelf.
                var shelf = n % 3 == 1 ? new GameObject("Shelf_" + (n / 3 + 1)).transform : content.GetChild(content.childCount - 1);
                shelf.SetParent(content, false);
                var b = new GameObject("Book_" + n).transform;
                b.SetParent(shelf, false);
                foreach (var (name, type) in new[] { ("Read_", typeof(Image)), ("Cover_", typeof(Button_Book)), ("Name_", typeof(Text)), ("Book_Lock_", typeof(Button_BookLock)) })
                {
                    var child = new GameObject(name + n);
                    child.transform.SetParent(b, false);
                    // The cover gets an Image before Button_Book, so the sprite checks have an
                    // Image to read.
                    if (type == typeof(Button_Book)) child.AddComponent<Image>();
                    child.AddComponent(type);
                }
            }

            var manager = new GameObject("LibrarySceneManager");
            manager.AddComponent<AudioPlayerSign>();
            var lib = manager.AddComponent<LibrarySceneManager>();
            lib.downLoadTarget = Obj("DownLoadTarget").transform;
            // The manager gets four clips, all the same resource.
            lib.audioClip = Enumerable.Range(0, 4).Select(_ => Resources.Load<AudioClip>("Sounds/back")).ToArray();
            // The dropdowns call the manager's handlers on change, so setting a dropdown's value
            // reloads the shelf.
            Get<Dropdown>("DropdownLevel").onValueChanged.AddListener(_ => lib.SetLevelDropDown());
            Get<Dropdown>("DropdownScene").onValueChanged.AddListener(_ => lib.SetSceneDropDown());
        }

        static Account Guest()
        {
            // The guest account is the one of type 2 for this device. If none exists, one boot
            // creates it and the lookup runs again.
            Func<Account> find = () => World.Server.State.Accounts.FirstOrDefault(a => a.Type == 2 && a.Uuid == SystemInfo.deviceUniqueIdentifier);
            if (find() == null) World.BootToLibrary();
            return find();
        }

        /// <summary>A book downloaded earlier: its zip unpacked into the persistent folder.</summary>
        static void Downloaded(int id) => GlobalFunctionStatic.Unzip(Cat.BuildZip(Cat.FindBook(id)),
            Path.Combine(Application.persistentDataPath, id.ToString()), Cat.Config.ZipPassword);

        /// <summary>Taps the cover of shelf row n and waits until the panel shows the book and has dropped.</summary>
        static void OpenBook(int n)
        {
            // The name is read before the tap. The panel is ready once Text_Tatal shows it, and 40
            // more frames let the panel finish dropping.
            string name = BookName(n);
            EngineLoop.Click(Book(n).GetChild(1).gameObject);
            Assert.True(EngineLoop.RunUntil(() => Txt("Text_Tatal") == name, 300));
            EngineLoop.RunFrames(40);
        }

        static bool ServerHas(Func<ServerState, bool> found) =>
            EngineLoop.RunUntil(() => { lock (World.Server.State.Sync) return found(World.Server.State); }, 300);

        [Fact]
        public void L1_EnterShowsStoredLevelShelf()
        {
            EnterLibrary();
            // The stored shelf is level Cid 3 in theme Sid 5; its books in catalogue order should
            // fill the first four slots.
            var rows = Cat.Books.Where(b => b.Cid == 3 && b.Sids.Contains(5)).ToList();
            for (int n = 1; n <= 4; n++)
            {
                Assert.Equal(rows[n - 1].Name, BookName(n));
                Assert.NotNull(Book(n).GetChild(1).GetComponent<Image>().sprite);
                var lib = UnityEngine.Object.FindObjectOfType<LibrarySceneManager>();
                bool read = Guest().LookList.Contains(rows[n - 1].Id.ToString());
                // A book whose id is in the guest's LookList shows bookImage2 as its read mark,
                // and an unread one bookImage1.
                Assert.Same(read ? lib.bookImage2 : lib.bookImage1, Book(n).GetChild(0).GetComponent<Image>().sprite);
                // The lock shows only for slots beyond the catalogue's UnlockNum.
                Assert.Equal(n > Cat.Config.UnlockNum, Book(n).GetChild(3).gameObject.activeSelf);
            }
            // Only four books match, so the fifth slot stays hidden.
            Assert.False(Book(5).gameObject.activeSelf);
            Assert.Equal(7, Get<Dropdown>("DropdownScene").options.Count);
            Assert.Equal("Level  aa       小班", Get<Dropdown>("DropdownLevel").captionText.text);
            Assert.Equal("Nature_BG", Get<Image>("BackImage").sprite.name);
        }

        [Fact]
        public void L2_ThemeAndLevelDropdownsReloadShelf()
        {
            EnterLibrary();
            var level = Get<Dropdown>("DropdownLevel");
            // Theme index 1 is Science, Sid 9, with a single book, Red Apple.
            Get<Dropdown>("DropdownScene").value = 1;
            Assert.True(EngineLoop.RunUntil(() => BookName(1) == "Red Apple", 300));
            Assert.Equal(9, ABCGDM.My.Sid);
            Assert.False(Book(2).gameObject.activeSelf);
            Assert.Equal("Science", ABCGDM.My.currentSceneName);
            // Level index 1 sets Cid 4 and the shelf shows Rain Drops first.
            level.value = 1;
            Assert.True(EngineLoop.RunUntil(() => BookName(1) == "Rain Drops", 300));
            Assert.Equal(4, ABCGDM.My.Cid);
            // The level list's last entry switches to the advanced theme; back on Nature the level stays.
            level.value = level.options.Count - 1;
            Assert.True(EngineLoop.RunUntil(() => BookName(1) == "The Long Journey", 300));
            // Choosing the last level entry sets Sid 0, Cid 10 and the advanced theme's name, and
            // the shelf shows The Long Journey.
            Assert.Equal(new object[] { 0, 10, "Advanced Readers" }, new object[] { ABCGDM.My.Sid, ABCGDM.My.Cid, ABCGDM.My.currentSceneName });
            Get<Dropdown>("DropdownScene").value = 0;
            Assert.True(EngineLoop.RunUntil(() => BookName(1) == "Big Trees", 300));
            // Back on Nature the level is still Cid 4 from before the advanced theme, and Big
            // Trees comes first.
            Assert.Equal(new[] { 5, 4 }, new[] { ABCGDM.My.Sid, ABCGDM.My.Cid });
        }

        [Fact]
        public void L3_MenuButtonsTweenTheDrawer()
        {
            EnterLibrary();
            // The markers are moved to known positions, so the tween's targets are (0,-500) for
            // the shelf and x = -300 for Left.
            Obj("BookShelfStatus2").transform.position = new Vector3(0, -500, 0);
            Obj("LeftStatus2").transform.position = new Vector3(-300, 0, 0);
            EngineLoop.Click(Obj("Button_Menu"));
            EngineLoop.RunFrames(15);
            // After 15 frames the shelf must be strictly between start and target, which proves a
            // tween rather than a jump.
            Assert.InRange(Obj("SV_BookShelf").transform.position.y, -499f, -1f);
            EngineLoop.RunFrames(30);
            Assert.Equal(-500f, Obj("SV_BookShelf").transform.position.y, 2);
            Assert.Equal(-300f, Obj("Left").transform.position.x, 2);
            Assert.Equal(180f, Obj("ButtonUp").transform.localEulerAngles.z, 2);

            // An FM menu button with ifHasOpened false, clicked in the library, is expected to
            // tween the library drawer back to y = 0 and the arrow to 0 degrees.
            var fmMenu = World.Make<DrasaZa.FM.Button_Menu>("FMMenuButton");
            fmMenu.ifHasOpened = false;
            EngineLoop.Click(fmMenu.gameObject);
            EngineLoop.RunFrames(45);
            Assert.Equal(0f, Obj("SV_BookShelf").transform.position.y, 2);
            Assert.Equal(0f, Obj("ButtonUp").transform.localEulerAngles.z, 2);
        }

        [Fact]
        public void L4_CoverTapFillsPanelAndCloseRestores()
        {
            EnterLibrary();
            OpenBook(2);
            Assert.True(Obj("Panel_DownLoad").activeSelf);
            // The detail line joins the writer and illustrator lines with a newline.
            Assert.Equal("Written by Ann Lee\nIllustrated by Bo Chen", Txt("Text_bookdetail"));
            // The action text reads START only when the book's cover audio is already unpacked in
            // persistent data, and otherwise offers the download.
            string action = File.Exists(Path.Combine(Application.persistentDataPath, "101/mp3/cover.mp3")) ? "START" : "Download";
            Assert.Equal(new[] { "Level : aa", "Words : " + Cat.FindBook(101).WordsNum, "Nature", action },
                new[] { Txt("Text_level"), Txt("Text_Words"), Txt("Text_Theme"), Txt("Text_DownLoadText") });
            Assert.Equal(101, ABCGDM.My.haveBookid);
            // The big icon arrives later than the text, so the test waits for a sprite named with
            // the book id.
            Assert.True(EngineLoop.RunUntil(() => Get<Image>("Image_BookIcon").sprite?.name == "101BigIcon", 300));
            EngineLoop.Click(Obj("Image_CloseDownLoadPanel"));
            EngineLoop.RunFrames(2);
            Assert.False(Obj("Image_CloseDownLoadPanel").activeSelf);
            // Closing the panel hides it and resets haveBookid to 0.
            Assert.Equal(0, ABCGDM.My.haveBookid);
        }

        [Fact]
        public void L5_DownloadUnzipsRecordsPassAndOpensReadWords()
        {
            EnterLibrary();
            OpenBook(3);
            EngineLoop.Click(Obj("Button_DownLoad"));
            // Download finishes when the button text turns to START, with the loading bar full.
            Assert.True(EngineLoop.RunUntil(() => Txt("Text_DownLoadText") == "START", 600));
            Assert.Equal(1f, Get<Image>("Image_LoadingBar").fillAmount);
            // After the download the app opens ReadWords for the book.
            Assert.True(World.RunToScene("ReadWords", 600));
            foreach (string f in new[] { "lrc.json", "mp3/cover.mp3", "mp3/p2.mp3", "pic/cover.png", "pic/p2.png" })
                Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "102", f)), f);
            // The server must record a "pass" read for book 102, and the book id goes into
            // lookList.
            Assert.True(ServerHas(s => s.Reads.Any(r => r.Kind == "pass" && r.BookId == 102)));
            Assert.Equal("102", ABCGDM.My.currentInputBookID);
            Assert.Contains("102", ABCGDM.My.lookList);
        }

        [Fact]
        public void UnzipNeedsTheBookPassword()
        {
            World.Fresh();
            byte[] zip = Cat.BuildZip(Cat.FindBook(104));
            string dir = Path.Combine(Application.persistentDataPath, "unzip104");
            // A wrong password must throw, and the catalogue's ZipPassword unpacks lrc.json and
            // the page files.
            Assert.ThrowsAny<Exception>(() => GlobalFunctionStatic.Unzip(zip, dir, "wrong"));
            GlobalFunctionStatic.Unzip(zip, dir, Cat.Config.ZipPassword);
            Assert.Contains("Big Trees", File.ReadAllText(Path.Combine(dir, "lrc.json")));
            Assert.True(File.Exists(Path.Combine(dir, "pic", "p2.png")));
        }

        [Theory]
        [InlineData("Botton_One", "PK", true)]
        [InlineData("Botton_Two", "PK", false)]
        [InlineData("Botton_Word", "Words", false)]
        [InlineData("Botton_Quiz", "Quiz", false)]
        public void L6_PracticeButtonsOpenTheirScene(string button, string scene, bool single)
        {
            World.Fresh();
            // The book is unpacked beforehand, so the panel shows START and the practice buttons
            // lead straight to their scenes.
            Downloaded(101);
            EnterLibrary();
            OpenBook(2);
            Assert.Equal("START", Txt("Text_DownLoadText"));
            EngineLoop.Click(Obj(button));
            Assert.True(World.RunToScene(scene, 100));
            Assert.Equal("101", ABCGDM.My.currentInputBookID);
            // Only Botton_One sets isSinglePK; Botton_Two also opens PK, but with it false.
            Assert.Equal(single, ABCGDM.My.isSinglePK);
        }

        [Fact]
        public void L7_LockedBookTapOpensVipPopupThenPay()
        {
            EnterLibrary();
            // Book 4 is past the unlock count, so its lock child takes the tap and opens the
            // three-button VIP popup.
            EngineLoop.Click(Book(4).GetChild(3).gameObject);
            EngineLoop.RunFrames(2);
            Assert.Equal("MidiumPopUIThree(Clone)", Pop().name);
            Assert.Contains("开通VIP", Pop().Content.text);
            // Btn1 of that popup goes to Pay.
            EngineLoop.Click(Pop().Btn1.gameObject);
            Assert.True(World.RunToScene("Pay", 100));
        }

        [Theory]
        [InlineData(5, "Days", "MidiumPopUIThree", "您的使用期只剩余5天", "Register")]
        [InlineData(1, "Day", "MidiumPopUIThree", "您的使用期只剩余1天", "Register")]
        [InlineData(0, "", "MidiumPopUI_timeOver", "使用期已结束", "Pay")]
        public void L7_DaysLeftDecideReminderOrExpiry(int days, string unit, string popup, string text, string scene)
        {
            var guest = Guest();
            try
            {
                guest.SetDaysLeft(days);
                // GuidIndex 3 is set before the scene is built, in the same way L2's dropdown
                // changes leave it at 3 in L11.
                EnterLibrary(() => ABCGDM.My.GuidIndex = 3);
                Assert.Equal(days > 0, Obj("BuyNowLable_7days").activeSelf);
                // One day shows the unit "Day" and more show "Days", for example "5Days" and
                // "1Day".
                if (days > 0) Assert.Equal(days + unit, Txt("Text_days") + Txt("Text_dayOrDays"));
                Assert.Equal(days == 0, Obj("MainGroundGlass").activeSelf);
                Assert.Equal(popup + "(Clone)", Pop().name);
                Assert.Contains(text, Pop().Content.text);
                // With days left, Btn0 goes to Register; when expired, the glass covers the scene
                // and Btn1 goes to Pay.
                EngineLoop.Click((days > 0 ? Pop().Btn0 : Pop().Btn1).gameObject);
                Assert.True(World.RunToScene(scene, 100));
            }
            finally { guest.SetDaysLeft(Cat.Config.ExperienceDays); }
        }

        [Theory]
        [InlineData(3, false, "仅剩<color=#CB4A53>4</color>天")]
        [InlineData(8, true, "开通VIP，可享受绘本所有趣味活动权限!")]
        public void L7_ScanTrialLocksGamesWhenOver(int daysAgo, bool locked, string reminder)
        {
            var guest = Guest();
            try
            {
                // The trial start is set daysAgo days plus one hour before now. At 3 days the
                // reminder shows 4 days left and the games stay open; at 8 days the PK and Word
                // locks show.
                guest.QrcodeStartTime = ServerState.Now() - daysAgo * 86400L - 3600;
                World.Fresh();
                Downloaded(101);
                // Scanning book 101 makes the library open that book's panel directly, so the test
                // waits for My Cat's name.
                EnterLibrary(() => { ABCGDM.My.isScanBook = true; ABCGDM.My.haveBookid = 101; });
                Assert.True(EngineLoop.RunUntil(() => Txt("Text_Tatal") == "My Cat", 300));
                Assert.Equal(locked, Obj("Botton_OnePKLock").activeSelf);
                Assert.Equal(locked, Obj("Botton_WordPKLock").activeSelf);
                Assert.Contains(reminder, Txt("Text_Reminder"));
            }
            finally { guest.QrcodeStartTime = 0; }
        }

        [Fact]
        public void L7_GuestScanAsksToLogIn()
        {
            EnterLibrary();
            EngineLoop.Click(Obj("Button_Scan"));
            EngineLoop.RunFrames(2);
            Assert.Equal("MidiumPopUI_qrcode(Clone)", Pop().name);
            // The popup title is the catalogue's QrcodeDate followed by the unit text.
            Assert.Equal(Cat.Config.QrcodeDate + "天", Pop().Title.text);
            EngineLoop.Click(Pop().Btn0.gameObject);
            Assert.True(World.RunToScene("Register", 100));
            // Btn0 leads to Register and flags that the login came from a scan.
            Assert.True(ABCGDM.My.isScanGoLogin);
        }

        [Theory]
        [InlineData(5, 3, false)]
        [InlineData(5, 4, true)]
        [InlineData(9, 1, true)]
        public void IsBookNeedLockFollowsThemeAndUnlockNum(int sid, int row, bool locked)
        {
            EnterLibrary(() => ABCGDM.My.Sid = sid);
            // With Sid 5, rows up to 3 are free and row 4 is locked, while in theme 9 even row 1
            // is locked.
            Assert.Equal(locked, UnityEngine.Object.FindObjectOfType<LibrarySceneManager>().IsBookNeedLock(Book(row).GetChild(3).gameObject));
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void L8_UpdatePromptJumpsToStoreOrSaysMissing(bool storeInstalled)
        {
            var update = Cat.Config.UpdateAndroid;
            // The environment variable decides whether the store app counts as installed, and a
            // remote version of "4" makes the update prompt appear.
            Environment.SetEnvironmentVariable("STANDIN_STORES", storeInstalled ? "com.tencent.android.qqdownloader" : null);
            update.RemoteApiVersion = "4";
            try
            {
                // A stored day of 366 differs from today's day of year, so the prompt is not held
                // back as already shown today.
                EnterLibrary(() => ABCGDM.My.lastPoPUpdateUITime = 366); // last shown late in a past year
                Assert.Equal(update.UpdateTitle, Pop().Title.text);
                EngineLoop.Click(Pop().Btn0.gameObject);
                EngineLoop.RunFrames(2);
                // Btn0 stamps today's day of year, then launches the store when it is present or
                // shows the missing-store title.
                Assert.Equal(DateTime.Now.DayOfYear, ABCGDM.My.lastPoPUpdateUITime);
                Assert.Equal(storeInstalled, AndroidStandIns.AndroidTools.Launches.Any(l => l.MarketPkg == "com.tencent.android.qqdownloader"));
                if (!storeInstalled) Assert.Equal("未安装应用宝", Pop().Title.text);
            }
            finally
            {
                // The remote version and the store variable are restored even on failure.
                update.RemoteApiVersion = "3";
                Environment.SetEnvironmentVariable("STANDIN_STORES", null);
            }
        }

        [Fact]
        public void L9_SecondLoginAndNewUserNotices()
        {
            // Setting loginTimes to 1 when AlteFenMain loads makes the library show the configured
            // notice, with LoginTimes reaching 3.
            EnterLibrary(onScene: n => { if (n == "AlteFenMain") PlayerPrefs.SetInt("loginTimes", 1); });
            Assert.Contains(Cat.Config.WechatNotice, Pop().Content.text);
            Assert.Equal(3, ABCGDM.My.LoginTimes);

            bool saved = false;
            // The baby info is posted and its response stored on ABCGDM before the reload.
            GM.My.StartCoroutine(GARTARIX.My.PostEditBabyInfo("2015-3-1", "Mia", "2", "0", "1", "1", d =>
            {
                ABCGDM.My.edit_Baby_Info = d.Get<Edit_Baby_Info, DrasaZa.Networking.SwitchJson>();
                saved = true;
            }));
            Assert.True(EngineLoop.RunUntil(() => saved, 300));
            ABCGDM.My.isNewUser = true; // nothing in src sets it (see report)
            // Reloading the library with isNewUser set shows the SpecPopUI with NewUserNotice, and
            // its Btn0 clears the flag.
            GM.My.LoadNextScene("LibraryScene");
            Assert.True(EngineLoop.RunUntil(() => Pop()?.name == "SpecPopUI(Clone)", 300));
            Assert.Equal(Cat.Config.NewUserNotice, Pop().Content.text);
            EngineLoop.Click(Pop().Btn0.gameObject);
            Assert.False(ABCGDM.My.isNewUser);
        }

        [Theory]
        [InlineData("Button_Parent", "ParentCenter")]
        [InlineData("Button_GOTOParentCenter", "ParentCenter")]
        [InlineData("Button_FM", "FM")]
        [InlineData("Button_Login", "Register")]
        [InlineData("BuyNow", "Pay")]
        public void L10_LibraryButtonsOpenTheirScene(string button, string scene)
        {
            EnterLibrary();
            // Each button must be visible in the built scene before it is tapped.
            Assert.True(Obj(button).activeSelf);
            EngineLoop.Click(Obj(button));
            Assert.True(World.RunToScene(scene, 100));
        }

        [Fact]
        public void L10_BackFromBookReopensItsPanel()
        {
            EnterLibrary();
            OpenBook(2);
            EngineLoop.Click(Obj("Botton_Quiz"));
            Assert.True(World.RunToScene("Quiz", 100));
            // The back button is made inside Quiz and goes to the previous scene, where the
            // library must reopen the same book's panel with haveBookid 101.
            EngineLoop.Click(World.Make<LoadLastSceneInput>("Button_Back").gameObject);
            Assert.True(World.RunToScene("LibraryScene", 100));
            Assert.True(EngineLoop.RunUntil(() => Txt("Text_Tatal") == "My Cat", 300));
            Assert.True(Obj("Panel_DownLoad").activeSelf);
            Assert.Equal(101, ABCGDM.My.haveBookid);
        }

        [Fact]
        public void L11_FirstRunGuideStepsArePosted()
        {
            EnterLibrary();
            int member = Guest().MemberId;
            // Entering the library posts guide step 1 for this member. The list is then cleared
            // under the lock, so each later check sees only new steps.
            Assert.True(ServerHas(s => s.FteSteps.Any(f => f.MemberId == member && f.Num == 1)));
            lock (World.Server.State.Sync) World.Server.State.FteSteps.Clear();
            Assert.True(Obj("FTEGuidePointBook").activeSelf);
            Assert.Equal(2, ABCGDM.My.GuidIndex);
            // Tapping the point-at-book guide shows the open-book guide and posts step 2; opening
            // it loads FTEReadWords with book "3".
            EngineLoop.Click(Obj("FTEGuidePointBook"));
            Assert.True(Obj("FTEGuideOpenBook").activeSelf);
            Assert.True(ServerHas(s => s.FteSteps.Any(f => f.MemberId == member && f.Num == 2)));
            EngineLoop.Click(Obj("FTEGuideOpenBook"));
            Assert.True(World.RunToScene("FTEReadWords", 100));
            Assert.Equal("3", ABCGDM.My.currentInputBookID);

            ABCGDM.My.IFReturnFromFTEPicBook = true; // as the tutorial book leaves it
            // With IFReturnFromFTEPicBook set, the library shows NewTalent and posts step 6.
            GM.My.LoadNextScene("LibraryScene");
            Assert.True(EngineLoop.RunUntil(() => Obj("NewTalent") != null, 300));
            Assert.True(ServerHas(s => s.FteSteps.Any(f => f.MemberId == member && f.Num == 6)));
            // Dismissing NewTalent shows the shelf-change guide, and choosing theme index 2 hides
            // it and moves GuidIndex to 3.
            EngineLoop.Click(Obj("NewTalent").transform.GetChild(0).gameObject);
            Assert.False(Obj("NewTalent").activeSelf);
            Assert.True(Obj("FTEChangeBookShelf").activeSelf);
            Get<Dropdown>("DropdownScene").value = 2;
            Assert.Equal(3, ABCGDM.My.GuidIndex);
            Assert.False(Obj("FTEChangeBookShelf").activeSelf);
            // Steps are cleared at the end so other tests that read FteSteps start empty.
            lock (World.Server.State.Sync) World.Server.State.FteSteps.Clear();
        }
    }
}
