using System;
using System.Linq;
using DrasaZa;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

namespace StandIn.Tests
{
    public class SessionTests
    {
        /// <summary>Every scene holds a popup canvas; this builds it as each scene loads.</summary>
        static void Canvas(Scene s) => World.Make<PopCanvesType>("PopCanves");

        /// <summary>
        /// Unlike the Register/Pay helper, this one matches on Content text only; popups without
        /// Content are never found.
        /// </summary>
        static PopUIDateBase Popup(string content) =>
            Object.FindObjectsOfType<PopUIDateBase>().FirstOrDefault(p => p.Content != null && p.Content.text == content);

        static int Requests(string path)
        {
            // Holds the state's Sync lock while counting the request log entries whose text
            // contains the given path.
            lock (World.Server.State.Sync) return World.Server.State.Requests.Count(r => r.Contains(path));
        }

        /// <summary>A second start of the app: the engine restarts, PlayerPrefs keep what the first start stored.</summary>
        static void Restart(Action before = null)
        {
            // The two ints and the token are read before Fresh clears PlayerPrefs, then written
            // back after it.
            var prefs = new[] { "member_id", "GuidIndex" }.ToDictionary(k => k, k => PlayerPrefs.GetInt(k));
            string token = PlayerPrefs.GetString("token");
            World.Fresh();
            foreach (var p in prefs) PlayerPrefs.SetInt(p.Key, p.Value);
            PlayerPrefs.SetString("token", token);
            // The before action runs after the restore and before the boot, so it can overwrite
            // stored values, as the 2004 case does with member_id.
            before?.Invoke();
            // Fresh resets the engine, so the canvas handler has to be added again.
            SceneManager.sceneLoaded += (s, m) => Canvas(s);
            Host.Boot.CreateBootObject();
        }

        [Fact]
        public void S2_GuestLoginPreloadsThenSecondStartReusesStoredMember()
        {
            World.BootToLibrary(Canvas);
            var account = World.Server.State.FindAccount(int.Parse(ABCGDM.My.MemberID));
            Assert.Equal(account.Token, PlayerPrefs.GetString("token"));
            Assert.Equal(account.MemberId, ABCGDM.My.info.data.member_id);
            Assert.Equal(7, ABCGDM.My.confData.data.androidLevelList.Count);
            Assert.NotEmpty(ABCGDM.My.scene_Shelf.data.rows);
            Assert.NotEmpty(ABCGDM.My.getList2.data);
            Assert.NotNull(ABCGDM.My.userIcon);
            Assert.NotNull(ABCGDM.My.qrcode);
            // Counts are taken before the restart so the test can check that it created no account
            // and sent at least two more member/info requests.
            int accounts = World.Server.State.Accounts.Count, infos = Requests("member/info");

            Restart();
            Assert.True(World.RunToScene("LibraryScene"));
            Assert.Equal(accounts, World.Server.State.Accounts.Count);
            Assert.Equal(account.MemberId.ToString(), ABCGDM.My.MemberID);
            Assert.True(Requests("member/info") >= infos + 2);
        }

        [Fact]
        public void S3_OfflinePopupConfirmReloadsAlteFenMain()
        {
            int mains = 0;
            World.Fresh();
            // With the network setting at "none" the boot cannot connect and shows the offline
            // popup.
            Environment.SetEnvironmentVariable("STANDIN_NETWORK", "none");
            SceneManager.sceneLoaded += (s, m) => { Canvas(s); if (s.name == "AlteFenMain") mains++; };
            Host.Boot.CreateBootObject();
            PopUIDateBase pop = null;
            Assert.True(EngineLoop.RunUntil(() => (pop = Popup("网络无法连接，请检查网络情况")) != null, 300));
            Assert.True(ABCGDM.My.isOffNetwork);

            // The setting is cleared before the confirm click so the reload of AlteFenMain can
            // connect; mains reaching 2 shows that the reload happened.
            Environment.SetEnvironmentVariable("STANDIN_NETWORK", null);
            EngineLoop.Click(pop.Btn0.gameObject);
            Assert.True(EngineLoop.RunUntil(() => mains == 2, 300));
            Assert.False(ABCGDM.My.isOffNetwork);
            Assert.True(World.RunToScene("LibraryScene"));
        }

