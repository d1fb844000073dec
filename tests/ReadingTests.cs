// Reading a picture book (jobs R1–R9): PictureBookManager in ReadWords on a book downloaded and
// unzipped as the library does, and FTEPictureBookManager in FTEReadWords on the tutorial book.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using DrasaZa;
using DrasaZa.AudioSystem;
using DrasaZa.GameObjectSystem;
using DrasaZa.Networking;
using DrasaZa.Picture;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace StandIn.Tests
{
    public class ReadingTests
    {
        /// <summary>
        /// The id also keys saved page scores in PlayerPrefs as id_page, e.g. "101_1" for page one.
        /// </summary>
        const string BookId = "101"; // two pages: "This is my cat", "My cat can jump"

        // Objects the managers look up by name, as the reading scenes hold them.
        static readonly string[] Named = { "Text_BookName", "Text_Level", "Text_Word", "Record", "LeftHotSpot", "RightHotSpot",
            "CenterPos", "FullScreenPos", "EmptyWaiting" };

        // A reading scene: the named objects, "BookController", the pop-up canvas and the manager's object with each
        // inspector reference (a child named after its field) set before it wakes.
        static T BuildScene<T>(Type lyrics, params string[] names) where T : MonoBehaviour
        {
            // The 12 animation frames set how many frames a page flip lasts, which bounds the
            // frame limits the turn tests wait for.
            World.Make<AutoFlip>("BookController").AnimationFramesCount = 12;
            World.Make<PopCanvesType>("PopCanves");
            foreach (string name in Named.Concat(names))
                World.Make<Text>(name);
            // Components added to an inactive object do not run Awake, so the manager only wakes
            // at SetActive(true), after every field below is filled.
            var go = new GameObject(typeof(T).Name);
            go.SetActive(false);
            // These three are added before the manager, so it finds its own GameObjectSign,
            // AudioPlayerSign and lyrics component on the same object.
            foreach (Type component in new[] { typeof(GameObjectSign), typeof(AudioPlayerSign), lyrics })
                go.AddComponent(component);
            T manager = go.AddComponent<T>();
            foreach (FieldInfo f in typeof(T).GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                // Only GameObject and Component fields the inspector could set are filled: public
                // fields, or private ones marked SerializeField. AudioPlayerSign already sits on
                // the object, and Canvas fields are left alone.
                if ((f.FieldType != typeof(GameObject) && !typeof(Component).IsAssignableFrom(f.FieldType)) || f.FieldType == typeof(AudioPlayerSign)
                    || f.FieldType == typeof(Canvas) || (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null))
                    continue;
                // The bookDetal field's child is named "Text_BookDetal", which is the name R2
                // later finds by name.
                var child = new GameObject(f.Name == "bookDetal" ? "Text_BookDetal" : f.Name);
                child.transform.SetParent(go.transform, false);
                child.AddComponent<GameObjectSign>();
                // A GameObject field gets the child itself. A component field gets the child's
                // existing component of that type, or a newly added one; e.g. a Text field gets a
                // Text added to its child.
                f.SetValue(manager, f.FieldType == typeof(GameObject) ? child : (object)(child.GetComponent(f.FieldType) ?? child.AddComponent(f.FieldType)));
            }
            ((RectTransform)typeof(T).GetField("BookPanel", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(manager)).sizeDelta = new Vector2(1000, 600);
            // A single sprite is used for the book pages.
            typeof(T).GetField("bookPages").SetValue(manager, new List<Sprite> { Resources.Load<Sprite>("book") });
            go.SetActive(true);
            return manager;
        }

        // Fetches the book's info, downloads and unzips its zip as the library does (its lyrics file replaced
        // when lyrics are given), opens ReadWords, runs to narration.
        static PictureBookManager OpenBook(bool boot = true, string lyrics = null)
        {
            // R7 passes false, so scores it stored after its own boot are in place when the book
            // opens.
            if (boot)
                World.BootToLibrary();
            ABCGDM.My.currentInputBookID = BookId;
            NetworkingSend info = null, zip = null;
            // The library's request with "0" is used for the book info; the callback sets info,
            // which ends the wait below.
            GM.My.StartCoroutine(GARTARIX.My.GetBookInfo(BookId, "0", n => info = n));
            Assert.True(EngineLoop.RunUntil(() => info != null));
            ABCGDM.My.currentBookInfo = info.Get<BookInfo, SwitchJson>();
            // The download key is the id followed by "zip", e.g. "101zip", and it fetches the
            // zipfile URL from the parsed info.
            GM.My.StartCoroutine(GM.My.DownLoad<UnityEngine.Object>(BookId + "zip", ABCGDM.My.currentBookInfo.data.zipfile, n => zip = n));
            Assert.True(EngineLoop.RunUntil(() => zip != null));
            // The archive is unpacked under the book id folder, where the managers look for pages,
            // audio and lyrics.
            zip.Save<SaveUnZip>(BookId, new[] { "<zip-password>" });
            if (lyrics != null)
                System.IO.File.WriteAllText(GlobalFunctionStatic.GetReadAndWritePathInRunTime(GARTARIX.My.GetJsonPathInPersistentPath(101)), lyrics);
            // The handler builds the ReadWords scene as it loads, before the manager's first
            // frame.
            SceneManager.sceneLoaded += (s, m) => { if (s.name == "ReadWords") BuildScene<PictureBookManager>(typeof(UIFunctionLyrics)); };
            GM.My.LoadNextScene("ReadWords");
            Assert.True(World.RunToScene("ReadWords"));
            var book = PictureBookManager.My;
            // Narration starting is the sign that setup has finished; the limit is 300.
            Assert.True(EngineLoop.RunUntil(() => book.audioPlayerSign.audioSource.isPlaying, 300));
            return book;
        }

        /// <summary>
        /// Creates a new named object carrying T and returns the object, ready for a click or
        /// pointer events.
        /// </summary>
        static GameObject Button<T>(string name) where T : Component => World.Make<T>(name).gameObject;

        // Holds the record button for the given seconds while the child says the given text.
        static void Record(string spoken, float seconds)
        {
            GameObject button = GameObject.Find("ButtonRecord");
            // The record button is created once with both its start and stop components and then
            // reused, so later calls press the same object.
            if (button == null)
                (button = Button<ButtonRecordStar>("ButtonRecord")).AddComponent<ButtonRecordStop>();
            // Sets the words the evaluation engine will report as heard for this take.
            AndroidStandIns.TalVoiceEvalEngine.SpokenText = spoken;
            EngineLoop.PointerDown(button);
            // Held frames are seconds × 30, e.g. 0.2 s gives 6 frames and 1 s gives 30.
            EngineLoop.RunFrames((int)(seconds * 30));
            EngineLoop.PointerUp(button);
            // One more frame lets the release handlers finish scoring before the caller asserts.
            EngineLoop.Frame();
        }

        // Two fingers on the unlock button spread (or close) by step pixels a frame, then lift.
        static void Pinch(GameObject unlock, float step)
        {
            EngineLoop.PointerDown(unlock);
            EngineLoop.Frame();
            // Finger 0 starts near x 100 and finger 1 near x 700. With step 30, the fourth frame
            // puts them at -20 and 820, widening the gap from 600 to 840. With step -30 they reach
            // 220 and 580, a gap of 360.
            for (int i = 1; i <= 4; i++)
            {
                Input.SetTouches(new Touch { position = new Vector2(100 - i * step, 0), phase = TouchPhase.Moved },
                    new Touch { fingerId = 1, position = new Vector2(700 + i * step, 0), phase = TouchPhase.Moved });
                EngineLoop.Frame();
            }
            EngineLoop.PointerUp(unlock);
            // Twenty frames give the full-screen change time to settle before the scale is
            // checked.
            EngineLoop.RunFrames(20);
        }

        [Fact]
        public void R1_OpeningShowsPageOneAndStartsNarration()
        {
            var book = OpenBook();
            Assert.Equal("My Cat", GM.My.GetOrAddComponent<Text>("Text_BookName").text);
            Assert.Equal("This is my cat", book.bookDetal.text);
            Assert.Contains(ABCGDM.My.currentBookInfo.data.cat_name, GM.My.GetOrAddComponent<Text>("Text_Level").text);
            // Both dictionaries are keyed from 1, so index 1 is page one.
            Assert.Same(book.spriteDic[1], book.bookIamge.sprite);
            Assert.Same(book.audioDic[1], book.audioPlayerSign.audioSource.clip);
            // The counter reads page "1" of "2", and there is one star per page.
            Assert.Equal(("1", "2"), (book.currentNumber.text, book.maxNumber.text));
            Assert.Equal(2, book.stars.Count);
        }

        [Fact]
        public void ReadWordScoreKeepsTheBookAndPageItIsMadeWith()
        {
            var record = new GetReadWordScore(101, "This is my cat", 90, 1);
            // The score record holds a single book with a single page; the given score 90 is both
            // its score and its top score.
            Assert.Equal((101, 1, 90, 90), (record.bookScore.Single().bookid, record.bookScore[0].pages.Single().assetnum,
                record.bookScore[0].pages[0].score, record.bookScore[0].pages[0].topScore));
        }

        [Fact]
        public void R1_NarrationStartsWhenTheLyricsLackThePage()
        {
            // The lyrics list only page "0", so page 1 has no entry, yet its text still shows.
            var book = OpenBook(lyrics: "{\"book_id\":\"101\",\"pages\":[{\"page_number\":\"0\"}]}");
            Assert.Equal("This is my cat", book.bookDetal.text);
        }

        [Theory]
        [InlineData(0.30f, "<color=#DB0000FF>This</color> is my cat ")]
        [InlineData(1.00f, "This is <color=#DB0000FF>my</color> cat ")]
        [InlineData(2.20f, "This is my cat ")]
        public void R2_HighlightedWordIsTheLastWhoseCueHasPassed(float seconds, string expected)
        {
            var source = OpenBook().audioPlayerSign.audioSource;
            // Waits until playback passes the cue time or stops; the two extra frames let the
            // highlight update. At 2.20 s no word is coloured any more.
            Assert.True(EngineLoop.RunUntil(() => source.time >= seconds || !source.isPlaying));
            EngineLoop.RunFrames(2);
            Assert.Equal(expected, GM.My.GetOrAddComponent<Text>("Text_BookDetal").text);
        }

        [Fact]
        public void R3_PlayAndPauseButtonsToggleNarration()
        {
            var source = OpenBook().audioPlayerSign.audioSource;
            var toggle = Button<ButtonPlayOrStop>("ButtonPlayOrStop");
            EngineLoop.Click(toggle);
            EngineLoop.RunFrames(5);
            // The time is captured while paused; it must advance after the second click resumes
            // play.
            float pausedAt = source.time;
            Assert.False(source.isPlaying);
            EngineLoop.Click(toggle);
            EngineLoop.RunFrames(5);
            Assert.True(source.isPlaying && source.time > pausedAt);
            // ButtonPauseAudio only stops playback; it does not toggle.
            EngineLoop.Click(Button<ButtonPauseAudio>("ButtonPauseAudio"));
            Assert.False(source.isPlaying);
        }

        public enum Turn { Arrow, Star, CornerDrag }

        [Theory]
        [InlineData(Turn.Arrow)]
        [InlineData(Turn.Star)]
        [InlineData(Turn.CornerDrag)]
        public void R4_TurningToPageTwoShowsItsTextAndPlaysItsAudio(Turn turn)
        {
            var book = OpenBook();
            AudioClip pageOne = book.audioPlayerSign.audioSource.clip;

            if (turn == Turn.CornerDrag)
            {
                // The hot spot's pointer events: down near the right corner, drag to the left, release.
                Input.SetTouches(new Touch { position = new Vector2(480, -280), phase = TouchPhase.Began });
                book.OnMouseDragRightPage();
                // The drag moves from x 400 to -400 in steps of 100 over nine frames, ending past
                // the left edge.
                for (int x = 400; x > -500; x -= 100)
                {
                    Input.SetTouches(new Touch { position = new Vector2(x, -250), phase = TouchPhase.Moved });
                    EngineLoop.Frame();
                }
                book.OnMouseRelease();
            }
            else
            {
                EngineLoop.Click(turn == Turn.Star ? book.stars[1] : Button<ButtonTurnPage>("ButtonNext"));
                // A click starts the flip at once; the corner drag path skips this check.
                Assert.True(AutoFlip.isFlipping);
            }
            // Done means no flip or drag is running and the page's clip has changed, within 200
            // frames.
            Assert.True(EngineLoop.RunUntil(() => !AutoFlip.isFlipping && !book.pageDragging && book.audioPlayerSign.audioSource.clip != pageOne, 200));

            Assert.Contains(DrasaZa.TalkingData.TalkingDataPlugin.Recorded, r => r.Args[0] as string == "TDEvent_book_pageTurning"); // released forward
            // The page-turn sound plays on the global audio player, separate from the book's
            // narration player.
            Assert.Equal("paperturn", ABCGDM.My.audioPlayerSign.audioSource.clip.name);
            Assert.Equal((2, "2"), (ABCGDM.My.CurrentChooseNumber, book.currentNumber.text));
            Assert.Equal("My cat can jump", book.bookDetal.text);
            Assert.True(book.audioPlayerSign.audioSource.isPlaying);
        }

        [Fact]
        public void R5_PinchTogglesFullScreen()
        {
            var book = OpenBook();
            var unlock = World.Make<ButtonDownUnLock>("ButtonUnLockLeft");
            // isLeft is set before the pinch.
            unlock.isLeft = true;
            Pinch(unlock.gameObject, 30);
            Assert.False(book.ExceptBook.activeSelf);
            // A spread hides everything except the book and scales it to 1.2; a pinch back
            // restores 1.0. The values are compared to two decimals.
            Assert.Equal(1.2f, book.Book.transform.localScale.x, 2);
            Pinch(unlock.gameObject, -30);
            Assert.True(book.ExceptBook.activeSelf);
            Assert.Equal(1f, book.Book.transform.localScale.x, 2);
        }

        [Fact]
        public void R6_RecordingScoresThePageAndATooShortOneShowsTheToast()
        {
            var book = OpenBook();
            // A 0.2 s take counts as too short: the toast appears and no score is stored, so
            // GetString returns its default of "".
            Record("This is my", 0.2f);
            Assert.Contains(UnityEngine.Object.FindObjectsOfType<Text>(), t => t.text == "录音时间过短");
            Assert.Equal("", PlayerPrefs.GetString(BookId + "_1"));

            Record("This is my", 1f);
            Assert.Equal("75", book.starScores[0].text);
            Assert.Equal("75", PlayerPrefs.GetString(BookId + "_1"));
            // The take is saved as r1.wav under the book's record folder in persistent data.
            Assert.True(System.IO.File.Exists(System.IO.Path.Combine(Application.persistentDataPath, BookId, "record", "r1.wav")));

            EngineLoop.Click(book.stars[1]);
            Assert.True(EngineLoop.RunUntil(() => !AutoFlip.isFlipping && ABCGDM.My.CurrentChooseNumber == 2, 200));
            Record("My cat can", 1f);
            // Page two's take goes to r2.wav, so each page keeps its own file.
            Assert.Equal(("r1.wav", "r2.wav"), (System.IO.Path.GetFileName(ABCGDM.My.GetRecordPath("1")), System.IO.Path.GetFileName(ABCGDM.My.GetRecordPath("2"))));
        }

        [Theory]
        [InlineData("This is my cat", "This is")]
        [InlineData("This is", "This is my cat")]
        public void BestScoreOfAPageIsKept(string first, string second)
        {
            var book = OpenBook();
            Record(first, 1f);
            Record(second, 1f);

            // Both orders end at 100, so a lower later take never replaces a higher one.
            Assert.Equal("100", book.starScores[0].text);
            Assert.Equal("100", PlayerPrefs.GetString(BookId + "_1"));
        }

        [Theory]
        [InlineData(typeof(ButtonPushGrade), true)]
        [InlineData(typeof(SubmitScore), false)]
        public void R7_SubmitPostsPageScoresAndReturnsToTheBookPanel(Type button, bool countsDuration)
        {
            World.BootToLibrary();
            // The two page scores are stored before the book opens, and the submit is expected to
            // send them as "90,80".
            PlayerPrefs.SetString(BookId + "_1", "90");
            PlayerPrefs.SetString(BookId + "_2", "80");
            var book = OpenBook(boot: false);
            Assert.True(book.pushButton.activeSelf);
            book.pushButton.AddComponent(button);
            var scores = World.Server.State.Scores;
            int before = scores.Count;
            // Thirty frames of reading pass before the click, so a path that counts reading time
            // reports a duration above zero.
            EngineLoop.RunFrames(30);
            EngineLoop.Click(book.pushButton);
            Assert.True(World.RunToScene("LibraryScene", 200));

            // The legacy path leaves the scene without waiting for the server's answer.
            Assert.True(System.Threading.SpinWait.SpinUntil(() => scores.Count > before, 5000));
            var record = scores.Skip(before).Single();
            // Type 2 and the page scores joined in page order are expected; only ButtonPushGrade
            // must report a duration.
            Assert.Equal((101, 2, "90,80", countsDuration), (record.BookId, record.Type, string.Join(",", record.PageScores), record.Duration > 0));
            Assert.Equal(101, ABCGDM.My.haveBookid);
            // Submitting clears the stored page scores, so page one's key is empty again.
            Assert.Equal("", PlayerPrefs.GetString(BookId + "_1"));
        }

        [Fact]
        public void R8_BackReturnsToTheLibrary()
        {
            OpenBook();
            EngineLoop.Click(Button<LoadLastSceneInput>("Button_Back"));
            Assert.True(World.RunToScene("LibraryScene", 100));
            // Leaving the book records 101 as the book last held.
            Assert.Equal(101, ABCGDM.My.haveBookid);
        }

        [Fact]
        public void R9_TutorialStepsPostFteThreeFourFiveAndReturn()
        {
            World.BootToLibrary();
            int member = int.Parse(ABCGDM.My.MemberID);
            SceneManager.sceneLoaded += (s, m) =>
            {
                if (s.name != "FTEReadWords")
                    return;
                // The submit button exists before the FTE scene is built, so the manager can find
                // it by name.
                World.Make<ButtonFTESubmitInput>("Button_submit");
                // audioClip: the guide's three voice prompts.
                BuildScene<FTEPictureBookManager>(typeof(UIFunctionLyricsFTE), "FTEGuideRecord", "FTEBG", "FTESubmitGrade", "FTETwoFingers")
                    .audioClip = Enumerable.Repeat(Resources.Load<AudioClip>("Sounds/showword"), 3).ToArray();
            };
            EngineLoop.Click(Button<ButtonFTEEnterBookInput>("Button_FTEBook"));
            Assert.True(World.RunToScene("FTEReadWords", 100));
            var book = FTEPictureBookManager.My;
            Assert.True(EngineLoop.RunUntil(() => book.audioPlayerSign.audioSource.isPlaying, 300));
            // The two-finger hint shows while the tutorial narration plays, before any pinch.
            Assert.True(GM.My.GetGameObject("FTETwoFingers").activeSelf);

            Pinch(Button<ButtonDownUnLock>("ButtonUnLock"), 30);
            Assert.True(GM.My.GetGameObject("FTEGuideRecord").activeSelf);
            // The tutorial book's score is stored under "3_1", i.e. book 3, page 1.
            Record("The dogs go", 1f);
            Assert.Equal("100", PlayerPrefs.GetString("3_1"));
            Assert.True(GM.My.GetGameObject("Button_submit").activeSelf);
            // Ten frames pass before the submit is clicked.
            EngineLoop.RunFrames(10);
            EngineLoop.Click(GM.My.GetGameObject("Button_submit"));

            Assert.True(World.RunToScene("LibraryScene", 100));
            Assert.True(ABCGDM.My.IFReturnFromFTEPicBook);
            // Only this member's steps are compared, in the order they were posted.
            Assert.Equal(new[] { 3, 4, 5 }, World.Server.State.FteSteps.Where(f => f.MemberId == member).Select(f => f.Num));
        }
    }
}
