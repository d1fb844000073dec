/*
 * Drives the FM scene through its public behaviour. BuildFM creates, by name, every object the
 * scene's components look up, and OpenFM runs it on each FM load after booting to the library.
 * OpenFM then waits for FMMark to be hidden, which it takes as the sign that the book list is
 * filled. Click sends a tap and runs one frame. F1 checks the list and the cached cover, F2
 * follows playback through tracks, books and loop modes via the Playing label, and F3 compares
 * drawer positions with marker positions. QueueStepsByPlayType drives an AudioPlayerSign queue
 * directly.
 */
using System.IO;
using System.Linq;
using DrasaZa;
using DrasaZa.AudioSystem;
using DrasaZa.FM;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace StandIn.Tests
{
    public class FMTests
    {
        /// <summary>
        /// Listed in an array so BuildFM can give each marker its own position from its index,
        /// which lets F3 tell from an exact position match which marker a panel reached.
        /// </summary>
        static readonly string[] Markers = { "FMScrollStatus2", "FMMainBodyStatus1", "FMStatus1", "BookShelfStatus2", "LeftStatus1", "LeftStatus2", "LeftStatus3", "TopStatus1" };

        /// <summary>The FM scene's objects the jobs look up: manager with its audio player, texts, panels, drawer markers, buttons.</summary>
        static void BuildFM()
        {
            World.Make<PopCanvesType>("PopCanves"); World.Make<Transform>("FMMark");
            foreach (var p in new[] { "ScrollViewFM", "FMMainBody", "Left", "Top", "ButtonUp" }) World.Make<Transform>(p);
            // Positions follow (10i+5, -3i, 0), so no two markers coincide; for example
            // LeftStatus2 at index 5 sits at (55, -15, 0) and TopStatus1 at index 7 at (75, -21,
            // 0).
            for (int i = 0; i < Markers.Length; i++) World.Make<Transform>(Markers[i]).position = new Vector3(10 * i + 5, -3 * i, 0);
            // The manager is added to the same GameObject that carries the AudioPlayerSign named
            // FMAudio.
            var go = World.Make<AudioPlayerSign>("FMAudio").gameObject;
            var m = go.AddComponent<FMAssetsManager>();
            m.title = World.Make<Text>("Text_Title"); m.level = World.Make<Text>("Text_Level"); m.wordsNumber = World.Make<Text>("Text_Words");
            m.mainImage = World.Make<Image>("Image_Main"); m.play = World.Make<Image>("Button_Play"); m.repeat = World.Make<Image>("Button_Repeat");
            m.trumpet = World.Make<Transform>("Trumpet").gameObject; m.fmMenuContent = World.Make<Transform>("Content");
            // The play and repeat images get their input components, so clicks on Button_Play and
            // Button_Repeat reach the play/pause and loop-mode logic.
            m.play.gameObject.AddComponent<ABCEnglishFMPlay>(); m.repeat.gameObject.AddComponent<ABCEnglishFMSetCircleTpye>();
            World.Make<ABCEnglishFMDown>("Button_Down"); World.Make<ABCEnglishFMUp>("Button_Up"); World.Make<ButtonBack>("Button_Back");
            World.Make<Button_RightMenu>("Button_RightMenu"); World.Make<FMDrawerButton>("Button_Drawer"); World.Make<FMLeftDrawerButton>("Button_LeftDrawer");
        }

        static FMAssetsManager OpenFM(bool waitLoaded = true)
        {
            // The callback runs on every scene load, and only the FM scene gets the FM objects, so
            // a second OpenFM call in the same test rebuilds them for the fresh scene.
            World.BootToLibrary(s => { if (s.name == "FM") BuildFM(); });
            GM.My.LoadNextScene("FM");
            Assert.True(World.RunToScene("FM"));
            var m = Object.FindObjectOfType<FMAssetsManager>();
            // With waitLoaded false the wait is skipped, as F3 does; otherwise FMMark going
            // inactive within a limit of 3000 counts as loading finished.
            Assert.True(!waitLoaded || EngineLoop.RunUntil(() => !GM.My.GetGameObject("FMMark").activeSelf, 3000));
            return m;
        }

        static void Click(string name) => Click(GameObject.Find(name));

        static void Click(GameObject go)
        {
            // One frame after the tap lets the handlers' effects land before the caller asserts.
            EngineLoop.Click(go);
            EngineLoop.Frame();
        }

        [Fact]
        public void F1_OpenFillsListAndSelectsFirstBook()
        {
            var m = OpenFM();
            var menus = m.fmMenuContent.GetComponentsInChildren<FMMenuFunction>();
            // Ten list entries are expected. The first is selected: the trumpet is parented under
            // it and its number is hidden, while the second entry still shows its number.
            Assert.Equal(10, menus.Length);
            Assert.Equal("My Cat", m.title.text);
            Assert.Equal("aa", m.level.text);
            Assert.Same(menus[0].transform, m.trumpet.transform.parent);
            Assert.False(menus[0].number.gameObject.activeSelf);
            Assert.True(menus[1].number.gameObject.activeSelf);
            Assert.NotNull(m.mainImage.sprite);
            // Opening the first book caches its audio under FM/101 in persistent data, which the
            // second half of this test relies on.
            Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "FM/101/p2.mp3")));

            // Next open reads the cover from FM/101/: mark the cached copy as 7 pixels wide.
            string cover = Path.Combine(Application.persistentDataPath, "FM/101/cover.png");
            byte[] png = File.ReadAllBytes(cover);
            // Bytes 16 to 19 of a PNG hold the IHDR width as a big-endian 32-bit integer, so
            // writing 0,0,0,7 makes the header declare a width of 7.
            png[16] = png[17] = png[18] = 0; png[19] = 7;
            File.WriteAllBytes(cover, png);
            // A decoded width of 7 can only come from the edited cached file.
            Assert.Equal(7, OpenFM().mainImage.sprite.texture.width);
        }

        /// <summary>
        /// While audio plays, this yields "title/clip", for example "My Cat/p1"; otherwise it
        /// yields "-", so paused and stopped look the same.
        /// </summary>
        static string Playing(FMAssetsManager m) => m.audio.audioSource.isPlaying ? m.title.text + "/" + m.audio.audioSource.clip.name : "-";

        static void RunTo(FMAssetsManager m, string playing) =>
            Assert.True(EngineLoop.RunUntil(() => Playing(m) == playing, 600), "wanted " + playing + ", at " + Playing(m));

        [Fact]
        public void F2_PlayPauseStepsTracksBooksAndLoopMode()
        {
            var m = OpenFM();
            Click("Button_Play");
            // The first tap starts the first page of the selected book and swaps the button to the
            // playFM sprite.
            Assert.Equal("My Cat/p1", Playing(m));
            Assert.Same(ABCGDM.My.playFM, m.play.sprite);
            Click("Button_Play");
            Assert.Equal("-", Playing(m));
            Assert.Same(ABCGDM.My.pauseFM, m.play.sprite);
            // A third tap resumes, and with no loop mode set playback runs from p2 of My Cat on to
            // Red Apple's p1 without further input.
            Click("Button_Play");
            Assert.Same(ABCGDM.My.playFM, m.play.sprite);
            RunTo(m, "My Cat/p2");
            RunTo(m, "Red Apple/p1");

            // From Red Apple, two Up taps are expected to land on Stars at Night and one Down to
            // go back to My Cat; each switch starts the book at p1.
            Click("Button_Up"); Click("Button_Up");
            Assert.Equal("Stars at Night/p1", Playing(m));
            Click("Button_Down");
            Assert.Equal("My Cat/p1", Playing(m));
            // Tapping an entry's book-name text selects that book and plays it, here the fourth
            // child, Big Trees at level A.
            Click(m.fmMenuContent.GetChild(3).Find("Text_BookName").gameObject);
            Assert.Equal("Big Trees/p1", Playing(m));
            Assert.Equal("A", m.level.text);

            // Repeat mode keeps the same book, so p2 wraps to p1. Tapping again restores the
            // nomarl sprite, and the book ends by moving on to Rain Drops.
            Click("Button_Repeat");
            Assert.Same(ABCGDM.My.repeat, m.repeat.sprite);
            RunTo(m, "Big Trees/p2");
            RunTo(m, "Big Trees/p1");
            Click("Button_Repeat");
            Assert.Same(ABCGDM.My.nomarl, m.repeat.sprite);
            RunTo(m, "Big Trees/p2");
            RunTo(m, "Rain Drops/p1");
        }

        static void AssertAt(string panel, string marker) =>
            Assert.Equal(GameObject.Find(marker).transform.position, GameObject.Find(panel).transform.position);

        [Fact]
        public void F3_DrawersTweenToMarkersAndBackGoesToLibrary()
        {
            // No wait for list loading is needed, since only the panels' transforms are checked.
            OpenFM(false);
            // The right menu moves the scroll view and the main body, and 20 frames are allowed
            // for the tween.
            Click("Button_RightMenu");
            EngineLoop.RunFrames(20);
            AssertAt("ScrollViewFM", "FMScrollStatus2");
            AssertAt("FMMainBody", "FMMainBodyStatus1");
            // The drawer moves the main body and the Left panel and turns ButtonUp to 180 degrees;
            // pressing it again returns them and sets the angle back to 0.
            Click("Button_Drawer");
            EngineLoop.RunFrames(25);
            AssertAt("FMMainBody", "BookShelfStatus2");
            AssertAt("Left", "LeftStatus2");
            Assert.Equal(180f, GameObject.Find("ButtonUp").transform.localEulerAngles.z);
            Click("Button_LeftDrawer");
            EngineLoop.RunFrames(25);
            AssertAt("Top", "TopStatus1");
            Click("Button_Drawer");
            EngineLoop.RunFrames(25);
            AssertAt("FMMainBody", "FMStatus1");
            AssertAt("Left", "LeftStatus1");
            Assert.Equal(0f, GameObject.Find("ButtonUp").transform.localEulerAngles.z);

            // Back leaves FM for LibraryScene.
            Click("Button_Back");
            Assert.True(World.RunToScene("LibraryScene"));
        }

        [Theory]
        [InlineData(PlayType.Down, 3, "0,1,2", true)]
        [InlineData(PlayType.Down, 1, "0", true)]
        [InlineData(PlayType.AllLoop, 3, "0,1,2,0,1", false)]
        [InlineData(PlayType.SingleLoop, 3, "0,0,0,0,0", false)]
        [InlineData(PlayType.Random, 3, null, false)]
        public void QueueStepsByPlayType(PlayType type, int clips, string expected, bool ends)
        {
            World.Fresh();
            var player = World.Make<AudioPlayerSign>("Player");
            // Each clip is 100 samples at 1000 Hz, that is 0.1 s, so several clips pass within the
            // run limit.
            var queue = Enumerable.Range(0, clips).Select(i => AudioClip.Create("c" + i, 100, 1, 1000, false)).ToArray();
            var played = new System.Collections.Generic.List<int>();
            bool ended = false;
            // played.Add records every index handed to the per-clip callback, and the last
            // callback flags the end of the queue.
            player.PlayOrPause(0, queue, type, null, null, null, null, played.Add, () => ended = true);
            // Stops at the end callback or after five indices, whichever comes first, with a limit
            // of 100.
            EngineLoop.RunUntil(() => ended || played.Count >= 5, 100);

            Assert.Equal(ends, ended);
            Assert.All(played, i => Assert.InRange(i, 0, clips - 1));
            // Only the first five are compared, because a looping queue may record more before the
            // wait returns; for Random, exactly five indices within range must be recorded.
            if (expected != null) Assert.Equal(expected, string.Join(",", played.Take(5)));
            else Assert.Equal(5, played.Count);
        }
    }
}
