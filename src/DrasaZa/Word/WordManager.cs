/*
 * Runs a two-player word quiz: it downloads the book's topic, then starts downloads for every
 * level's card images and word audio, and scores each card choice. Start drives the opening
 * sequence and waits until level 0's assets are registered and done before showing them. Each
 * touch goes through ButtonWordChoose, which scores with PlayerChoose, animates the result in
 * ChooseWord, then either stops after the last level or shows the next level's cards and audio.
 * Scores live in dictionary under player keys 0 and 1, and currentLevel indexes both rightList and
 * the topic's data list.
 */
using DG.Tweening;
using DrasaZa.AudioSystem;
using DrasaZa.MonoSingleton;
using DrasaZa.Networking;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DrasaZa.Word
{
    public class WordManager : MonoSingletonDontDestroy<WordManager>
    {
        /// <summary>
        /// Index of the correct card for each level, appended in level order by GetWordSprite.
        /// GetRightID reads it by currentLevel, so it lines up only when each level has one card
        /// flagged true.
        /// </summary>
        protected List<int> rightList = new List<int>();
        /// <summary>
        /// Score per player index; InitPlayerNumber creates keys 0 and 1, which PlayerChoose,
        /// GetPlayerScore and GetWinPlayerScore read directly.
        /// </summary>
        protected Dictionary<int, int> dictionary = new Dictionary<int, int>();
        [SerializeField]
        public Dictionary<int, AudioClip> audioDic = new Dictionary<int, AudioClip>();
        /// <summary>
        /// Parsed book id, used only to build the local cache paths for sprites and audio.
        /// </summary>
        protected int bookid;
        /// <summary>
        /// Zero-based level index; NextLevel and the final round of ChooseWord increment it.
        /// </summary>
        public int currentLevel = 0;
        /// <summary>
        /// Player credited by the last PlayerChoose call, whether or not that player chose;
        /// ChooseWord raises this player's arm.
        /// </summary>
        protected int currentRightPlayerID;
        public int cardNumber;
        public int playerNumber;
        public LyricsRoot lyricsRoot;
        [Tooltip("音源组件对象")]
        public AudioPlayerSign audioPlayerSign;

        protected void Awake()
        {
            // Fetched first because SetAudio, PlayAudio and PauseAudio all go through it.
            this.audioPlayerSign = base.GetComponent<AudioPlayerSign>();
            // int.Parse throws when currentInputBookID is not numeric. InitBookid runs here,
            // before Start queues any download, so the cache paths use this book.
            InitBookid(int.Parse(ABCGDM.My.currentInputBookID));
            // Two players give score keys 0 and 1; the else branch of PlayerChoose assumes exactly
            // these two.
            this.InitPlayerNumber(2);
        }

        public void Start()
        {
            base.StartCoroutine(this.InitWord());
        }

        public IEnumerator InitWord()
        {
            // Players is hidden only while SetAnim shifts it down, and robote stays hidden until
            // after the countdown.
            GM.My.SetGameObjectSelfActive("Players", false);
            GM.My.SetGameObjectSelfActive("robote", false);
            SetAnim();
            // Waits for the topic request; every later step reads ABCGDM.My.topic.
            yield return GetTopic();
            // Only starts the downloads; it does not wait for them to finish.
            InitWordUI();
            ABCGDM.My.PlayAudio("countdown");
            yield return new WaitForSeconds(3f);
            GM.My.SetGameObjectSelfActive("EmptyRobot", true);
            yield return new WaitForSeconds(2f);
            GM.My.SetGameObjectSelfActive("EmptyRobot", false);
            GM.My.SetGameObjectSelfActive("robote", true);
            yield return new WaitForSeconds(0.5f);
            // On a slow network the countdown ends first; the first level is shown once it is loaded.
            while (!IsLevelLoaded(0))
            {
                yield return null;
            }
            SetFirstLevel();
            SetAudio();
            yield break;
        }

        private void InitWordUI()
        {
            for (int i = 0; i < ABCGDM.My.topic.data.Count; i++)
            {
                for (int j = 0; j < ABCGDM.My.topic.data[i].quiz.Count; j++)
                {
                    // A started coroutine runs up to its first yield at once, so rightList gets
                    // its entries in loop order, level by level, before any download finishes.
                    // bool.Parse throws if a flag is not a true or false string.
                    StartCoroutine(WordManager.My.GetWordSprite(i, j, ABCGDM.My.topic.data[i].quiz[j].pic_path, bool.Parse(ABCGDM.My.topic.data[i].quiz[j].flag)));
                }
            }
            for (int i = 0; i < ABCGDM.My.topic.data.Count; i++)
            {
                StartCoroutine(GetWordAudio(i, ABCGDM.My.topic.data[i].audio));
            }
            GM.My.GetOrAddComponent<Text>("Text_BookName").text = ABCGDM.My.currentBookInfo.data.book_name;
            // Shows the level count after the 1-based current index, for example "/10" for ten
            // levels.
            GM.My.GetOrAddComponent<Text>("Text_MaxIndex").text = string.Format("/{0}", ABCGDM.My.topic.data.Count);

            // Books with cid 35 or 36 get fixed stage labels; any other book shows its cat_name
            // after the LEVEL heading.
            if (ABCGDM.My.currentBookInfo.data.cid == 35)
            {
                GM.My.GetOrAddComponent<Text>("Text_Level").text = "Level Stage1";
            }
            else if (ABCGDM.My.currentBookInfo.data.cid == 36)
            {
                GM.My.GetOrAddComponent<Text>("Text_Level").text = "Level Stage2";
            }
            else
            {
                GM.My.GetOrAddComponent<Text>("Text_Level").text = "<color=#D4A744FF>" + "LEVEL" + "</color>" + " <color=#FFFDCAFF>" + ABCGDM.My.currentBookInfo.data.cat_name + "</color>";
            }
            GM.My.GetOrAddComponent<Text>("Text_Word").text = "<color=#D4A744FF>" + "WORDS" + "</color>" + " <color=#FFFDCAFF>" + ABCGDM.My.currentBookInfo.data.words_num.ToString() + "</color>";

        }
        private IEnumerator GetTopic()
        {
            // The callback stores the parsed Topic in ABCGDM.My.topic, which InitWordUI,
            // IsLevelLoaded, SetSprite and ButtonWordChoose read.
            yield return GARTARIX.My.GetWordTopic(ABCGDM.My.currentInputBookID, delegate (NetworkingSend n)
            {
                ABCGDM.My.topic = n.Get<Topic, SwitchJson>();
            });
            yield break;
        }

        public void SetAnim()
        {
            GM.My.SetGameObjectSelfActive("EmptyRobot", false);
            GM.My.SetGameObjectSelfActive("Image_face", false);
            GM.My.SetGameObjectSelfActive("WordDoubleEmpty", false);
            Transform traPlayers = GM.My.GetOrAddComponent<Transform>("Players");
            // A duration of 0 drops Players by 40 units at once; SetFirstLevel slides them back up
            // by the same 40 over 0.3 s.
            traPlayers.DOMoveY(traPlayers.position.y - 40f, 0f, false);
            GM.My.SetGameObjectSelfActive("Players", true);
        }

        public void SetFirstLevel()
        {
            GM.My.SetGameObjectSelfActive("robote", true);
            GM.My.SetGameObjectSelfActive("Image_face", false);
            Transform traPlayers = GM.My.GetOrAddComponent<Transform>("Players");
            traPlayers.DOMoveY(traPlayers.position.y + 40f, 0.3f, false);
            // Reads the sprites for currentLevel, so level 0 must already be loaded, which
            // InitWord waits for.
            WordManager.My.SetSprite();
            ABCGDM.My.PlayAudio("showword");
        }

        public void SetAudio()
        {
            // The clip comes from GM's entry for currentLevel, so the level's audio must already
            // be loaded.
            AudioClip clip = GetAudio();
            this.audioPlayerSign.audioSource.clip = clip;
            PlayAudio();
        }

        public void PauseAudio()
        {
            this.audioPlayerSign.Pause();
        }

        public void PlayAudio()
        {
            this.audioPlayerSign.audioSource.Play();
        }

        protected void InitPlayerNumber(int playNumber)
        {
            for (int i = 0; i < playNumber; i++)
            {
                // Dictionary.Add throws on an existing key, so this can run only once per
                // instance, as it does from Awake.
                this.dictionary.Add(i, 0);
            }
        }

        public int GetRightID()
        {

            // Throws ArgumentOutOfRangeException once currentLevel reaches the number of flagged
            // cards.
            return this.rightList[currentLevel];
        }

        public int GetRightPlayerID()
        {
            return this.currentRightPlayerID;
        }

        public int GetWinPlayerScore()
        {
            int score0 = this.dictionary[0];
            int score1 = this.dictionary[1];
            // Returns the higher of the two scores; on a tie both are equal, so score1 is
            // returned.
            if (score0 > score1) return score0;
            return score1;
        }

        public void Clear()
        {
            // Works because the keys run from 0 to Count-1, as InitPlayerNumber creates them.
            for (int i = 0; i < this.dictionary.Count; i++)
            {
                dictionary[i] = 0;
            }
        }

        public void NextLevel()
        {
            this.currentLevel += 1;
            // Shows a 1-based index: after moving to level 1 the text reads "2".
            GM.My.GetOrAddComponent<Text>("Text_CurrentIndex").text = (this.currentLevel + 1).ToString();
        }

        public bool PlayerChoose(int playerNumber, int cardNumber)
        {
            // The mask stays on until SetSprite hides it for the next level, or stays on for good
            // after the final round.
            GM.My.SetGameObjectSelfActive("WordUIMask", true);
            if (GetRightID() == cardNumber)
            {
                this.dictionary[playerNumber] += 1;
                this.currentRightPlayerID = playerNumber;
                return true;
            }
            else
            {
                // A wrong choice gives the point to the other player: choosing as player 0 credits
                // 1, and any other number credits 0.
                int ID = 0;
                if (playerNumber == 0) ID = 1;
                this.dictionary[ID] += 1;
                this.currentRightPlayerID = ID;
                return false;
            }

        }

        public void GetPlayerScore(out int onePlayer, out int twoPlayer)
        {
            onePlayer = this.dictionary[0];
            twoPlayer = this.dictionary[1];
        }

        public virtual IEnumerator GetWordSprite(int level, int assetNumber, string url, bool isTrue)
        {
            if (isTrue)
            {
                // Recorded before the first yield, so the index is stored as soon as the coroutine
                // starts, whether or not the download succeeds.
                rightList.Add(assetNumber);
            }
            yield return WordSpriteGetter(this.bookid, level, assetNumber, url);
            yield break;
        }

        public virtual IEnumerator GetWordAudio(int level, string url)
        {
            yield return WordAudioGetter(this.bookid, level, url);
            yield break;
        }

        /// <summary>
        /// Whether the level's word audio and card images have finished loading.
        /// </summary>
        bool IsLevelLoaded(int level)
        {
            // Collects the level's audio name and each card's sprite name; for level 0 with three
            // quizzes that is "r0", "w0_0", "w0_1" and "w0_2".
            List<string> names = new List<string> { CreateAudioName(level) };
            for (int j = 0; j < ABCGDM.My.topic.data[level].quiz.Count; j++)
            {
                names.Add(CreateSpriteName(level, j));
            }
            // Every name must be registered in GM, have a request and report it done; one missing
            // entry keeps InitWord waiting.
            return names.TrueForAll(n => GM.My.IsContainNet(n) && GM.My.GetNet(n).async != null && GM.My.GetNet(n).async.isDone);
        }

        public Sprite GetSprite(int assetNumber)
        {
            // Uses currentLevel, so it returns the card for the level being shown.
            NetworkingSend net = GM.My.GetNet(CreateSpriteName(currentLevel, assetNumber));
            Sprite sp = net.Get<Sprite, SwitchAssets>();
            return sp;
        }

        public AudioClip GetAudio()
        {
            NetworkingSend net = GM.My.GetNet(CreateAudioName(currentLevel));
            AudioClip clip = net.Get<AudioClip, SwitchAssets>();
            return clip;
        }

        public virtual void InitBookid(int bookid)
        {
            this.bookid = bookid;
            // Called from Awake before any download starts; the reset level and cleared rightList
            // then start the quiz at level 0 with no stored answers.
            ReleaseWord();
            this.currentLevel = 0;
            this.rightList.Clear();
        }

        protected void ReleaseWord()
        {
            GM.My.ReleaseAllNet();
        }

        public void SetSprite()
        {
            GM.My.SetGameObjectSelfActive("WordUIMask", false);
            // The board has three cards per side, and card i gets the same sprite on both players'
            // sides.
            for (int i = 0; i < 3; i++)
            {
                Sprite sprite = GetSprite(i);
                GM.My.GetOrAddComponent<Image>("Word_1_" + i).sprite = sprite;
                GM.My.GetOrAddComponent<Image>("Word_0_" + i).sprite = sprite;
            }
            GM.My.SetGameObjectSelfActive("Image_face", false);

            // Hides the flags and win marks left from the previous round.
            for (int i = 0; i < 3; i++)
            {
                GM.My.SetGameObjectSelfActive("Fleg_" + 1 + "_" + i, false);
                GM.My.SetGameObjectSelfActive("Fleg_" + 0 + "_" + i, false);
                GM.My.SetGameObjectSelfActive("Win_" + 1 + "_" + i, false);
                GM.My.SetGameObjectSelfActive("Win_" + 0 + "_" + i, false);
            }
            GM.My.SetGameObjectSelfActive("Text_CurrentWord", true);
            // Shows the current level's title as the word to match.
            GM.My.GetOrAddComponent<Text>("Text_CurrentWord").text = ABCGDM.My.topic.data[WordManager.My.currentLevel].title;

        }
        /// <summary>
        /// values holds, in order, whether the choice was right, the player number, the chosen card
        /// number and whether this is the final level, all as strings that are parsed back here.
        /// </summary>
        public IEnumerator ChooseWord(params string[] values)
        {
            PauseAudio();
            bool isWin = bool.Parse(values[3]);
            //show Win Image
            GM.My.SetGameObjectSelfActive("Win_" + values[1] + "_" + int.Parse(values[2]).ToString(), true);
            int score0;
            int score1;
            // Read after PlayerChoose has run, so the scores shown include this round.
            WordManager.My.GetPlayerScore(out score0, out score1);
            bool isTure = bool.Parse(values[0]);

            if (isTure)
            {
                ABCGDM.My.PlayAudio("right");
                GM.My.SetGameObjectSelfActive("Fleg_" + values[1] + "_" + int.Parse(values[2]).ToString(), true);
                GM.My.GetOrAddComponent<Image>("Fleg_" + values[1] + "_" + int.Parse(values[2]).ToString()).sprite = Resources.Load<Sprite>("pk_word_right@2x");
                GM.My.SetGameObjectSelfActive("Text_CurrentWord", false);
                GM.My.SetGameObjectSelfActive("Image_face", true);
                GM.My.GetOrAddComponent<Image>("Image_face").sprite = Resources.Load<Sprite>("smile");
            }
            else
            {
                ABCGDM.My.PlayAudio("wrong");
                // On a wrong choice the chooser's side marks the correct card as right and the
                // chosen card as wrong.
                GM.My.SetGameObjectSelfActive("Fleg_" + values[1] + "_" + WordManager.My.GetRightID().ToString(), true);
                GM.My.GetOrAddComponent<Image>("Fleg_" + values[1] + "_" + WordManager.My.GetRightID().ToString()).sprite = Resources.Load<Sprite>("pk_word_right@2x");
                GM.My.SetGameObjectSelfActive("Fleg_" + values[1] + "_" + int.Parse(values[2]).ToString(), true);
                GM.My.GetOrAddComponent<Image>("Fleg_" + values[1] + "_" + int.Parse(values[2]).ToString()).sprite = Resources.Load<Sprite>("pk_word_wrong@2x");
                GM.My.SetGameObjectSelfActive("Image_face", true);
                GM.My.GetOrAddComponent<Image>("Image_face").sprite = Resources.Load<Sprite>("cry");
            }
            // Raises the credited player's arm 20 units and lowers it again, 0.2 s each way.
            Transform tra = GM.My.GetOrAddComponent<Transform>("arm_" + WordManager.My.GetRightPlayerID().ToString());
            tra.DOMoveY(tra.position.y + 20, 0.2f).OnComplete(delegate ()
            {
                tra.DOMoveY(tra.position.y - 20, 0.2f);
            });

            GM.My.GetOrAddComponent<Text>("Text_WordScore_0").text = score0.ToString();
            GM.My.GetOrAddComponent<Text>("Text_WordScore_1").text = score1.ToString();
            GM.My.SetGameObjectSelfActive("Text_CurrentWord", false);
            yield return new WaitForSeconds(0.8f);
            if (isWin)
            {
                ABCGDM.My.PlayAudio("getprize");
                GM.My.SetGameObjectSelfActive("WordDoubleEmpty", true);
                GM.My.SetGameObjectSelfActive("WordUIMask", true);
                GM.My.GetOrAddComponent<Text>("Score").text = WordManager.My.GetWinPlayerScore().ToString();
                WordManager.My.GetPlayerScore(out score0, out score1);
                // A tie picks player 1 and the blue leaf.
                int ID = score0 > score1 ? 0 : 1;
                if (ID == 0)
                {
                    GM.My.GetOrAddComponent<Image>("Leaf").sprite = Resources.Load<Sprite>("red@2x");
                }
                else
                {
                    GM.My.GetOrAddComponent<Image>("Leaf").sprite = Resources.Load<Sprite>("blue@2x");
                }
                // Incremented directly, without NextLevel's text update, so it equals the level
                // count and ButtonWordChoose stops after this coroutine.
                WordManager.My.currentLevel += 1;
                yield break;
            }
            WordManager.My.NextLevel();
            Transform Players = GM.My.GetOrAddComponent<Transform>("Players");
            // Drops Players 40 units; ButtonWordChoose raises them again after the next level's
            // cards are set.
            Players.DOMoveY(Players.position.y - 40f, 0.3f, false);
            for (int i = 0; i < 3; i++)
            {
                // Turns both sides' cards back to their card-back sprites between levels.
                GM.My.GetOrAddComponent<Image>("Word_1_" + i).sprite = Resources.Load<Sprite>("card_b_b_m@2x");
                GM.My.GetOrAddComponent<Image>("Word_0_" + i).sprite = Resources.Load<Sprite>("card_a_b_m@2x");
            }
            yield return new WaitForSeconds(0.8f);
            yield break;
        }

        public IEnumerator ButtonWordChoose(int playerNumber, int cardNumber)
        {
            // Computed before the choice: with 5 levels, isWin is true while currentLevel is 4.
            bool isWin = ABCGDM.My.topic.data.Count - 1 == WordManager.My.currentLevel;
            // PlayerChoose runs while the argument array is built, so the score and
            // currentRightPlayerID are set before ChooseWord starts.
            yield return StartCoroutine(WordManager.My.ChooseWord(new string[] { WordManager.My.PlayerChoose(playerNumber, cardNumber).ToString(), playerNumber.ToString(), cardNumber.ToString(), isWin.ToString() }));
            // True only after the final round, where ChooseWord moved currentLevel past the last
            // index.
            if (ABCGDM.My.topic.data.Count == WordManager.My.currentLevel)
            {
                yield break;
            }
            WordManager.My.SetSprite();
            yield return new WaitForSeconds(0.5f);
            ABCGDM.My.PlayAudio("showword");
            yield return new WaitForSeconds(0.5f);
            // Loads and plays the clip for the level that NextLevel just moved to.
            SetAudio();
            Transform Players = GM.My.GetOrAddComponent<Transform>("Players");
            Players.DOMoveY(Players.position.y + 40, 0.3f, false);
            yield break;
        }

        public IEnumerator WordAudioGetter(int bookid, int levelNumber, string urlPath)
        {
            string name = CreateAudioName(levelNumber);
            string localPath = CraeteAudioLocalPath(bookid, levelNumber);
            // The key checked is the same string as CreateAudioName(levelNumber), so audio already
            // registered for this level is not fetched again.
            if (GM.My.IsContainNet("r" + levelNumber.ToString()))
            {
                yield break;
            }
            else
            {
                // The request is keyed by name, which IsLevelLoaded and GetAudio look up later;
                // the callback does nothing.
                yield return GM.My.LoadOrDownLoadAndSave<AudioClip, SaveBytes>(name, urlPath, localPath, delegate (NetworkingSend n)
                   {

                   });
            }
        }
        public string CreateAudioName(int levelNumber)
        {
            return "r" + levelNumber.ToString();
        }
        public string CraeteAudioLocalPath(int bookid, int levelNumber)
        {
            // For book 12 and level 3 this gives "12/word/r3.mp3".
            return bookid.ToString() + "/" + "word" + "/" + "r" + levelNumber.ToString() + ".mp3";
        }

        public IEnumerator WordSpriteGetter(int bookid, int levelNumber, int assetNumber, string urlPath)
        {
            string name = CreateSpriteName(levelNumber, assetNumber);
            string localPath = CraeteSpriteLocalPath(bookid, levelNumber, assetNumber);
            // A sprite name already registered in GM is not fetched again.
            if (GM.My.IsContainNet(name))
            {
                yield break;
            }
            else
            {
                yield return GM.My.LoadOrDownLoadAndSave<Sprite, SaveBytes>(name, urlPath, localPath, delegate (NetworkingSend n) { });
            }
        }
        public string CreateSpriteName(int levelNumber, int assetNumber)
        {
            // Level 2 and card 1 give "w2_1"; the same string names the GM entry and the cached
            // file.
            return "w" + levelNumber.ToString() + "_" + assetNumber.ToString();
        }
        public string CraeteSpriteLocalPath(int bookid, int levelNumber, int assetNumber)
        {
            return bookid.ToString() + "/" + "word" + "/" + CreateSpriteName(levelNumber, assetNumber) + ".png";
        }
    }

}
