/*
 * Runs a picture-book reading screen. Page sprites and audio load into caches keyed by one-based
 * page number. Pages turn either by dragging or by star buttons, and lyric words are highlighted
 * against narration time. Each recording gives a score, and the best score per page is saved and
 * later submitted. Awake runs Init, builds the stars from saved scores and starts loading. Start
 * fills the header, plays page one once its assets arrive and sets up the page-curl geometry.
 * ABCGDM.My.CurrentChooseNumber is the shared current page; bookpages and the star lists index it
 * minus one.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using DrasaZa.AudioSystem;
using DrasaZa.MonoSingleton;
using UnityEngine.Events;
using static LogicFunction;
using DrasaZa.GameObjectSystem;
using UnityEngine.SceneManagement;
using System.Text;
using Ionic.Zip;
using DrasaZa.TalkingData;

namespace DrasaZa.Picture
{
    public partial class PictureBookManager : MonoSingleton<PictureBookManager>
    {
        #region 属性

        [Tooltip("界面的主Canvel")]
        public Transform canvel;
        [Tooltip("创建星星的父物体")]
        public Transform starParent;
        [Tooltip("左侧：星星创建的起始位置")]
        public RectTransform leftStartT;
        [Tooltip("左侧：星星创建的结束位置")]
        public RectTransform leftEndT;
        [Tooltip("右侧：星星创建的起始位置")]
        public RectTransform rightStartT;
        [Tooltip("右侧：星星创建的结束位置")]
        public RectTransform rightEndT;
        /// <summary>
        /// CreateStar adds this to the x of the left-side star with the same index, so it needs at
        /// least as many entries as there are left stars.
        /// </summary>
        [Tooltip("右侧：星星创建的偏移量")]
        public float[] leftOffset = new float[10];
        /// <summary>
        /// CreateStar adds this to the x of the right-side star with the same index, counted from
        /// the first right star. It needs at least as many entries as there are right stars.
        /// </summary>
        [Tooltip("右侧：每颗星星的偏移量")]
        public float[] rightOffset = new float[10];
        /// <summary>
        /// CreateStar fills leftVs and rightVs from logicFunction.GetPositions. Their counts decide
        /// how many stars are made and which side each one goes on.
        /// </summary>
        [Tooltip("左侧：星星创建的位置")]
        public List<Vector3> leftVs;
        [Tooltip("右侧：星星创建的位置")]
        public List<Vector3> rightVs;
        [Tooltip("星星被选中后的高亮特效")]
        public GameObject starEffect;
        [Tooltip("是否開啟了播放功能")]
        public bool isStartPlay;
        [Tooltip("播放按鈕")]
        public Image playButton;
        [Tooltip("錄音按鈕")]
        public Image recordButton;
        [Tooltip("图书图片")]
        public Image bookIamge;
        [Tooltip("图书文字")]
        public Text bookDetal;
        [Tooltip("翻页图片")]
        public Image turnImage;
        [Tooltip("翻页文字")]
        public Text turnDetal;
        [Tooltip("当前资源号")]
        public Text currentNumber;
        [Tooltip("最大资源数")]
        public Text maxNumber;
        [Tooltip("歌词")]
        public LyricsRoot lyricsRoot;
        [Tooltip("提交按钮")]
        public GameObject pushButton;
        [Tooltip("场景遮罩")]
        public GameObject mask;
        [Tooltip("上传特效")]
        public GameObject pushEffect;
        [Tooltip("录音弹窗")]
        public GameObject recordPop;
        [Tooltip("录音背景")]
        public GameObject recardBack;
        /// <summary>
        /// stars, starEffects and starScores are parallel lists built in CreateStar. The entry at
        /// index page minus one belongs to that page, and both StopRecordIEnumerator and
        /// ScoreEffect index them that way.
        /// </summary>
        [Tooltip("星星的集合")]
        public List<GameObject> stars = new List<GameObject>();
        [Tooltip("星星特效的集合")]
        public List<GameObject> starEffects = new List<GameObject>();
        [Tooltip("星星分数的集合")]
        public List<Text> starScores = new List<Text>();
        [Tooltip("音源组件对象")]
        public AudioPlayerSign audioPlayerSign;
        [Tooltip("双指移动时拉伸的对象")]
        public GameObject Book;
        [Tooltip("切换至全屏模式时需要隐藏的对象")]
        public GameObject ExceptBook;
        [Tooltip("录音按钮")]
        public GameObject RecordBtn;
        [Tooltip("播放按钮")]
        public GameObject PlayBtn;

        /// <summary>
        /// Set by StarRecord and cleared at the start of StopRecordIEnumerator. While it is true,
        /// TwoFinger ignores multi-touch, so a pinch cannot rescale the book during a recording.
        /// </summary>
        private bool isRecording = false;//是否正在录音

        /// <summary>
        /// ScaleBook multiplies the change in finger spread by this value and by Time.deltaTime,
        /// which gives the per-frame scale step.
        /// </summary>
        private float scaleFactor = 0.1f;
        public float maxDistance = 30.0f;
        public float minDistance = 5.0f;
        public float distance = 0f;
        public bool useMouse = true;
        /// <summary>
        /// LateUpdate clamps the pinched book scale between xMin and xMax.
        /// </summary>
        private float xMin = 0.98f;
        private float xMax = 1.22f;

        /// <summary>
        /// fullScreenSize and commonModeSize are the two resting scales the book snaps to. They
        /// also bound the vertical interpolation in LateUpdate.
        /// </summary>
        private float fullScreenSize = 1.2f;
        private float commonModeSize = 1.0f;

        /// <summary>
        /// When all fingers lift, a book scale above this value snaps to full screen; anything at
        /// or below it snaps back to common mode.
        /// </summary>
        private float thresholdValue = 1.1f;

        /// <summary>
        /// Finger positions from the previous frame. ScaleBook compares them with the current
        /// touches and then overwrites them.
        /// </summary>
        private Vector2 oldPosition1;
        private Vector2 oldPosition2;
        private Vector2 lastSingleTouchPosition;

        /// <summary>
        /// TwoFinger writes this in Update and LateUpdate reads it. Because LateUpdate runs after
        /// every Update in a frame, it sees the mode set in that same frame.
        /// </summary>
        private CurrentFingerNumber currentFingerNumber = CurrentFingerNumber.None;

        /// <summary>
        /// ScoreEffect reads this to choose where the score effect flies. ChangeToFullScreenMode
        /// and ChangeToCommonMode set it.
        /// </summary>
        private DisplayMode currentMode = DisplayMode.Common;

        protected LogicFunction logicFunction = new LogicFunction();
        protected UIFunctionEffect uiFunctionEffect = new UIFunctionEffect();
        /// <summary>
        /// Unlike the other helpers, this one is not constructed here. Init assigns it from a
        /// component on the same GameObject, so it stays null until Init runs.
        /// </summary>
        protected UIFunctionLyrics uiFunctionLyrics;
        protected UIFunctionPBPop uiFunctionPBPop = new UIFunctionPBPop();
        protected UIFunctionAnimation uiFunctionAnimation = new UIFunctionAnimation();
        protected UIFunctionScene uiFunctionScene = new UIFunctionScene();
        protected UIFunctionAudio uiFunctionAudio = new UIFunctionAudio();

        /// <summary>
        /// Init finds this with FindObjectOfType. ChooseStar uses it to animate a page turn and
        /// then swap in the new page's content.
        /// </summary>
        protected AutoFlip autoFlip;

        /// <summary>
        /// 资源的缓存
        /// </summary>
        [SerializeField]
        public Dictionary<int, Sprite> spriteDic = new Dictionary<int, Sprite>();
        /// <summary>
        /// spriteDic and audioDic are filled by PrepareAllAssets under page numbers 1 to maxNumber.
        /// The getters poll them until the wanted key appears. Because they use Add, each page
        /// number must arrive only once.
        /// </summary>
        [SerializeField]
        public Dictionary<int, AudioClip> audioDic = new Dictionary<int, AudioClip>();

        /// <summary>
        /// Maps page number to the best score kept for that page. When its count equals maxNumber,
        /// every page has a score and the push button is shown.
        /// </summary>
        [SerializeField]
        public Dictionary<int, int> scoreDic = new Dictionary<int, int>();
        #endregion

        #region 方法

        #region Common

        /// <summary>
        /// Init contains no yield before it calls its callback. StartCoroutine runs a coroutine up
        /// to its first yield, so the whole lambda below runs inside Awake, before Start.
        /// </summary>
        private void Awake()
        {
            StartCoroutine(Init(() => {

                if (!ABCGDM.My.IsPushScore)//判断是不是在暂时在试听(没有提交打分)
                {
                    GM.My.SetGameObjectSelfActive("Record", false);
                    this.starEffect.SetActive(false);
                    this.recardBack.SetActive(false);
                }
                else
                {
                    // Builds the stars twelve per frame. When saved scores already cover every
                    // page, the push button shows at once and the layout returns to common mode.
                    StartCoroutine(CreateStar(12, () => {
                        if (scoreDic.Count == ABCGDM.My.maxNumber)
                        {
                            pushButton.SetActive(true);
                            ChangeToCommonMode();
                        }
                    }));
                }

                // Starts loading page assets two pages per frame. Later calls such as StarChoose
                // wait on spriteDic and audioDic until their pages arrive.
                StartCoroutine(PrepareAllAssets(2));
            }));
        }

        /// <summary>
        /// Restores the pause sprite on every frame in which the source is not playing. Then it
        /// advances the lyric highlight, follows any page drag and reads touches, in that order.
        /// </summary>
        private void Update()
        {
            //改變暫停按鍵顏色
            if (audioPlayerSign.audioSource != null)
            {
                if (!audioPlayerSign.audioSource.isPlaying)
                {
                    this.playButton.sprite = ABCGDM.My.pause;
                }
            }

            IsChangeColor();
            UpdateBookController();
            TwoFinger();
        }

        /// <summary>
        /// Start runs after Awake, so maxNumber and the cached prefabs set by Init already exist
        /// when InitBookControllerStart copies pages and StarChoose loads page one.
        /// </summary>
        private void Start()
        {
            StartInit();
            StartCoroutine(StarChoose());
            InitBookControllerStart();
        }

        /// <summary>
        /// 在加载场景前初始化
        /// </summary>
        /// <param name="action"></param>
        public IEnumerator Init(System.Action action)
        {
            GARTARIX.My.DetectionVoice();
            FTEInit();

            // audioPlayerSign is fetched here, and it must exist before Update reads
            // audioPlayerSign.audioSource.
            audioPlayerSign = this.GetComponent<AudioPlayerSign>();
            uiFunctionAudio.Init(audioPlayerSign);

            GARTARIX.My.Init();

            StartCoroutine(CloseMask());
            uiFunctionLyrics = gameObject.GetComponent<UIFunctionLyrics>();

            // Every visit begins on page 1. maxNumber is taken from the page count of
            // ABCGDM.My.currentBookInfo, so a book with 8 bookpages allows page numbers 1 to 8.
            ABCGDM.My.CurrentChooseNumber = 1;

            pushButton.SetActive(false);

            currentNumber.text = ABCGDM.My.CurrentChooseNumber.ToString();
            maxNumber.text = ABCGDM.My.currentBookInfo.data.bookpages.Count.ToString();
            ABCGDM.My.maxNumber = ABCGDM.My.currentBookInfo.data.bookpages.Count;

            // The prefabs and audio clips are loaded once into shared ABCGDM caches. A later visit
            // that finds them already set, or finds the key already present, skips the Resources
            // load.
            if (!ABCGDM.My.starPrefab)
            {
                ABCGDM.My.starPrefab = UnityEngine.Resources.Load<GameObject>("Prefabs/Button_Star_");
            }

            ABCGDM.My.starEffect = this.starEffect;

            if (!ABCGDM.My.highScoreEffectPrefab)
            {
                ABCGDM.My.highScoreEffectPrefab = UnityEngine.Resources.Load<GameObject>("Prefabs/GetHighScoreEmptyObject");
            }

            if (!ABCGDM.My.lowScoreEffectPrefab)
            {
                ABCGDM.My.lowScoreEffectPrefab = UnityEngine.Resources.Load<GameObject>("Prefabs/GetNormalScoreEmptyObject");
            }

            autoFlip = FindObjectOfType<AutoFlip>();

            if (!ABCGDM.My.audioDic.ContainsKey("paperturn"))
            {
                ABCGDM.My.audioDic.Add("paperturn", UnityEngine.Resources.Load<AudioClip>("Audio/paperturn"));
            }

            if (!ABCGDM.My.audioDic.ContainsKey("recorder"))
            {
                ABCGDM.My.audioDic.Add("recorder", UnityEngine.Resources.Load<AudioClip>("Sounds/recorder"));
            }

            // lyricsRoot is assigned only when the zip lyrics arrive. Until then it stays null,
            // and every lyrics check in this class treats null as no lyrics.
            if (GARTARIX.My.IsHaveJson(int.Parse(ABCGDM.My.currentInputBookID)))
            {
                StartCoroutine(GARTARIX.My.GetZipJson((LyricsRoot l) => {
                    this.lyricsRoot = l;
                }));
            }

            // The callback runs within this same call, so Awake's follow-up work finishes before
            // Init returns.
            if (action != null)
            {
                action();
            }

            yield break;
        }

        /// <summary>
        /// 先去打开成绩面板
        /// </summary>
        /// <param name="values"></param>
        public void InitGradePanel(params string[] values)
        {
            // assetNumber is one-based. The page text uses bookpages[assetNumber - 1], so page 3
            // reads bookpages[2].
            Sprite s = GARTARIX.My.GetGradeSprite(assetNumber);
            SetSpriteSize(GM.My.GetGameObject("Image_BookIcon"), s);

            GM.My.GetOrAddComponent<Text>("Text_BookDetal").text = ABCGDM.My.currentBookInfo.data.bookpages[assetNumber - 1].page_content;

            GM.My.GetOrAddComponent<Text>("Text_CurrentIndex").text = assetNumber.ToString();

            GM.My.GetOrAddComponent<Image>("Button_Play").sprite = UnityEngine.Resources.Load<Sprite>("reading_play");
        }

        /// <summary>
        /// Puts the sprite on obj's Image and sizes it to fit within 400 by 580 by trying scale
        /// factors 1.0, 0.9 and so on down to 0.1.
        /// </summary>
        private void SetSpriteSize(GameObject obj,Sprite icon)
        {
            float high = icon.texture.height;
            float width = icon.texture.width;

            obj.GetComponent<Image>().sprite = icon;

            float coefficient = 1f;//缩放系数

            //计算图片的适配
            for (int i = 0; i < 10; i++)
            {
                // The first factor whose scaled size is below both limits wins. For example, a 900
                // by 500 texture fails at 0.5 (450 wide) and passes at 0.4, giving 360 by 200. If
                // even 0.1 fails, the loop ends and 0.1 is still used.
                coefficient = 1f - (i * 0.1f);
                if (width * coefficient < 400 && high* coefficient < 580)
                {
                    break;
                }
            }

            obj.GetComponent<RectTransform>().sizeDelta = new Vector2(width * coefficient, high * coefficient);
        }

        /// <summary>
        /// 在加载场景后初始化
        /// </summary>
        public void StartInit()
        {
            // Fills the header texts with rich-text color tags around the level and word-count
            // values, and hides the push effect and the record pop-up.
            GM.My.GetOrAddComponent<Text>("Text_BookName").text = ABCGDM.My.currentBookInfo.data.book_name;
            GM.My.GetOrAddComponent<Text>("Text_Level").text = "<color=#D4A744FF>LEVEL</color> <color=#FFFDCAFF>" + ABCGDM.My.currentBookInfo.data.cat_name + "</color>";
            GM.My.GetOrAddComponent<Text>("Text_Word").text = "<color=#D4A744FF>WORDS</color> <color=#FFFDCAFF>" + ABCGDM.My.currentBookInfo.data.words_num + "</color>";

            this.pushEffect.SetActive(false);
            this.recordPop.SetActive(false);

            // The flip pages start hidden. DragRightPageToPoint and DragLeftPageToPoint activate
            // them only while a drag is under way.
            GM.My.SetGameObjectSelfActive("Right", false);
            GM.My.SetGameObjectSelfActive("Left", false);
        }

        /// <summary>
        /// 预先加载所有的bundle文件
        /// </summary>
        public IEnumerator PrepareAllAssets(int numberEveryDalte)
        {
            // Yields one frame whenever i is a multiple of numberEveryDalte. With 2, pages 1 and 2
            // start after the first frame, pages 3 and 4 after the next, and so on.
            for (int i = 0; i < ABCGDM.My.maxNumber; i++)
            {
                if (i % numberEveryDalte == 0)
                {
                    yield return null;
                }

                StartCoroutine(GARTARIX.My.GetZipSprite(i + 1, (int n, Sprite p) =>
                {
                    // The callbacks report the page number themselves. Entries can therefore
                    // arrive in any order, and the getters wait per key rather than relying on
                    // load order.
                    spriteDic.Add(n, p);
                }));

                StartCoroutine(GARTARIX.My.GetZipAudio(i + 1, (int n, AudioClip a) =>
                {
                    audioDic.Add(n, a);
                }));
            }
        }

        /// <summary>
        /// Clamps the target page into 1 to maxNumber. From page 1 with -1, the result 0 becomes 1;
        /// from page 8 of 8 with +1, the result 9 becomes 8.
        /// </summary>
        protected int GetNextNumber(int differenceValue)
        {
            int resultNumber = ABCGDM.My.CurrentChooseNumber;
            resultNumber += differenceValue;

            if (resultNumber <= 0)
            {
                resultNumber = 1;
            }
            if (resultNumber > ABCGDM.My.maxNumber)
            {
                resultNumber = ABCGDM.My.maxNumber;
            }

            return resultNumber;
        }

        /// <summary>
        /// 创建星星
        /// </summary>
        public IEnumerator CreateStar(int numberEveryDalte, System.Action createEnd)
        {
            // logicFunction.GetStarNumber splits maxNumber between the left and right rows. Each
            // row's positions are then spread from its start marker to its end marker.
            int left = 0;
            int right = 0;

            //获取星星的数量
            logicFunction.GetStarNumber(ABCGDM.My.maxNumber, out left, out right);

            //获取开始到结束位置的所有坐标点
            leftVs = logicFunction.GetPositions(this.leftStartT.position, this.leftEndT.position, left);
            rightVs = logicFunction.GetPositions(this.rightStartT.position, this.rightEndT.position, right);

            int fullNumber = leftVs.Count + rightVs.Count;

            // Yields one frame before every numberEveryDalte-th star, so 12 spreads star creation
            // over frames in batches of twelve.
            for (int i = 0; i < fullNumber; i++)
            {
                if (i % numberEveryDalte == 0)
                {
                    yield return null;
                }

                GameObject star = GameObject.Instantiate(ABCGDM.My.starPrefab, this.starParent);
                // The number given to each star, its effect and its score text is its position in
                // the list plus one, so star n goes with page n.
                star.name = star.name.Replace("(Clone)", "");
                star.name += (this.stars.Count + 1).ToString();

                star.AddComponent<GameObjectSign>();
                star.GetComponent<ButtonChooseStar>().Number = (stars.Count + 1);
                this.stars.Add(star);

                GameObject starEffect = star.transform.GetChild(0).gameObject;
                starEffect.name += (starEffects.Count + 1).ToString();

                starEffect.AddComponent<GameObjectSign>();
                this.starEffects.Add(starEffect);

                GameObject starScore = starEffect.transform.GetChild(0).gameObject;
                starScore.name += (starScores.Count + 1).ToString();

                starScore.AddComponent<GameObjectSign>();
                Text starScoreText = starScore.GetComponent<Text>();
                this.starScores.Add(starScoreText);

                RectTransform starRectTransform = star.GetComponent<RectTransform>();

                // The first leftVs.Count stars go on the left row. The rest are placed on the
                // right row, with their index shifted back to start from zero.
                if (i < leftVs.Count)
                {
                    starRectTransform.position = leftVs[i] + new Vector3(leftOffset[i], 0, 0);
                }
                else
                {
                    starRectTransform.position = rightVs[i - leftVs.Count] + new Vector3(rightOffset[i - leftVs.Count], 0, 0);
                }

                // Scores persist in PlayerPrefs under "<bookID>_<page>". An empty value means the
                // page has not been scored, so its highlight child is hidden. A stored value fills
                // the text and scoreDic.
                string score = PlayerPrefs.GetString(ABCGDM.My.currentInputBookID + "_" + (i + 1));

                if (!string.IsNullOrEmpty(score))
                {
                    starScoreText.text = score;
                    scoreDic.Add(i + 1, int.Parse(score));
                }
                else
                {
                    starEffect.SetActive(false);
                }
            }

            if (createEnd != null)
            {
                createEnd();
            }
        }

        /// <summary>
        /// 放开书页
        /// </summary>
        /// <param name="tweenBack"></param>
        /// <param name="flipEnd"></param>
        /// <param name="ButtonInput"></param>
        public void ReleasePage(System.Action<int> tweenBack, System.Action flipEnd, bool ButtonInput = false)
        {
            // A release with no drag under way does nothing. Otherwise the page tweens back to
            // where it started or forward to finish the turn.
            hasChange = false;

            if (pageDragging)
            {
                pageDragging = false;

                // The page falls back if the touch point c is released nearer to the corner the
                // drag came from. That means the right corner for a right-to-left drag and the
                // left corner for a left-to-right drag.
                float distanceToLeft = Vector2.Distance(c, ebl);
                float distanceToRight = Vector2.Distance(c, ebr);

                if (distanceToRight < distanceToLeft && mode == FlipMode.RightToLeft)
                {
                    TweenBack(tweenBack);
                }
                else if (distanceToRight > distanceToLeft && mode == FlipMode.LeftToRight)
                {
                    TweenBack(tweenBack);
                }
                else
                {
                    // Equal distances, or a mode that does not match either test, finish the turn
                    // forward.
                    TweenForward(flipEnd);
                }
            }

        }

        /// <summary>
        /// 获取当期资源号的信息
        /// </summary>
        /// <param name="action"></param>
        /// <returns></returns>
        public IEnumerator GetCurrentSprite(Action<Sprite> action)
        {
            // The page number is read once, when the call is made. A later page change does not
            // redirect a wait already running, and the wait lasts until that page's sprite is in
            // spriteDic.
            int number = ABCGDM.My.CurrentChooseNumber;

            while (!spriteDic.ContainsKey(number))
            {
                yield return null;
            }

            if (action != null)
            {
                action(spriteDic[number]);
            }
        }

        /// <summary>
        /// 获取资源号的下一个或者前一个信息
        /// </summary>
        /// <param name="count"></param>
        /// <param name="action"></param>
        /// <returns></returns>
        public IEnumerator GetNextSprite(int count, Action<Sprite> action)
        {
            // count is added to the current page. DragPage passes +1 or -1 for a neighbour page,
            // and ChooseStar passes 0 after it has already moved the current page.
            int number = ABCGDM.My.CurrentChooseNumber + count;

            while (!spriteDic.ContainsKey(number))
            {
                yield return null;
            }

            if (action != null)
            {
                action(spriteDic[number]);
            }
        }

        /// <summary>
        /// 获取现在选中的资源号对应的音源
        /// </summary>
        /// <param name="action"></param>
        /// <returns></returns>
        public IEnumerator GetCurrentAudioClip(Action<AudioClip> action)
        {
            // Polls audioDic each frame until the current page's clip is present, then hands the
            // clip to the callback.
            int number = ABCGDM.My.CurrentChooseNumber;

            while (!audioDic.ContainsKey(number))
            {
                yield return null;
            }

            if (action != null)
            {
                action(audioDic[number]);
            }
        }

        /// <summary>
        /// 开始歌词变色播放
        /// </summary>
        private void StartPlay()
        {
            // Restarts the highlight from the first word. IsChangeColor picks the change up on the
            // next Update.
            ChangeColor = true;
            wordIndex = 0;
        }

        /// <summary>
        /// 標記歌詞改變
        /// </summary>
        public void IsChangeColor()
        {
            // Highlights at most one new word per frame. It moves to the next word once the audio
            // position, in milliseconds, passes that word's cue_start_ms.
            if (ChangeColor)
            {
                if (words != null && wordIndex < words.Count)
                {
                    // cue_start_ms is parsed from text each time. For example, a cue of "1500" is
                    // highlighted once the audio reaches 1.6 s, which is 1600 ms.
                    if (float.Parse(words[wordIndex].cue_start_ms) < GetAudioClipTime())
                    {
                        AnswerString = string.Empty;

                        // Rebuilds the whole line. Only the word at wordIndex is wrapped in the
                        // ShowCurrent color tags, and every word is followed by a space.
                        for (int i = 0; i < words.Count; i++)
                        {
                            if (i == wordIndex)
                            {
                                AnswerString += ShowCurrent[0] + words[i].word_text + ShowCurrent[1] + " ";
                            }
                            else
                            {
                                AnswerString += words[i].word_text + " ";
                            }
                        }

                        wordIndex++;

                        // After the last word, PrepareStop waits for the audio to end. The branch
                        // below then rewrites the text with no highlight.
                        if (wordIndex == words.Count)
                        {
                            PrepareStop = true;
                        }

                        GM.My.GetOrAddComponent<Text>("Text_BookDetal").text = AnswerString;
                    }
                }
                else if (!audioPlayerSign.audioSource.isPlaying && PrepareStop)
                {
                    // Runs once after playback stops. Moving wordIndex past words.Count and
                    // clearing PrepareStop keeps both branches from running again until StartPlay
                    // resets them.
                    AnswerString = string.Empty;
                    for (int i = 0; i < words.Count; i++)
                    {
                        AnswerString += words[i].word_text + " ";
                    }

                    GM.My.GetOrAddComponent<Text>("Text_BookDetal").text = AnswerString;

                    wordIndex++;
                    PrepareStop = false;
                }
            }
        }

        /// <summary>
        /// 获取现在的音源时间
        /// </summary>
        /// <returns></returns>
        public float GetAudioClipTime()
        {
            // Converts AudioSource.time from seconds to milliseconds, the unit of the lyric cues.
            return audioPlayerSign.audioSource.time * 1000;
        }

        /// <summary>
        /// 进行拉拽的操作
        /// </summary>
        /// <param name="dragCount"></param>
        public void DragPage(int dragCount)
        {
            // Audio and lyrics stop as soon as a drag starts. The drag direction is stored in
            // currentDragCount so DragEnd's flip callback can move the page by the same amount.
            uiFunctionLyrics.PauseLyrics();
            uiFunctionAudio.StopAudio();

            ABCGDM.My.currentDragCount = dragCount;

            // On a forward drag, the turning image shows the next page's sprite, the book text
            // shows the next page and the turning text shows the current page.
            if (dragCount > 0)
            {
                StartCoroutine(GetNextSprite(dragCount, (Sprite s) =>
                {
                    uiFunctionEffect.CutImage(turnImage, s);
                }));

                // bookpages is zero-based, so CurrentChooseNumber - 1 + dragCount is the neighbour
                // page. On page 2 dragging forward, that is index 2, which is page 3.
                bookDetal.text = ABCGDM.My.currentBookInfo.data.bookpages[ABCGDM.My.CurrentChooseNumber - 1 + dragCount].page_content.Replace("\r", string.Empty).Replace("\r\n", string.Empty).Replace("\n", string.Empty);
                turnDetal.text = ABCGDM.My.currentBookInfo.data.bookpages[ABCGDM.My.CurrentChooseNumber - 1].page_content.Replace("\r", string.Empty).Replace("\r\n", string.Empty).Replace("\n", string.Empty);
            }
            else
            {
                // On a backward drag, the turning image keeps the current page and the book image
                // receives the previous page. The turning text shows the previous page's content.
                StartCoroutine(GetCurrentSprite((Sprite s) =>
                {
                    uiFunctionEffect.CutImage(turnImage, s);
                }));

                StartCoroutine(GetNextSprite(dragCount, (Sprite s) =>
                {
                    uiFunctionEffect.CutImage(bookIamge, s);
                }));

                turnDetal.text = ABCGDM.My.currentBookInfo.data.bookpages[ABCGDM.My.CurrentChooseNumber - 1 + dragCount].page_content.Replace("\r", string.Empty).Replace("\r\n", string.Empty).Replace("\n", string.Empty);
            }
        }

        /// <summary>
        /// 选中星星并进行初始化操作
        /// </summary>
        public IEnumerator StarChoose()
        {
            // Loads the current page's clip, sprite and lyrics at the same time. Each completion
            // sets its own flag, and playback waits until all three flags are set.
            AudioClip audioClip = null;
            Sprite sprite = null;

            bool isAudio = false;
            bool isSprite = false;
            bool isJson = false;

            // The sprite callback also sizes the book image and writes the page text, so the page
            // is shown before audio starts.
            StartCoroutine(GetCurrentAudioClip((AudioClip a) =>
            {
                audioClip = a;
                isAudio = true;
            }));

            StartCoroutine(GetCurrentSprite((Sprite s) =>
            {
                sprite = s;
                isSprite = true;
                SetSpriteSize(bookIamge.gameObject, sprite);
                bookDetal.text = ABCGDM.My.currentBookInfo.data.bookpages[ABCGDM.My.CurrentChooseNumber - 1].page_content.Replace("\r", string.Empty).Replace("\r\n", string.Empty).Replace("\n", string.Empty);
            }));

            if (GARTARIX.My.IsHaveJson(int.Parse(ABCGDM.My.currentInputBookID)))
            {
                StartCoroutine(GARTARIX.My.GetZipJson((LyricsRoot LyricsRoot) =>
                {
                    // The lyrics are indexed by the one-based page number; a page without them is left as it is.
                    if (LyricsRoot != null && LyricsRoot.pages != null && LyricsRoot.pages.Count > ABCGDM.My.CurrentChooseNumber
                        && LyricsRoot.pages[ABCGDM.My.CurrentChooseNumber].sections != null && LyricsRoot.pages[ABCGDM.My.CurrentChooseNumber].sections.Count > 0)
                    {
                        uiFunctionLyrics.PlayLyrics(LyricsRoot.pages[ABCGDM.My.CurrentChooseNumber].sections[0].words);
                    }

                    isJson = true;
                }));
            }
            else
            {
                isJson = true;
            }

            // Blocks for as long as any one asset is missing. A book without lyrics JSON sets
            // isJson at once, so it waits only for audio and sprite.
            while (!isAudio || !isSprite || !isJson)
            {
                yield return null;
            }

            // The five callbacks only swap the play button between the play and pause sprites. The
            // first three set play and the last two set pause.
            audioPlayerSign.PlayOrPause(audioClip, () =>
            {
                this.playButton.sprite = ABCGDM.My.play;
            }, () =>
            {
                this.playButton.sprite = ABCGDM.My.play;
            }, () =>
            {
                this.playButton.sprite = ABCGDM.My.play;
            }, () =>
            {
                this.playButton.sprite = ABCGDM.My.pause;
            }, () =>
            {
                this.playButton.sprite = ABCGDM.My.pause;
            });
        }

        /// <summary>
        /// 通过按钮进行选中操作
        /// </summary>
        /// <param name="star"></param>
        /// <param name="number"></param>
        public void ChooseStar(GameObject star, int number)
        {
            // Choosing the page already shown does nothing, which also absorbs a TurnPage clamped
            // at the first or last page.
            if (ABCGDM.My.CurrentChooseNumber == number)
            {
                return;
            }

            // The mask stays up from here until the flip callback below finishes, so no other
            // input reaches the book mid-turn.
            uiFunctionPBPop.SetMark(mask, true);

            ABCGDM.My.PlayAudio("paperturn");
            uiFunctionAudio.StopAudio();
            uiFunctionLyrics.PauseLyrics();

            ABCGDM.My.CurrentChooseNumber = number;

            if (star != null)
            {
                uiFunctionEffect.ChooseStar(star);
            }

            ABCGDM.My.currentLyricsIndex = 0;

            currentNumber.text = ABCGDM.My.CurrentChooseNumber.ToString();

            // A positive difference from ABCGDM.My.LastChooseNumber takes the forward branch. Zero
            // or a negative difference takes the other branch, which loads both page images from
            // the newly chosen page.
            int mark = ABCGDM.My.CurrentChooseNumber - ABCGDM.My.LastChooseNumber;

            if (mark > 0)
            {
                StartCoroutine(GetNextSprite(0, (Sprite s) =>
                {
                    uiFunctionEffect.CutImage(turnImage, s);
                }));

                bookDetal.text = ABCGDM.My.currentBookInfo.data.bookpages[ABCGDM.My.CurrentChooseNumber - 1].page_content.Replace("\r", string.Empty).Replace("\r\n", string.Empty).Replace("\n", string.Empty);
                turnDetal.text = ABCGDM.My.currentBookInfo.data.bookpages[ABCGDM.My.CurrentChooseNumber - 1].page_content.Replace("\r", string.Empty).Replace("\r\n", string.Empty).Replace("\n", string.Empty);
            }
            else
            {
                StartCoroutine(GetCurrentSprite((Sprite s) =>
                {
                    uiFunctionEffect.CutImage(turnImage, s);
                }));

                StartCoroutine(GetNextSprite(0, (Sprite s) =>
                {
                    uiFunctionEffect.CutImage(bookIamge, s);
                }));

                turnDetal.text = ABCGDM.My.currentBookInfo.data.bookpages[ABCGDM.My.CurrentChooseNumber - 1].page_content.Replace("\r", string.Empty).Replace("\r\n", string.Empty).Replace("\n", string.Empty);
            }

            // The new page's audio, image, text and lyrics are applied only after autoFlip
            // finishes the turn animation. The mask is dropped there as well.
            autoFlip.FlipPage(null, () =>
            {
                StartCoroutine(GetCurrentAudioClip((AudioClip a) =>
                {
                    uiFunctionAudio.CutAudio(a);
                }));

                StartCoroutine(GetCurrentSprite((Sprite s) =>
                {
                    uiFunctionEffect.CutImage(bookIamge, s);
                    bookDetal.text = ABCGDM.My.currentBookInfo.data.bookpages[ABCGDM.My.CurrentChooseNumber - 1].page_content.Replace("\r", string.Empty).Replace("\r\n", string.Empty).Replace("\n", string.Empty);
                }));

                // The lyrics guard needs pages.Count greater than the page number and a non-empty
                // sections list. Only the first section's words are played.
                if (lyricsRoot != null && lyricsRoot.pages != null && lyricsRoot.pages.Count > ABCGDM.My.CurrentChooseNumber
                    && lyricsRoot.pages[ABCGDM.My.CurrentChooseNumber].sections != null && lyricsRoot.pages[ABCGDM.My.CurrentChooseNumber].sections.Count > 0)
                {
                    uiFunctionLyrics.PlayLyrics(lyricsRoot.pages[ABCGDM.My.CurrentChooseNumber].sections[0].words);
                }

                uiFunctionPBPop.SetMark(mask, false);
            });
        }

        /// <summary>
        /// 播放真值特效
        /// </summary>
        /// <param name="score"></param>
        /// <returns></returns>
        public GameObject ScoreEffect(float score, System.Action moveEnd, Action scaleEnd)
        {
            // Creates the score effect under canvel and sends it toward the current page's star
            // highlight. In full-screen mode it goes to the CenterPos object instead, and the
            // star's highlight is switched on so the score can be seen later.
            GameObject g = uiFunctionEffect.CreateScoreEffect(canvel, score);

            int mark = ABCGDM.My.CurrentChooseNumber;

            GameObject endPos = null;

            //进行判断是不是这一个星星没有选中
            if (currentMode == DisplayMode.FullScreen)
            {
                // starEffects is indexed by page minus one, so the stars must already exist when a
                // score is shown.
                endPos = GM.My.GetGameObject("CenterPos");
                starEffects[mark - 1].SetActive(true);
            }
            else
            {
                endPos = starEffects[mark - 1];
            }

            uiFunctionEffect.PlayScoreEffect(g, endPos, moveEnd, scaleEnd);

            return g;
        }

        public void TurnPage(bool isLeft)
        {
            // Moves one page left or right, clamped by GetNextNumber. It passes the matching star
            // when one exists, or null when there is none, for example because the stars were
            // never built.
            int gotoNumber = 0;

            if (isLeft)
            {
                // On page 1 going left, GetNextNumber returns 1. ChooseStar then sees the same
                // page and returns without turning.
                gotoNumber = GetNextNumber(-1);
            }
            else
            {
                gotoNumber = GetNextNumber(+1);
            }

            if (stars != null && stars.Count > gotoNumber - 1)
            {
                ChooseStar(stars[gotoNumber - 1], gotoNumber);
            }
            else
            {
                ChooseStar(null, gotoNumber);
            }
        }

        public void DragEnd()
        {
            // The first callback handles a page that falls back. It receives 1 after a
            // right-to-left drag, which restores the book text, and -1 after a left-to-right drag,
            // which restores the book image.
            ReleasePage((int i) =>
            {
                if (i > 0)
                {
                    bookDetal.text = ABCGDM.My.currentBookInfo.data.bookpages[ABCGDM.My.CurrentChooseNumber - 1].page_content.Replace("\r", string.Empty).Replace("\r\n", string.Empty).Replace("\n", string.Empty);
                }
                else
                {
                    StartCoroutine(GetCurrentSprite((Sprite s) =>
                    {
                        uiFunctionEffect.CutImage(bookIamge, s);
                    }));
                }
            }, () =>
            {
                // The flip callback applies the move stored by DragPage. A forward drag from page
                // 3 lands on page 4, and the star, image, text, audio and lyrics are then
                // refreshed for that page.
                ABCGDM.My.CurrentChooseNumber += ABCGDM.My.currentDragCount;

                ABCGDM.My.currentLyricsIndex = 0;

                currentNumber.text = ABCGDM.My.CurrentChooseNumber.ToString();

                // The star is highlighted only if a star exists for the new page.
                if (stars != null && stars.Count > ABCGDM.My.CurrentChooseNumber - 1)
                {
                    uiFunctionEffect.ChooseStar(stars[ABCGDM.My.CurrentChooseNumber - 1]);
                }

                ABCGDM.My.PlayAudio("paperturn");

                StartCoroutine(GetCurrentSprite((Sprite s) =>
                {
                    uiFunctionEffect.CutImage(bookIamge, s);
                }));

                bookDetal.text = ABCGDM.My.currentBookInfo.data.bookpages[ABCGDM.My.CurrentChooseNumber - 1].page_content.Replace("\r", string.Empty).Replace("\r\n", string.Empty).Replace("\n", string.Empty);

                StartCoroutine(GetCurrentAudioClip((AudioClip a) =>
                {
                    uiFunctionAudio.CutAudio(a);
                }));

                if (lyricsRoot != null && lyricsRoot.pages != null && lyricsRoot.pages.Count > ABCGDM.My.CurrentChooseNumber
                    && lyricsRoot.pages[ABCGDM.My.CurrentChooseNumber].sections != null && lyricsRoot.pages[ABCGDM.My.CurrentChooseNumber].sections.Count > 0)
                {
                    uiFunctionLyrics.PlayLyrics(lyricsRoot.pages[ABCGDM.My.CurrentChooseNumber].sections[0].words);
                }
            }, false);
        }

        public void CutAudio()
        {
            // Waits for the current page's clip, passes it to uiFunctionAudio.CutAudio, then
            // restarts the lyrics when the page has any.
            StartCoroutine(GetCurrentAudioClip((AudioClip s) =>
            {
                uiFunctionAudio.CutAudio(s);

                if (lyricsRoot != null && lyricsRoot.pages != null && lyricsRoot.pages.Count > ABCGDM.My.CurrentChooseNumber
                       && lyricsRoot.pages[ABCGDM.My.CurrentChooseNumber].sections != null && lyricsRoot.pages[ABCGDM.My.CurrentChooseNumber].sections.Count > 0)
                {
                    uiFunctionLyrics.PlayLyrics(lyricsRoot.pages[ABCGDM.My.CurrentChooseNumber].sections[0].words);
                }
            }));
        }

        public void ContinueAudio()
        {
            // Resumes the current audio and replays the current page's lyrics when they exist.
            uiFunctionAudio.ContinueAudio();

            if (lyricsRoot != null && lyricsRoot.pages != null && lyricsRoot.pages.Count > ABCGDM.My.CurrentChooseNumber
                && lyricsRoot.pages[ABCGDM.My.CurrentChooseNumber].sections != null && lyricsRoot.pages[ABCGDM.My.CurrentChooseNumber].sections.Count > 0)
            {
                uiFunctionLyrics.PlayLyrics(lyricsRoot.pages[ABCGDM.My.CurrentChooseNumber].sections[0].words);
            }
        }

        public void PauseAudio()
        {
            // Pauses both the audio and the lyric display together, so they stay in step.
            audioPlayerSign.Pause();
            uiFunctionLyrics.PauseLyrics();
        }

        public void StarRecord()
        {
            // StopCoroutine with a name stops only coroutines started with the same string.
            // StopRecord starts StopRecordIEnumerator that way, so a new recording cancels a stop
            // still waiting on its result.
            isRecording = true;

            StopCoroutine("StopRecordIEnumerator");

            PauseAudio();

            GARTARIX.My.StarRecord(recordButton, recordPop);
        }

        public void StopRecord()
        {
            // Started by name so that StarRecord can cancel it by the same name.
            StartCoroutine("StopRecordIEnumerator");
        }

        public void RecordUnusualEnd()
        {
            GARTARIX.My.RecordUnusualEnd(recordButton, recordPop);
        }

        private IEnumerator StopRecordIEnumerator()
        {
            // Waits for GARTARIX.My.StopRecord to report. On success, the new score is applied to
            // the current page; in every case, the push button is checked afterwards.
            isRecording = false;

            bool isCom = false;
            GameObject _gameObject = null;

            bool isSuccess = false;
            int score = 0;
            string savePath = null;
            Exception exception = null;

            GARTARIX.My.StopRecord(recordButton, recordPop, (bool _isSuccess, int _score, string _savePath, Exception _exception) =>
            {
                isCom = true;
                isSuccess = _isSuccess;
                score = _score;
                savePath = _savePath;
                exception = _exception;
            });

            //等待录音结束
            while (!isCom)
            {
                // Polls each frame until the callback sets isCom. A callback that never fires
                // leaves this coroutine waiting.
                yield return null;
            }

            if (isSuccess)
            {
                ABCGDM.My.currentLyricsIndex = 0;

                audioPlayerSign.Stop();

                ABCGDM.My.SaveRecordPath(ABCGDM.My.CurrentChooseNumber.ToString(), savePath);

                _gameObject = ScoreEffect(score, null, null);

                // Keeps only the better score. With 80 stored and 75 scored, the dictionary keeps
                // 80, yet PlayerPrefs and the star text are still rewritten with 80 below.
                if (scoreDic.ContainsKey(ABCGDM.My.CurrentChooseNumber))
                {
                    if (scoreDic[ABCGDM.My.CurrentChooseNumber] < score)
                    {
                        scoreDic.Remove(ABCGDM.My.CurrentChooseNumber);
                        scoreDic.Add(ABCGDM.My.CurrentChooseNumber, score);
                    }
                }
                else
                {
                    scoreDic.Add(ABCGDM.My.CurrentChooseNumber, score);
                }

                // Uses the same "<bookID>_<page>" key that CreateStar reads, so the best score
                // comes back on the next visit.
                PlayerPrefs.SetString((ABCGDM.My.currentInputBookID).ToString() + "_" + (ABCGDM.My.CurrentChooseNumber).ToString(), scoreDic[ABCGDM.My.CurrentChooseNumber].ToString());

                starScores[ABCGDM.My.CurrentChooseNumber - 1].text = scoreDic[ABCGDM.My.CurrentChooseNumber].ToString();
            }

            // Once every page has a score, the push button appears and the view returns to common
            // mode. This runs even when the recording failed.
            if (scoreDic.Count == ABCGDM.My.maxNumber)
            {
                pushButton.SetActive(true);
                ChangeToCommonMode();
            }

            if (_gameObject != null)
            {
                // The effect's AudioSource is enabled only after its volume is set from
                // ABCGDM.My.AudioSwitchValue.
                AudioSource a = _gameObject.GetComponent<AudioSource>();
                a.volume = (float)ABCGDM.My.AudioSwitchValue;
                a.enabled = true;
            }
        }

        public IEnumerator CloseMask()
        {
            // Keeps the mask up for 0.1 s after Init before hiding it.
            yield return new WaitForSeconds(0.1f);

            mask.SetActive(false);
        }

        public void PushScore()
        {
            // Audio and lyrics stop before logicFunction.PushScore runs. When it completes, the
            // book id is recorded and LibraryScene is loaded.
            uiFunctionAudio.StopAudio();
            uiFunctionLyrics.PauseLyrics();

            StartCoroutine(logicFunction.PushScore(()=> {
                ABCGDM.My.haveBookid = int.Parse(ABCGDM.My.currentInputBookID);
                GM.My.LoadNextScene("LibraryScene");
            }));
        }

        public void ButtonPlayOrStop()
        {
            TalkingDataPlugin.TrackEventWithLabel("TDEvent_book_play","default");

            // Pauses while playing. Otherwise it resumes if audioPlayerSign.isFristStart is set,
            // and fetches and plays the current clip again if it is not.
            if (audioPlayerSign.isPlaying)
            {
                PictureBookManager.My.PauseAudio();
            }
            else
            {
                if (audioPlayerSign.isFristStart)
                {
                    PictureBookManager.My.ContinueAudio();
                }
                else
                {
                    PictureBookManager.My.CutAudio();
                }
            }
        }

        public void ButtonPushGrade()
        {
            TalkingDataPlugin.TrackEventWithLabel("TDEvent_book_submitGrades", "default");

            PushScore();
        }
        #endregion

        #region BookController
        /// <summary>
        /// The two end corners in BookPanel local space, as set up by InitBookControllerStart.
        /// </summary>
        public Vector3 EndBottomLeft
        {
            get { return ebl; }
        }
        public Vector3 EndBottomRight
        {
            get { return ebr; }
        }
        public float Height
        {
            get { return BookPanel.rect.height; }
        }

        public void InitBookControllerStart()
        {
            // Appends maxNumber copies of bookPages[0]. The inspector list must therefore hold at
            // least one sprite, and the drag code can index bookPages by page number without
            // running off the end.
            for (int i = 0; i < ABCGDM.My.maxNumber; i++)
            {
                bookPages.Add(bookPages[0]);
            }

            // canvas.scaleFactor converts the panel's rect size into screen pixels. Without a
            // canvas, the factor stays 1.
            float scale = 1f;
            if (canvas)
            {
                scale = canvas.scaleFactor;
            }

            // Each page is half the panel width minus one pixel. A 1001-pixel-wide panel at scale
            // 1 gives 500-pixel pages.
            float pageWidth = ((BookPanel.rect.width * scale) - 1.0f) / 2.0f;
            float pageHeight = (BookPanel.rect.height * scale);
            Left.gameObject.SetActive(false);
            Right.gameObject.SetActive(false);

            Vector3 pageSize = BookPanel.transform.position + new Vector3(0.0f, -pageHeight / 2);
            // sb is the bottom of the spine and st is its top. ebr and ebl are the bottom outer
            // corners, all converted into BookPanel local space.
            sb = transformPoint(pageSize);

            Vector3 right = BookPanel.transform.position + new Vector3(pageWidth, -pageHeight / 2);
            ebr = transformPoint(right);

            Vector3 left = BookPanel.transform.position + new Vector3(-pageWidth, -pageHeight / 2);
            ebl = transformPoint(left);

            Vector3 corner = BookPanel.transform.position + new Vector3(0.0f, pageHeight / 2);
            st = transformPoint(corner);

            // radius1 is the page width measured from the spine bottom. radius2 is the page
            // diagonal in unscaled units. Calc_C_Position uses both to keep the dragged corner on
            // the page.
            radius1 = Vector2.Distance(sb, ebr);

            float pow1 = pageWidth / scale;
            float pow2 = pageHeight / scale;
            radius2 = Mathf.Sqrt(pow1 * pow1 + pow2 * pow2);

            // The clipping and shadow images are made taller than a page by multiples of its
            // width, so their rotated rectangles still cover the page at steep angles.
            ClippingPlane.rectTransform.sizeDelta = new Vector2(pow1 * 2, pow2 + (pow1 * 2));
            Shadow.rectTransform.sizeDelta = new Vector2(pow1, pow2 + (pow1 * 0.6f));
            ShadowLTR.rectTransform.sizeDelta = new Vector2(pow1, pow2 + (pow1 * 0.6f));
            NextPageClip.rectTransform.sizeDelta = new Vector2(pow1, pow2 + (pow1 * 0.6f));
        }

        public void UpdateBookController()
        {
            // The page follows the pointer only while a drag is in progress and interaction is
            // enabled.
            if (pageDragging && interactable)
                UpdateBook();
        }

        public Vector3 transformPoint(Vector3 global)
        {
            // Converts a world point into BookPanel local space. Returning through a Vector2 drops
            // z to zero.
            Vector2 ret = BookPanel.InverseTransformPoint(global);
            return ret;
        }

        public void UpdateBook()
        {
            // Eases f toward the mouse. At 60 frames per second, the factor is about 0.17, so the
            // page closes about a sixth of the gap each frame.
            f = Vector3.Lerp(f, transformPoint(Input.mousePosition), Time.deltaTime * 10);
            if (mode == FlipMode.RightToLeft)
                UpdateBookRTLToPoint(f);
            else
                UpdateBookLTRToPoint(f);
        }

        public void UpdateBookLTRToPoint(Vector3 followLocation)
        {
            // The reparenting order matters. Pages are first detached to their base parents, then
            // placed, then moved under the clipping planes, and SetAsFirstSibling keeps the
            // revealed page drawn beneath the turning one.
            mode = FlipMode.LeftToRight;
            f = followLocation;
            ShadowLTR.transform.SetParent(ClippingPlane.transform, true);
            ShadowLTR.transform.localPosition = new Vector3(0, 0, 0);
            ShadowLTR.transform.localEulerAngles = new Vector3(0, 0, 0);

            Left.transform.SetParent(ClippingPlane.transform, true);
            Right.transform.SetParent(BookPanel.transform, true);

            LeftNext.transform.SetParent(BookPanel.transform, true);

            // c is the constrained corner. Calc_T0_T1_Angle returns the fold angle and the point
            // t1 where the clipping planes are anchored.
            c = Calc_C_Position(followLocation);
            Vector3 t1;
            float clipAngle = Calc_T0_T1_Angle(c, ebl, out t1);
            // A negative angle is lifted by 180 degrees, so -30 becomes 150 before the -90
            // rotation offset is applied.
            if (clipAngle < 0)
                clipAngle += 180;
            ClippingPlane.transform.eulerAngles = new Vector3(0, 0, clipAngle - 90);
            ClippingPlane.transform.position = BookPanel.TransformPoint(t1);

            // The turning page sits at c and is rotated along the line from c to t1, minus 180
            // degrees so that it faces the left side.
            Left.transform.position = BookPanel.TransformPoint(c);
            var dy = t1.y - c.y;
            var dx = t1.x - c.x;
            var angle = Mathf.Atan2(dy, dx) * Mathf.Rad2Deg;
            Left.transform.eulerAngles = new Vector3(0, 0, (angle - 180));

            NextPageClip.transform.eulerAngles = new Vector3(0, 0, clipAngle - 90);
            NextPageClip.transform.position = BookPanel.TransformPoint(t1);

            LeftNext.transform.SetParent(NextPageClip.transform, true);
            Right.transform.SetParent(ClippingPlane.transform, true);
            Right.transform.SetAsFirstSibling();

            ShadowLTR.rectTransform.SetParent(Left.rectTransform, true);
        }
        public void UpdateBookRTLToPoint(Vector3 followLocation)
        {
            mode = FlipMode.RightToLeft;
            f = followLocation;
            Shadow.transform.SetParent(ClippingPlane.transform, true);
            Shadow.transform.localPosition = new Vector3(0, 0, 0);
            Shadow.transform.localEulerAngles = new Vector3(0, 0, 0);

            Right.transform.SetParent(ClippingPlane.transform, true);
            Left.transform.SetParent(BookPanel.transform, true);

            RightNext.transform.SetParent(BookPanel.transform, true);

            c = Calc_C_Position(followLocation);
            Vector3 t1;
            float clipAngle = Calc_T0_T1_Angle(c, ebr, out t1);
            // For right-to-left turns, an angle of -90 or more is lowered by 180 degrees. For
            // example, 30 becomes -150 before the +90 rotation offset is applied.
            if (clipAngle >= -90)
                clipAngle -= 180;

            // The pivot is reset on every update because the left-to-right path uses the mirrored
            // pivot.
            ClippingPlane.rectTransform.pivot = new Vector2(1, 0.35f);
            ClippingPlane.transform.eulerAngles = new Vector3(0, 0, clipAngle + 90);
            ClippingPlane.transform.position = BookPanel.TransformPoint(t1);

            Right.transform.position = BookPanel.TransformPoint(c);
            var dy = t1.y - c.y;
            var dx = t1.x - c.x;
            var angle = Mathf.Atan2(dy, dx) * Mathf.Rad2Deg;
            Right.transform.eulerAngles = new Vector3(0, 0, angle);

            NextPageClip.transform.eulerAngles = new Vector3(0, 0, clipAngle + 90);
            NextPageClip.transform.position = BookPanel.TransformPoint(t1);

            RightNext.transform.SetParent(NextPageClip.transform, true);
            Left.transform.SetParent(ClippingPlane.transform, true);
            Left.transform.SetAsFirstSibling();

            Shadow.rectTransform.SetParent(Right.rectTransform, true);
        }
        /// <summary>
        /// Keeps t1's x from crossing the spine. If sb.x lies between corner.x and t1, sb.x is
        /// returned; otherwise t1 is returned unchanged.
        /// </summary>
        float normalizeT1X(float t1, Vector3 corner, Vector3 sb)
        {

            if (t1 > sb.x && sb.x > corner.x)
                return sb.x;

            if (t1 < sb.x && sb.x < corner.x)
                return sb.x;

            return t1;
        }

        Vector3 Calc_C_Position(Vector3 followLocation)
        {
            // Clamps the follow point in two steps. First it must stay within radius1 of the spine
            // bottom, then within radius2 of the spine top, so the corner cannot pull the page
            // longer than it is.
            f = followLocation;
            Vector3 c;
            var dy = f.y - sb.y;
            var dx = f.x - sb.x;
            var angle = Mathf.Atan2(dy, dx);
            var eb = new Vector3(radius1 * Mathf.Cos(angle), radius1 * Mathf.Sin(angle), 0) + sb;
            var dis = Vector2.Distance(f, sb);
            // A point farther than radius1 is projected onto that circle along the same angle.
            // With radius1 300 and the pointer 400 away, c ends up 300 away in the pointer's
            // direction.
            if (dis < radius1)
                c = f;
            else
                c = eb;
            var dy1 = c.y - st.y;
            var dx1 = c.x - st.x;
            var angle1 = Mathf.Atan2(dy1, dx1);
            var f1 = new Vector3(radius2 * Mathf.Cos(angle1), radius2 * Mathf.Sin(angle1), 0) + st;
            var dis1 = Vector2.Distance(c, st);
            if (dis1 > radius2)
                c = f1;
            return c;
        }

        public void DragRightPageToPoint(Vector3 point)
        {
            // Left shows the back of the turning page and Right shows the page underneath. Both
            // start at RightNext's position, unrotated, before the first geometry update.
            pageDragging = true;
            mode = FlipMode.RightToLeft;
            f = point;
            NextPageClip.rectTransform.pivot = new Vector2(0, 0.12f);
            ClippingPlane.rectTransform.pivot = new Vector2(1, 0.35f);

            Left.gameObject.SetActive(true);
            Left.rectTransform.pivot = new Vector2(0, 0f);
            Left.transform.position = RightNext.transform.position;
            Left.transform.eulerAngles = new Vector3(0, 0, 0);
            // bookPages is zero-based, so index CurrentChooseNumber is the next page. Past the
            // book's end, background is used instead. On page 8 of 8, Left, Right and RightNext
            // all show the background.
            Left.sprite = ABCGDM.My.CurrentChooseNumber < ABCGDM.My.maxNumber ? bookPages[ABCGDM.My.CurrentChooseNumber] : background;
            Left.transform.SetAsFirstSibling();

            Right.gameObject.SetActive(true);
            Right.transform.position = RightNext.transform.position;
            Right.transform.eulerAngles = new Vector3(0, 0, 0);
            Right.sprite = ABCGDM.My.CurrentChooseNumber < ABCGDM.My.maxNumber - 1 ? bookPages[ABCGDM.My.CurrentChooseNumber + 1] : background;
            RightNext.sprite = ABCGDM.My.CurrentChooseNumber < ABCGDM.My.maxNumber - 2 ? bookPages[ABCGDM.My.CurrentChooseNumber + 2] : background;
            LeftNext.transform.SetAsFirstSibling();

            if (enableShadowEffect)
                Shadow.gameObject.SetActive(true);

            UpdateBookRTLToPoint(f);
        }

        /// <summary>
        /// 向右翻书页
        /// </summary>
        public void OnMouseDragRightPage()
        {
            // No forward drag on the last page. The left hot spot is hidden so that only one drag
            // runs at a time, and TweenTo or TweenBack re-enables it.
            if (interactable && ABCGDM.My.CurrentChooseNumber != ABCGDM.My.maxNumber)//已经关闭交互的一场
            {
                GM.My.GetGameObject("LeftHotSpot").SetActive(false);
                DragRightPageToPoint(transformPoint(Input.mousePosition));

                PictureBookManager.My.DragPage(1);
            }
        }


        public void DragLeftPageToPoint(Vector3 point)
        {
            pageDragging = true;
            mode = FlipMode.LeftToRight;
            f = point;
            NextPageClip.rectTransform.pivot = new Vector2(1, 0.12f);
            ClippingPlane.rectTransform.pivot = new Vector2(0, 0.35f);

            Right.gameObject.SetActive(true);
            Right.transform.position = LeftNext.transform.position;
            // Index CurrentChooseNumber - 1 is the current page. The two pages before it fill Left
            // and LeftNext, or background when they would fall before page 1.
            Right.sprite = bookPages[ABCGDM.My.CurrentChooseNumber - 1];
            Right.transform.eulerAngles = new Vector3(0, 0, 0);
            Right.transform.SetAsFirstSibling();

            Left.gameObject.SetActive(true);
            Left.rectTransform.pivot = new Vector2(1, 0);
            Left.transform.position = LeftNext.transform.position;
            Left.transform.eulerAngles = new Vector3(0, 0, 0);
            Left.sprite = ABCGDM.My.CurrentChooseNumber >= 2 ? bookPages[ABCGDM.My.CurrentChooseNumber - 2] : background;
            LeftNext.sprite = ABCGDM.My.CurrentChooseNumber >= 3 ? bookPages[ABCGDM.My.CurrentChooseNumber - 3] : background;
            RightNext.transform.SetAsFirstSibling();

            if (enableShadowEffect)
                ShadowLTR.gameObject.SetActive(true);

            UpdateBookLTRToPoint(f);
        }

        /// <summary>
        /// 向左翻书页
        /// </summary>
        public void OnMouseDragLeftPage()
        {
            // No backward drag on page 1. The right hot spot is hidden for the duration of the
            // drag.
            if (interactable && ABCGDM.My.CurrentChooseNumber != 1)//已经关闭交互的一场
            {
                GM.My.GetGameObject("RightHotSpot").SetActive(false);
                DragLeftPageToPoint(transformPoint(Input.mousePosition));

                PictureBookManager.My.DragPage(-1);
            }
        }

        public void OnMouseRelease()
        {
            if (interactable)//已经关闭交互的一场
            {
                PictureBookManager.My.DragEnd();
            }
        }

        public void TweenForward(System.Action flipEnd)
        {
            TalkingDataPlugin.TrackEventWithLabel("TDEvent_book_pageTurning", "default");

            // A forward turn tweens the corner over 0.15 s to the far corner, which is the left
            // corner for right-to-left turns, and then calls Flip.
            if (mode == FlipMode.RightToLeft)
                currentCoroutine = StartCoroutine(TweenTo(ebl, 0.15f, () => { Flip(flipEnd); }));
            else
                currentCoroutine = StartCoroutine(TweenTo(ebr, 0.15f, () => { Flip(flipEnd); }));
        }

        void Flip(System.Action flipEnd)
        {
            // Setting the static ChangeColor re-arms the lyric highlight in IsChangeColor after
            // every completed turn.
            ChangeColor = true;

            LeftNext.transform.SetParent(BookPanel.transform, true);
            Left.transform.SetParent(BookPanel.transform, true);

            LeftNext.transform.SetParent(BookPanel.transform, true);
            Left.gameObject.SetActive(false);
            Right.gameObject.SetActive(false);
            Right.transform.SetParent(BookPanel.transform, true);
            RightNext.transform.SetParent(BookPanel.transform, true);

            Shadow.gameObject.SetActive(false);
            ShadowLTR.gameObject.SetActive(false);

            // OnFlip listeners run before flipEnd, so they see the page number from before
            // DragEnd's callback advances it.
            if (OnFlip != null)
                OnFlip.Invoke();

            if (flipEnd != null)
            {
                flipEnd();
            }

            // AutoFlip.isFlipping is cleared last, after both callbacks have run.
            AutoFlip.isFlipping = false;
        }


        public void TweenBack(System.Action<int> tweenBack)
        {
            // A cancelled turn tweens back to the corner it started from. Once there, the pages
            // return to the panel, are hidden, the drag state is cleared, and tweenBack receives
            // the direction.
            if (mode == FlipMode.RightToLeft)
                currentCoroutine = StartCoroutine(TweenTo(ebr, 0.15f,
                () =>
                {
                    RightNext.transform.SetParent(BookPanel.transform);
                    Right.transform.SetParent(BookPanel.transform);

                    Left.gameObject.SetActive(false);
                    Right.gameObject.SetActive(false);

                    pageDragging = false;

                    if (tweenBack != null)
                    {
                        tweenBack(1);
                    }
                    GM.My.GetGameObject("LeftHotSpot").SetActive(true);
                    GM.My.GetGameObject("RightHotSpot").SetActive(true);

                }
                ));
            else
                currentCoroutine = StartCoroutine(TweenTo(ebl, 0.15f,
                () =>
                {
                    LeftNext.transform.SetParent(BookPanel.transform);
                    Left.transform.SetParent(BookPanel.transform);

                    Left.gameObject.SetActive(false);
                    Right.gameObject.SetActive(false);

                    pageDragging = false;

                    if (tweenBack != null)
                    {
                        tweenBack(-1);
                    }
                    GM.My.GetGameObject("LeftHotSpot").SetActive(true);
                    GM.My.GetGameObject("RightHotSpot").SetActive(true);
                }
                ));
        }
        public IEnumerator TweenTo(Vector3 to, float duration, System.Action onFinish)
        {
            // The step count is the duration divided by 0.025 s and truncated. Each step moves f
            // by an equal share of the remaining distance.
            int steps = (int)(duration / 0.025f);
            Vector3 displacement = (to - f) / steps;
            // Only steps minus one moves run, so f stops one step short of the corner before
            // onFinish runs.
            for (int i = 0; i < steps - 1; i++)
            {
                if (mode == FlipMode.RightToLeft)
                    UpdateBookRTLToPoint(f + displacement);
                else
                    UpdateBookLTRToPoint(f + displacement);

                yield return new WaitForSeconds(0.025f);
            }

            if (onFinish != null)
                onFinish();

            // Both hot spots are re-enabled after onFinish, whichever direction the tween went.
            GM.My.GetGameObject("LeftHotSpot").SetActive(true);
            GM.My.GetGameObject("RightHotSpot").SetActive(true);
        }
        #endregion

        #region NewFunction
        /// <summary>
        /// 网络报告的选页方法
        /// </summary>
        /// <param name="Number"></param>
        /// <param name="values"></param>
        /// <returns></returns>
        public IEnumerable ButtonGradeChoose(int Number, params string[] values)
        {
            // Because this returns IEnumerable, its body runs only as the returned sequence is
            // enumerated. Any change of page pauses the audio and clears isStartPlay.
            if (assetNumber != Number)
            {
                audioPlayerSign.Pause();
                isStartPlay = false;
            }

            //将所有的星星闪烁关闭
            foreach (GameObject pictureBookButton in PictureBookManager.My.stars)
            {
                // Every star's first child is switched off, then only the chosen star's child is
                // switched on.
                pictureBookButton.transform.GetChild(0).gameObject.SetActive(false);
            }

            PictureBookManager.My.stars[Number - 1].transform.GetChild(0).gameObject.SetActive(true);

            forwardAssetNumber = assetNumber;
            // True when the chosen page lies before the current assetNumber. SetAssetNumber then
            // moves assetNumber to the chosen page.
            PageMoveToRight = Number < assetNumber;//是否是往右拖动

            //判断页面是否重复
            if (forwardAssetNumber != Number)
            {
                //关闭输入模块，防止误触
                GM.My.SetGameObjectSelfActive("Mask", true);

                //设置选中页
                SetAssetNumber(Number);

                //获取网络信息
                yield return StartCoroutine(GetGameAssets(GetterEnum.GradeAndPK));

                if (values.Length == 0)
                {
                    //播放页面切换音效
                    ABCGDM.My.PlayAudio("paperturn");

                    //页面销毁处理
                    ChangePage(Number, forwardAssetNumber);

                    //如果向右拖动
                    if (PageMoveToRight)
                    {
                        GM.My.GetOrAddComponent<Text>("Text_BookDetal1").text = ABCGDM.My.currentBookInfo.data.bookpages[Number - 1].page_content;

                        Sprite icon = GARTARIX.My.GetGradeSprite(forwardAssetNumber);

                        // On this branch, the sprite for the page being left is polled each frame
                        // until GARTARIX.My.GetGradeSprite returns it.
                        while (icon == null)
                        {
                            yield return null;
                            icon = GARTARIX.My.GetGradeSprite(forwardAssetNumber);
                        }

                        float high = icon.texture.height;
                        float width = icon.texture.width;

                        GM.My.GetOrAddComponent<Image>("Image_BookIcon1").sprite = icon;

                        float coefficient = 1f;//缩放系数

                        //计算图片的适配
                        for (int i = 0; i < 10; i++)
                        {
                            coefficient = 1f - (i * 0.1f);
                            if (width * coefficient < 400 && high * coefficient < 580)
                            {
                                break;
                            }
                        }

                        GM.My.GetOrAddComponent<RectTransform>("Image_BookIcon1").sizeDelta = new Vector2(width * coefficient, high * coefficient);

                        //等待设置具体延时
                        StartCoroutine(SetUpBookPanelDelayText());
                    }
                    //如果向左拖动
                    else
                    {
                        // On this branch, the text of the page being left is shown. The chosen
                        // page's sprite is read once, without waiting.
                        GM.My.GetOrAddComponent<Text>("Text_BookDetal1").text = ABCGDM.My.currentBookInfo.data.bookpages[forwardAssetNumber - 1].page_content;

                        Sprite icon = GARTARIX.My.GetGradeSprite(Number);

                        float high = icon.texture.height;
                        float width = icon.texture.width;

                        GM.My.GetOrAddComponent<Image>("Image_BookIcon1").sprite = icon;

                        float coefficient = 1f;//缩放系数

                        //计算图片的适配
                        for (int i = 0; i < 10; i++)
                        {
                            coefficient = 1f - (i * 0.1f);
                            if (width * coefficient < 400 && high * coefficient < 580)
                            {
                                break;
                            }
                        }
                        GM.My.GetOrAddComponent<RectTransform>("Image_BookIcon1").sizeDelta = new Vector2(width * coefficient, high * coefficient);

                        // The delay scales with the flip animation. For example, 30 frames at
                        // 0.016 s times 3 gives 1.44 s, passed as a string for
                        // SetUpBookPanelDelayImage to parse.
                        string delaytime = ((float)(GM.My.GetOrAddComponent<AutoFlip>("BookController").AnimationFramesCount) * Time.deltaTime * 3f).ToString();
                        //等待设置具体延时   
                        StartCoroutine(SetUpBookPanelDelayImage(delaytime));
                    }
                }
                else//如果values的个数不是0的话，就立刻更新
                {
                    // Any extra value skips the turn and refreshes the panel after 0.1 s.
                    StartCoroutine(SetUpBookPanelDelayImage("0.1"));
                }
            }

            // GM.My.SetAllInputIsOpen(true) runs whether or not the page changed.
            GM.My.SetAllInputIsOpen(true);
        }

        /// <summary>
        /// 在成绩表中点击播放或暂停按钮的方法
        /// </summary>
        /// <param name="getterEnum"></param>
        /// <param name="isAnswer"></param>
        /// <param name="answerNumber"></param>
        /// <returns></returns>
        public IEnumerator ButtonPlayOrPause(GetterEnum getterEnum, bool isAnswer, int answerNumber)
        {
            // Polls each frame until the grade audio for assetNumber exists, then toggles playback
            // of it with no UI callbacks.
            while (true)
            {
                if (GARTARIX.My.IsHaveGradeAudio(assetNumber))
                {
                    break;
                }

                yield return null;
            }

            AudioClip audio = GARTARIX.My.GetGradeAudio(assetNumber);
            audioPlayerSign.PlayOrPause(audio, null, null, null, null, null);
        }

        /// <summary>
        /// 提交成绩
        /// </summary>
        /// <returns></returns>
        public IEnumerator ButtonSubmitScore()
        {
            //如果是特别课程就直接结束
            if (ABCGDM.My.currentBookInfo.data.cid >= 10)
            {
                // Books whose cid is 10 or more end here without sending anything.
                yield break;
            }

            string scorestring = null;

            // Reads pages 1 to 8 only, giving e.g. "90,85,70,,,,," with no trailing comma. A
            // missing key reads as empty, and each key is then set to -1.
            for (int i = 1; i < 9; i++)
            {
                scorestring += PlayerPrefs.GetString(ABCGDM.My.currentInputBookID + "_" + i);
                PlayerPrefs.SetInt(ABCGDM.My.currentInputBookID + "_" + i, -1);

                if (i != 8)
                {
                    scorestring += ",";
                }
                else
                {
                    break;
                }
            }

            // The joined score string is sent with the book id, together with the path that
            // GARTARIX.My.CreateAudioPath builds from it.
            StartCoroutine(GARTARIX.My.PostAddAudioServer(ABCGDM.My.currentInputBookID, "0", GARTARIX.My.CreateAudioPath(scorestring), scorestring, null));

            // EmptyWaiting is shown for one second, then the book id is recorded and LibraryScene
            // is loaded.
            GM.My.SetGameObjectSelfActive("EmptyWaiting", true);
            yield return new WaitForSeconds(1);
            GM.My.SetGameObjectSelfActive("EmptyWaiting", false);

            ABCGDM.My.haveBookid = int.Parse(ABCGDM.My.currentInputBookID);
            GM.My.LoadNextScene("LibraryScene");
        }

        /// <summary>
        /// 打开网页成绩面板
        /// </summary>
        /// <param name="values"></param>
        public void SetUpBookPanel(params string[] values)
        {
            // Shows the current assetNumber page with its sprite fitted to 400 by 580, the same
            // way as SetSpriteSize, along with the page text, the page number and the play sprite.
            Sprite icon = GARTARIX.My.GetGradeSprite(assetNumber);

            float high = icon.texture.height;
            float width = icon.texture.width;

            GM.My.GetOrAddComponent<Image>("Image_BookIcon").sprite = icon;

            float coefficient = 1f;//缩放系数

            //计算图片的适配
            for (int i = 0; i < 10; i++)
            {
                coefficient = 1f - (i * 0.1f);
                if (width * coefficient < 400 && high * coefficient < 580)
                {
                    break;
                }
            }

            GM.My.GetOrAddComponent<RectTransform>("Image_BookIcon").sizeDelta = new Vector2(width * coefficient, high * coefficient);

            GM.My.GetOrAddComponent<Text>("Text_BookDetal").text = ABCGDM.My.currentBookInfo.data.bookpages[assetNumber - 1].page_content;

            GM.My.GetOrAddComponent<Text>("Text_CurrentIndex").text = assetNumber.ToString();

            GM.My.GetOrAddComponent<Image>("Button_Play").sprite = UnityEngine.Resources.Load<Sprite>("reading_play");
        }
        #endregion

        #region PinchZoom
        private void LateUpdate()
        {
            // While two fingers are down, the scale grows by distance on every frame and is
            // clamped to 0.98 to 1.22. distance changes only when a finger moves, so the last step
            // keeps applying until then.
            if (currentFingerNumber == CurrentFingerNumber.Double)
            {
                float newDistance = Mathf.Clamp(Book.transform.localScale.x + distance, xMin, xMax);

                Book.transform.localScale = new Vector3(newDistance, newDistance, 1);

                // The vertical position follows the scale. At scale 1.1 the fraction is (1.1 -
                // 1.0) / 0.2 = 0.5, so the book sits halfway from CenterPos to FullScreenPos.
                // Scales below 1.0 or above 1.2 clamp to 0 or 1.
                float targetY = ((Mathf.Clamp(newDistance, commonModeSize, fullScreenSize) - commonModeSize) / (fullScreenSize - commonModeSize)) * (GM.My.GetGameObject("FullScreenPos").transform.position.y - GM.My.GetGameObject("CenterPos").transform.position.y);

                Book.transform.position = new Vector3(Book.transform.position.x, GM.My.GetGameObject("CenterPos").transform.position.y + targetY, Book.transform.position.z);

                ExceptBook.SetActive(false);
                RecordBtn.transform.localScale = new Vector3(0.8f, 0.8f, 1);
                PlayBtn.transform.localScale = new Vector3(0.8f, 0.8f, 1);
            }

            // When all touches end after a gesture, the book snaps to one of the two modes by
            // comparing its scale with thresholdValue.
            if (Input.touchCount == 0 && currentFingerNumber != CurrentFingerNumber.None)
            {
                if (Book.transform.localScale.x > thresholdValue)
                {
                    ChangeToFullScreenMode();
                }
                else
                {
                    ChangeToCommonMode();
                }

                currentFingerNumber = CurrentFingerNumber.None;
            }
        }

        private void OnGUI()
        {
        }

        private void ChangeToFullScreenMode()
        {
            // The mask covers the 0.25 s OutBack scale tween and is hidden again when the tween
            // completes.
            mask.SetActive(true);

            ExceptBook.SetActive(false);

            RecordBtn.transform.localScale = new Vector3(0.8f, 0.8f, 1);
            PlayBtn.transform.localScale = new Vector3(0.8f, 0.8f, 1);

            Book.transform.position = new Vector3(Book.transform.position.x, GM.My.GetGameObject("FullScreenPos").transform.position.y, Book.transform.position.z);

            Book.transform.DOScale(new Vector3(fullScreenSize, fullScreenSize, 1), 0.25f).SetEase(Ease.OutBack).OnComplete(() =>
            {
                mask.SetActive(false);
            });

            currentMode = DisplayMode.FullScreen;
        }

        private void ChangeToCommonMode()
        {
            mask.SetActive(true);

            RecordBtn.transform.localScale = new Vector3(1, 1, 1);
            PlayBtn.transform.localScale = new Vector3(1, 1, 1);

            ExceptBook.SetActive(true);

            Book.transform.position = new Vector3(Book.transform.position.x, GM.My.GetGameObject("CenterPos").transform.position.y, Book.transform.position.z);

            Book.transform.DOScale(new Vector3(1, 1, 1), 0.25f).SetEase(Ease.OutBack).OnComplete(() =>
            {
                mask.SetActive(false);
            });

            currentMode = DisplayMode.Common;
        }

        private void TwoFinger()
        {
            // Lifting every finger clears both finger locks and restores clickToPageLock.
            if (Input.touchCount == 0)
            {
                fingerLockLeft = false;
                fingerLockRight = false;

                clickToPageLock = true;
            }

            if (Input.touchCount == 1)
            {
                if (fingerLockLeft || fingerLockRight)
                {
                    // The position is taken when the touch begins, or when the gesture was not
                    // already single-finger, so a finger left over from a pinch starts fresh.
                    if (Input.GetTouch(0).phase == TouchPhase.Began || currentFingerNumber != CurrentFingerNumber.Singel)
                    {
                        lastSingleTouchPosition = Input.GetTouch(0).position;
                    }

                    if (Input.GetTouch(0).phase == TouchPhase.Moved)
                    {
                        RecordSinglePos(Input.GetTouch(0).position);
                    }

                    currentFingerNumber = CurrentFingerNumber.Singel;
                }
            }

            if (Input.touchCount > 1 && !isRecording)
            {
                if (fingerLockLeft || fingerLockRight)
                {
                    // Touches count only while a finger lock is set. A two-finger gesture clears
                    // clickToPageLock until all fingers lift.
                    clickToPageLock = false;

                    // The baseline positions are captured on the frame the gesture changes from
                    // single to double. Without this, the first ScaleBook would measure against
                    // stale positions.
                    if (currentFingerNumber == CurrentFingerNumber.Singel)
                    {
                        oldPosition1 = Input.GetTouch(0).position;
                        oldPosition2 = Input.GetTouch(1).position;
                    }


                    // Rescaling happens only on frames where either finger moved.
                    if (Input.GetTouch(0).phase == TouchPhase.Moved || Input.GetTouch(1).phase == TouchPhase.Moved)
                    {
                        ScaleBook();
                    }

                    currentFingerNumber = CurrentFingerNumber.Double;

                }
            }
        }

        private void ScaleBook()
        {
            Vector2 tempPosition1 = Input.GetTouch(0).position;
            Vector2 tempPosition2 = Input.GetTouch(1).position;

            float currentDistance = Vector3.Distance(tempPosition1, tempPosition2);
            float oldDistance = Vector3.Distance(oldPosition1, oldPosition2);

            // For example, fingers that spread 50 pixels apart in a frame of 0.02 s give about 50
            // × 0.1 × 0.02 = 0.1 added to the scale that LateUpdate applies.
            distance = (currentDistance - oldDistance) * scaleFactor * Time.deltaTime;

            oldPosition1 = tempPosition1;
            oldPosition2 = tempPosition2;
        }

        private void RecordSinglePos(Vector3 scenePos)
        {
            lastSingleTouchPosition = scenePos;
        }
        #endregion

        #region Virtual
        public virtual void GetAllGameAssets(GetterEnum getterEnum, int starNumber, int maxNubmer)
        {
            // Starts maxNubmer minus starNumber copies of GetGameAssets, all with the same
            // getterEnum. This does nothing unless a subclass overrides GetGameAssets.
            for (int i = starNumber; i < maxNubmer; i++)
            {
                StartCoroutine(GetGameAssets(getterEnum));
            }
        }

        public virtual IEnumerator GetGameAssets(GetterEnum getterEnum)
        {
            // This base version ends at once. InitBookId and ButtonGradeChoose wait on it, so
            // subclasses provide the real loading.
            yield break;
        }

        public virtual void SetAssetNumber(int assetNumber)
        {
            this.assetNumber = assetNumber;
        }

        /// <summary>
        /// 获取打分数据
        /// </summary>
        /// <param name="audioClips"></param>
        /// <returns></returns>
        public virtual IEnumerator GetPKScore(List<AudioClip> audioClips)
        {
            yield break;
        }

        public virtual IEnumerator InitBookId(int bookid)
        {
            this.bookid = bookid;
            assetNumber = 1;

            // Resets to page 1, then waits for the subclass's grade and PK loading.
            yield return GetGameAssets(GetterEnum.GradeAndPK);
        }
        #endregion

        protected IEnumerator SetUpBookPanelDelayImage(params string[] values)
        {
            //重新设置文字（全屏小页面内容）
            GM.My.GetOrAddComponent<Text>("Text_BookDetal").text = ABCGDM.My.currentBookInfo.data.bookpages[assetNumber - 1].page_content;
            GM.My.GetOrAddComponent<Image>("Button_Play").sprite = UnityEngine.Resources.Load<Sprite>("reading_play");
            GM.My.GetOrAddComponent<Text>("Text_CurrentIndex").text = assetNumber.ToString();

            // The text, play sprite and page number change immediately. The image waits the parsed
            // number of seconds, for example "0.1" from ButtonGradeChoose.
            yield return new WaitForSeconds(float.Parse(values[0]));

            Sprite icon = GARTARIX.My.GetGradeSprite(assetNumber);

            float high = icon.texture.height;
            float width = icon.texture.width;

            GM.My.GetOrAddComponent<Image>("Image_BookIcon").sprite = icon;

            float coefficient = 1f;//缩放系数

            //计算图片的适配
            for (int i = 0; i < 10; i++)
            {
                coefficient = 1f - (i * 0.1f);
                if (width * coefficient < 400 && high * coefficient < 580)
                {
                    break;
                }
            }

            GM.My.GetOrAddComponent<RectTransform>("Image_BookIcon").sizeDelta = new Vector2(width * coefficient, high * coefficient);
        }

        protected IEnumerator SetUpBookPanelDelayText(params string[] values)
        {
            Sprite icon = GARTARIX.My.GetGradeSprite(assetNumber);

            float high = icon.texture.height;
            float width = icon.texture.width;

            GM.My.GetOrAddComponent<Image>("Image_BookIcon").sprite = icon;

            float coefficient = 1f;//缩放系数

            //计算图片的适配
            for (int i = 0; i < 10; i++)
            {
                coefficient = 1f - (i * 0.1f);
                if (width * coefficient < 400 && high * coefficient < 580)
                {
                    break;
                }
            }

            GM.My.GetOrAddComponent<RectTransform>("Image_BookIcon").sizeDelta = new Vector2(width * coefficient, high * coefficient);

            GM.My.GetOrAddComponent<Image>("Button_Play").sprite = UnityEngine.Resources.Load<Sprite>("reading_play");
            GM.My.GetOrAddComponent<Text>("Text_CurrentIndex").text = assetNumber.ToString();

            // This is the reverse of SetUpBookPanelDelayImage: the image changes first and the
            // text after a delay. The delay is the flip frame count × Time.deltaTime × 5, for
            // example 30 × 0.016 × 5 = 2.4 s.
            float delaytime = ((float)(GM.My.GetOrAddComponent<AutoFlip>("BookController").AnimationFramesCount) * Time.deltaTime * 5f);
            yield return new WaitForSeconds(delaytime);

            GM.My.GetOrAddComponent<Text>("Text_BookDetal").text = ABCGDM.My.currentBookInfo.data.bookpages[assetNumber - 1].page_content;
        }

        #region FTE
        private void FTEInit()
        {
            // The two-finger guide appears only in the tutorial scene FTEReadWords.
            if (SceneManager.GetActiveScene().name == "FTEReadWords")
            {
                GM.My.GetGameObject("FTETwoFingers").SetActive(true);
            }
        }

        public void FTETwoFingerInput()
        {
            GM.My.GetGameObject("FTEGuideRecord").SetActive(true);
        }

        public void FTEGuidSubmitGrade()
        {
            GM.My.GetGameObject("FTESubmitGrade").SetActive(true);
        }

        public void FTEPointSubmit()
        {
            ABCGDM.My.IFReturnFromFTEPicBook = true;
            GM.My.LoadNextScene("LibraryScene");
        }
        #endregion

        #region 简化须知
        public void ChangePage(int PageNum, int CurrentNum)
        {
            // A higher page calls MoveNext and a lower one calls MoveFront. Either way,
            // CurrentPage ends at PageNum, and an equal page only sets it.
            if (PageNum > CurrentNum)
            {
                MoveNext(PageNum);
            }
            else if (PageNum < CurrentNum)
            {
                MoveFront(PageNum);
            }
            CurrentPage = PageNum;
        }
        public void MoveFront(int PageNum)
        {
        }
        public void MoveNext(int PageNum)
        {
            CurrentPage = PageNum;
        }
        #endregion
        #endregion

        #region 变量定义

        /// <summary>
        /// Static, so the value is shared by every instance. StartPlay and Flip set it, and
        /// IsChangeColor reads it each frame.
        /// </summary>
        public static bool ChangeColor = false;

        /// <summary>
        /// 思考对应
        /// </summary>
        private int highScore = 85;

        /// <summary>
        /// 修饰高亮颜色的前缀和后缀
        /// </summary>
        private string[] ShowCurrent = new string[] { "<color=#DB0000FF>", "</color>" };

        /// <summary>
        /// 图片是否可以移动
        /// </summary>
        private bool available = true;

        /// <summary>
        /// 上一张书页是不是在右侧，是不是向右翻了页码
        /// </summary>
        private bool PageMoveToRight = true;

        /// <summary>
        /// 只读书的页数
        /// </summary>
        private int PageMax = 8;

        /// <summary>
        /// 当前读书的页数
        /// </summary>
        private int CurrentPage = 1;

        /// <summary>
        /// 收帧用
        /// </summary>
        private int forwardAssetNumber;

        /// <summary>
        /// Set when the last lyric word has been highlighted. IsChangeColor then waits for the
        /// audio to stop before rewriting the plain text.
        /// </summary>
        private bool PrepareStop = false;

        private AudioSource audioS;
        public bool interactable = true;
        public bool enableShadowEffect = true;
        public bool clickToPageLock = true;
        private List<LyricsWords> words;
        /// <summary>
        /// The index of the next word to highlight. It runs past words.Count once the final rewrite
        /// has been done.
        /// </summary>
        private int wordIndex = 0;
        private string AnswerString;

        #endregion

        #region BookController
        public Canvas canvas;
        [SerializeField]
        private RectTransform BookPanel;

        public Sprite background;
        public List<Sprite> bookPages;
        private bool hasChange = false;

        public Image ClippingPlane;
        public Image NextPageClip;

        public Image Shadow;
        public Image ShadowLTR;

        public Image Left;
        public Image LeftNext;
        public Image Right;
        public Image RightNext;

        public UnityEvent OnFlip;

        private float radius1, radius2;      //半径1和半径2
        private Vector3 sb, st, c, ebr, ebl, f; //sb为起始点, st为结束点, c为触点, ebr/ebl为end corner为左下角或者右下角
        /// <summary>
        /// True from DragRightPageToPoint or DragLeftPageToPoint until ReleasePage or TweenBack
        /// clears it. While true, UpdateBookController follows the pointer.
        /// </summary>
        public bool pageDragging = false;

        private FlipMode mode;
        private Coroutine currentCoroutine;

        /// <summary>
        /// Set outside this class. TwoFinger handles touches only while one of them is set.
        /// </summary>
        public bool fingerLockLeft;
        public bool fingerLockRight;
        #endregion

        #region 方法扩展

        /// <summary>
        /// The one-based page used by the grade panel methods, which read bookpages[assetNumber -
        /// 1]. It is separate from ABCGDM.My.CurrentChooseNumber.
        /// </summary>
        public int assetNumber;
        protected int bookid;
        #endregion

        public float PressDownTime = 0;
        public float PressUPTime = 0;
    }
}
