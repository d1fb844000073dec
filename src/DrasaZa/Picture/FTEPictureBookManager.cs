using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using DrasaZa.AudioSystem;
using DrasaZa.MonoSingleton;
using DrasaZa.Networking;
using DrasaZa.TalkingData;
using static LogicFunction;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace DrasaZa.Picture
{
    /// <summary>
    /// Several handlers call back through MonoSingleton&lt;FTEPictureBookManager&gt;.My rather than
    /// this, so they reach whichever instance My holds.
    /// </summary>
    public class FTEPictureBookManager : MonoSingleton<FTEPictureBookManager>
    {
        #region 页面布局

        /// <summary>
        /// 界面的主Canvel
        /// </summary>
        [Tooltip("界面的主Canvel")]
        public Transform canvel;

        /// <summary>
        /// 创建星星的父物体
        /// </summary>
        [Tooltip("创建星星的父物体")] public Transform starParent;

        /// <summary>
        /// 左侧：星星创建的起始位置
        /// </summary>
        [Tooltip("左侧：星星创建的起始位置")] public RectTransform leftStartT;

        /// <summary>
        /// 左侧：星星创建的结束位置
        /// </summary>
        [Tooltip("左侧：星星创建的结束位置")] public RectTransform leftEndT;

        /// <summary>
        /// 右侧：星星创建的起始位置
        /// </summary>
        [Tooltip("右侧：星星创建的起始位置")] public RectTransform rightStartT;

        /// <summary>
        /// 右侧：星星创建的结束位置
        /// </summary>
        [Tooltip("右侧：星星创建的结束位置")] public RectTransform rightEndT;

        /// <summary>
        /// 右侧：星星创建的偏移量
        /// </summary>
        [Tooltip("右侧：星星创建的偏移量")] public float[] leftOffset = new float[10];

        /// <summary>
        /// 右侧：每颗星星的偏移量
        /// </summary>
        [Tooltip("右侧：每颗星星的偏移量")] public float[] rightOffset = new float[10];

        /// <summary>
        /// 左侧：星星创建的位置
        /// </summary>
        [Tooltip("左侧：星星创建的位置")]
        public List<Vector3> leftVs;

        /// <summary>
        /// 右侧：星星创建的位置
        /// </summary>
        [Tooltip("右侧：星星创建的位置")]
        public List<Vector3> rightVs;

        /// <summary>
        /// 星星的集合
        /// </summary>
        [Tooltip("星星的集合")] public List<GameObject> stars = new List<GameObject>();

        /// <summary>
        /// 星星特效的集合
        /// </summary>
        [Tooltip("星星特效的集合")] public List<GameObject> starEffects = new List<GameObject>();

        /// <summary>
        /// 星星分数的集合
        /// </summary>
        [Tooltip("星星分数的集合")] public List<Text> starScores = new List<Text>();

        /// <summary>
        /// 星星被选中后的高亮特效
        /// </summary>
        [Tooltip("星星被选中后的高亮特效")] public GameObject starEffect;
        /// <summary>
        /// 資源工具集
        /// 存放精灵的字典
        /// </summary>
        [SerializeField]
        public Dictionary<int, Sprite> spriteDic = new Dictionary<int, Sprite>();

        /// <summary>
        /// 音频工具集
        /// 存放音频的字典
        /// </summary>
        [SerializeField]
        public Dictionary<int, AudioClip> audioDic = new Dictionary<int, AudioClip>();

        /// <summary>
        /// 分數工具集
        /// 存放分數的字典
        /// </summary>
        [SerializeField]
        public Dictionary<int, int> scoreDic = new Dictionary<int, int>();

        /// <summary>
        /// 是否開啟了播放功能
        /// </summary>
        [Tooltip("是否開啟了播放功能")] public bool isStartPlay = false;

        /// <summary>
        /// 播放按鈕
        /// </summary>
        [Tooltip("播放按鈕")] public Image playButton;

        /// <summary>
        /// 錄音按鈕
        /// </summary>
        [Tooltip("錄音按鈕")] public Image recordButton;

        /// <summary>
        /// 图书图片
        /// </summary>
        [Tooltip("图书图片")] public Image bookIamge;

        /// <summary>
        /// 图书文字
        /// </summary>
        [Tooltip("图书文字")] public Text bookDetal;

        /// <summary>
        /// 翻页图片
        /// </summary>
        [Tooltip("翻页图片")] public Image turnImage;

        /// <summary>
        /// 翻页文字
        /// </summary>
        [Tooltip("翻页文字")] public Text turnDetal;

        /// <summary>
        /// 当前资源号
        /// </summary>
        [Tooltip("当前资源号")] public Text currentNumber;

        /// <summary>
        /// 最大资源数
        /// </summary>
        [Tooltip("最大资源数")] public Text maxNumber;

        /// <summary>
        /// 歌词
        /// </summary>
        [Tooltip("歌词")] public LyricsRoot lyricsRoot;

        /// <summary>
        /// 提交按钮
        /// </summary>
        [Tooltip("提交按钮")] public GameObject pushButton;

        /// <summary>
        /// 场景遮罩
        /// </summary>
        [Tooltip("场景遮罩")] public GameObject mask;

        /// <summary>
        /// 上传特效
        /// </summary>
        [Tooltip("上传特效")] public GameObject pushEffect;

        /// <summary>
        /// 录音弹窗
        /// </summary>
        [Tooltip("录音弹窗")] public GameObject recordPop;

        /// <summary>
        /// 录音背景
        /// </summary>
        [Tooltip("录音背景")] public GameObject recardBack;

        #endregion

        #region  组件引用

        /// <summary>
        /// 音源组件对象
        /// </summary>
        [Tooltip("音源组件对象")] public AudioPlayerSign audioPlayerSign;

        #endregion

        #region 音频
        /// <summary>
        /// Guide voice prompts: PlayerAudio0, 1 and 2 play entries 0, 1 and 2, so the array needs
        /// at least three clips.
        /// </summary>
        public AudioClip[] audioClip;
        #endregion

        #region 低耦合组件

        /// <summary>
        /// Helpers created with the object; of this group only uiFunctionLyrics and autoFlip start
        /// null, and Init looks them up, so their users must not run before Init.
        /// </summary>
        protected LogicFunction logicFunction = new LogicFunction();
        protected UIFunctionEffect uiFunctionEffect = new UIFunctionEffect();
        protected UIFunctionPBPop uiFunctionPBPop = new UIFunctionPBPop();
        protected UIFunctionAnimation uiFunctionAnimation = new UIFunctionAnimation();
        protected UIFunctionScene uiFunctionScene = new UIFunctionScene();
        protected UIFunctionAudioFTE uiFunctionAudio = new UIFunctionAudioFTE();
        protected UIFunctionLyricsFTE uiFunctionLyrics;
        protected AutoFlip autoFlip;

        #endregion

        #region 视图事件组件

        /// <summary>
        /// 双指移动时拉伸的对象
        /// </summary>
        [Tooltip("双指移动时拉伸的对象")] public GameObject Book;

        /// <summary>
        /// 切换至全屏模式时需要隐藏的对象
        /// </summary>
        [Tooltip("切换至全屏模式时需要隐藏的对象")] public GameObject ExceptBook;

        /// <summary>
        /// 录音按钮
        /// </summary>
        [Tooltip("录音按钮")] public GameObject RecordBtn;

        /// <summary>
        /// 播放按钮
        /// </summary>
        [Tooltip("播放按钮")] public GameObject PlayBtn;

        #endregion

        /// <summary>
        /// Page number held before ButtonGradeChoose switches assetNumber, used to pick which
        /// page's text and icon the turning side shows.
        /// </summary>
        private int forwardAssetNumber;

        /// <summary>
        /// Pinch sensitivity for ScaleBook; InitBookControllerStart declares a local of the same
        /// name, which hides this field inside that method.
        /// </summary>
        private float scaleFactor = 0.1f;
        /// <summary>
        /// Scale change from the latest pinch step in ScaleBook, added to the book scale in
        /// LateUpdate while two fingers are down.
        /// </summary>
        public float distance;

        /// <summary>
        /// Set when the last word has been highlighted, so IsChangeColor can write the plain text
        /// back once the audio stops.
        /// </summary>
        private bool PrepareStop = false;

        private AudioPlayerSign audioPlayerSignFTE;
        private AudioSource audioS;

        /// <summary>
        /// Timed words for highlighting; IsChangeColor skips its highlighting branch while this is
        /// null.
        /// </summary>
        private List<LyricsWords> words;

        /// <summary>
        /// Index of the next word to highlight; StartPlay resets it to 0.
        /// </summary>
        private int wordIndex = 0;

        private string AnswerString;

        private bool isRecording;

        private bool available = true;

        /// <summary>
        /// Opening and closing rich-text tags wrapped around the word being read.
        /// </summary>
        private string[] ShowCurrent = new string[] { "<color=#DB0000FF>", "</color>" };

        /// <summary>
        /// Scores strictly above this take the high-score animation in UIFunctionSetAnim, so a
        /// score of exactly 85 counts as normal.
        /// </summary>
        private int highScore = 85;

        public float maxDistance = 30f;

        public float minDistance = 5f;

        public bool useMouse = true;

        // Variables
        public Canvas canvas;

        //当前模式
        private DisplayMode currentMode = DisplayMode.Common;

        #region 页面显示、隐藏效果 （从右往左翻页）

        private GameObject popUI;

        /// <summary>
        /// Rect of the open book; its width, height and centre define the page corners and radii
        /// used by every flip calculation.
        /// </summary>
        [SerializeField] private RectTransform BookPanel;
        public Sprite background;
        /// <summary>
        /// Page sprites indexed from 0 for page 1; InitBookControllerStart pads it, and the drag
        /// methods read the neighbours of the current page from it.
        /// </summary>
        public List<Sprite> bookPages = new List<Sprite>();
        private bool hasChange = false;
        /// <summary>
        /// True when ButtonGradeChoose moves to a lower page number.
        /// </summary>
        private bool PageMoveToRight = true;
        /// <summary>
        /// Rotating mask that reveals the turning page; each update places it on the fold line with
        /// its rotation.
        /// </summary>
        public Image ClippingPlane;

        /// <summary>
        /// Second rotating mask that holds the page appearing beneath the turning one.
        /// </summary>
        public Image NextPageClip;

        /// <summary>
        /// Shadow is used for right-to-left turns and ShadowLTR for left-to-right ones; each is
        /// reparented onto the turning page during an update.
        /// </summary>
        public Image Shadow;

        public Image ShadowLTR;

        /// <summary>
        /// Left, LeftNext, Right and RightNext are the four page images a drag shows; the flip code
        /// moves them between BookPanel and the two masks, so their parent at any moment depends on
        /// the turn direction.
        /// </summary>
        public Image Left;

        public Image LeftNext;

        public Image Right;

        public Image RightNext;

        /// <summary>
        /// Raised by Flip after each completed turn, before the caller's flipEnd callback runs.
        /// </summary>
        public UnityEvent OnFlip;

        /// <summary>
        /// radius1 is the distance from the spine bottom to the bottom-right corner and radius2 the
        /// page diagonal; Calc_C_Position keeps the dragged corner within both.
        /// </summary>
        float radius1;
        float radius2;

        /// <summary>
        /// Bottom of the spine in BookPanel local space.
        /// </summary>
        Vector3 sb;

        public Vector3 EndBottomLeft { get { return ebl; } }

        public Vector3 EndBottomRight { get { return ebr; } }

        public float Height { get { return BookPanel.rect.height; } }

        /// <summary>
        /// st is the spine top, c the constrained position of the turning corner, ebr and ebl the
        /// bottom-right and bottom-left corners, and f the point the corner follows; all are in
        /// BookPanel local space.
        /// </summary>
        Vector3 st;
        Vector3 c;
        Vector3 ebr;
        Vector3 ebl;
        Vector3 f;
        /// <summary>
        /// True from a drag start until its release; UpdateBookController follows the pointer only
        /// while it is set.
        /// </summary>
        public bool pageDragging = false;
        /// <summary>
        /// Direction of the current turn; UpdateBook and TweenTo branch on it, and ReleasePage uses
        /// it to choose between going back and completing.
        /// </summary>
        FlipMode mode;
        /// <summary>
        /// Holds the running tween coroutine started by TweenForward or TweenBack.
        /// </summary>
        Coroutine currentCoroutine = null;

        /// <summary>
        /// When false, drag starts, releases and per-frame page following are ignored.
        /// </summary>
        public bool interactable = true;
        /// <summary>
        /// Decides whether Shadow or ShadowLTR is switched on when a drag starts.
        /// </summary>
        public bool enableShadowEffect = true;

        #endregion

        #region 双指移动

        /// <summary>
        /// 移动上次触摸记录的点
        /// </summary>
        private Vector2 lastSingleTouchPosition;

        /// <summary>
        ///当前手指数量
        /// </summary>
        private CurrentFingerNumber currentFingerNumber;

        /// <summary>
        ///记录双指第一次点击的坐标 
        /// </summary>
        private Vector2 oldPosition1, oldPosition2;

        /// <summary>
        /// 手指可控制，由于引导拥有解锁按钮
        /// </summary>
        public bool fingerLock = false;


        /// <summary>
        /// 切换成全屏模式时弹出双指动画，计数清0
        /// </summary>
        private int changerModecount = 0;

        #endregion

        #region 关于拉伸图书功能

        /// <summary>
        /// 右侧模式上界x
        /// </summary>
        private float xMin = 0.98f;

        /// <summary>
        /// 右侧模式下界x
        /// </summary>
        private float xMax = 1.22f;

        /// <summary>
        /// 满屏模式比例
        /// </summary>
        private float fullScreenSize = 1.2f;

        /// <summary>
        /// 普通模式比例
        /// </summary>
        private float commonModeSize = 1f;

        /// <summary>
        /// 阈值比例
        /// </summary>
        private float thresholdValue = 1.1f;

        #endregion

        #region 数值

        /// <summary>
        /// 当月图书ID
        /// </summary>
        protected int bookid;

        /// <summary>
        /// 当前图书的资源数
        /// </summary>
        public int assetNumber;

        #endregion

        #region 时长

        /// <summary>
        /// 开始录音的时间
        /// </summary>
        public float PressDownTime;

        /// <summary>
        /// 结束录音时间
        /// </summary>
        public float PressUPTime;

        #endregion

        #region 引导

        /// <summary>
        /// 是否处在全屏引导中
        /// </summary>
        private bool InFullScreenGuide = true;

        #endregion

        #region 页码控制

        /// <summary>
        /// Page counter that ChangePage and MoveNext update.
        /// </summary>
        private int PageMax = 8;
        private int CurrentPage = 1;

        #endregion
        /// <summary>
        /// Init has no yield before its callback, so StartCoroutine runs it up to the callback
        /// within Awake; the callback then starts star creation, one frame per star, and asset
        /// loading, pausing a frame before every second page.
        /// </summary>
        private void Awake()
        {
            StartCoroutine(Init(() =>
            {
                starEffect.SetActive(true);
                StartCoroutine(CreateStar(1));
                StartCoroutine(PrepareAllAssets(2));
            }));
        }

        /// <summary>
        /// The play button is reset first, then words are highlighted, the drag is followed and
        /// touches are read; LateUpdate later applies the pinch distance that TwoFinger produces
        /// here.
        /// </summary>
        private void Update()
        {
            if (audioPlayerSign.audioSource != null)
            {
                // Once playback has stopped or paused, the button shows ABCGDM.My.pause.
                if (!audioPlayerSign.audioSource.isPlaying)
                {
                    playButton.sprite = ABCGDM.My.pause;
                }
            }

            IsChangeColor();

            UpdateBookController();

            TwoFinger();
        }

        /// <summary>
        /// StarChoose waits on spriteDic and audioDic, which Awake began filling, and
        /// InitBookControllerStart pads bookPages to the page count that Init set.
        /// </summary>
        private void Start()
        {
            StartInit();
            StartCoroutine(StarChoose());
            InitBookControllerStart();
        }


        #region 静态资源加载

        //初始化
        public IEnumerator Init(Action action)
        {
            GARTARIX.My.DetectionVoice();

            // FTEInit runs first; in the guide scene it already starts the two-finger guide step.
            FTEInit();

            audioPlayerSign = GetComponent<AudioPlayerSign>();
            uiFunctionAudio.Init(audioPlayerSign);

            StartCoroutine(CloseMask());

            uiFunctionLyrics = gameObject.GetComponent<UIFunctionLyricsFTE>();

            // Starts on page 1 with a page count of 1; star creation, asset loading and page
            // padding all read this count, so changing it changes how many pages the screen
            // builds.
            ABCGDM.My.CurrentChooseNumber = 1;
            pushButton.SetActive(false);
            ABCGDM.My.maxNumber = 1;
            // Prefabs are loaded from Resources only when not already set on ABCGDM.My.
            if (!ABCGDM.My.starPrefab) ABCGDM.My.starPrefab = Resources.Load<GameObject>("Prefabs/Button_Star_");
            ABCGDM.My.starEffect = starEffect;
            if (!ABCGDM.My.highScoreEffectPrefab)
                ABCGDM.My.highScoreEffectPrefab = Resources.Load<GameObject>("Prefabs/GetHighScoreEmptyObject");
            if (!ABCGDM.My.lowScoreEffectPrefab)
                ABCGDM.My.lowScoreEffectPrefab = Resources.Load<GameObject>("Prefabs/GetNormalScoreEmptyObject");
            autoFlip = FindObjectOfType<AutoFlip>();
            // The ContainsKey checks keep Add from throwing when the entries are already present.
            if (!ABCGDM.My.audioDic.ContainsKey("paperturn"))
                ABCGDM.My.audioDic.Add("paperturn", Resources.Load<AudioClip>("Audio/paperturn"));
            if (!ABCGDM.My.audioDic.ContainsKey("recorder"))
                ABCGDM.My.audioDic.Add("recorder", Resources.Load<AudioClip>("Sounds/recorder"));
            // Lyrics are fetched only when GARTARIX reports JSON for this book; currentInputBookID
            // must parse as an integer or int.Parse throws.
            if (GARTARIX.My.IsHaveJson(int.Parse(ABCGDM.My.currentInputBookID)))
                StartCoroutine(GARTARIX.My.GetZipJson((LyricsRoot l) => { lyricsRoot = l; }));
            if (action != null)
            {
                action();
            }
            yield break;
        }


        //右侧更改
        public void InitGradePanel(params string[] values)
        {
            // Fills the panel for assetNumber, which is one-based: the text comes from
            // bookpages[assetNumber - 1], so assetNumber 0 throws.
            Sprite icon = GARTARIX.My.GetGradeSprite(assetNumber);

            //设置图书的比例和图片
            SetSpriteSize(GM.My.GetGameObject("Image_BookIcon"), icon);

            //掛載對象操作
            //控件图书的文字内容和页码

            GM.My.GetOrAddComponent<Text>("Text_BookDetal").text =
                ABCGDM.My.currentBookInfo.data.bookpages[assetNumber - 1].page_content;
            GM.My.GetOrAddComponent<Text>("Text_CurrentIndex").text = assetNumber.ToString();
            GM.My.GetOrAddComponent<Image>("Button_Play").sprite = Resources.Load<Sprite>("reading_play");
        }


        /// <summary>
        /// Assigns the sprite and shrinks the image in 10% steps until it is under 400 wide and 580
        /// high. For a 900 x 1000 texture the widths 900 down to 450 fail, and about 0.4 gives
        /// roughly 360 x 400 and ends the loop; if even 0.1 fails, 0.1 is kept.
        /// </summary>
        private void SetSpriteSize(GameObject obj, Sprite icon) //把图片和image控件绑定在一起
        {
            //获取图片资源的比例
            float initHigh = icon.texture.height;
            float initWeith = icon.texture.width;

            //挂载对象
            obj.GetComponent<Image>().sprite = icon;

            float coefficient = 1f; //系數
            //当前设置的宽和高的比例不能超过400和580，这个比例可以根据项目需求进行修改
            for (int n = 0; n < 10; n++)
            {
                coefficient = 1 - n * 0.1f;
                if (initWeith * coefficient < 400 && initHigh * coefficient < 580)
                {
                    break;
                }
            }

            obj.GetComponent<RectTransform>().sizeDelta = new Vector2(initWeith * coefficient, initHigh * coefficient);
        }


        /// <summary>
        /// Sets fixed header texts and switches off the upload effect and the record popup before
        /// the first page plays.
        /// </summary>
        public void StartInit()
        {
            GM.My.GetOrAddComponent<Text>("Text_BookName").text = "Go,Go,Go";
            GM.My.GetOrAddComponent<Text>("Text_Level").text = "<color=#D4A744FF>LEVEL</color> <color=#FFFDCAFF>aa</color>";

            GM.My.GetOrAddComponent<Text>("Text_Word").text = "<color=#D4A744FF>WORDS</color> <color=#FFFDCAFF>24</color>";
            pushEffect.SetActive(false);
            recordPop.SetActive(false);
            GM.My.SetGameObjectSelfActive("Right", false);
            GM.My.SetGameObjectSelfActive("Left", false);
        }

        /// <summary>
        /// 开辟每一个资源
        /// </summary>
        /// <param name="numberEveryDalte"></param>
        /// <returns></returns>
        public IEnumerator PrepareAllAssets(int numberEveryDalte)
        {
            //每每一个资源
            for (int i = 0; i < ABCGDM.My.maxNumber; i++) //最大的ID上限
            {
                // Pauses one frame before every numberEveryDalte-th page, so with 2 the loop
                // pauses before pages 1, 3, 5 and so on.
                if (i % numberEveryDalte == 0) //预加载器
                {
                    yield return null;
                }

                // Sprite and audio loads run as separate coroutines and may finish in any order;
                // the callbacks key the dictionaries by the number handed back, and Dictionary.Add
                // throws if that number arrives twice.
                StartCoroutine(GARTARIX.My.GetZipSprite(i + 1, (int n, Sprite p) => { spriteDic.Add(n, p); }));
                StartCoroutine(GARTARIX.My.GetZipAudio(i + 1, (int n, AudioClip a) => { audioDic.Add(n, a); }));
            }
        }

        /// <summary>
        /// 选中某颗星星
        /// </summary>
        /// <param name="differenceValue"></param>
        /// <returns></returns>
        protected int GetNextNumber(int differenceValue)
        {
            // Clamps the current page plus the offset into 1..maxNumber: page 1 with -1 gives 0
            // and becomes 1, and page 8 of 8 with +1 stays 8.
            int number = ABCGDM.My.CurrentChooseNumber;
            number += differenceValue;
            if (number <= 0)
            {
                number = 1;
            }

            if (number > ABCGDM.My.maxNumber)
            {
                number = ABCGDM.My.maxNumber;
            }

            return number;
        }

        /// <summary>
        /// Splits the page count between a left and a right row, places one star per position and
        /// restores saved scores; star i in the lists stands for page i + 1 everywhere else in this
        /// class.
        /// </summary>
        public IEnumerator CreateStar(int numberEveryDalte)
        {
            //左侧或者右侧的星星坐标数
            int left, right;
            // left plus right gives the star count; left positions are filled first, so star 1
            // takes the first left position.
            logicFunction.GetStarNumber(ABCGDM.My.maxNumber, out left, out right);
            leftVs = logicFunction.GetPositions(leftStartT.position, leftEndT.position, left);
            rightVs = logicFunction.GetPositions(rightStartT.position, rightEndT.position, right);


            int fullNumber = leftVs.Count + rightVs.Count;
            for (int i = 0; i < fullNumber; i++)
            {
                if (i % numberEveryDalte == 0)
                {
                    yield return null;
                }

                //实例化
                GameObject star = Instantiate(ABCGDM.My.starPrefab, starParent);
                // A star is named after the prefab without "(Clone)" plus a one-based index, so
                // the second star ends in 2; its effect and score children get the same suffix.
                star.name = star.name.Replace("(Clone)", string.Empty);
                star.name += (stars.Count + 1).ToString();
                star.AddComponent<GameObjectSystem.GameObjectSign>();
                // ButtonChooseStar receives the page number this star selects.
                star.GetComponent<ButtonChooseStar>().Number = stars.Count + 1;
                stars.Add(star);

                // The prefab must have the effect as its first child and the score text as the
                // effect's first child.
                GameObject starEffect = star.transform.GetChild(0).gameObject;
                starEffect.name += (starEffects.Count + 1).ToString();
                starEffect.AddComponent<GameObjectSystem.GameObjectSign>();
                starEffects.Add(starEffect);

                GameObject starScore = starEffect.transform.GetChild(0).gameObject;

                starScore.name += (starScores.Count + 1).ToString();

                starScore.AddComponent<GameObjectSystem.GameObjectSign>();
                Text starScoreText = starScore.GetComponent<Text>();
                starScores.Add(starScoreText);

                #region 比例设置

                ///设置比例
                ///加上偏移量
                ///////计算比例
                RectTransform rectTransform = star.GetComponent<RectTransform>();

                // Offsets are indexed per side, so a side cannot hold more stars than its offset
                // array has entries, 10 by default.
                if (i < leftVs.Count) rectTransform.position = leftVs[i] + new Vector3(leftOffset[i], 0, 0);
                else rectTransform.position = rightVs[i - leftVs.Count] + new Vector3(rightOffset[i - leftVs.Count], 0, 0);


                // Saved scores use the key "<bookID>_<page>"; a present value must parse as an
                // integer or int.Parse throws, and when none is saved the star's effect is hidden.
                string score = PlayerPrefs.GetString(ABCGDM.My.currentInputBookID + "_" + (i + 1).ToString());

                if (!string.IsNullOrEmpty(score))
                {
                    starScoreText.text = score;
                    scoreDic.Add(i + 1, int.Parse(score));
                }
                else
                {
                    starEffect.SetActive(false);
                }

                #endregion
            }
        }

        /// <summary>
        /// Decides a released drag by which bottom corner the turning corner is nearer: a
        /// right-to-left turn still nearer the right corner goes back, a left-to-right turn still
        /// nearer the left corner goes back, and anything else, ties included, completes. With ebl
        /// at x = -300, ebr at x = 300 and c at x = 100 in a right-to-left turn, the right distance
        /// is smaller and the page springs back.
        /// </summary>
        public void ReleasePage(Action<int> tweenBack, Action flipEnd, bool ButtonInput = false)
        {
            hasChange = false;
            if (pageDragging)
            {
                // Cleared first so per-frame following stops while the tween takes over.
                pageDragging = false;
                float distanceToLeft = Vector2.Distance(c, ebl);
                float distanceToRight = Vector2.Distance(c, ebr);

                if ((distanceToRight < distanceToLeft && mode == FlipMode.RightToLeft))
                {
                    TweenBack(tweenBack);
                }
                else if (distanceToRight > distanceToLeft && mode == FlipMode.LeftToRight)
                {
                    TweenBack(tweenBack);
                }
                else
                {
                    TweenForward(flipEnd);
                }
            }
        }


        #endregion


        #region 动态资源加载

        /// <summary>
        /// 获取星星选中标志的对象
        /// </summary>
        /// <param name="action"></param>
        /// <returns></returns>
        public IEnumerator GetCurrentSprite(Action<Sprite> action)
        {
            // Polls once per frame until the current page's sprite arrives; the page number is
            // read once at the start, so a page change while waiting still delivers the earlier
            // page's sprite, and if it never arrives the coroutine never ends.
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

        #region 获取资源和音频
        public IEnumerator GetNextSprite(int count, Action<Sprite> action)
        {
            // Reads page CurrentChooseNumber + count, so count 1 is the next page, -1 the previous
            // one and 0 the current one.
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
        /// 获取當前音频
        /// </summary>
        /// <param name="action"></param>
        /// <returns></returns>
        public IEnumerator GetCurrentAudioClip(Action<AudioClip> action)
        {
            // Same per-frame wait as GetCurrentSprite, on audioDic.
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
        #endregion

        #endregion





        /// <summary>
        /// Turns on word highlighting from the first word; ChangeColor is static, so the flag is
        /// shared by every instance.
        /// </summary>
        private void StartPlay()
        {
            ChangeColor = true;
            wordIndex = 0;
        }
        /// <summary>
        /// Runs each frame. When the playback position passes the next word's cue, the whole line
        /// is rebuilt with that word wrapped in ShowCurrent and the index moves on; a cue_start_ms
        /// of "1200" is passed at 1.3 s because 1300 &gt; 1200. After the last word PrepareStop is
        /// set, and once the audio has stopped the plain line is written back.
        /// </summary>
        public void IsChangeColor()
        {
            if (ChangeColor)
            {
                if (words != null && wordIndex < words.Count)
                {
                    // cue_start_ms must parse as a float, and at most one word advances per frame.
                    if (float.Parse(words[wordIndex].cue_start_ms) < GetAudioClipTime())
                    {
                        AnswerString = string.Empty;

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

                        if (wordIndex == words.Count)
                        {
                            PrepareStop = true;
                        }

                        GM.My.GetOrAddComponent<UnityEngine.UI.Text>("Text_BookDetal").text = AnswerString; ;
                    }
                }
                else if (!audioPlayerSign.audioSource.isPlaying && PrepareStop == true)
                {
                    AnswerString = string.Empty;

                    for (int i = 0; i < words.Count; i++)
                    {
                        AnswerString += words[i].word_text + " ";
                    }

                    GM.My.GetOrAddComponent<UnityEngine.UI.Text>("Text_BookDetal").text = AnswerString;

                    // Moving the index past the end leaves the first branch false, and clearing
                    // PrepareStop next means the plain line is written only once.
                    wordIndex++;

                    PrepareStop = false;
                }
            }
        }




        /// <summary>
        /// Playback position in milliseconds to match cue_start_ms: 2.5 s gives 2500.
        /// </summary>
        public float GetAudioClipTime()
        {

            return (audioPlayerSign.audioSource.time * 1000);
        }
        /// <summary>
        /// Prepares both faces when a drag starts and records dragCount, which DragEnd later adds
        /// to the page number. A forward drag puts the next sprite on the turning image, the next
        /// page's text on the book and the current text on the turning side; a backward drag puts
        /// the current sprite on the turning image, the previous sprite on the book and the
        /// previous text on the turning side.
        /// </summary>
        public void DragPage(int dragCount)
        {
            uiFunctionLyrics.PauseLyrics();
            uiFunctionAudio.StopAudio();
            ABCGDM.My.currentDragCount = dragCount;
            if (dragCount > 0)
            {
                StartCoroutine(GetNextSprite(dragCount, s => { uiFunctionEffect.CutImage(turnImage, s); }));

                // Every CR and LF is stripped from the page text; the index is the zero-based
                // position of the next page, and OnMouseDragRightPage refuses drags from the last
                // page.
                bookDetal.text = ABCGDM.My.currentBookInfo.data.bookpages[ABCGDM.My.CurrentChooseNumber - 1 + dragCount].page_content.Replace("\r", string.Empty).Replace("\r\n", string.Empty).Replace("\n", string.Empty);
                turnDetal.text = ABCGDM.My.currentBookInfo.data.bookpages[ABCGDM.My.CurrentChooseNumber - 1].page_content.Replace("\r", string.Empty).Replace("\r\n", string.Empty).Replace("\n", string.Empty);
            }
            else
            {
                StartCoroutine(GetCurrentSprite(s => { uiFunctionEffect.CutImage(turnImage, s); }));
                StartCoroutine(GetNextSprite(dragCount, s => { uiFunctionEffect.CutImage(bookIamge, s); }));

                ///输出当前字体
                turnDetal.text = ABCGDM.My.currentBookInfo.data.bookpages[ABCGDM.My.CurrentChooseNumber - 1 + dragCount].page_content.Replace("\r", string.Empty).Replace("\r\n", string.Empty).Replace("\n", string.Empty);
            }

        }

        /// <summary>
        /// Starts the audio, sprite and lyrics requests side by side, then waits each frame until
        /// all three flags are set before starting playback of the first page.
        /// </summary>
        public IEnumerator StarChoose()
        {
            AudioClip audioClip = null;
            Sprite sprite = null;
            bool isAudio = false, isSprite = false, isJson = false;
            StartCoroutine(GetCurrentAudioClip(a =>
            {
                audioClip = a;
                isAudio = true;
            }));
            StartCoroutine(GetCurrentSprite(s =>
            {
                sprite = s;
                isSprite = true;
                // The book text is set to a fixed line here rather than to the page text.
                SetSpriteSize(bookIamge.gameObject, sprite);
                bookDetal.text = "The dogs go";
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
                // Without lyrics JSON the lyrics wait counts as done at once.
                isJson = true;
            }
            while (!isAudio || !isSprite || !isJson)
            {
                yield return null;
            }
            // PlayOrPause gets five callbacks: the first three show ABCGDM.My.play on the button
            // and the last two ABCGDM.My.pause.
            audioPlayerSign.PlayOrPause(audioClip, () => playButton.sprite = ABCGDM.My.play, () => playButton.sprite = ABCGDM.My.play, () => playButton.sprite = ABCGDM.My.play, () => playButton.sprite = ABCGDM.My.pause, () => playButton.sprite = ABCGDM.My.pause);
        }

        /// <summary>
        /// 右侧-改变当前选中的按钮的代码
        /// </summary>
        /// <param name="star"></param>
        /// <param name="number"></param>
        /// <returns></returns>
        public void ChooseStar(GameObject star, int number)
        {
            // Choosing the page already shown does nothing.
            if (ABCGDM.My.CurrentChooseNumber == number)
            {
                return;
            }

            // The mask blocks input until the FlipPage callback clears it at its end.
            uiFunctionPBPop.SetMark(mask, true);

            ABCGDM.My.PlayAudio("paperturn");
            uiFunctionAudio.StopAudio();
            uiFunctionLyrics.PauseLyrics();
            ABCGDM.My.CurrentChooseNumber = number;
            //1.特效
            if (star != null)
            {
                uiFunctionEffect.ChooseStar(star);
            }

            //2.加载资源
            ABCGDM.My.currentLyricsIndex = 0;
            currentNumber.text = ABCGDM.My.CurrentChooseNumber.ToString();
            //加载图片
            int difference = ABCGDM.My.CurrentChooseNumber - ABCGDM.My.LastChooseNumber;
            if (difference > 0)
            {
                StartCoroutine(GetNextSprite(0, s => { uiFunctionEffect.CutImage(turnImage, s); }));

                bookDetal.text = ABCGDM.My.currentBookInfo.data.bookpages[ABCGDM.My.CurrentChooseNumber - 1].page_content.Replace("\r", string.Empty).Replace("\r\n", string.Empty).Replace("\n", string.Empty);
                turnDetal.text = ABCGDM.My.currentBookInfo.data.bookpages[ABCGDM.My.CurrentChooseNumber - 1].page_content.Replace("\r", string.Empty).Replace("\r\n", string.Empty).Replace("\n", string.Empty);
            }
            else
            {
                StartCoroutine(GetCurrentSprite(s => { uiFunctionEffect.CutImage(turnImage, s); }));
                StartCoroutine(GetNextSprite(0, s => { uiFunctionEffect.CutImage(bookIamge, s); }));

                ///输出当前字体
                turnDetal.text = ABCGDM.My.currentBookInfo.data.bookpages[ABCGDM.My.CurrentChooseNumber - 1].page_content.Replace("\r", string.Empty).Replace("\r\n", string.Empty).Replace("\n", string.Empty);
            }

            //2.
            autoFlip.FlipPage(null, () =>
            {
                //1.加载音频
                StartCoroutine(GetCurrentAudioClip(a => { uiFunctionAudio.CutAudio(a); }));
                //加载图片
                StartCoroutine(GetCurrentSprite(s =>
                {
                    uiFunctionEffect.CutImage(bookIamge, s);
                    bookDetal.text = ABCGDM.My.currentBookInfo.data.bookpages[ABCGDM.My.CurrentChooseNumber - 1].page_content.Replace("\r", string.Empty).Replace("\r\n", string.Empty).Replace("\n", string.Empty);
                }));

                // Lyrics are looked up with the one-based page number as index, so pages.Count
                // must be greater than that number.
                if (lyricsRoot != null && lyricsRoot.pages != null && lyricsRoot.pages.Count > ABCGDM.My.CurrentChooseNumber && lyricsRoot.pages[ABCGDM.My.CurrentChooseNumber].sections != null && lyricsRoot.pages[ABCGDM.My.CurrentChooseNumber].sections.Count > 0)
                {
                    uiFunctionLyrics.PlayLyrics(lyricsRoot.pages[ABCGDM.My.CurrentChooseNumber].sections[0].words);
                }

                // The mask set at the start is cleared only when FlipPage calls back, so input
                // stays blocked for the whole flip.
                uiFunctionPBPop.SetMark(mask, false);
            });
        }

        /// <summary>
        /// 播放积分变动特效
        /// </summary>
        /// <param name="score"></param>
        /// <param name="moveEnd"></param>
        /// <param name="scaleEnd"></param>
        public GameObject ScoreEffect(float score, Action moveEnd, Action scaleEnd)
        {
            //创建积分动效
            GameObject scoreEffect = uiFunctionEffect.CreateScoreEffect(canvel, score);

            // In common mode the score flies to the "CenterPos" object and the page's star effect
            // is switched on; in full-screen mode it flies to the star effect itself. Both index
            // starEffects with the one-based page, so a star must exist for the current page.
            int number = ABCGDM.My.CurrentChooseNumber;
            //播放积分动效
            GameObject endObject;
            if (currentMode == DisplayMode.Common)
            {
                endObject = GM.My.GetGameObject("CenterPos");
                starEffects[number - 1].SetActive(true);
            }
            else
            {
                endObject = starEffects[number - 1];
            }

            uiFunctionEffect.PlayScoreEffect(scoreEffect, endObject, moveEnd, scaleEnd);

            return scoreEffect;
        }

        /// <summary>
        /// Moves one page left or right within 1..maxNumber and selects it through ChooseStar,
        /// without the star effect when no star exists for that page; at an end page the number
        /// does not change, so ChooseStar returns at once.
        /// </summary>
        public void TurnPage(bool isLeft)
        {
            //翻页是引导图书-》根据当前位置获取下一个号
            int number = 0;
            if (isLeft)
            {
                number = GetNextNumber(-1);
            }
            else
            {
                number = GetNextNumber(1);
            }

            if (stars != null && stars.Count > number - 1)
            {
                ChooseStar(stars[number - 1], number);
            }
            else
            {
                ChooseStar(null, number);
            }
        }

        /// <summary>
        /// 手指滑动图书结束时
        /// </summary>
        public void DragEnd()
        {
            //如果是右侧翻书
            ReleasePage(i =>
            {
                // TweenBack passes 1 after a right-to-left drag springs back and -1 after a
                // left-to-right one; the first restores the current page text, the second reloads
                // the current sprite into the book image.
                if (i > 0) //左翻-》右侧简介脸改变 图片改变
                {
                    bookDetal.text = ABCGDM.My.currentBookInfo.data.bookpages[ABCGDM.My.CurrentChooseNumber - 1].page_content.Replace("\r", string.Empty).Replace("\r\n", string.Empty).Replace("\n", string.Empty);
                }
                else
                {
                    StartCoroutine(GetCurrentSprite(s => { uiFunctionEffect.CutImage(bookIamge, s); }));
                }
            }, () =>
            {
                // Applies the drag recorded by DragPage: page 3 with a drag of -1 becomes page 2.
                ABCGDM.My.CurrentChooseNumber += ABCGDM.My.currentDragCount;
                ABCGDM.My.currentLyricsIndex = 0;
                currentNumber.text = ABCGDM.My.CurrentChooseNumber.ToString();

                //1.选中星星效果
                if (stars != null && stars.Count > (ABCGDM.My.CurrentChooseNumber - 1))
                {
                    // The star effect is applied only when a star exists for the new page.
                    uiFunctionEffect.ChooseStar(stars[ABCGDM.My.CurrentChooseNumber - 1]);
                }

                //2.资源加载
                ABCGDM.My.PlayAudio("paperturn");
                StartCoroutine(GetCurrentSprite(s => { uiFunctionEffect.CutImage(bookIamge, s); }));
                bookDetal.text = ABCGDM.My.currentBookInfo.data.bookpages[ABCGDM.My.CurrentChooseNumber - 1].page_content.Replace("\r", string.Empty).Replace("\r\n", string.Empty).Replace("\n", string.Empty);
                StartCoroutine(GetCurrentAudioClip(a => { uiFunctionAudio.CutAudio(a); }));

                if (lyricsRoot != null && lyricsRoot.pages != null && lyricsRoot.pages.Count > ABCGDM.My.CurrentChooseNumber && lyricsRoot.pages[ABCGDM.My.CurrentChooseNumber].sections != null && lyricsRoot.pages[ABCGDM.My.CurrentChooseNumber].sections.Count > 0)
                {
                    uiFunctionLyrics.PlayLyrics(lyricsRoot.pages[ABCGDM.My.CurrentChooseNumber].sections[0].words);
                }
            }, false);
        }

        /// <summary>
        /// Waits for the current page's audio, switches to it, then restarts that page's lyrics
        /// when there are any.
        /// </summary>
        public void CutAudio()
        {
            StartCoroutine(GetCurrentAudioClip(s =>
            {
                uiFunctionAudio.CutAudio(s);
                if (lyricsRoot != null && lyricsRoot.pages != null && lyricsRoot.pages.Count > ABCGDM.My.CurrentChooseNumber && lyricsRoot.pages[ABCGDM.My.CurrentChooseNumber].sections != null && lyricsRoot.pages[ABCGDM.My.CurrentChooseNumber].sections.Count > 0)
                {
                    uiFunctionLyrics.PlayLyrics(lyricsRoot.pages[ABCGDM.My.CurrentChooseNumber].sections[0].words);
                }
            }));

        }

        /// <summary>
        /// Resumes the paused audio and restarts the current page's lyrics.
        /// </summary>
        public void ContinueAudio()
        {
            uiFunctionAudio.ContinueAudio();
            if (lyricsRoot != null && lyricsRoot.pages != null && lyricsRoot.pages.Count > ABCGDM.My.CurrentChooseNumber && lyricsRoot.pages[ABCGDM.My.CurrentChooseNumber].sections != null && lyricsRoot.pages[ABCGDM.My.CurrentChooseNumber].sections.Count > 0)
            {
                uiFunctionLyrics.PlayLyrics(lyricsRoot.pages[ABCGDM.My.CurrentChooseNumber].sections[0].words);
            }
        }

        public void PauseAudio()
        {
            audioPlayerSign.Pause();
            uiFunctionLyrics.PauseLyrics();
        }

        /// <summary>
        /// 开始录音
        /// </summary>
        public void StarRecord()
        {
            // StopCoroutine with a name stops only coroutines started with that same name, as
            // StopRecord does, so score handling still waiting from an earlier recording is
            // cancelled before a new recording begins.
            isRecording = true;
            StopCoroutine("StopRecordIEnumerator");
            PauseAudio();
            GARTARIX.My.StarRecord(recordButton, recordPop);
        }

        /// <summary>
        /// 结束录音
        /// </summary>
        public void StopRecord()
        {
            // Must be started by name for StarRecord's StopCoroutine call to find it.
            StartCoroutine("StopRecordIEnumerator");
        }

        public void RecordUnusualEnd()
        {
            GARTARIX.My.RecordUnusualEnd(recordButton, recordPop);
        }

        #region 录音

        /// <summary>
        /// Waits for GARTARIX's StopRecord callback, then on success stops playback, saves the
        /// record path, plays the score effect and keeps only the best score per page. A stored 70
        /// with a new 80 becomes 80, while a new 60 leaves 70, which is still written back to
        /// PlayerPrefs and the star text.
        /// </summary>
        private IEnumerator StopRecordIEnumerator()
        {
            isRecording = false;

            bool isCom = false;
            GameObject _gameObject = null;
            bool isSuccess = false;
            int score = 0;
            string savePath = null;
            Exception exception = null;

            GARTARIX.My.StopRecord(recordButton, recordPop, (_isSuccess, _score, _savePath, _exception) =>
            {
                isCom = true;
                isSuccess = _isSuccess;
                score = _score;
                savePath = _savePath;
                exception = _exception;
            });
            while (!isCom) yield return null;

            if (isSuccess)
            {
                ABCGDM.My.currentLyricsIndex = 0;
                audioPlayerSign.Stop();
                ABCGDM.My.SaveRecordPath(ABCGDM.My.CurrentChooseNumber.ToString(), savePath);
                _gameObject = ScoreEffect(score, null, null);
                if (scoreDic.ContainsKey(ABCGDM.My.CurrentChooseNumber))
                {
                    if (scoreDic[ABCGDM.My.CurrentChooseNumber] < score)
                    {
                        // Remove then Add replaces the entry, since Add alone throws on an
                        // existing key.
                        scoreDic.Remove(ABCGDM.My.CurrentChooseNumber);
                        scoreDic.Add(ABCGDM.My.CurrentChooseNumber, score);
                    }
                }
                else
                {
                    scoreDic.Add(ABCGDM.My.CurrentChooseNumber, score);
                }

                // Same "<bookID>_<page>" key that CreateStar reads, so the best score reappears
                // when the stars are built again.
                PlayerPrefs.SetString(ABCGDM.My.currentInputBookID + "_" + ABCGDM.My.CurrentChooseNumber.ToString(), scoreDic[ABCGDM.My.CurrentChooseNumber].ToString());
                starScores[ABCGDM.My.CurrentChooseNumber - 1].text = scoreDic[ABCGDM.My.CurrentChooseNumber].ToString();
                // A successful recording moves the guide on to its submit step.
                FTEGuidSubmitGrade();
            }

            // Once every page has a score the submit button appears and the book returns to common
            // size; this check also runs after an unsuccessful recording.
            if (scoreDic.Count == ABCGDM.My.maxNumber)
            {
                pushButton.SetActive(true);


                ChangeToCommonMode();
            }

            // The effect object must carry an AudioSource; it is enabled only after the score
            // bookkeeping.
            if (_gameObject != null)
            {
                _gameObject.GetComponent<AudioSource>().enabled = true;
            }
        }

        #endregion

        /// <summary>
        /// Hides the mask 0.1 s after Init starts this coroutine.
        /// </summary>
        public IEnumerator CloseMask()
        {
            yield return new WaitForSeconds(0.1f);
            mask.SetActive(false);
        }

        #region 点击事件

        /// <summary>
        /// 提交积分
        /// </summary>
        public void PushScore()
        {
            // Playback and lyrics stop before the upload; when logicFunction's PushScore calls
            // back, the book id is stored and the library scene is loaded.
            uiFunctionAudio.StopAudio();

            uiFunctionLyrics.PauseLyrics();


            StartCoroutine(logicFunction.PushScore(() =>
            {
                ABCGDM.My.haveBookid = int.Parse(ABCGDM.My.currentInputBookID);
                //退出场景
                GM.My.LoadNextScene("LibraryScene", null, null);
            }));
        }

        /// <summary>
        /// 声音播放与暂停
        /// </summary>
        public void ButtonPlayOrStop()
        {
            // Playing audio is paused; otherwise isFristStart decides between resuming and loading
            // the current page's clip afresh through CutAudio.
            TalkingDataPlugin.TrackEventWithLabel("TDEvent_book_play", "default");

            if (audioPlayerSign.isPlaying)
            {
                MonoSingleton<FTEPictureBookManager>.My.PauseAudio();
            }
            else
            {
                if (audioPlayerSign.isFristStart)
                {
                    MonoSingleton<FTEPictureBookManager>.My.ContinueAudio();
                }
                else
                {
                    MonoSingleton<FTEPictureBookManager>.My.CutAudio();
                }
            }
        }

        public void ButtonPushGrade()
        {
            TalkingDataPlugin.TrackEventWithLabel("TDEvent_book_submitGrades", "default");
            PushScore();
        }

        #endregion

        #region UI方法

        /// <summary>
        /// Appends maxNumber copies of bookPages[0], so bookPages must already hold a sprite, then
        /// measures the book in canvas-scaled units and stores the spine and corner points in
        /// BookPanel local space. For a 1000 x 700 panel at scale 1, pageWidth is (1000 - 1) / 2 =
        /// 499.5 and pageHeight is 700.
        /// </summary>
        public void InitBookControllerStart()
        {
            //添加假资源
            for (int i = 0; i < ABCGDM.My.maxNumber; i++)
            {
                bookPages.Add(bookPages[0]);
            }

            float pageWidth, pageHeight;
            // This local hides the scaleFactor field and stays 1 when no canvas is assigned.
            float scaleFactor = 1;

            if (canvas)
            {
                scaleFactor = canvas.scaleFactor;
            }

            pageWidth = (BookPanel.rect.width * scaleFactor - 1) / 2;
            pageHeight = BookPanel.rect.height * scaleFactor;

            Left.gameObject.SetActive(false);
            Right.gameObject.SetActive(false);

            // Offsets from the panel centre: lsb is the spine bottom, rebr and rebl the
            // bottom-right and bottom-left corners, and rst the spine top.
            Vector3 lsb = BookPanel.transform.position + new Vector3(0, -pageHeight / 2);
            sb = transformPoint(lsb);

            Vector3 rebr = BookPanel.transform.position + new Vector3(pageWidth, -pageHeight / 2);
            ebr = transformPoint(rebr);


            Vector3 rebl = BookPanel.transform.position + new Vector3(-pageWidth, -pageHeight / 2);
            ebl = transformPoint(rebl);

            Vector3 rst = BookPanel.transform.position + new Vector3(0, pageHeight / 2);
            st = transformPoint(rst);

            // radius1 is taken in local space while radius2 is rebuilt from unscaled sizes; with
            // the sizes above radius2 = sqrt(499.5² + 700²), about 860.
            radius1 = Vector2.Distance(sb, ebr);

            float sqrt = (pageWidth / scaleFactor) * (pageWidth / scaleFactor) + (pageHeight / scaleFactor) * (pageHeight / scaleFactor);
            radius2 = Mathf.Sqrt(sqrt);
            // The masks are made taller than a page by a multiple of the page width, and the
            // clipping plane two pages wide, so rotated masks extend past the page edges.
            ClippingPlane.rectTransform.sizeDelta = new Vector2(((pageWidth / scaleFactor) * 2), pageHeight / scaleFactor + ((pageWidth / scaleFactor) * 2));
            Shadow.rectTransform.sizeDelta = new Vector2((pageWidth / scaleFactor), pageHeight / scaleFactor + (pageWidth / scaleFactor) * 0.6f);
            ShadowLTR.rectTransform.sizeDelta = new Vector2((pageWidth / scaleFactor), pageHeight / scaleFactor + (pageWidth / scaleFactor) * 0.6f);
            NextPageClip.rectTransform.sizeDelta = new Vector2((pageWidth / scaleFactor), pageHeight / scaleFactor + (pageWidth / scaleFactor) * 0.6f);
        }

        public void UpdateBookController()
        {
            if (pageDragging && interactable)
                UpdateBook();
        }

        /// <summary>
        /// Converts a world position into BookPanel local space and drops z through the Vector2;
        /// pointer positions from Input.mousePosition are passed in as world positions.
        /// </summary>
        public Vector3 transformPoint(Vector3 global)
        {
            Vector2 localPoint = BookPanel.InverseTransformPoint(global);
            return localPoint;
        }

        public void UpdateBook()
        {
            // Eases f toward the pointer: at 60 frames per second the factor is about 0.17, so f
            // covers about a sixth of the remaining gap each frame.
            f = Vector3.Lerp(f, transformPoint(Input.mousePosition), Time.deltaTime * 10);

            if (mode == FlipMode.RightToLeft)
                UpdateBookRTLToPoint(f);
            else
                UpdateBookLTRToPoint(f);
        }

        /// <summary>
        /// 左翻页
        /// </summary>
        /// <param name="followLocation"></param>
        public void UpdateBookLTRToPoint(Vector3 followLocation)
        {
            // Left is the lifted page and goes under ClippingPlane, while Right and LeftNext first
            // go back to BookPanel so their world positions survive the plane's rotation. After
            // the fold is computed LeftNext moves under NextPageClip and Right under ClippingPlane
            // as its first child, which draws it behind Left.
            mode = FlipMode.LeftToRight;
            f = followLocation;


            ShadowLTR.transform.SetParent(ClippingPlane.transform, true);
            ShadowLTR.transform.localPosition = new Vector3(0, 0, 0);
            ShadowLTR.transform.localEulerAngles = new Vector3(0, 0, 0);
            Left.transform.SetParent(ClippingPlane.transform, true);

            Right.transform.SetParent(BookPanel.transform, true);
            LeftNext.transform.SetParent(BookPanel.transform, true);

            // Rotate Plane
            c = Calc_C_Position(followLocation);
            Vector3 t1;
            // Calc_T0_T1_Angle gives the fold angle and the fold point t1 for the corner c and the
            // bottom-left corner.
            float clipAngle = Calc_T0_T1_Angle(c, ebl, out t1);


            // Negative angles are raised by 180, so -30 becomes 150, before the plane is turned by
            // angle - 90.
            if (clipAngle < 0) clipAngle += 180;
            ClippingPlane.transform.eulerAngles = new Vector3(0, 0, clipAngle - 90);
            ClippingPlane.transform.position = BookPanel.TransformPoint(t1);


            Left.transform.position = BookPanel.TransformPoint(c);
            float dy = t1.y - c.y;
            float dx = t1.x - c.x;
            // Left is rotated along the line from c to t1, less 180 degrees.
            float turnAngle = Mathf.Atan2(dy, dx) * Mathf.Rad2Deg;
            Left.transform.eulerAngles = new Vector3(0, 0, turnAngle - 180);

            NextPageClip.transform.eulerAngles = new Vector3(0, 0, clipAngle - 90);
            NextPageClip.transform.position = BookPanel.TransformPoint(t1);
            LeftNext.transform.SetParent(NextPageClip.transform, true);
            Right.transform.SetParent(ClippingPlane.transform, true);
            Right.transform.SetAsFirstSibling();

            // The shadow ends up as a child of Left so it moves with the turning page.
            ShadowLTR.rectTransform.SetParent(Left.rectTransform, true);
        }

        /// <summary>
        /// 右翻页
        /// </summary>
        /// <param name="followLocation"></param>
        public void UpdateBookRTLToPoint(Vector3 followLocation)
        {
            // Mirror of the left-to-right update: Right is the lifted page, Left and RightNext are
            // parked on BookPanel during the calculation and then moved under the masks.
            mode = FlipMode.RightToLeft;
            f = followLocation;


            Shadow.transform.SetParent(ClippingPlane.transform, true);
            Shadow.transform.localPosition = new Vector3(0, 0, 0);
            Shadow.transform.localEulerAngles = new Vector3(0, 0, 0);
            Right.transform.SetParent(ClippingPlane.transform, true);

            Left.transform.SetParent(BookPanel.transform, true);
            RightNext.transform.SetParent(BookPanel.transform, true);

            // Rotate Plane
            c = Calc_C_Position(followLocation);
            Vector3 t1;
            float clipAngle = Calc_T0_T1_Angle(c, ebr, out t1);
            // Angles at or above -90 are lowered by 180, so 30 becomes -150, before the plane is
            // turned by angle + 90.
            if (clipAngle >= -90) clipAngle -= 180;

            // The pivot is set on every update because a left-to-right drag sets the mirrored
            // pivot.
            ClippingPlane.rectTransform.pivot = new Vector2(1, 0.35f);
            ClippingPlane.transform.eulerAngles = new Vector3(0, 0, clipAngle + 90);
            ClippingPlane.transform.position = BookPanel.TransformPoint(t1);

            Right.transform.position = BookPanel.TransformPoint(c);
            float dy = t1.y - c.y;
            float dx = t1.x - c.x;
            float turnAngle = Mathf.Atan2(dy, dx) * Mathf.Rad2Deg;
            Right.transform.eulerAngles = new Vector3(0, 0, turnAngle);

            NextPageClip.transform.eulerAngles = new Vector3(0, 0, clipAngle + 90);
            NextPageClip.transform.position = BookPanel.TransformPoint(t1);
            RightNext.transform.SetParent(NextPageClip.transform, true);
            Left.transform.SetParent(ClippingPlane.transform, true);
            Left.transform.SetAsFirstSibling();
            Shadow.rectTransform.SetParent(Right.rectTransform, true);
        }

        /// <summary>
        /// Keeps t1 on the corner's side of the spine: when t1 lies beyond sb.x away from the
        /// corner it is snapped to sb.x. With the corner at x = -300 and sb.x = 0, t1 = 20 becomes
        /// 0 while t1 = -20 stays.
        /// </summary>
        float normalizeT1X(float t1, Vector3 corner, Vector3 sb)
        {
            if (t1 > sb.x && sb.x > corner.x)
                return sb.x;
            if (t1 < sb.x && sb.x < corner.x)
                return sb.x;
            return t1;
        }

        /// <summary>
        /// Limits the followed point so the page cannot stretch: first to within radius1 of the
        /// spine bottom sb, projecting onto that circle along the same direction, then to within
        /// radius2 of the spine top st. With radius1 = 500 and the pointer 600 to the right of sb,
        /// c lands 500 to the right of sb.
        /// </summary>
        Vector3 Calc_C_Position(Vector3 followLocation)
        {
            f = followLocation;

            Vector3 c;

            float angle = f.y - sb.y;
            float angle1 = f.x - sb.x;
            float rad = Mathf.Atan2(angle, angle1);

            Vector3 r1 = new Vector3(radius1 * Mathf.Cos(rad), radius1 * Mathf.Sin(rad), 0) + sb;

            float dist = Vector2.Distance(f, sb);
            if (dist < radius1)
                c = f;
            else
                c = r1;

            float v = c.y - st.y;
            float v1 = c.x - st.x;
            float rad2 = Mathf.Atan2(v, v1);
            Vector3 r2 = new Vector3(radius2 * Mathf.Cos(rad2), radius2 * Mathf.Sin(rad2), 0) + st;
            float dist2 = Vector2.Distance(c, st);
            if (dist2 > radius2)
                c = r2;

            return c;
        }

        /// <summary>
        /// Starts a right-to-left drag. With the page one-based and bookPages zero-based, Left
        /// shows bookPages[page], Right bookPages[page + 1] and RightNext bookPages[page + 2], each
        /// replaced by background near the last page; on page 2 of 8 these are entries 2, 3 and 4.
        /// </summary>
        public void DragRightPageToPoint(Vector3 point)
        {
            pageDragging = true;
            mode = FlipMode.RightToLeft;
            f = point;
            // Pivots differ per direction and must be set before UpdateBookRTLToPoint positions
            // the masks.
            NextPageClip.rectTransform.pivot = new Vector2(0, 0.12f);
            ClippingPlane.rectTransform.pivot = new Vector2(1, 0.35f);
            Left.gameObject.SetActive(true);
            Left.rectTransform.pivot = new Vector2(0, 0);
            Left.transform.position = RightNext.transform.position;
            Left.transform.eulerAngles = new Vector3(0, 0, 0);
            Left.sprite = ABCGDM.My.CurrentChooseNumber < ABCGDM.My.maxNumber ? bookPages[ABCGDM.My.CurrentChooseNumber] : background;
            Left.transform.SetAsFirstSibling();

            Right.gameObject.SetActive(true);
            Right.transform.position = RightNext.transform.position;
            Right.transform.eulerAngles = new Vector3(0, 0, 0);
            Right.sprite = (ABCGDM.My.CurrentChooseNumber < ABCGDM.My.maxNumber - 1) ? bookPages[ABCGDM.My.CurrentChooseNumber + 1] : background;

            RightNext.sprite = (ABCGDM.My.CurrentChooseNumber < ABCGDM.My.maxNumber - 2) ? bookPages[ABCGDM.My.CurrentChooseNumber + 2] : background;
            LeftNext.transform.SetAsFirstSibling();

            if (enableShadowEffect)
                Shadow.gameObject.SetActive(true);

            UpdateBookRTLToPoint(f);
        }

        /// <summary>
        /// Ignored on the last page; the opposite hot spot is switched off here and back on when
        /// the tween ends.
        /// </summary>
        public void OnMouseDragRightPage()
        {
            if (interactable && ABCGDM.My.CurrentChooseNumber != ABCGDM.My.maxNumber)
            {
                GM.My.GetGameObject("LeftHotSpot").SetActive(false);

                DragRightPageToPoint(transformPoint(Input.mousePosition));

                MonoSingleton<FTEPictureBookManager>.My.DragPage(1);
            }
        }

        /// <summary>
        /// Starts a left-to-right drag: Right shows the current page, bookPages[page - 1], Left the
        /// previous page and LeftNext the one before it, with background when the page is below 2
        /// or 3.
        /// </summary>
        public void DragLeftPageToPoint(Vector3 point)
        {
            pageDragging = true;
            mode = FlipMode.LeftToRight;
            f = point;

            NextPageClip.rectTransform.pivot = new Vector2(1, 0.12f);
            ClippingPlane.rectTransform.pivot = new Vector2(0, 0.35f);
            Right.gameObject.SetActive(true);
            Right.transform.position = LeftNext.transform.position;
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
        /// Ignored on page 1, which keeps bookPages[page - 1] and the previous-page text in
        /// DragPage in range.
        /// </summary>
        public void OnMouseDragLeftPage()
        {
            if (interactable && ABCGDM.My.CurrentChooseNumber != 1)
            {
                GM.My.GetGameObject("RightHotSpot").SetActive(false);
                DragLeftPageToPoint(transformPoint(Input.mousePosition));

                MonoSingleton<FTEPictureBookManager>.My.DragPage(-1);
            }
        }

        public void OnMouseRelease()
        {
            if (interactable)
            {
                MonoSingleton<FTEPictureBookManager>.My.DragEnd();
            }
        }

        /// <summary>
        /// Completes the turn by moving the corner to the opposite bottom corner over 0.15 s, then
        /// Flip tidies up and runs flipEnd.
        /// </summary>
        public void TweenForward(Action flipEnd)
        {
            TalkingDataPlugin.TrackEventWithLabel("TDEvent_book_pageTurning", "default");

            if (mode == FlipMode.RightToLeft)
                currentCoroutine = StartCoroutine(TweenTo(ebl, 0.15f, () => { Flip(flipEnd); }));
            else
                currentCoroutine = StartCoroutine(TweenTo(ebr, 0.15f, () => { Flip(flipEnd); }));
        }

        /// <summary>
        /// Returns the page images to BookPanel, hides them and both shadows, raises OnFlip, runs
        /// flipEnd and only then clears AutoFlip.isFlipping; it also sets the static ChangeColor
        /// flag.
        /// </summary>
        private void Flip(Action flipEnd)
        {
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

            if (OnFlip != null)
                OnFlip.Invoke();

            if (flipEnd != null)
            {
                flipEnd();
            }

            AutoFlip.isFlipping = false;
        }

        /// <summary>
        /// Moves the corner back to its starting side, returns the moved pages to BookPanel, hides
        /// them, clears pageDragging and reports 1 for a right-to-left or -1 for a left-to-right
        /// drag.
        /// </summary>
        public void TweenBack(Action<int> tweenBack)
        {
            if (mode == FlipMode.RightToLeft)
                currentCoroutine = StartCoroutine(TweenTo(ebr, 0.15f, () =>
                {
                    RightNext.transform.SetParent(BookPanel.transform);
                    Right.transform.SetParent(BookPanel.transform);

                    Left.gameObject.SetActive(false);
                    Right.gameObject.SetActive(false);

                    pageDragging = false;

                    if (tweenBack != null)
                        tweenBack(1);
                    GM.My.GetGameObject("LeftHotSpot").SetActive(true);
                    GM.My.GetGameObject("RightHotSpot").SetActive(true);
                }));
            else
                currentCoroutine = StartCoroutine(TweenTo(ebl, 0.15f, () =>
                {
                    LeftNext.transform.SetParent(BookPanel.transform);
                    Left.transform.SetParent(BookPanel.transform);

                    Left.gameObject.SetActive(false);
                    Right.gameObject.SetActive(false);

                    pageDragging = false;

                    if (tweenBack != null)
                        tweenBack(-1);
                    GM.My.GetGameObject("LeftHotSpot").SetActive(true);
                    GM.My.GetGameObject("RightHotSpot").SetActive(true);
                }));
        }

        /// <summary>
        /// Moves the corner toward the target in 0.025 s steps, about six for 0.15 s, each adding
        /// (to - f) / steps. The loop runs steps - 1 times and each update sets f to the new point,
        /// so it ends one step short of the target before onFinish runs; the hot spots are switched
        /// back on afterwards.
        /// </summary>
        public IEnumerator TweenTo(Vector3 to, float duration, Action onFinish)
        {
            int steps = (int)(duration / 0.025f);
            Vector3 displacement = (to - f) / steps;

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

            GM.My.GetGameObject("LeftHotSpot").SetActive(true);
            GM.My.GetGameObject("RightHotSpot").SetActive(true);
        }

        /// <summary>
        /// Iterator method: its body runs only as the returned sequence is enumerated. It marks
        /// only the chosen star, and when the page changes it records the old page, sets
        /// assetNumber and runs GetGameAssets; with no extra values it plays the turn sound and
        /// fills the turning side. Going from 5 to 3 sets PageMoveToRight, so the turning side
        /// shows page 3's text with page 5's icon, retried on each step until that icon exists.
        /// </summary>
        public IEnumerable ButtonGradeChoose(int Number, params string[] values)
        {
            if (assetNumber != Number)
            {
                audioPlayerSign.Pause();
                isStartPlay = false;
            }

            foreach (var star in MonoSingleton<FTEPictureBookManager>.My.stars)
            {
                // Hides the first child of every star, then shows it only on the chosen star;
                // Number is one-based.
                star.transform.GetChild(0).gameObject.SetActive(false);
            }
            MonoSingleton<FTEPictureBookManager>.My.stars[Number - 1].transform.GetChild(0).gameObject.SetActive(true);

            forwardAssetNumber = assetNumber;
            // Computed before SetAssetNumber changes assetNumber.
            PageMoveToRight = (Number < assetNumber);
            if (forwardAssetNumber != Number)
            {
                GM.My.SetGameObjectSelfActive("Mask", true);
                SetAssetNumber(Number);
                yield return StartCoroutine(GetGameAssets(GetterEnum.GradeAndPK));

                if (values.Length == 0)
                {
                    ABCGDM.My.PlayAudio("paperturn");
                    ChangePage(Number, forwardAssetNumber);
                    if (PageMoveToRight)
                    {
                        GM.My.GetOrAddComponent<Text>("Text_BookDetal1").text =
                            ABCGDM.My.currentBookInfo.data.bookpages[Number - 1].page_content;
                        Sprite icon = GARTARIX.My.GetGradeSprite(forwardAssetNumber);
                        // Each retry yields once, so the wait lasts as many enumeration steps as
                        // the icon takes to appear.
                        while (icon == null)
                        {
                            yield return null;
                            icon = GARTARIX.My.GetGradeSprite(forwardAssetNumber);
                        }

                        float initHigh = icon.texture.height;
                        float initWeith = icon.texture.width;

                        GM.My.GetOrAddComponent<Image>("Image_BookIcon1").sprite = icon;

                        float coefficient = 1f; //系數
                        //当前设置的宽和高的比例不能超过400和580，这个比例可以根据项目需求进行修改
                        for (int n = 0; n < 10; n++)
                        {
                            coefficient = 1 - n * 0.1f;
                            if (initWeith * coefficient < 400 && initHigh * coefficient < 580)
                            {
                                break;
                            }
                        }

                        GM.My.GetOrAddComponent<RectTransform>("Image_BookIcon1").sizeDelta = new Vector2(initWeith * coefficient, initHigh * coefficient);

                        StartCoroutine(SetUpBookPanelDelayText());
                    }
                    else
                    {
                        GM.My.GetOrAddComponent<Text>("Text_BookDetal1").text =
                            ABCGDM.My.currentBookInfo.data.bookpages[forwardAssetNumber - 1].page_content;
                        Sprite icon = GARTARIX.My.GetGradeSprite(Number);

                        float initHigh = icon.texture.height;
                        float initWeith = icon.texture.width;

                        GM.My.GetOrAddComponent<Image>("Image_BookIcon1").sprite = icon;

                        float coefficient = 1f; //系數
                                                //当前设置的宽和高的比例不能超过400和580，这个比例可以根据项目需求进行修改
                        for (int n = 0; n < 10; n++)
                        {
                            coefficient = 1 - n * 0.1f;
                            if (initWeith * coefficient < 400 && initHigh * coefficient < 580)
                            {
                                break;
                            }
                        }

                        GM.My.GetOrAddComponent<RectTransform>("Image_BookIcon1").sizeDelta = new Vector2(initWeith * coefficient, initHigh * coefficient);

                        // The delay is frame count times frame time times 3, turned into a string
                        // for SetUpBookPanelDelayImage, which parses it back.
                        string nubmer = (GM.My.GetOrAddComponent<AutoFlip>("BookController").AnimationFramesCount * Time.deltaTime * 3).ToString();
                        StartCoroutine(SetUpBookPanelDelayImage(nubmer));
                    }
                }
                else
                {
                    // With extra values only the delayed image update runs, 0.1 s later.
                    StartCoroutine(SetUpBookPanelDelayImage("0.1"));
                }
            }
            // Input is reopened whether or not the page changed.
            GM.My.SetAllInputIsOpen(true);
        }

        /// <summary>
        /// 播放，暫停和停止音頻
        /// </summary>
        public IEnumerator ButtonPlayOrPause(GetterEnum getterEnum, bool isAnswer, int answerNumber)
        {
            // Polls each frame until GARTARIX reports audio for assetNumber, then toggles playback
            // with that clip.
            while (true)
            {
                if (GARTARIX.My.IsHaveGradeAudio(assetNumber)) //图书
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
        public  IEnumerator ButtonSubmitScore()
        {
            // For cid below 10, joins the saved scores of pages 1 to 8 into a comma list such as
            // "90,75,0,0,0,0,0,0", resetting each to -1 as it reads it, then posts the list,
            // switches "EmptyWaiting" on for 1 s and loads the library scene.
            if (ABCGDM.My.currentBookInfo.data.cid >= 10)
            {
            }
            else
            {
                // Starting from null works because string concatenation treats null as empty.
                string scorestring = null;
                for (int i = 1; i < 9; i++)
                {
                    scorestring += PlayerPrefs.GetInt(ABCGDM.My.currentInputBookID + "_" + i).ToString();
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

                StartCoroutine(GARTARIX.My.PostAddAudioServer(ABCGDM.My.currentInputBookID, "0", GARTARIX.My.CreateAudioPath(scorestring),
                    scorestring, null));

                GM.My.SetGameObjectSelfActive("EmptyWaiting", true);
                yield return new WaitForSeconds(1f);

                GM.My.SetGameObjectSelfActive("EmptyWaiting", false);
                ABCGDM.My.haveBookid = int.Parse(ABCGDM.My.currentInputBookID);
                GM.My.LoadNextScene("LibraryScene");
            }
        }

        /// <summary>
        /// 设置图片中的图片和text的图片
        /// </summary>
        public void SetUpBookPanel(params string[] values)
        {
            // Same shrink-to-fit sizing as SetSpriteSize, then the page text, page number and play
            // sprite for assetNumber; the sprite must already be available, since a null icon
            // throws at icon.texture.
            Sprite icon = GARTARIX.My.GetGradeSprite(assetNumber);

            float initHigh = icon.texture.height;
            float initWeith = icon.texture.width;

            GM.My.GetOrAddComponent<Image>("Image_BookIcon").sprite = icon;

            float coefficient = 1f; //系數
            //当前设置的宽和高的比例不能超过400和580，这个比例可以根据项目需求进行修改
            for (int n = 0; n < 10; n++)
            {
                coefficient = 1 - n * 0.1f;
                if (initWeith * coefficient < 400 && initHigh * coefficient < 580)
                {
                    break;
                }
            }

            GM.My.GetOrAddComponent<RectTransform>("Image_BookIcon").sizeDelta =
                new Vector2(initWeith * coefficient, initHigh * coefficient);

            GM.My.GetOrAddComponent<Text>("Text_BookDetal").text =
                ABCGDM.My.currentBookInfo.data.bookpages[assetNumber - 1].page_content;
            GM.My.GetOrAddComponent<Text>("Text_CurrentIndex").text = assetNumber.ToString();
            GM.My.GetOrAddComponent<Image>("Button_Play").sprite = Resources.Load<Sprite>("reading_play");
        }

        /// <summary>
        /// While the pinch guide is active, two fingers scale the book between 0.98 and 1.22 and
        /// lift it toward "FullScreenPos" in proportion to where the scale lies between 1 and 1.2.
        /// A scale of 1.1 puts the book halfway between the two heights, 0.98 leaves it at
        /// "CenterPos", and 1.22 is clamped to the full height.
        /// </summary>
        private void LateUpdate()
        {
            if (InFullScreenGuide)
            {
                if (currentFingerNumber == CurrentFingerNumber.Double)

                {
                    float scale = Mathf.Clamp(Book.transform.localScale.x + distance, xMin, xMax);
                    Book.transform.localScale = new Vector3(scale, scale, 1);
                    float x = (Mathf.Clamp(scale, commonModeSize, fullScreenSize) - commonModeSize) /
                              (fullScreenSize - commonModeSize) *
                              (GM.My.GetGameObject("FullScreenPos").transform.position.y -
                               GM.My.GetGameObject("CenterPos").transform.position.y);


                    Book.transform.position = new Vector3(Book.transform.position.x,
                        (GM.My.GetGameObject("CenterPos").transform.position.y + x),
                        Book.transform.position.z);
                    ExceptBook.SetActive(false);
                    RecordBtn.transform.localScale = new Vector3(0.8f, 0.8f, 1f);
                    PlayBtn.transform.localScale = new Vector3(0.8f, 0.8f, 1f);
                }

                // On release the book snaps to full screen above 1.1 and to common size otherwise;
                // resetting the finger state makes this run once per gesture.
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

                    //将手指数量初始化
                    currentFingerNumber = CurrentFingerNumber.None;
                }
            }
        }

        private void OnGUI()
        {
        }

        /// <summary>
        /// Moves the book up and scales it to full-screen size over 0.25 s with the mask blocking
        /// input; currentMode changes at once, before the tween ends. The first completion hides
        /// "FTEBG" and advances the guide to the record step.
        /// </summary>
        private void ChangeToFullScreenMode()
        {
            Book.transform.position = new Vector3(Book.transform.position.x,
                GM.My.GetGameObject("FullScreenPos").transform.position.y,
                Book.transform.position.z);
            mask.SetActive(true);
            ExceptBook.SetActive(false);
            RecordBtn.transform.localScale = new Vector3(0.8f, 0.8f, 1f);
            PlayBtn.transform.localScale = new Vector3(0.8f, 0.8f, 1f);
            Book.transform.DOScale(new Vector3(fullScreenSize, fullScreenSize, 1), 0.25f)
                .OnComplete(() =>
                {
                    mask.SetActive(false);

                    if (changerModecount == 0)
                    {
                        GM.My.GetGameObject("FTEBG").SetActive(false);

                        FTEGuideRecord();
                        changerModecount++;
                    }
                }).SetEase(Ease.OutBack);

            currentMode = DisplayMode.FullScreen;
        }

        /// <summary>
        /// Reverse of full-screen mode: restores the button sizes, shows the surrounding objects
        /// again and scales the book back to 1.
        /// </summary>
        private void ChangeToCommonMode()
        {
            Book.transform.position = new Vector3(Book.transform.position.x,
                GM.My.GetGameObject("CenterPos").transform.position.y,
                Book.transform.position.z);
            mask.SetActive(true);
            RecordBtn.transform.localScale = new Vector3(1f, 1f, 1f);
            PlayBtn.transform.localScale = new Vector3(1f, 1f, 1f);
            ExceptBook.SetActive(true);
            Book.transform.DOScale(new Vector3(1f, 1f, 1), 0.25f)
                .OnComplete(() => { mask.SetActive(false); }).SetEase(Ease.OutBack);
            currentMode = DisplayMode.Common;
        }


        /// <summary>
        /// 双指缩放
        /// </summary>
        private void TwoFinger()
        {
            //当手指离开屏幕初始化
            if (Input.touchCount == 0)
            {
                // Touches are handled only while fingerLock is true, and lifting every finger
                // clears it, so it has to be set again for each gesture.
                fingerLock = false;
            }

            //初始化完毕进行赋值运算
            if (Input.touchCount == 1 && fingerLock)
            {
                // A new touch, or arriving from another finger state, restarts the single-finger
                // tracking point.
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
            else if (Input.touchCount > 1 && fingerLock)
            {
                //第一次点击赋值运算
                if (currentFingerNumber == CurrentFingerNumber.Singel)
                {
                    // Pinch start positions are taken only on the frame the second finger joins a
                    // single-finger state.
                    oldPosition1 = Input.GetTouch(0).position;
                    oldPosition2 = Input.GetTouch(1).position;
                }

                //滚轮或者手指移动上触发
                if (Input.GetTouch(0).phase == TouchPhase.Moved || Input.GetTouch(1).phase == TouchPhase.Moved)
                {
                    ScaleBook();
                }

                // LateUpdate reads Double to apply the scale.
                currentFingerNumber = CurrentFingerNumber.Double;
            }
        }

        /// <summary>
        /// 两指移动时进行缩放
        /// </summary>
        private void ScaleBook()
        {
            #region 移动设备

            //两个点分别赋值给临时变量对象
            Vector2 tempPosition1 = Input.GetTouch(0).position;
            // Turns the change in finger spread into a scale step: spreading by 50 pixels in one
            // frame at 60 fps gives 50 × 0.1 × 0.0167, about 0.083. The current positions become
            // the reference for the next frame.
            Vector2 tempPosition2 = Input.GetTouch(1).position;

            //两点之间的距离
            float currentDistance = (Vector3.Distance(tempPosition1, tempPosition2));
            //上一个时间片的距离
            float oldDistance = Vector3.Distance(oldPosition1, oldPosition2);

            distance = (currentDistance - oldDistance) * scaleFactor * Time.deltaTime;

            oldPosition1 = tempPosition1;
            oldPosition2 = tempPosition2;

            #endregion
        }

        /// <summary>
        /// 记录触摸点
        /// </summary>
        /// <param name="scenePos"></param>
        private void RecordSinglePos(Vector3 scenePos)
        {
            lastSingleTouchPosition = scenePos;
        }

        /// <summary>
        /// PlayerAudio0, 1 and 2 are started by name through InvokeRepeating, so renaming them
        /// breaks the guide prompts.
        /// </summary>
        private void PlayerAudio0()
        {
            audioPlayerSign.PlayOrPause(audioClip[0], null, null, null, null, null);
        }

        private void PlayerAudio1()
        {
            audioPlayerSign.PlayOrPause(audioClip[1], null, null, null, null, null);
        }

        private void PlayerAudio2()
        {
            audioPlayerSign.PlayOrPause(audioClip[2], null, null, null, null, null);
        }

        #endregion

        #region 修改

        #region 提供方法接口

        /// <summary>
        /// 外部调用：得到每个绘本的资源-》静态加载
        /// </summary>
        /// <param name="getterEnum">得到的源数据</param>
        /// <param name="starNumber">开始</param>
        /// <param name="maxNubmer">最大</param>
        public virtual void GetAllGameAssets(GetterEnum getterEnum, int starNumber, int maxNubmer)
        {
            // Starts one GetGameAssets coroutine per number from starNumber up to maxNubmer - 1,
            // all with the same getterEnum; 0 and 3 start three.
            for (int i = starNumber; i < maxNubmer; i++)
            {
                StartCoroutine(GetGameAssets(getterEnum));
            }
        }

        //------------------事件方法---------------------//

        /// <summary>
        /// 开始这个绘本场景后共用的事件：获取这个绘本id的全部的资源
        /// </summary>
        /// <param name="getterEnum">资源类型</param>
        /// <returns></returns>
        public virtual IEnumerator GetGameAssets(GetterEnum getterEnum)
        {
            // The base version finishes at once; derived classes can override it.
            yield break;
        }

        /// <summary>
        /// 设置当前总的资源
        /// </summary>
        /// <param name="assetNumber">总数</param>
        public virtual void SetAssetNumber(int assetNumber)
        {
            this.assetNumber = assetNumber;
        }

        //------------------金分---------------------//

        /// <summary>
        /// 获取当前场景的最大工作量-》通常写的就是常态
        /// </summary>
        /// <param name="audioClips"></param>
        /// <returns></returns>
        public virtual IEnumerator GetPKScore(List<AudioClip> audioClips)
        {
            yield break;
        }

        //------------------最简初始化依次---------------------//

        /// <summary>
        /// 调用开始初始化
        /// </summary>
        /// <param name="bookid">绘本ID</param>
        /// <returns></returns>
        public virtual IEnumerator InitBookId(int bookid)
        {
            this.bookid = bookid;
            assetNumber = 1;
            // Yielding an IEnumerator runs it as a nested coroutine, so InitBookId ends after
            // GetGameAssets does.
            yield return GetGameAssets(GetterEnum.GradeAndPK);
        }

        #endregion

        /// <summary>
        /// Runs the score animation alongside, and after one second keeps the higher of the new and
        /// the stored score; the stored default of -1 means any score of 0 or more is kept on first
        /// play. The star text then shows the stored best.
        /// </summary>
        public IEnumerator IsReadWord(int score)
        {
            //设置效果
            StartCoroutine(UIFunctionSetAnim(score));

            //1秒钟后记录分数
            yield return new WaitForSeconds(1f);

            if (score > PlayerPrefs.GetInt(ABCGDM.My.currentInputBookID + "_" + assetNumber.ToString(), -1))
            {
                PlayerPrefs.SetInt(ABCGDM.My.currentInputBookID + "_" + assetNumber.ToString(), score);
            }

            //设置星星动画
            GM.My.SetGameObjectSelfActive("Text_GetStar_" + assetNumber.ToString(), true);
            GM.My.GetOrAddComponent<Text>("Text_GetStar_" + assetNumber.ToString()).text =
                PlayerPrefs.GetInt(ABCGDM.My.currentInputBookID + "_" + assetNumber.ToString()).ToString();
        }

        /// <summary>
        /// 显示分数效果
        /// </summary>
        public IEnumerator UIFunctionSetAnim(int currentRecordScore)
        {
            //1.开启提示词
            string scorestring = null;

            // Both branches run one timeline on different objects: after 1 s the banner shrinks to
            // 0.6 over 0.4 s and grows to 1.2 over 0.6 s while it moves to the page's star over 1
            // s and then shrinks to nothing over 0.4 s. The 1.4 s wait covers that move and shrink
            // before the banner is reset.
            if (currentRecordScore > highScore)
            {
                scorestring = "high";
                GM.My.SetGameObjectSelfActive("GetHighScore", true);
                GM.My.GetOrAddComponent<Text>("ScoreShadow_" + scorestring).text = currentRecordScore.ToString();
                GM.My.GetOrAddComponent<Text>("ScoreTone_" + scorestring).text = currentRecordScore.ToString();
                GM.My.GetOrAddComponent<Text>("Score_" + scorestring).text = currentRecordScore.ToString();

                // The start position is saved so the banner can be put back after its flight.
                Vector3 InitPos = GM.My.GetGameObject("GetHighScore").transform.position;
                yield return new WaitForSeconds(1f);

                GM.My.GetGameObject("GetHighScore").transform.DOScale(0.6f, 0.4f)
                    .OnComplete(() => { GM.My.GetGameObject("GetHighScore").transform.DOScale(1.2f, 0.6f); });

                GM.My.GetGameObject("GetHighScore").transform
                    .DOMove(GM.My.GetGameObject("Button_Star_" + assetNumber.ToString()).transform.position, 1f)
                    .OnComplete(() =>
                    {
                        GM.My.GetGameObject("GetHighScore").transform.DOScale(new Vector3(0f, 0f, 1f), 0.4f);
                    });

                yield return new WaitForSeconds(1.4f);

                // A zero-length scale tween resets the size, and its completion pops in
                // "Button_GetStar_<page>" with an elastic scale from zero.
                GM.My.GetGameObject("GetHighScore").transform
                    .DOScale(new Vector3(1f, 1f, 1f), 0f).OnComplete(() =>
                    {
                        GM.My.GetGameObject("Button_GetStar_" + assetNumber.ToString()).SetActive(true);
                        GM.My.GetGameObject("Button_GetStar_" + assetNumber.ToString()).transform.localScale =
                            new Vector3(0f, 0f, 0f);

                        GM.My.GetGameObject("Button_GetStar_" + assetNumber.ToString()).transform
                            .DOScale(new Vector3(1f, 1f, 1f), 0.6f).SetEase(Ease.OutElastic);
                    });
                // The banner is hidden and returned to its starting position for the next score.
                GM.My.SetGameObjectSelfActive("GetHighScore", false);
                GM.My.GetGameObject("GetHighScore").transform.position = InitPos;
            }
            else
            {
                GM.My.SetGameObjectSelfActive("GetNormalScore", true);
                scorestring = "Normal";
                GM.My.GetOrAddComponent<Text>("ScoreShadow_" + scorestring).text = currentRecordScore.ToString();
                GM.My.GetOrAddComponent<Text>("ScoreTone_" + scorestring).text = currentRecordScore.ToString();
                GM.My.GetOrAddComponent<Text>("Score_" + scorestring).text = currentRecordScore.ToString();


                Vector3 InitPos = GM.My.GetGameObject("GetNormalScore").transform.position;
                yield return new WaitForSeconds(1f);

                GM.My.GetGameObject("GetNormalScore").transform.DOScale(0.6f, 0.4f)
                    .OnComplete(() => { GM.My.GetGameObject("GetNormalScore").transform.DOScale(1.2f, 0.6f); });

                GM.My.GetGameObject("GetNormalScore").transform
                    .DOMove(GM.My.GetGameObject("Button_Star_" + assetNumber.ToString()).transform.position, 1f)
                    .OnComplete(() =>
                    {
                        GM.My.GetGameObject("GetNormalScore").transform.DOScale(new Vector3(0f, 0f, 1f), 0.4f);
                    });

                yield return new WaitForSeconds(1.4f);


                GM.My.GetGameObject("GetNormalScore").transform
                    .DOScale(new Vector3(1f, 1f, 1f), 0f).OnComplete(() =>
                    {
                        GM.My.GetGameObject("Button_GetStar_" + assetNumber.ToString()).SetActive(true);
                        GM.My.GetGameObject("Button_GetStar_" + assetNumber.ToString()).transform.localScale =
                            new Vector3(0f, 0f, 0f);

                        GM.My.GetGameObject("Button_GetStar_" + assetNumber.ToString()).transform
                            .DOScale(new Vector3(1f, 1f, 1f), 0.6f).SetEase(Ease.OutElastic);
                    });

                GM.My.SetGameObjectSelfActive("GetNormalScore", false);
                GM.My.GetGameObject("GetNormalScore").transform.position = InitPos;
            }

            // The mask is cleared 0.3 s after either branch.
            yield return new WaitForSeconds(0.3f);
            GM.My.SetGameObjectSelfActive("Mask", false);
        }

        #endregion

        #region Event

        /// <summary>
        /// FTE初始化
        /// </summary>
        private void FTEInit()
        {
            //初始化完成
            GARTARIX.My.NetMonitoringSwitch = false;
            //场景判定
            if (SceneManager.GetActiveScene().name == "FTEReadWords")
            {
                //初始界面的关闭
                GM.My.GetGameObject("Button_submit").SetActive(false);
                // In the "FTEReadWords" scene the later guide objects start hidden and the
                // two-finger step begins.
                GM.My.GetGameObject("FTEGuideRecord").SetActive(false);
                GM.My.GetGameObject("FTEBG").SetActive(false);
                GM.My.GetGameObject("FTESubmitGrade").SetActive(false);
                FTETwoFingerInput();
            }
        }

        /// <summary>
        /// First guide step, reported as step 3. Each step calls CancelInvoke before its own
        /// InvokeRepeating, so only one prompt repeats at a time, every 60 s; this one first plays
        /// after 4 s.
        /// </summary>
        public void FTETwoFingerInput()
        {
            TalkingDataPlugin.TrackEventWithLabel("TDEvent_FTE", "3");
            StartCoroutine(GARTARIX.My.PostFTE(3, (l) => { }));

            CancelInvoke();
            //初始界面的关闭
            GM.My.GetGameObject("FTETwoFingers").SetActive(true);
            GM.My.GetGameObject("FTEBG").SetActive(true);
            InvokeRepeating("PlayerAudio0", 4, 60);
        }

        /// <summary>
        /// Record step, reported as 4: clearing InFullScreenGuide stops LateUpdate's pinch
        /// handling, and prompt 1 plays at once and then every 60 s.
        /// </summary>
        public void FTEGuideRecord()
        {
            TalkingDataPlugin.TrackEventWithLabel("TDEvent_FTE", "4");
            StartCoroutine(GARTARIX.My.PostFTE(4, (l) => { }));

            InFullScreenGuide = false;
            CancelInvoke();
            //初始界面的关闭
            GM.My.GetGameObject("FTETwoFingers").SetActive(false);
            GM.My.GetGameObject("FTEGuideRecord").SetActive(true);
            InvokeRepeating("PlayerAudio1", 0, 60);
        }

        /// <summary>
        /// Submit step, reported as 5 and reached after a successful recording: the submit button
        /// appears and prompt 2 repeats from 1 s on.
        /// </summary>
        public void FTEGuidSubmitGrade()
        {
            TalkingDataPlugin.TrackEventWithLabel("TDEvent_FTE", "5");
            StartCoroutine(GARTARIX.My.PostFTE(5, (l) => { }));

            InFullScreenGuide = false;

            GM.My.GetGameObject("Button_submit").SetActive(true);
            GM.My.GetGameObject("FTEBG").SetActive(false);
            CancelInvoke();
            //初始界面的关闭
            GM.My.GetGameObject("FTEGuideRecord").SetActive(false);
            GM.My.GetGameObject("FTESubmitGrade").SetActive(true);
            InvokeRepeating("PlayerAudio2", 1, 60);
        }

        /// <summary>
        /// Leaves the guide: stops the prompts, sets IFReturnFromFTEPicBook on ABCGDM.My, turns
        /// network monitoring back on and loads the library scene.
        /// </summary>
        public void FTEPointSubmit()
        {
            CancelInvoke();
            //初始化完成
            ABCGDM.My.IFReturnFromFTEPicBook = true;
            GARTARIX.My.NetMonitoringSwitch = true;
            GM.My.LoadNextScene("LibraryScene");
        }

        #endregion



        #region Page Release

        /// <summary>
        /// 翻页控制
        /// </summary>
        /// <param name="PageNum"></param>
        /// <param name="CurrentNum"></param>
        public void ChangePage(int PageNum, int CurrentNum)
        {
            // A higher number goes through MoveNext and a lower one through MoveFront; an equal
            // number only sets CurrentPage.
            if (PageNum > CurrentNum)
            {
                MoveNext(PageNum);
            }
            else if (PageNum < CurrentNum)
            {
                MoveFront(PageNum);
            }
            // CurrentPage follows the chosen page.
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
        /// <summary>
        /// Text, play sprite and page number change at once, and the image follows after values[0]
        /// seconds, so at least one value that float.Parse accepts, such as "0.1", must be passed.
        /// </summary>
        protected IEnumerator SetUpBookPanelDelayImage(params string[] values)
        {
            GM.My.GetOrAddComponent<Text>("Text_BookDetal").text =
                ABCGDM.My.currentBookInfo.data.bookpages[assetNumber - 1].page_content;
            GM.My.GetOrAddComponent<Image>("Button_Play").sprite = Resources.Load<Sprite>("reading_play");
            GM.My.GetOrAddComponent<Text>("Text_CurrentIndex").text = assetNumber.ToString();

            yield return new WaitForSeconds(float.Parse(values[0]));
            Sprite icon = GARTARIX.My.GetGradeSprite(assetNumber);

            float initHigh = icon.texture.height;
            float initWeith = icon.texture.width;

            GM.My.GetOrAddComponent<Image>("Image_BookIcon").sprite = icon;

            float coefficient = 1f; //系數
            //当前设置的宽和高的比例不能超过400和580，这个比例可以根据项目需求进行修改
            for (int n = 0; n < 10; n++)
            {
                coefficient = 1 - n * 0.1f;
                if (initWeith * coefficient < 400 && initHigh * coefficient < 580)
                {
                    break;
                }
            }

            GM.My.GetOrAddComponent<RectTransform>("Image_BookIcon").sizeDelta =
                new Vector2(initWeith * coefficient, initHigh * coefficient);
        }

        /// <summary>
        /// Reverse order of SetUpBookPanelDelayImage: the image first, then the page text after
        /// frame count times frame time times 5 seconds; 40 frames at 60 fps wait about 3.3 s.
        /// </summary>
        protected IEnumerator SetUpBookPanelDelayText(params string[] values)
        {
            Sprite icon = GARTARIX.My.GetGradeSprite(assetNumber);

            float initHigh = icon.texture.height;
            float initWeith = icon.texture.width;

            GM.My.GetOrAddComponent<Image>("Image_BookIcon").sprite = icon;

            float coefficient = 1f; //系數
            //当前设置的宽和高的比例不能超过400和580，这个比例可以根据项目需求进行修改
            for (int n = 0; n < 10; n++)
            {
                coefficient = 1 - n * 0.1f;
                if (initWeith * coefficient < 400 && initHigh * coefficient < 580)
                {
                    break;
                }
            }

            GM.My.GetOrAddComponent<RectTransform>("Image_BookIcon").sizeDelta =
                new Vector2(initWeith * coefficient, initHigh * coefficient);

            GM.My.GetOrAddComponent<Image>("Button_Play").sprite = Resources.Load<Sprite>("reading_play");
            GM.My.GetOrAddComponent<Text>("Text_CurrentIndex").text = assetNumber.ToString();
            float delaytime = GM.My.GetOrAddComponent<AutoFlip>("BookController").AnimationFramesCount * Time.deltaTime * 5;
            yield return new WaitForSeconds(delaytime);
            GM.My.GetOrAddComponent<Text>("Text_BookDetal").text =
                ABCGDM.My.currentBookInfo.data.bookpages[assetNumber - 1].page_content;
        }

        /// <summary>
        /// Static flag that switches on word highlighting in IsChangeColor; StartPlay and Flip set
        /// it.
        /// </summary>
        public static bool ChangeColor;

    }
}