        [Fact]
        public void S3_BackKeyShowsQuitPopup()
        {
            World.BootToLibrary(Canvas);
            EngineLoop.PressBack();
            EngineLoop.Frame();
            EngineLoop.Click(Popup("确定要退出吗？").Btn0.gameObject);
            Assert.True(Application.QuitRequested);
        }

        /// <summary>A second start meets a server that refuses it: a token replaced by a login elsewhere (900),
        /// a member it does not know (2004), a sign made with another key (308), maintenance (888).</summary>
        [Theory]
        [InlineData(900)]
        [InlineData(2004)]
        [InlineData(308)]
        [InlineData(888)]
        public void S4_RefusedRequestShowsPopupWhoseButtonGoesToRegister(int code)
        {
            World.BootToLibrary(Canvas);
            var state = World.Server.State;
            var config = World.Server.Catalogue.Config;
            string key = config.ApiKey;
            try
            {
                Restart(before: () =>
                {
                    // Each case changes one thing. Maintenance is set in every case, so it is true
                    // only for 888.
                    if (code == 900) state.FindAccount(int.Parse(ABCGDM.My.MemberID)).Token = "logged-in-elsewhere";
                    if (code == 2004) PlayerPrefs.SetInt("member_id", 99999);
                    if (code == 308) config.ApiKey = "another-key";
                    state.Maintenance = code == 888;
                });
                PopUIDateBase pop = null;
                string text = code == 888 ? "系统维护" : "该账户已在其他设备上登录";
                Assert.True(EngineLoop.RunUntil(() => (pop = Popup(text)) != null, 300));
                EngineLoop.Click(pop.Btn0.gameObject);
                // After the button click the member id is cleared for every code except 888.
                Assert.Equal(code == 888, ABCGDM.My.MemberID != null);
                Assert.True(World.RunToScene("Register", 300));
            }
            finally
            {
                // The server is shared across the run, so maintenance and the API key are put back
                // even when an assertion fails.
                state.Maintenance = false;
                config.ApiKey = key;
            }
        }

        [Fact]
        public void RefusedGuestLoginEndsWithoutHandingOn()
        {
            World.BootToLibrary(Canvas);
            bool handedOn = false;
            World.Server.State.Maintenance = true;
            try
            {
                // The handing-on callback must not run when the server refuses the guest login.
                World.Run(GARTARIX.My.InitGuestLogin(null, l => handedOn = true), 300);
            }
            finally { World.Server.State.Maintenance = false; }
            Assert.False(handedOn);
            Assert.NotNull(Popup("系统维护"));
        }

        [Fact]
        public void ErrorReplyParsesIntoModelWithItsDataInstantiated()
        {
            // The reply carries an extra field and data is missing. The parsed Info still has a
            // non-null data with a non-null lookList and member_id 0.
            var info = JsonUtility.FromJson<Info>("{\"code\":900,\"msg\":\"x\",\"extra\":[1]}");
            Assert.Equal(900, info.code);
            Assert.NotNull(info.data.lookList);
            Assert.Equal(0, info.data.member_id);
        }

        /// <summary>What the boot rests on in the engine: the boot object kept through scene loads, the launch
        /// sound's WaitForSeconds, and ABCGDM.login (never set by a guest login) present as the serializer leaves it.</summary>
        [Fact]
        public void BootKeepsBootObjectWaitsForLaunchSoundAndReadsSerializedLogin()
        {
            World.Fresh();
            float leftMain = 0;
            SceneManager.sceneLoaded += (s, m) => { if (s.name == "FTEVideo") leftMain = Time.time; };
            var boot = Host.Boot.CreateBootObject();
            Assert.True(World.RunToScene("LibraryScene"));
            Assert.Same(boot.GetComponent<GARTARIX>(), GARTARIX.My);
            // FTEVideo loads no earlier than 2.5 seconds of engine time, the wait after the launch
            // sound.
            Assert.True(leftMain >= 2.5f);
            Assert.Contains(DrasaZa.TalkingData.TalkingDataPlugin.Recorded, r => r.Method == "OnRegister" && (string)r.Args[0] == "0");
        }
    }
}
