/*
 * Runs the PK reading and word-card scenes end to end. Each test boots to the library and fetches
 * book 101's info and zip through the app's own calls. It then clicks a practice button, and a
 * sceneLoaded handler builds the objects the scene's managers look up by name. Reading tests hold
 * a player's record button while the speech engine is told what it hears, then check page text,
 * turn and win markers, per-player scores and the score the server receives. Word tests click
 * cards level by level and check score texts and flag sprites; one holds the server's lock to
 * delay replies.
 */
using System.IO;
using System.Linq;
using System.Threading;
using AndroidStandIns;
using DrasaZa;
using DrasaZa.AudioSystem;
using DrasaZa.Library;
using DrasaZa.PK;
using DrasaZa.TalkingData;
using DrasaZa.Word;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace StandIn.Tests
{
    public class PKTests
    {
        /// <summary>
        /// Serves as the book id, the download key prefix and the folder name under
        /// persistentDataPath where the unzipped files and recordings are checked.
        /// </summary>
        const string BookId = "101";

        /// <summary>Boots, opens book 101's panel data (book info, zip unzipped as the library does) and presses
        /// the panel's practice button of that name (PKOrQuizInput) until the scene opens.</summary>
        static void OpenFromPanel(string button, string scene, System.Action build)
        {
            // The handler runs on every scene load but builds only for the target scene, so the
            // library scene loaded here is left alone.
            World.BootToLibrary(s => { if (s.name == scene) build(); });
            ABCGDM.My.currentInputBookID = BookId;
            // Must finish before the download below, which reads the zip URL from the book info
            // stored by this callback.
            World.Run(GARTARIX.My.GetBookInfo(BookId, "0", n => ABCGDM.My.currentBookInfo = n.Get<BookInfo, DrasaZa.Networking.SwitchJson>()));
            byte[] zip = null;
            World.Run(GM.My.DownLoad<Object>(BookId + "zip", ABCGDM.My.currentBookInfo.data.zipfile, n => zip = n.bytes));
            // Unpacks into persistentDataPath/101, the folder the tests later search for record/
            // and word/ files.
            GlobalFunctionStatic.Unzip(zip, Path.Combine(Application.persistentDataPath, BookId), "<zip-password>");
            World.Make<LibrarySceneManager>("LibraryManager").enabled = false;
            EngineLoop.Click(World.Make<PKOrQuizInput>(button).gameObject);
            // RunToScene must return true, so a button that never opens the scene fails here
            // rather than in the later asserts.
            Assert.True(World.RunToScene(scene));
        }


        /// <summary>
        /// Both helpers look objects up by name, so they only work on objects the Build methods
        /// created; Active reads activeSelf, not whether a parent hides the object.
        /// </summary>
        static string Text(string name) => GM.My.GetOrAddComponent<Text>(name).text;
        static bool Active(string name) => GM.My.GetGameObject(name).activeSelf;

        // ---- P1: PK reading ----

        static void BuildPK()
        {
            World.Make<PKManager>("PKManager");
            // Six texts that the PK tests read back, among them the book name, page content and
            // both players' scores.
            foreach (var t in new[] { "Text_BookName", "Text_MaxIndex", "Text_CurrentIndex", "Text_PageContent", "Text_PKScore_0", "Text_PKScore_1" })
                World.Make<Text>(t);
            World.Make<Image>("Image_Page");
            foreach (var n in new[] { "Turn_0", "Turn_1", "PKResult", "Win_0", "Win_1" }) World.Make<Transform>(n);
            // Two record buttons; playNumber p ties each to player p, and the stop component sits
            // on the same object.
            for (int p = 0; p < 2; p++)
            {
                World.Make<ButtonBeginRecord>("Button_Record_" + p).playNumber = p;
                GameObject.Find("Button_Record_" + p).AddComponent<ButtonStopRecordPK>();
            }
            World.Make<PKBackToLibrary>("Button_Back");
        }

        /// <summary>Holds player p's record button (a second by default) while the speech engine hears the given words.</summary>
        static void Record(int player, string spoken, int frames = 30)
        {
            // Whatever is set here is what the speech engine reports as heard, so each page's
            // score comes from how many of its words this string matches.
            TalVoiceEvalEngine.SpokenText = spoken;
            var button = GameObject.Find("Button_Record_" + player);
            EngineLoop.PointerDown(button);
            // At the default frame step of 1/30 s, the default 30 frames hold the button for one
            // second; the 5-frame hold in the second test is a sixth of a second.
            EngineLoop.RunFrames(frames);
            EngineLoop.PointerUp(button);
            // Two more frames pass after release before the caller reads page text or scores.
            EngineLoop.RunFrames(2);
        }

        /// <summary>
        /// Counts the server's score records of Type 4, which these tests treat as PK results.
        /// </summary>
        static int PKCount() => World.Server.State.Scores.Count(s => s.Type == 4);

        static StandIn.Server.ScoreRecord PostedPK(int before)
        {
            // Waits up to 300 frames for a new Type 4 record beyond the count taken before play,
            // then returns the newest one.
            Assert.True(EngineLoop.RunUntil(() => PKCount() > before, 300));
            return World.Server.State.Scores.Last(s => s.Type == 4);
        }

        [Fact]
        public void P1_DoublePKPlayersReadPagesInTurnPostsScoresAndReturns()
        {
            OpenFromPanel("Botton_Two", "PK", BuildPK);
            EngineLoop.RunFrames(5);
            Assert.Equal("My Cat", Text("Text_BookName"));
            Assert.Equal("This is my cat", Text("Text_PageContent"));
            Assert.NotNull(GM.My.GetOrAddComponent<Image>("Image_Page").sprite);

            int before = PKCount();
            // Reading page one exactly gives 100 and moves the turn to player 1 on page two.
            Record(0, "This is my cat");
            Assert.Equal("My cat can jump", Text("Text_PageContent"));
            Assert.True(Active("Turn_1"));
            // "My cat" matches two of the four words of "My cat can jump", giving 50; with 100
            // against 50, player 0's win marker is shown.
            Record(1, "My cat");
            Assert.True(Active("PKResult"));
            Assert.True(Active("Win_0"));
            Assert.False(Active("Win_1"));

            var rec = PostedPK(before);
            Assert.Equal(new[] { 100, 50 }, rec.PageScores);
            // PkType "2" marks the two-player game; the single-player test expects "1".
            Assert.Equal("2", rec.PkType);
            Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, BookId, "record/r1.wav")));

            EngineLoop.Click(GameObject.Find("Button_Back"));
            Assert.True(World.RunToScene("LibraryScene"));
            // Leaving records a TrackPageEnd event for the PKResult page and sets haveBookid to
            // the book just played.
            Assert.Contains(TalkingDataPlugin.Recorded, r => r.Method == "TrackPageEnd" && (string)r.Args[0] == "PKResult");
            Assert.Equal(101, ABCGDM.My.haveBookid);
        }

        [Fact]
        public void P1_ScoresAreKeptPerPlayerAndOnlyTheTurnPlayersRecordingCounts()
        {
            OpenFromPanel("Botton_Two", "PK", BuildPK);
            EngineLoop.RunFrames(5);
            Record(1, "This is my cat");           // not player 1's turn: ignored
            Assert.Empty(ABCGDM.My.currentGetPkScore.Player2);
            Record(0, "This is my cat", 5);        // shorter than half a second: not kept
            Assert.Empty(ABCGDM.My.currentGetPkScore.Player1);
            // "This is" matches two of four words: 50 for player 0 on page one, followed by player
            // 1's exact 100 on page two.
            Record(0, "This is");
            Record(1, "My cat can jump");
            Assert.Equal(new[] { ("This is my cat", 50) }, ABCGDM.My.currentGetPkScore.Player1.Select(p => (p.content, p.score)));
            Assert.Equal(new[] { ("My cat can jump", 100) }, ABCGDM.My.currentGetPkScore.Player2.Select(p => (p.content, p.score)));
            Assert.Equal("50", Text("Text_PKScore_0"));
            Assert.Equal("100", Text("Text_PKScore_1"));
            Assert.True(Active("Win_1"));
        }

        [Fact]
        public void P1_SinglePKOnePlayerReadsEveryPage()
        {
            OpenFromPanel("Botton_One", "PK", BuildPK);
            EngineLoop.RunFrames(5);
            // The one-player button sets isSinglePK, so player 0 reads both pages and both scores
            // land in Player1.
            Assert.True(ABCGDM.My.isSinglePK);
            int before = PKCount();
            Record(0, "This is my cat");
            Assert.Equal("My cat can jump", Text("Text_PageContent"));
            Record(0, "My cat can jump");
            Assert.Equal(2, ABCGDM.My.currentGetPkScore.Player1.Count);
            Assert.True(Active("PKResult"));
            Assert.Equal("1", PostedPK(before).PkType);
        }

        // ---- W1: Words PK ----

        static void BuildWords()
        {
            // WordManager is added to the object carrying AudioPlayerSign; the replay test reaches
            // the audio source through that component.
            var go = World.Make<AudioPlayerSign>("WordManager").gameObject;
            go.AddComponent<WordManager>();
            foreach (var t in new[] { "Text_BookName", "Text_MaxIndex", "Text_Level", "Text_Word", "Text_CurrentIndex", "Text_CurrentWord",
                "Text_WordScore_0", "Text_WordScore_1", "Score" })
                World.Make<Text>(t);
            foreach (var n in new[] { "Players", "robote", "EmptyRobot", "Image_face", "WordDoubleEmpty", "WordUIMask", "arm_0", "arm_1", "Leaf" })
                World.Make<Image>(n);
            // Two players by three cards; each card named Word_p_c has matching flag and win
            // objects of the same indices, and the theory reads the flag sprite back.
            for (int p = 0; p < 2; p++)
                for (int c = 0; c < 3; c++)
                {
                    var b = World.Make<ButtonWordChoose>("Word_" + p + "_" + c);
                    b.playerNumber = p; b.cardNubmer = c;
                    b.gameObject.AddComponent<Image>();
                    World.Make<Image>("Fleg_" + p + "_" + c);
                    World.Make<Transform>("Win_" + p + "_" + c);
                }
            World.Make<ButtonPlayAudio>("Button_Replay");
        }

        static WordManager OpenWords()
        {
            OpenFromPanel("Botton_Word", "Words", BuildWords);
            // Waits up to 600 frames until the first word is shown, which happens only after the
            // level's data has arrived.
            Assert.True(EngineLoop.RunUntil(() => GameObject.Find("robote") != null && Text("Text_CurrentWord") != "", 600));
            return Object.FindObjectOfType<WordManager>();
        }

        static void Choose(int player, int card)
        {
            EngineLoop.Click(GameObject.Find("Word_" + player + "_" + card));
            // Ninety frames, three seconds at the default step, let the choice resolve and the
            // next level load before the caller reads the texts.
            EngineLoop.RunFrames(90);
        }

        [Fact]
        public void W1_TwoPlayersChooseCardsThroughTheLevelsToAWinner()
        {
            var m = OpenWords();
            // Level one's word, out of three levels; its right card is card 2.
            Assert.Equal("cat", Text("Text_CurrentWord"));
            Assert.Equal("/3", Text("Text_MaxIndex"));
            Assert.NotNull(GM.My.GetOrAddComponent<Image>("Word_0_2").sprite);
            Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, BookId, "word/w0_2.png")));
            Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, BookId, "word/r2.mp3")));

            // The clip is stopped first so that isPlaying can only be true because the replay
            // button started it again.
            var source = m.audioPlayerSign.audioSource;
            source.Stop();
            EngineLoop.Click(GameObject.Find("Button_Replay"));
            Assert.True(source.isPlaying);

            Choose(0, 2);                          // right
            Assert.Equal("jump", Text("Text_CurrentWord"));
            Assert.Equal("2", Text("Text_CurrentIndex"));
            Choose(1, 0);                          // right
            // On level three player 1 picks the wrong card, so the point goes to player 0: 2 to 1
            // after the three levels.
            Choose(1, 2);                          // wrong: the point goes to player 0
            Assert.Equal("2", Text("Text_WordScore_0"));
            Assert.Equal("1", Text("Text_WordScore_1"));
            // After the last level the end panel is shown, with the winner's score of 2 and the
            // leaf sprite named red@2x.
            Assert.True(Active("WordDoubleEmpty"));
            Assert.Equal("2", Text("Score"));
            Assert.Equal("red@2x", GM.My.GetOrAddComponent<Image>("Leaf").sprite.name);
        }

        [Fact]
        public void W1_FirstLevelWaitsForItsCardsAndAudioOnASlowNetwork()
        {
            // Holding the server's lock holds back every reply: the topic is let through alone, then the
            // cards and the word audio stay under way past the countdown.
            object sync = World.Server.State.Sync;
            // Counts book-topic requests the server has logged; it takes the lock itself, which is
            // allowed while the test thread already holds it because Monitor locks are reentrant.
            int Topics() { lock (sync) return World.Server.State.Requests.Count(r => r.Contains("book-topic")); }
            bool held = false;
            try
            {
                // The lock is taken as soon as the scene is built, before the scene's requests can
                // be answered.
                OpenFromPanel("Botton_Word", "Words", () => { BuildWords(); Monitor.Enter(sync); held = true; });
                int topics = Topics();
                Monitor.Exit(sync);
                held = false;
                // SpinWait counts wall-clock milliseconds rather than frames: up to five seconds
                // for the server thread to log a new topic request once the lock is released.
                Assert.True(SpinWait.SpinUntil(() => Topics() > topics, 5000));
                Monitor.Enter(sync);
                held = true;
                // With the lock held again, 200 frames pass while the card and audio requests stay
                // unanswered, past the level's countdown.
                EngineLoop.RunFrames(200);
                Monitor.Exit(sync);
                held = false;
                Assert.True(EngineLoop.RunUntil(() => Text("Text_CurrentWord") != "", 300));
            }
            finally
            {
                // Releases the lock only if this thread still holds it, so a failing assert cannot
                // leave the server blocked for later tests, and the lock is never released twice.
                if (held) Monitor.Exit(sync);
            }
            Assert.Equal("cat", Text("Text_CurrentWord"));
            Assert.NotNull(GM.My.GetOrAddComponent<Image>("Word_0_2").sprite);
            // Once replies flow again, the first level must still show its word, a card image and
            // a loaded audio clip.
            Assert.NotNull(Object.FindObjectOfType<WordManager>().audioPlayerSign.audioSource.clip);
        }

        [Theory]
        [InlineData(0, 2, true, 1, 0)]            // right card: the chooser scores
        [InlineData(0, 1, false, 0, 1)]           // wrong card: the opponent scores
        [InlineData(1, 0, false, 1, 0)]
        public void W1_RightCardScoresForChooserWrongCardForOpponent(int player, int card, bool right, int score0, int score1)
        {
            OpenWords();
            Choose(player, card);
            Assert.Equal(score0.ToString(), Text("Text_WordScore_0"));
            Assert.Equal(score1.ToString(), Text("Text_WordScore_1"));
            Assert.Equal(right ? "pk_word_right@2x" : "pk_word_wrong@2x", GM.My.GetOrAddComponent<Image>("Fleg_" + player + "_" + card).sprite.name);
        }
    }
}
