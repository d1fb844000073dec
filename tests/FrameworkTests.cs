/*
 * Tests framework services on their own, each starting from World.Fresh or a boot rather than a
 * feature scene. Covered are popups closing by their EDestoryType, GameObjectSign naming and the
 * GM registry, touch inputs with locks and debounce, scene history, boot audio, WAV saving and
 * sample comparison, JSON, TXT and database storage, a signed request, pooling and component
 * managers. The nested input classes only count what reaches them, so routing decisions show as
 * counts. Tone builds mono 8000 Hz sine clips for the audio tests, and Logs collects Unity log
 * lines as "type message".
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DrasaZa;
using DrasaZa.Apply.Pop;
using DrasaZa.AudioSystem;
using DrasaZa.Example;
using DrasaZa.GameObjectSystem;
using DrasaZa.InputSystem;
using DrasaZa.IO;
using DrasaZa.LoadingSystem;
using DrasaZa.Networking;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace StandIn.Tests
{
    /// <summary>Framework parts (X1–X6): popups, registry and touch, scene history, audio, local data, component managers.</summary>
    public class FrameworkTests
    {
        // Inputs that count what their _InputFunction receives (the routing lives in the abstract classes).
        class Tap : UITouchClick { public int hits; protected override void _InputFunction() => hits++; }
        /// <summary>
        /// DownUnusualEnd is counted apart from hits, so a lift whose finger count does not match
        /// can be told from a normal one.
        /// </summary>
        class Lift : UITouchUp { public int hits, unusual; protected override void _InputFunction() => hits++; public override void DownUnusualEnd() => unusual++; }
        /// <summary>
        /// SignName returns the GameObject's name, so lock calls address this input as "MouseTap",
        /// and it asks for one finger.
        /// </summary>
        class MouseTap : MouseTouchClick { public int hits; public override string SignName() => name; protected override int SetFingerNumber() => 1; protected override void _InputFunction() => hits++; }

        static GameObject Child(GameObject root, string path) => root.transform.Find(path).gameObject;
        static void Click(params Component[] targets) { foreach (var t in targets) EngineLoop.Click(t.gameObject); }
        /// <summary>
        /// Each entry is the log type followed by the message, for example "Log 0.5" or "Error
        /// ...", and entries keep arriving for as long as the handler is subscribed.
        /// </summary>
        static List<string> Logs() { var logs = new List<string>(); Application.logMessageReceived += (m, s, t) => logs.Add(t + " " + m); return logs; }
        /// <summary>
        /// Matches only a Log-type line whose whole message parses as a float: "Log 12.5" matches,
        /// "Log ok" and "Warning 3" do not.
        /// </summary>
        static bool IsPingLog(string log) => log.StartsWith("Log ") && float.TryParse(log.Substring(4), out _);

        static AudioClip Tone(string name, float seconds, float freq = 440f)
        {
            // The sample count is 8000 × seconds, so a 0.2 s tone has 1600 mono samples at 8000
            // Hz.
            var clip = AudioClip.Create(name, (int)(8000 * seconds), 1, 8000, false);
            // Sample i is 0.5·sin(2π·freq·i/8000), a sine at half amplitude, so 440 Hz and 1500 Hz
            // clips differ in shape but not in loudness.
            clip.SetData(Enumerable.Range(0, clip.samples).Select(i => 0.5f * Mathf.Sin(i * freq * 2 * Mathf.PI / 8000)).ToArray(), 0);
            return clip;
        }

        [Theory]
        [InlineData(EDestoryType.First, "Btn0", true)]
        [InlineData(EDestoryType.First, "Btn1", false)]
        [InlineData(EDestoryType.Second, "Btn1", true)]
        [InlineData(EDestoryType.All, "Btn1", true)]
        [InlineData(EDestoryType.None, "Btn0", false)]
        [InlineData(EDestoryType.UserDefined, "Btn0", false)]
        public void PopupClosesOnlyByItsRule(EDestoryType rule, string button, bool closes)
        {
            World.Fresh();
            World.Make<PopCanvesType>("PopCanvas");
            var pressed = new List<string>();
            // Btn0 carries "OK" and Btn1 "No"; each callback records its button's name, so
            // pressed.Single() shows which button fired.
            var pop = GM.My.popUICore.InstantiatePopUI(EPopUI.MidiumPopUI, rule, 5f, "T", "Body", () => pressed.Add("Btn0"), "OK", () => pressed.Add("Btn1"), "No");
            Assert.Equal("Body", Child(pop, "Content").GetComponent<Text>().text);
            EngineLoop.Click(Child(pop, button));
            EngineLoop.RunFrames(2);
            // pop == null uses Unity's overloaded equality, which is true once the object has been
            // destroyed.
            Assert.Equal((button, closes), (pressed.Single(), pop == null));
        }
        [Fact]
        public void PopupWithoutFirstButtonCallbackStillClosesOnIt()
        {
            World.Fresh();
            World.Make<PopCanvesType>("PopCanvas");
            // No callbacks are given, yet First must still close the popup through Btn0.
            var pop = GM.My.popUICore.InstantiatePopUI(EPopUI.SmallPopUI, EDestoryType.First, 0f, "T", "Body");
            EngineLoop.Click(Child(pop, "Btn0"));
            EngineLoop.RunFrames(2);
            Assert.True(pop == null);
        }
        [Fact]
        public void ToastAndTimedPopupCloseAfterTheirTimeAndSpecShowsTheUserIcon()
        {
            World.Fresh();
            World.Make<PopCanvesType>("PopCanvas");
            ABCGDM.My.userIcon = Sprite.Create(new Texture2D(2, 2), new Rect(0, 0, 2, 2), Vector2.zero);
            // The toast has a one-second time and UserDefined closing, so only its timer can
            // remove it: it should still exist after 20 frames and be gone after 40.
            var toast = GM.My.popUICore.InstantiatePopUI(EPopUI.ToostPopUI, EDestoryType.UserDefined, 1f, "Loading");
            var spec = GM.My.popUICore.InstantiatePopUI(EPopUI.SpecPopUI, EDestoryType.First, 0f, "Hi", "", () => { }, "OK");
            Assert.Equal("Loading", Child(toast, "Title").GetComponent<Text>().text);
            EngineLoop.RunFrames(20);
            Assert.True(toast != null);
            // The spec popup's Head image is expected to show the sprite just assigned to
            // ABCGDM.My.userIcon.
            Assert.Same(ABCGDM.My.userIcon, Child(spec, "Head").GetComponent<Image>().sprite);
            EngineLoop.RunFrames(20);
            Assert.True(toast == null);
        }
        [Fact]
        public void SignsRenameDuplicatesAndGMFindsReleasesAndRenamesThem()
        {
            World.Fresh();
            var trees = Enumerable.Range(0, 3).Select(_ => World.Make<Transform>("Tree").GetComponent<GameObjectSign>()).ToArray();
            // Duplicate names get the suffixes " 1" and " 2", and GM looks objects up by that
            // suffixed name.
            Assert.Equal(new[] { "Tree", "Tree 1", "Tree 2" }, trees.Select(t => t.signName));
            Assert.Same(trees[2].gameObject, GM.My.GetGameObject("Tree 2"));
            var data = World.Make<Transform>("Leaf", trees[0].transform).GetComponent<GameObjectSign>().gameObjectBasicsData;
            // The child's basics record its name, "GameObjectSign" as the group, its parent's sign
            // name and the active scene.
            Assert.Equal(("Leaf", "GameObjectSign", "Tree", SceneManager.GetActiveScene().name), (data.myName, data.groupNumber, data.parentName, data.currentScaneName));
            // Renaming frees the old name in the registry and registers the new one.
            trees[1].ReName("Oak");
            Assert.True(!GM.My.IsContainSign("Tree 1") && GM.My.GetGameObject("Oak") == trees[1].gameObject);
            // Destruction takes effect at the end of the frame, so a frame runs before the sign is
            // checked as released.
            UnityEngine.Object.Destroy(trees[2].gameObject);
            EngineLoop.Frame();
            Assert.Null(GM.My.GetGameObject("Tree 2"));
            // Both "Tree 1" (freed by the rename) and "Tree 2" (destroyed) are free here, and the
            // new duplicate is expected to take "Tree 1".
            Assert.Equal("Tree 1", World.Make<Transform>("Tree").GetComponent<GameObjectSign>().signName);
        }
        [Fact]
        public void TouchRoutingCountsFingersHonoursLocksAndDebounces()
        {
            World.Fresh();
            var tap = new GameObject("Tap").AddComponent<Tap>();       // inputs register themselves in the Touch group
            var lift = new GameObject("Lift").AddComponent<Lift>();
            var mouse = new GameObject("MouseTap").AddComponent<MouseTap>();
            // With time at 0.5, a second click inside that window is dropped, and after 20 frames
            // the next click counts, giving 2 hits.
            tap.time = 0.5f;
            Click(tap, tap);                            // the second within KeepTime: ignored
            EngineLoop.RunFrames(20);
            Click(tap);
            Assert.Equal(2, tap.hits);
            // A per-name lock blocks only Tap, while SetAllInputIsOpen(false) blocks the mouse
            // click too. Reopening plus 20 frames clears both locks and the debounce, so the next
            // round adds exactly one hit to each input: 3, 1 and 1.
            GM.My.SetInputIsOpen("Tap", false);
            Click(tap);
            GM.My.SetAllInputIsOpen(false);
            Click(mouse);
            GM.My.SetAllInputIsOpen(true);
            EngineLoop.RunFrames(20);
            Click(tap, mouse, lift);
            Assert.Equal((3, 1, 1), (tap.hits, mouse.hits, lift.hits));
            lift.fingerNumber = 2;                      // one finger lifted where two were wanted
            EngineLoop.RunFrames(2);
            // A one-finger click on an input wanting two goes to DownUnusualEnd instead of
            // _InputFunction, so hits stay at 1.
            Click(lift);
            Assert.Equal((1, 1), (lift.hits, lift.unusual));
        }
        [Fact]
        public void SceneHistoryLinksNextLastCommonAndLoadingScenes()
        {
            World.Fresh();
            Slider bar = null;
            // When Loading loads, a Loading component is built with its slider, and the slider is
            // kept in bar for the progress check.
            SceneManager.sceneLoaded += (s, m) => { if (s.name == "Loading") bar = World.Make<Loading>("Loading")._slider = World.Make<Slider>("Bar"); };
            // Each step runs a load, then waits up to 5 for the named scene to be active.
            void Go(Action load, string scene) { load(); Assert.True(World.RunToScene(scene, 5)); }
            Go(() => GM.My.LoadNextScene("A"), "A");
            Assert.False(GM.My.IsHaveLast());
            Go(() => GM.My.LoadNextScene("B"), "B");
            // After A then B there is a previous scene to return to; going back to A leaves B as
            // the next one.
            Assert.True(GM.My.IsHaveLast());
            Go(GM.My.LoadLastScene, "A");
            Assert.True(GM.My.IsHaveNext());
            Go(GM.My.LoadNextScene, "B");
            Go(GM.My.LoadLastScene, "A");
            // Loading a new scene from A replaces the forward entry, so after returning to A the
            // next scene is C, not B.
            Go(() => GM.My.LoadNextScene("C"), "C");    // a branch from A
            Go(GM.My.LoadLastScene, "A");
            Assert.Equal(("A", "C"), (GM.My.GetCurrentMainSceneName(), GM.My.GetNextMainSceneName()));
            // The two-argument form loads Common together with Main, and after a frame the scene
            // list holds Common then Main.
            Go(() => GM.My.LoadNextScene("Main", "Common"), "Common");
            EngineLoop.Frame();
            Assert.Equal(new[] { "Common", "Main" }, GM.My.GetAllScene().Select(s => s.name));
            Go(GM.My.LoadLastScene, "A");
            // Returning to A keeps Common recorded as the next common scene, with no loading scene
            // recorded.
            Assert.Equal(("Common", null), (GM.My.GetNextCommonSceneName(), GM.My.GetNextLoadingSceneName()));
            Go(() => GM.My.LoadNextScene("Main", null, "Loading"), "Loading");
            Assert.Equal("Loading", GM.My.GetCurrentLoadingSceneName());
            GM.My.LoadSceneAsync(GM.My.GetCurrentMainSceneName(), null, null);
            // With activation disallowed, Unity's scene-load progress stops at 0.9, which the
            // Loading slider is expected to show.
            GM.My.SetAllowSceneActivation(false);
            EngineLoop.RunFrames(3);
            Assert.Equal(0.9f, bar.value);
        }
        [Fact]
        public void LaunchSoundPlaysOnTheBootPlayerAtTheSwitchVolume()
        {
            World.Fresh();
            // An AudioSwitch of 0 should make the boot player's volume 0 while the launch clip
            // still plays.
            PlayerPrefs.SetInt("AudioSwitch", 0);
            var logs = Logs();
            Host.Boot.CreateBootObject();
            Assert.True(World.RunToScene("AlteFenMain", 100));
            EngineLoop.RunFrames(2);
            var source = ABCGDM.My.audioPlayerSign.audioSource;
            // The boot player plays launchAnimation at volume 0, no log reports a disabled audio
            // source, and booting leaves a single ABCGDM.
            Assert.Equal((true, "launchAnimation", 0f), (source.isPlaying, source.clip.name, source.volume));
            Assert.DoesNotContain(logs, l => l.Contains("disabled audio source"));
            Assert.Single(UnityEngine.Object.FindObjectsOfType<ABCGDM>());
        }
        [Fact]
        public void AudioExampleButtonsPlayPauseResumeAndLoopTheList()
        {
            World.Fresh();
            var example = World.Make<AudioExample>("Example");
            // Three clips of 0.2 s each keep the loop check within 100 frames.
            example.audioClip = new[] { Tone("a", 0.2f), Tone("b", 0.2f), Tone("c", 0.2f) };
            EngineLoop.Frame();
            var source = example.audioPlayerSign.audioSource;
            // Presses the three GUI buttons by label and records isPlaying after each: the first
            // starts playback, the second pauses, and the third plays the whole list in a loop.
            var playing = new[] { "播放", "播放", "全部循环播放" }.Select(label => { EngineLoop.ClickGUI(label); return source.isPlaying; }).ToArray();
            Assert.Equal(new[] { true, false, true }, playing);                       // play, pause, resume as a list
            var played = new List<string>();
            // A name is recorded each time the current clip changes, until four have been seen, so
            // wrapping shows as the fourth name being "a" again.
            EngineLoop.RunUntil(() => { if (played.LastOrDefault() != source.clip.name) played.Add(source.clip.name); return played.Count == 4; }, 100);
            Assert.Equal(new[] { "a", "b", "c", "a" }, played);
        }
        [Fact]
        public void RecordingSavesAsWavThatReadsBackAsTheSameClipAndComparesBySimilarity()
        {
            World.Fresh();
            var core = GM.My.audioSystem;
            var clip = Tone("rec", 0.5f);
            var saved = core.Save("record/rec.wav", clip);
            byte[] file = File.ReadAllBytes(GlobalFunctionStatic.GetReadAndWritePathInRunTime("record/rec.wav"));
            // In a canonical WAV header of 44 bytes, bytes 40 to 43 hold the data chunk size in
            // little-endian order, which must equal the file length minus the header.
            Assert.Equal(file.Length - 44, BitConverter.ToInt32(file, 40));
            var back = AudioClip.FromBytes("rec", file);
            // Reading the file back must keep the sample count, rate and channel count; the 0.5 s
            // tone has 4000 samples at 8000 Hz, mono.
            Assert.Equal((clip.samples, clip.frequency, clip.channels), (back.samples, back.frequency, back.channels));
            float[] a = new float[clip.samples], b = new float[back.samples];
            clip.GetData(a, 0); back.GetData(b, 0);
            core.CompareSamples(a, b, out float count, out float value);
            // Identical samples should give a count of 1 and a similarity above 0.99.
            Assert.True(count == 1f && value > 0.99f);
            // The returned object's bytes are exactly the data chunk, and saving that object again
            // writes a header whose data size equals its byte length.
            Assert.Equal(saved.bytes, file.Skip(44));
            core.Save("record/copy.wav", saved);
            Assert.Equal(saved.bytes.Length, BitConverter.ToInt32(File.ReadAllBytes(GlobalFunctionStatic.GetReadAndWritePathInRunTime("record/copy.wav")), 40));
            // A 1500 Hz tone against the 440 Hz one must score below 1 on count and below 0.9 on
            // value.
            var other = core.GetEffectiveSamples(Tone("hi", 0.25f, 1500f), 0.1f, 10).ToArray();
            core.CompareSamples(core.GetEffectiveSamples(clip, 0.1f, 10).ToArray(), other, out count, out value);
            Assert.True(count < 1f && value < 0.9f);

            // Stereo, quiet for its first 100 frames and sounding to its very end.
            var stereo = AudioClip.Create("st", 1000, 2, 8000, false);
            // 2000 interleaved values make 1000 two-channel frames. The first 200 values (100
            // frames) are silent, and the rest alternate 0.5 and -0.5 between the channels.
            stereo.SetData(Enumerable.Range(0, 2000).Select(i => i < 200 ? 0f : (i % 2 == 0 ? 0.5f : -0.5f)).ToArray(), 0);
            // 1800 is 2000 minus the 200 silent values, so the effective samples are counted per
            // interleaved value above the 0.1 threshold.
            Assert.Equal(1800, core.GetEffectiveSamples(stereo, 0.1f, 10).Count);
            var trimmed = core.TrimSilence(stereo, 0.1f);
            float[] kept = new float[trimmed.samples * 2];
            trimmed.GetData(kept, 0);
            // 900 frames is 1000 minus the 100 silent ones. The last value, -0.5, is the second
            // channel of the final frame, showing nothing is cut from the end.
            Assert.Equal((900, 2, -0.5f), (trimmed.samples, trimmed.channels, kept.Last()));
        }
        [Fact]
        public void JsonIsCreatedCopiedAndReadBackAndTxtReadsSectionsAndComments()
        {
            World.Fresh();
            // The first argument is the folder and the second the relative name, so the file lands
            // at Data/cfg/item.json. The returned text is the file content and is also readable
            // from memory under "cfg/item".
            string text = GM.My.CreateJson("Data", "cfg/item", new LogsData { logs = { "x" } });
            Assert.Equal(text, File.ReadAllText(GlobalFunctionStatic.GetReadAndWritePathInRunTime("Data/cfg/item.json")));
            Assert.Equal("x", GM.My.ReadJsonFromMemery<LogsData>("cfg/item").logs[0]);
            // Copying the bundled JSON and loading the saved item are coroutines, so frames run
            // before their results are checked by short name.
            GM.My.StartCoroutine(GM.My.ReadAndCopyAllJsonToLocal());
            GM.My.StartCoroutine(GM.My.ReadJsonFormPersistentPathToMemory("Data/cfg/item", null));
            EngineLoop.RunFrames(10);
            Assert.True(File.Exists(GlobalFunctionStatic.GetReadAndWritePathInRunTime("json/json_streamingassets_path.json"))
                && GM.My.IsContainJson("json_streamingassets_path") && GM.My.IsContainJson("item"));
            // The text mixes CRLF and LF endings. "top=1" comes before any section header, and a
            // key starting with * is expected to be skipped. "url = a=b" splits at the first '='
            // with spaces trimmed, and a repeated [Net] header adds to the same section.
            GM.My.mTXT.ReadTXT("conf", System.Text.Encoding.UTF8.GetBytes("top=1\r\n*note=x\n[Net]\nurl = a=b\n\n[Net]\nport=80"));
            Assert.Equal(("1", "a=b", "80"), (GM.My.ReadStringInTXT("conf", "Config", "top"), GM.My.ReadStringInTXT("conf", "Net", "url"), GM.My.ReadStringInTXT("conf", "Net", "port")));
            // Lines before the first header are read under the section name "Config".
            Assert.Null(GM.My.ReadStringInTXT("conf", "Config", "*note"));
            // Each TXT is written under txt/ and loaded by its own coroutine, and both run in the
            // same frames.
            foreach (var n in new[] { "a", "b" }) // two loads under way at once keep their own names
            {
                GlobalFunctionStatic.CreateFile("txt/" + n + ".txt", System.Text.Encoding.UTF8.GetBytes("x=" + n));
                GM.My.StartCoroutine(GM.My.InitializeTXTFromStreamingAssetsTXT(n, false));
            }
            EngineLoop.RunFrames(10);
            Assert.Equal(("a", "b"), (GM.My.ReadStringInTXT("a", "Config", "x"), GM.My.ReadStringInTXT("b", "Config", "x")));
        }
        [Fact]
        public void SignedRequestWithoutFieldsFillsItsTextAndSaveJsonKeepsItsEscapes()
        {
            World.BootToLibrary();
            // No request fields are given, so the URL's query is expected to carry only the
            // SHA-256 signature of the key.
            var net = new NetworkingSend(null, ABCGDM.My.confDataPath, null, null);
            bool done = false;
            GM.My.StartCoroutine(net.Send<UnityEngine.Object, Get, AlteFenEncryptionSHA256>(n => done = true));
            Assert.True(EngineLoop.RunUntil(() => done, 300));
            // The expected suffix is built with the same helper and key, so this checks where the
            // signature is placed, not the hashing itself.
            Assert.EndsWith("?sign=" + GlobalFunctionStatic.SHA256Encrypt(ABCGDM.My.AlteFenKey), net.url);
            Assert.Equal(200, JsonUtility.FromJson<ConfData>(net.context).code);
            // The text body must be the UTF-8 decoding of the received bytes.
            Assert.Equal(net.context, System.Text.Encoding.UTF8.GetString(net.bytes));
            net.context = "{\"say\":\"a \\\"b\\\"\\n\\u00e9\"}";
            net.Save<SaveJson>("cfg/say");
            Assert.Equal(net.context, File.ReadAllText(GlobalFunctionStatic.GetReadAndWritePathInRunTime("cfg/say.json")));
        }
        [Fact]
        public void DatabaseRoundTripThroughConnectDBLeavesATrailInTheLog()
        {
            World.Fresh();
            string path = GlobalFunctionStatic.GetReadAndWritePathInRunTime("kids.db");
            var db = GM.My.ConnectDB("kids", path);
            // A second connect under the same name returns the first connection, and the new path
            // is not used.
            Assert.Same(db, GM.My.ConnectDB("kids", "elsewhere.db"));
            db.OpenDB(); db.CreateTable("kid", new[] { new KeyAndValue("name", "TEXT"), new KeyAndValue("age", "TEXT") }); db.CloseDB();
            // The apostrophe in the value is part of the round trip, and this insert passes bare
            // values in column order.
            db.Insert("kid", new[] { "O'Neil", "5" }, null);
            db.Insert("kid", new[] { new KeyAndValue("name", "Amy"), new KeyAndValue("age", "6") }, null);
            db.Updata("kid", new SelectWhere("name", "=", "Amy"), new[] { new KeyAndValue("age", "7") }, null);
            Assert.Equal("7", db.Read("kid", new KeyAndValue("name", "Amy"), "age"));
            // "5" < "6" holds for these TEXT values, so only O'Neil (age "5") matches.
            Assert.Equal("O'Neil", db.Read("kid", new SelectWhere("age", "<", "6"))[0]["name"]);
            db.Delete("kid", new SelectWhere("name", "=", "O'Neil"), null);
            Assert.Equal(new[] { "Amy" }, db.Read("kid").Select(r => r["name"]));
            db.Insert("kid", new[] { "Bo", "" }, null);
            // The name condition is an empty string, and Bo's empty value is in age, not name.
            db.Delete("kid", new SelectWhere("name", "=", ""), null);   // matches no row
            Assert.Equal(("", 2), (db.Read("kid", new KeyAndValue("name", "Bo"), "age"), db.Read("kid").Count));
            // A missing row yields zero rows in the list form and null in the single-value form.
            Assert.Equal((0, null), (db.Read("kid", new KeyAndValue("name", "Zed")).Count, db.Read("kid", new KeyAndValue("name", "Zed"), "age")));
            // Info logs are stored as "Debug:{message}", and closing the database leaves the
            // disconnect line among them.
            Assert.Contains("Debug:{Disconnected from db.关闭数据库！}", Log.My.logs[Log.DebugLevel.Info].logs);
            Log.My.PostDebug(Log.ELo.MH_NThrowHttp, "a", null);
            // A null second argument shows as "Null" after a '*' separator.
            Assert.Equal("Debug:{a*Null}", Log.My.logs[Log.ELo.MH_NThrowHttp].logs.Single());
        }
        [Fact]
        public void IOPerformanceTestReadsDbJsonTxtAndPingsThisMachine()
        {
            World.Fresh();
            string hosts = Environment.GetEnvironmentVariable("STANDIN_HOSTS");
            // The extra mapping is appended to the hosts variable only for this test, and the old
            // value is restored once the ping log appears.
            Environment.SetEnvironmentVariable("STANDIN_HOSTS", hosts + ",203.0.113.10=127.0.0.1");
            var logs = Logs();
            var test = World.Make<IOPerformanceTest>("IOTest");
            EngineLoop.Frame();
            test.TestDataBase();
            // The database test runs at once, while the JSON, TXT and ping tests run as coroutines
            // started together on the test object.
            foreach (var routine in new[] { test.TestJson(), test.TestTXT(), test.Test() }) test.StartCoroutine(routine);
            EngineLoop.RunUntil(() => logs.Any(IsPingLog), 100);
            Environment.SetEnvironmentVariable("STANDIN_HOSTS", hosts);
            Assert.DoesNotContain(logs, l => l.StartsWith("Error") || l.StartsWith("Exception"));
            // Exactly one ping line is expected, with a non-negative time.
            Assert.True(float.Parse(logs.Single(IsPingLog).Substring(4)) >= 0);
        }
        [Fact]
        public void ProcessIsWaitedForTheGivenSeconds()
        {
            World.Fresh();
            var clock = System.Diagnostics.Stopwatch.StartNew();
            // The coroutine is advanced by hand, so no frames are needed. With "sleep 5" as the
            // command, the wait is expected to end after about the 1 second given, within 0.9 to 4
            // seconds.
            var wait = GM.My.StartProcessIEnumerator("sleep", 1, "5");
            while (wait.MoveNext()) { }
            Assert.InRange(clock.ElapsedMilliseconds, 900, 4000);
        }
        [Fact]
        public void PooledInstancesAreReusedAndPlainOnesAreNew()
        {
            World.Fresh();
            var prefab = new GameObject("Bullet");
            // A pooled instantiate registers a pool named after the prefab plus "Pool", and the
            // instance starts active.
            var first = GM.My.InstantiateGameObject(prefab, null, true);
            Assert.True(GM.My.IsContainSign("BulletPool") && first.activeSelf);
            // Destroying with pooling on only deactivates the object, so the next pooled
            // instantiate hands back the same instance.
            GM.My.StartCoroutine(GM.My.DestoryGameObject(first.GetComponent<GameObjectSign>().signName, true, 0));
            EngineLoop.RunFrames(3);
            Assert.False(first.activeSelf);
            Assert.Same(first, GM.My.InstantiateGameObject(prefab, null, true));
            // A non-pooled instantiate makes a new object under the given parent, which still gets
            // a GameObjectSign.
            var plain = GM.My.InstantiateGameObject(prefab, World.Make<Transform>("Parent"), false);
            Assert.True(plain != first && plain.transform.parent.name == "Parent" && plain.GetComponent<GameObjectSign>() != null);
        }
        [Fact]
        public void ComponentManagersDrawLinesLayOutTextAndFpsCalcCounts()
        {
            World.Fresh();
            var line = World.Make<LineRenderer>("Line").gameObject.AddComponent<LineRendererComponentManager>();
            // The circle's points are set over the following frames; the first is expected at
            // (2,0,0) and the second near (-1, 0.866, 0).
            line.StartPaintCircle(2, 1, Vector3.zero, 4);
            EngineLoop.RunFrames(5);
            Assert.Equal(new Vector3(2, 0, 0), line.MyComponent.GetPosition(0));
            Assert.True(Vector3.Distance(new Vector3(-1, 0.8660254f, 0), line.MyComponent.GetPosition(1)) < 1e-4f);
            var pts = new[] { new Vector3(0, 0, 0), new Vector3(1, 3, 0), new Vector3(3, 3, 0), new Vector3(4, 0, 0) };
            foreach (var p in pts) line.SetLineRendererPosition(p);
            // After the four circle points, the smoothed curve fills positions 4 to 7. Position 5
            // equals the Bezier value at t = 1/3 and positions 4 and 7 are the end points, so the
            // curve is sampled in steps of 1/3.
            line.Smoothness();
            Assert.Equal((pts[0], pts[3]), (line.MyComponent.GetPosition(4), line.MyComponent.GetPosition(7)));
            Assert.Equal(GlobalFunctionStatic.BezierPathCalculation(pts[0], pts[1], pts[2], pts[3], 1 / 3f), line.MyComponent.GetPosition(5));
            var text = World.Make<Text>("Text");
            (text.fontSize, text.rectTransform.sizeDelta) = (20, new Vector2(200, 100));
            var layout = text.gameObject.AddComponent<TextComponentManager>();
            var test = World.Make<TextComponentTest>("Layout");
            (test.horizontalRatio, test.verticalRatio, test.gameObjectNumber, test.width) = (1f, 1f, 12, 5f);
            EngineLoop.RunFrames(2);
            // The Text gets the 12 layout objects followed by 4 more children, the first of which
            // is placed at the line position for index 1.
            Assert.Equal((12 + 4, new Vector3(-70, 20, 0)), (text.transform.childCount, text.transform.GetChild(11).localPosition)); // row 1, col 1 of 10×5
            Assert.Equal(layout.GetLinePosition(1, 1f, 5f), text.transform.GetChild(12).localPosition);
            var slider = World.Make<Slider>("Volume").gameObject.AddComponent<SliderComponentManager>();
            slider.SetSliderMaxAndMinValue(0, 10);
            // Setting 12 with a range of 0 to 10 clamps the value to 10.
            slider.MySliderValue = 12;
            var spot = World.Make<TransformComponentManager>("Spot");
            EngineLoop.Frame();
            spot.transform.localPosition = new Vector3(5, 5, 0);
            // After a frame has recorded the start position, restoring puts the transform back at
            // zero despite the later move.
            spot.RestorationTransform(true);
            Assert.Equal((10f, Vector3.zero), (slider.MySliderValue, spot.transform.localPosition));
            DrasaZa.Debugging.FPSCalc.SetVisible(true);
            EngineLoop.RunFrames(30);
            // The private fps field is read by reflection and is expected between 29 and 31 after
            // 30 frames with the counter visible.
            Assert.InRange((float)typeof(DrasaZa.Debugging.FPSCalc).GetField("fps", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(DrasaZa.Debugging.FPSCalc.My), 29f, 31f);
        }
    }
}
