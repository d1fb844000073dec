/*
 * Drives the scan flow end to end. Boot brings the game to the library as a guest, building each
 * scene's named objects from a sceneLoaded callback, because the managers look them up by name.
 * EnterScan taps ButtonScan to load the QRCode scene, and Scan hands a text to the AR camera as if
 * a code had been read. Trial writes the account's trial window into the server state, so a test
 * must call it before entering the scan scene. Dispose clears the trial and any downloaded book
 * folder after each test.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DrasaZa;
using DrasaZa.AudioSystem;
using DrasaZa.Library;
using EasyAR;
using StandIn.Server;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

namespace StandIn.Tests
{
    public class QRCodeTests : IDisposable
    {
        /// <summary>
        /// Names of the LibraryScene objects that need only a Transform; the image and text arrays
        /// below get an Image or a Text component instead.
        /// </summary>
        static readonly string[] LibraryObjects = { "MainGroundGlass", "Button_Login", "FTEGuidePointBook", "FTEGuideOpenBook",
            "FTEChangeBookShelf", "Botton_OnePKLock", "Botton_TwoPKLock", "Botton_WordPKLock", "Button_GOTOPAY", "BackAnim", "FrontAnim",
            "BuyNow", "BuyNowLable", "BuyNowLable_7days", "Panel_DownLoad", "Image_DownLoadMark", "DownLoadbook", "DownLoadStar",
            "Botton_One", "Botton_Two", "Botton_Word", "Image_circle", "Button_gotolook", "BookShelf_Content", "Canvas", "RestMask" };
        static readonly string[] LibraryImages = { "ButtonParentCenter", "BackImage", "Image_CloseDownLoadPanel", "Image_BookIcon", "Image_ClolorBall", "Image_LoadingBar" };
        static readonly string[] LibraryTexts = { "Text_Reminder", "Text_bookdetail", "Text_level", "Text_Words", "Text_Theme", "Text_time",
            "Text_Tatal", "Text_DownLoadText", "Text_days", "Text_dayOrDays", "Text_ReadNumber", "LoadingFigure" };

        /// <summary>The library objects the scan path reaches (entry, the book panel and its game buttons).</summary>
        static void BuildLibrary()
        {
            foreach (var n in LibraryObjects) World.Make<Transform>(n);
            foreach (var n in LibraryImages) World.Make<Image>(n);
            foreach (var n in LibraryTexts) World.Make<Text>(n);
            // The highest-score image gets a child named "Text", so that name exists only under
            // Image_HighestScore.
            World.Make<Text>("Text", World.Make<Image>("Image_HighestScore").transform);
            // Each dropdown gets a "Label" Text child as its caption, so writing a caption does
            // not hit a null reference.
            foreach (var d in new[] { World.Make<Dropdown>("DropdownLevel"), World.Make<Dropdown>("DropdownScene") })
                d.captionText = World.Make<Text>("Label", d.transform);
            World.Make<ButtonScan>("ButtonScan");
            // LibrarySceneManager is added to the same object that already carries the
            // AudioPlayerSign, and its downLoadTarget is set only after AddComponent returns.
            var m = World.Make<AudioPlayerSign>("LibrarySceneManager").gameObject.AddComponent<LibrarySceneManager>();
            m.downLoadTarget = World.Make<Transform>("DownLoadTarget");
        }

        /// <summary>The scan scene: EasyAR with its (refused) key, one AR camera, the manager, title, scan lines, camera opener.</summary>
        static void BuildQRCode()
        {
            new GameObject("EasyAR").AddComponent<EasyARBehaviour>();
            new GameObject("ARCamera").AddComponent<ARCameraBehaviour>();
            World.Make<Text>("tital");
            World.Make<Transform>("Line1"); World.Make<Transform>("Line2");
            // Pos1 (y 300) and Pos2 (y -300) are the end points the scan lines travel between; Q1
            // checks that Line1 stays strictly inside them.
            World.Make<Transform>("Pos1").position = new Vector3(0, 300, 0);
            World.Make<Transform>("Pos2").position = new Vector3(0, -300, 0);
            new GameObject("QRCodeManager").AddComponent<QRCodeManager>();
            new GameObject("ScanLines").AddComponent<LineControl>();
            new GameObject("CameraOpener").AddComponent<CameraOpener>();
        }

        /// <summary>
        /// Set by Boot and read by Trial and Dispose; it stays null if a test fails before Boot
        /// finds the account.
        /// </summary>
        Account account;

        /// <summary>Boots to the library as a guest past the tour (GuidIndex 3), each scene with its popup canvas;
        /// the account has no scan trial yet.</summary>
        void Boot()
        {
            World.BootToLibrary(s =>
            {
                World.Make<PopCanvesType>("PopCanves");
                // GuidIndex 3 is written as the main scene loads, before the library opens, so the
                // library starts past the tour.
                if (s.name == "AlteFenMain") ABCGDM.My.GuidIndex = 3;
                if (s.name == "LibraryScene") BuildLibrary();
                if (s.name == "QRCode") BuildQRCode();
            });
            // The server account is found by the numeric MemberID the guest boot stored, so Trial
            // edits the same record the game reads.
            account = World.Server.State.FindAccount(int.Parse(ABCGDM.My.MemberID));
            Trial(0);
        }

        /// <summary>
        /// Returns null until a popup with exactly that content text exists, which lets RunUntil
        /// poll it.
        /// </summary>
        static PopUIDateBase Popup(string content) =>
            Object.FindObjectsOfType<PopUIDateBase>().FirstOrDefault(p => p.Content != null && p.Content.text == content);

        static void Scan(string text) => Object.FindObjectOfType<ARCameraBehaviour>().RaiseTextMessage(text);

        /// <summary>The account's scan trial starts trialDaysAgo days back (0: none yet).</summary>
        void Trial(int trialDaysAgo)
        {
            // The window is in seconds. For trialDaysAgo 2 the start is 2 days and 60 s back and
            // the end is 7 days after that, so about 4 days 23 h 59 min remain, shown as 5 days.
            // For 9 the end lies 2 days in the past. For 0 both values are 0.
            account.QrcodeStartTime = trialDaysAgo == 0 ? 0 : ServerState.Now() - trialDaysAgo * 86400L - 60;
            account.QrcodeEndTime = trialDaysAgo == 0 ? 0 : account.QrcodeStartTime + 7 * 86400L;
        }

        /// <summary>Logged in (the phone a login stores), taps ButtonScan in the library and reaches the scan scene.</summary>
        static void EnterScan()
        {
            // A non-empty Phone marks the player as logged in; without it ButtonScan stops at the
            // popup that Q1 checks first.
            ABCGDM.My.Phone = "13800000001";
            EngineLoop.Click(GameObject.Find("ButtonScan"));
            Assert.True(World.RunToScene("QRCode", 300));
        }

        static string DownloadedAudio => Path.Combine(Application.persistentDataPath, "102/mp3/cover.mp3");

        /// <summary>
        /// xUnit calls this after each test on its own instance, so a trial or the copied cover.mp3
        /// never carries over into the next Theory row.
        /// </summary>
        public void Dispose()
        {
            if (account != null) Trial(0);
            // Deletes the whole "102" folder recursively, not just the mp3, so the next row sees
            // book 102 as not downloaded.
            if (File.Exists(DownloadedAudio)) Directory.Delete(Path.Combine(Application.persistentDataPath, "102"), true);
        }

        [Fact]
        public void Q1_ScanOpensTheBookPanelInTheLibrary()
        {
            Boot();
            // As a guest the first tap only raises a popup titled "7天"; EnterScan later sets the
            // phone and taps again.
            EngineLoop.Click(GameObject.Find("ButtonScan"));
            EngineLoop.Frame();
            Assert.Contains(Object.FindObjectsOfType<PopUIDateBase>(), p => p.Title.text == "7天");

            var errors = new List<string>();
            // Errors are collected only while entering the scan scene; EasyAR is expected to log
            // "fail to build AR" there, and the flow must continue anyway.
            Application.LogCallback log = (m, st, t) => { if (t == LogType.Error) errors.Add(m); };
            Application.logMessageReceived += log;
            EnterScan();
            Application.logMessageReceived -= log;
            Assert.Contains("fail to build AR", errors);
            var line = GameObject.Find("Line1").transform;
            EngineLoop.RunFrames(20);
            Assert.InRange(line.position.y, -299f, 299f);

            Scan("101");
            Assert.True(World.RunToScene("LibraryScene", 300));
            // The book panel's title switching to "My Cat" shows that book 101's info has arrived.
            Assert.True(EngineLoop.RunUntil(() => GM.My.GetOrAddComponent<Text>("Text_Tatal").text == "My Cat", 300));
            Assert.True(ABCGDM.My.isScanBook);
            Assert.True(GM.My.GetGameObject("Panel_DownLoad").activeSelf);
            // Boot left QrcodeStartTime at 0, so a non-zero value means this scan started the
            // trial.
            Assert.NotEqual(0, account.QrcodeStartTime);
        }

        [Theory]
        [InlineData("no-such-book", null, "发现新事物，努力识别中")]
        [InlineData("101", "none", "网络连接错误")]
        public void Q1_BadCodeOrNetworkErrorShowsPopupAndRetryScansAgain(string text, string network, string popup)
        {
            Boot();
            EnterScan();
            // "none" makes requests fail for the network row; null leaves the network working for
            // the bad-code row.
            Environment.SetEnvironmentVariable("STANDIN_NETWORK", network);
            Scan(text);
            PopUIDateBase pop = null;
            Assert.True(EngineLoop.RunUntil(() => (pop = Popup(popup)) != null, 300));
            // The network is restored before Btn0 is tapped, so the retry scan of 101 can reach
            // the library.
            Environment.SetEnvironmentVariable("STANDIN_NETWORK", null);
            EngineLoop.Click(pop.Btn0.gameObject);
            Scan("101");
            Assert.True(World.RunToScene("LibraryScene", 300));
        }

        /// <summary>A book on the device (downloaded: mp3/cover.mp3 there) gets its game buttons set (InitGamesButton),
        /// one not yet downloaded only the reminder (InitReminder); the trial (limit_date 7 days) has 5 days left or is over.</summary>
        [Theory]
        [InlineData(true, 2, false, "趣味练习可用期限：仅剩<color=#CB4A53>5</color>天")]
        [InlineData(true, 9, true, "开通VIP，可享受绘本所有趣味活动权限!")]
        [InlineData(false, 9, false, "开通VIP，可享受绘本所有趣味活动权限!")]
        public void Q1_ScanTrialDecidesGameLocksAndReminder(bool onDevice, int trialDaysAgo, bool locked, string reminder)
        {
            Boot();
            Trial(trialDaysAgo);
            if (onDevice)
            {
                // Copying any mp3 to 102/mp3/cover.mp3 is enough for book 102 to count as
                // downloaded.
                Directory.CreateDirectory(Path.GetDirectoryName(DownloadedAudio));
                File.Copy(Path.Combine(Application.streamingAssetsPath, "3/mp3/p1.mp3"), DownloadedAudio);
            }
            EnterScan();
            // The title shows the trial prefix in every row, even when the trial is already over.
            Assert.StartsWith("扫一扫体验期：", GM.My.GetOrAddComponent<Text>("tital").text);
            Scan("102");
            Assert.True(World.RunToScene("LibraryScene", 300));
            // Waiting for the reminder to appear ensures the lock and reminder checks below see
            // the final state.
            Assert.True(EngineLoop.RunUntil(() => GM.My.GetGameObject("Text_Reminder").activeSelf, 300));
            Assert.Equal(locked, GM.My.GetGameObject("Botton_OnePKLock").activeSelf);
            Assert.Equal(reminder, GM.My.GetOrAddComponent<Text>("Text_Reminder").text);
        }
    }
}
