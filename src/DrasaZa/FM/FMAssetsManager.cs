/*
 * Drives an FM listening screen: it builds one menu row per book from the list request, downloads
 * each book's cover sprite and audio clips into a per-menu cache, and plays the selected book's
 * clips through the AudioPlayerSign component. Start runs a fixed order: Init, the list fetch with
 * row creation, Choose(0), all ten covers, then every clip of menus 0 to 9, so at least ten books
 * are expected. The current menu index is kept on the shared ABCGDM singleton as
 * currentFMMenuNumber, and the clip index within that menu is currentAudioNumber here. Cut, Choose
 * and the PlayAudio loop move both indexes and keep the highlighted row, title, level and cover in
 * step. The remaining button handlers slide panels with DOTween between named marker objects.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DrasaZa.Apply.Pop;
using DrasaZa.AudioSystem;
using DrasaZa.Networking;
using DrasaZa.MonoSingleton;
using DrasaZa.TalkingData;
using DG.Tweening;

namespace DrasaZa.FM
{
    /// <summary>
    /// 3.0FM资源管理器
    /// </summary>
    public class FMAssetsManager : MonoSingleton<FMAssetsManager>
    {
        /// <summary>
        /// Shows the selected book's name; filled by CutMenu.
        /// </summary>
        [Tooltip("标题")] public Text title;
        /// <summary>
        /// Shows a letter from gradeLevel, picked in CutMenu as gradeLevel[cid - 3].
        /// </summary>
        [Tooltip("级别")] public Text level;
        [Tooltip("单词数")] public Text wordsNumber;
        /// <summary>
        /// Receives the cover sprite once LoadImage for the selected menu calls back.
        /// </summary>
        [Tooltip("标题图片")] public Image mainImage;
        /// <summary>
        /// Reparented under the selected menu row and placed at a fixed local offset, so it marks
        /// which row is current.
        /// </summary>
        [Tooltip("喇叭图片")] public GameObject trumpet;
        /// <summary>
        /// Every row built by CreateFMMenu is instantiated under this transform.
        /// </summary>
        [Tooltip("菜单对象创建的父物体")] public Transform fmMenuContent;
        [Tooltip("播放按钮")] public Image play;
        /// <summary>
        /// Its sprite mirrors FMPlayType; it is set in Init and switched again in CutPlayModel.
        /// </summary>
        [Tooltip("重复按钮")] public Image repeat;

        /// <summary>
        /// 用于播放音频的AudioPlayer组件
        /// </summary>
        public AudioPlayerSign audio;
        /// <summary>
        /// FM菜单对象的预制体
        /// </summary>
        public GameObject FMMenuPrefab;
        /// <summary>
        /// 用于存放FM菜单对象的字典（key:菜单编号，value:菜单的FMMenuFunction脚本）
        /// </summary>
        [SerializeField]protected Dictionary<int, FMMenuFunction> fmMenuDic = new Dictionary<int, FMMenuFunction>();
        /// <summary>
        /// 用于存放FM资源的字典（key:资源编号，value:资源）
        /// </summary>
        [SerializeField]protected Dictionary<int, FMAssetsData> assetsDic = new Dictionary<int, FMAssetsData>();

        /// <summary>
        /// 当前资源编号（用于播放器给当前资源编号音频播放、暂停的指示）
        /// </summary>
        public int currentAudioNumber;
        /// <summary>
        /// 播放按钮是否处于播放状态
        /// </summary>
        public bool isCurrentButtonPlay;

        /// <summary>
        /// 等级水平
        /// </summary>
        public List<string> gradeLevel= new List<string>
        {
            "aa",
            "A",
            "B",
            "C",
            "D",
            "E",
            "F",
            "G",
            "H",
            "I",
            "J",
            "K",
            "L",
            "M",
            "N",
            "O",
            "P",
            "Q",
            "R",
            "S",
            "T",
            "U",
            "V",
            "W",
            "X",
            "Y",
            "Z"
        };

        /// <summary>
        /// 资源管理器初始化
        /// </summary>
        /// <returns></returns>
        public virtual IEnumerator Start()
        {
            //场景加载菊花打开
            MonoSingletonDontDestroy<GM>.My.SetGameObjectSelfActive("FMMark", true);
            //加载中吐司提示
            GameObject toost = MonoSingletonDontDestroy<GM>.My.popUICore.InstantiatePopUI(EPopUI.ToostPopUI,
                EDestoryType.None, 0, "加载中，请稍等...");
            //初始化
            Init();
            //创建菜单数据字典
            yield return CreateFMAssetsDic();
            //选择第一个菜单
            Choose(0);
            //下载背景图片
            yield return StartCoroutine(DownLoadImage());
            //下载菜单音频
            for (var i = 0; i < 10; i++)
            {
                //下载菜单所有音频
                yield return StartCoroutine(DownLoadMenu(i));
            }
            //喇叭放到首个菜单内
            trumpet.transform.SetParent(fmMenuDic[0].transform);
            // This is the same local offset CutMenu uses, so the marker sits in the same place on
            // every row.
            trumpet.transform.localPosition = new Vector3(-161.9f, 2.5f, 0);
            //场景加载菊花关闭
            MonoSingletonDontDestroy<GM>.My.SetGameObjectSelfActive("FMMark",false);
            // The toast is destroyed only after every cover and every clip of menus 0 to 9 has
            // called back, so it stays up for the whole bulk download.
            Destroy(toost);
        }

        /// <summary>
        /// 初始化
        /// </summary>
        public void Init()
        {
            // The prefab must be loaded here, before CreateFMMenu instantiates rows from it.
            FMMenuPrefab = Resources.Load<GameObject>("FMMenu");
            // The player is expected on the same GameObject as this manager.
            audio = GetComponent<AudioPlayerSign>();
            // The mode itself is stored on ABCGDM, so the button shows the mode that was already
            // set when the scene opens.
            repeat.sprite = (MonoSingletonDontDestroy<ABCGDM>.My.FMPlayType == PlayType.Normal) ? MonoSingletonDontDestroy<ABCGDM>.My.nomarl : MonoSingletonDontDestroy<ABCGDM>.My.repeat;
        }

        /// <summary>
        /// 创建菜单数据字典
        /// </summary>
        /// <returns></returns>
        protected virtual IEnumerator CreateFMAssetsDic()
        {
            // The callback ignores its argument and builds rows from ABCGDM.get_List. Yielding on
            // GetFMList means both dictionaries are filled before Start calls Choose(0).
            yield return MonoSingletonDontDestroy<GARTARIX>.My.GetFMList((n) => CreateFMMenu(MonoSingletonDontDestroy<ABCGDM>.My.get_List));
        }

        /// <summary>
        /// 创建菜单对象
        /// </summary>
        /// <param name="get_List"></param>
        public void CreateFMMenu(Get_List get_List)
        {
            // Index i becomes the row id, the key in fmMenuDic and the key in assetsDic.
            // Dictionary.Add throws on a repeated key, so this method can run only once per scene.
            for (var i = 0; i < get_List.data.Count; i++)
            {
                //创建菜单资源
                GameObject FMMenu = Instantiate(FMMenuPrefab, fmMenuContent);
                FMMenuFunction fMMenuFunction = FMMenu.GetComponent<FMMenuFunction>();
                fMMenuFunction.id = i;
                fMMenuFunction.fMMenuData.info = get_List.data[i].info;
                fMMenuFunction.fMMenuData.list = get_List.data[i].list;
                // SetText runs after info and list are copied in, so it sees this book's data.
                fMMenuFunction.SetText();
                //添加菜单数据组件ABCEnglishFMChoose
                ABCEnglishFMChoose aBCEnglishFMChoose = fMMenuFunction.GetComponentInChildren<ABCEnglishFMChoose>();
                // The chooser inside the row gets the same index as the row itself.
                aBCEnglishFMChoose.id = i;
                //添加菜单数据至字典
                fmMenuDic.Add(i, fMMenuFunction);
                //添加资源数据至字典
                FMAssetsData fMAssetsData = new FMAssetsData(i);
                // An empty cache entry is created up front, so later loads normally take the
                // ContainsKey branch instead of creating one.
                assetsDic.Add(i, fMAssetsData);
            }
        }

        /// <summary>
        /// 切换菜单的文字内容
        /// </summary>
        /// <param name="chooseMenu"></param>
        public void CutMenu(int chooseMenu)
        {
            // All rows are greyed first, then only the chosen row is highlighted, so exactly one
            // row looks selected.
            foreach(var item in fmMenuDic)
            {
                item.Value.UnChoose(Color.gray);
            }
            // Channels are divided by 255 to fit Color's 0-1 range, giving RGB 101, 219, 255.
            fmMenuDic[chooseMenu].Choose(new Color(101.0f / 255, 219.0f / 255, 1.0f));
            trumpet.transform.SetParent(fmMenuDic[chooseMenu].transform);
            trumpet.transform.localPosition = new Vector3(-161.9f, 2.5f, 0);
            title.text = fmMenuDic[chooseMenu].fMMenuData.info.book_name;
            // The level is cid offset by 3: cid 3 shows "aa", cid 4 shows "A", and cid 29 shows
            // "Z". Any cid outside 3 to 29 makes the index fall outside the list.
            level.text = gradeLevel[fmMenuDic[chooseMenu].fMMenuData.info.cid-3];
            wordsNumber.text = fmMenuDic[chooseMenu].fMMenuData.info.words_num.ToString();
        }

        /// <summary>
        /// 资源获取（背景）
        /// </summary>
        /// <returns></returns>
        public IEnumerator DownLoadImage()
        {
            // Each finished load adds one entry, so the list's count serves as a completion
            // counter for the parallel loads.
            List<bool> isOk = new List<bool>();
            for (var i = 0; i < 10; i++)
            {
                // All ten LoadImage coroutines start at once and run side by side rather than one
                // after another.
                StartCoroutine(LoadImage(i, (s) =>
                {
                    isOk.Add(true);
                }));
            }
            // This returns only after all ten callbacks have fired. A cached cover calls back at
            // once, so it counts straight away.
            while (isOk.Count < 10)
            {
                yield return null;
            }
        }

        /// <summary>
        /// 资源获取（音频）
        /// </summary>
        /// <param name="groupNumber"></param>
        /// <returns></returns>
        public IEnumerator DownLoadAudio(int groupNumber)
        {
            // Loads clip number groupNumber from each of menus 0 to 9: the loop index is passed as
            // the menu and groupNumber as the asset.
            List<bool> isOk = new List<bool>();
            for (var i = 0; i < 10; i++)
            {
                // All ten loads run concurrently, and completion is counted the same way as in
                // DownLoadImage.
                StartCoroutine(LoadAudioClip(i, groupNumber, (s) =>
                {
                    isOk.Add(true);
                }));
            }
            while (isOk.Count < 10)
            {
                yield return null;
            }
        }

        /// <summary>
        /// 资源获取（同菜单音频）
        /// </summary>
        /// <param name="menuNumber"></param>
        /// <returns></returns>
        public IEnumerator DownLoadMenu(int menuNumber)
        {
            List<bool> isOk = new List<bool>();
            // One load per entry in the book's list, all started in parallel.
            for (var i = 0; i < fmMenuDic[menuNumber].fMMenuData.list.Count; i++)
            {
                StartCoroutine(LoadAudioClip(menuNumber, i, (a) =>
                {
                    isOk.Add(true);
                }));
            }
            // The count is read again on each frame. An empty list ends the wait at once, because
            // 0 < 0 is false.
            while (isOk.Count < fmMenuDic[menuNumber].fMMenuData.list.Count)
            {
                yield return null;
            }
        }

        /// <summary>
        /// 下载图片的本地路径生成规则
        /// </summary>
        /// <param name="fMMenuData"></param>
        /// <returns></returns>
        protected virtual string GetPicSavePath(FMMenuData fMMenuData)
        {
            // Only the last '/'-separated segment of the URL is kept. A string with no '/' is used
            // whole.
            string[] vs = fMMenuData.info.pic.Split('/');
            // For example, book id 12 with pic ".../cover.png" saves to "FM/12/cover.png".
            string loadImagePath = "FM/" + fMMenuData.info.id + "/" + vs[vs.Length - 1];
            return loadImagePath;
        }

        /// <summary>
        /// 下载音频的本地路径生成规则
        /// </summary>
        /// <param name="fMMenuData"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        protected virtual string GetAudioSavePath(FMMenuData fMMenuData,int index)
        {
            string[] vs = fMMenuData.list[index].audio_path.Split('/');
            // Clips are saved in the same "FM/{book id}/" folder as the cover, named by the last
            // segment of audio_path.
            string loadAudioClipPath = "FM/" + fMMenuData.info.id + "/" + vs[vs.Length - 1];
            return loadAudioClipPath;
        }

        /// <summary>
        /// 音频所有菜单总数量
        /// </summary>
        /// <param name="fMMenuData"></param>
        /// <returns></returns>
        protected virtual int GetAudioCount(FMMenuData fMMenuData)
        {
            // Counts the entries in the book's list, not the clips already cached.
            return fMMenuData.list.Count;
        }

        /// <summary>
        /// 图片资源获取器
        /// </summary>
        /// <param name="menuNumber"></param>
        /// <param name="loadSuccess"></param>
        /// <returns></returns>
        public virtual IEnumerator LoadImage(int menuNumber, System.Action<Sprite> loadSuccess)
        {
            // On a cache hit the callback runs before the first yield, so inside the
            // StartCoroutine call that started this coroutine.
            if (assetsDic.ContainsKey(menuNumber) && assetsDic[menuNumber].image != null)
            {
                if (loadSuccess != null)
                {
                    loadSuccess(assetsDic[menuNumber].image);
                }
                yield break;
            }
            // A miss needs fmMenuDic to hold menuNumber, so CreateFMMenu must have run first.
            FMMenuData fMMenuData = fmMenuDic[menuNumber].fMMenuData;

            string loadImagePath = GetPicSavePath(fMMenuData);

            // GM.LoadOrDownLoadAndSave gets the remote URL and the local path, and its callback
            // stores the result.
            yield return MonoSingletonDontDestroy<GM>.My.LoadOrDownLoadAndSave<Sprite, SaveBytes>(null, fMMenuData.info.pic, loadImagePath, (n) =>
            {
                if (assetsDic.ContainsKey(menuNumber))
                {
                    // If two loads of the same cover overlap, such as Choose(0) and DownLoadImage
                    // in Start, the later finisher overwrites the sprite.
                    assetsDic[menuNumber].image = n.Get<Sprite, SwitchAssets>();
                }
                else
                {
                    // Builds the cache entry only when CreateFMMenu has not already made one for
                    // this menu.
                    FMAssetsData fMAssetsData = new FMAssetsData(menuNumber);
                    fMAssetsData.image = n.Get<Sprite, SwitchAssets>();
                    assetsDic.Add(menuNumber, fMAssetsData);
                }
                if (loadSuccess != null)
                {
                    // The caller gets the sprite now held in the cache.
                    loadSuccess(assetsDic[menuNumber].image);
                }
            });
        }

        /// <summary>
        /// 音频资源获取器
        /// </summary>
        /// <param name="menuNumber"></param>
        /// <param name="assetNumber"></param>
        /// <param name="loadSuccess"></param>
        /// <returns></returns>
        public virtual IEnumerator LoadAudioClip(int menuNumber, int assetNumber, System.Action<AudioClip> loadSuccess)
        {
            // A hit needs this exact clip to be cached; other clips of the same menu do not count.
            if (assetsDic.ContainsKey(menuNumber) && assetsDic[menuNumber].audioDictionary.ContainsKey(assetNumber))
            {
                if (loadSuccess != null)
                {
                    loadSuccess(assetsDic[menuNumber].audioDictionary[assetNumber]);
                }
                yield break;
            }
            FMMenuData data = fmMenuDic[menuNumber].fMMenuData;

            string loadAudioClipPath = GetAudioSavePath(data,assetNumber);

            // Both the URL and the save path come from list[assetNumber], so assetNumber must be
            // within the list.
            yield return MonoSingletonDontDestroy<GM>.My.LoadOrDownLoadAndSave<AudioClip, SaveBytes>(null, data.list[assetNumber].audio_path, loadAudioClipPath, (n) =>
            {
                if (assetsDic.ContainsKey(menuNumber))
                {
                    // Overlapping loads of one clip can both miss the cache, as with Choose(0) and
                    // DownLoadMenu(0) in Start. The first to finish is kept and the later one is
                    // not added, which avoids Dictionary.Add throwing.
                    if(!assetsDic[menuNumber].audioDictionary.ContainsKey(assetNumber))
                        assetsDic[menuNumber].audioDictionary.Add(assetNumber, n.Get<AudioClip, SwitchAssets>());
                }
                else
                {
                    FMAssetsData fMAssetsData = new FMAssetsData(menuNumber);
                    fMAssetsData.audioDictionary.Add(assetNumber, n.Get<AudioClip, SwitchAssets>());
                    assetsDic.Add(menuNumber, fMAssetsData);
                }
                if (loadSuccess != null)
                {
                    // The callback gets the clip that is cached, which may be the one from an
                    // earlier finisher.
                    loadSuccess(assetsDic[menuNumber].audioDictionary[assetNumber]);
                }
                // Release is called only after the clip has been read and handed to the callback.
                n.Release();
            });
        }

        /// <summary>
        /// Raised in Choose and cleared by the cover callbacks.
        /// </summary>
        private bool isLoadingSprite;
        /// <summary>
        /// Raised in Choose and cleared when clip 0 of the chosen menu calls back.
        /// </summary>
        private bool isLoadingAudio;

        /// <summary>
        /// 当前音频单元改变（跳到上一个音频单元或下一个音频单元）
        /// </summary>
        /// <param name="cutNumber"></param>
        public virtual void AddAudioNumber(int cutNumber)
        {
            //跳至下一个音频单元
            currentAudioNumber += cutNumber;
            //跳到末尾，切换图像为下一个
            if (currentAudioNumber >= assetsDic[MonoSingletonDontDestroy<ABCGDM>.My.currentFMMenuNumber].audioDictionary.Count)
            {
                //重置资源号码
                currentAudioNumber = 0;
                //自动播放模式
                if (MonoSingletonDontDestroy<ABCGDM>.My.FMPlayType == PlayType.Normal)
                {
                    //增加图像号码
                    MonoSingletonDontDestroy<ABCGDM>.My.currentFMMenuNumber++;
                    //切换为循环播放
                    if (MonoSingletonDontDestroy<ABCGDM>.My.currentFMMenuNumber >= 10)
                    {
                        // Menu indexes wrap at ten: 9 + 1 = 10 goes back to 0. Example: with 5
                        // clips cached, clip 4 + 1 = 5 reaches the end and resets to 0. In Normal
                        // mode the menu then moves on; in Repeat mode the same menu stays.
                        MonoSingletonDontDestroy<ABCGDM>.My.currentFMMenuNumber = 0;
                    }
                    //选中编号图像
                    Choose(MonoSingletonDontDestroy<ABCGDM>.My.currentFMMenuNumber);
                }
            }
        }

        /// <summary>
        /// 当前菜单改变（跳到上一个菜单或下一个菜单）
        /// </summary>
        /// <param name="cutNumber"></param>
        public virtual void AddMenuNumber(int cutNumber)
        {
            //重置播放资源编号
            currentAudioNumber = 0;
            //跳至下一个菜单
            MonoSingletonDontDestroy<ABCGDM>.My.currentFMMenuNumber += cutNumber;
            //切换为循环播放
            if (MonoSingletonDontDestroy<ABCGDM>.My.currentFMMenuNumber < 0)
            {
                // Wrapping moves to the opposite end instead of taking a modulo: 0 - 1 becomes 9.
                // A jump past either end lands on 9 or 0, not on the remainder.
                MonoSingletonDontDestroy<ABCGDM>.My.currentFMMenuNumber = 9;
            }
            else if (MonoSingletonDontDestroy<ABCGDM>.My.currentFMMenuNumber > 9)
            {
                // 9 + 1 becomes 0; any value above 9 becomes 0 as well.
                MonoSingletonDontDestroy<ABCGDM>.My.currentFMMenuNumber = 0;
            }
        }

        /// <summary>
        /// 外部调用播放字典资源音频
        /// </summary>
        public virtual void Play()
        {
            // Both calls use the method name as a string, because StopCoroutine by name can only
            // stop a coroutine started by name. This lets each Play call end the running loop
            // before starting a new one.
            StopCoroutine("PlayAudio");
            StartCoroutine("PlayAudio");
        }

        /// <summary>
        /// 播放字典资源音频
        /// </summary>
        /// <returns></returns>
        protected virtual IEnumerator PlayAudio()
        {
            // Each pass plays the current menu's clips, then waits for the final callback before
            // building the next pass.
            while (true)
            {
                bool isEnd = false;
                // The array is rebuilt on every pass, so it holds only clips cached by then, in
                // the dictionary's enumeration order, which is not sorted by key.
                AudioClip[] audioClips = new AudioClip[assetsDic[MonoSingletonDontDestroy<ABCGDM>.My.currentFMMenuNumber].audioDictionary.Count];
                assetsDic[MonoSingletonDontDestroy<ABCGDM>.My.currentFMMenuNumber].audioDictionary.Values.CopyTo(audioClips, 0);
                // currentAudioNumber is the clip to start from in the array. The player reports
                // clip indexes back through the callbacks below, and those indexes are stored in
                // currentAudioNumber.
                audio.PlayOrPause(currentAudioNumber, audioClips, PlayType.Down, () =>
                {
                    //播放按钮状态切换
                    play.sprite = MonoSingletonDontDestroy<ABCGDM>.My.playFM;
                }, (i) =>
                {
                    //播放按钮状态切换
                    play.sprite = MonoSingletonDontDestroy<ABCGDM>.My.playFM;
                    currentAudioNumber = i;
                }, (i) =>
                {
                    //播放按钮状态切换
                    play.sprite = MonoSingletonDontDestroy<ABCGDM>.My.playFM;
                    currentAudioNumber = i;
                }, (i) =>
                {
                    //播放按钮状态切换
                    play.sprite = MonoSingletonDontDestroy<ABCGDM>.My.pauseFM;
                    currentAudioNumber = i;
                }, (i) =>
                {
                    currentAudioNumber = i;
                }, () =>
                {
                    //播放按钮状态切换
                    play.sprite = MonoSingletonDontDestroy<ABCGDM>.My.pauseFM;
                    //根据当前播放音频的模式切换当前资源编号
                    if (MonoSingletonDontDestroy<ABCGDM>.My.FMPlayType == PlayType.Normal)
                    {
                        //下一菜单
                        AddMenuNumber(1);
                    }
                    else
                    {
                        //当前菜单
                        AddMenuNumber(0);
                    }
                    //菜单对象调节
                    CutMenu(MonoSingletonDontDestroy<ABCGDM>.My.currentFMMenuNumber);
                    //下载该菜单背景
                    StartCoroutine(LoadImage(MonoSingletonDontDestroy<ABCGDM>.My.currentFMMenuNumber, (sprite) =>
                    {
                        // This sets the cover for the menu chosen for the next pass, which may
                        // differ from the one that just played.
                        mainImage.sprite = sprite;
                        isLoadingSprite = false;
                    }));
                    // Only this final callback sets isEnd, so the next pass starts after the menu
                    // has moved on. AddMenuNumber has already reset currentAudioNumber to 0, and
                    // Repeat mode replays the same book via AddMenuNumber(0).
                    isEnd = true;
                });

                // The loop waits on a frame-by-frame poll, so a later Play call can stop it
                // cleanly here.
                while ((!isEnd))
                {
                    yield return null;
                }
            }
        }

        /// <summary>
        /// 切换当前菜单对象（调用切换当前资源编号、切换菜单对象、切换当前资源）
        /// </summary>
        /// <param name="cutNumber"></param>
        public virtual void Cut(int cutNumber)
        {
            //调用切换当前资源编号
            AddMenuNumber(cutNumber);
            //菜单对象调节
            CutMenu(MonoSingletonDontDestroy<ABCGDM>.My.currentFMMenuNumber);
            //下载该菜单背景
            StartCoroutine(LoadImage(MonoSingletonDontDestroy<ABCGDM>.My.currentFMMenuNumber, (sprite) =>
            {
                // The cover is applied whenever its load finishes, which may be after Play has
                // already started.
                mainImage.sprite = sprite;
                // The flag is cleared here too, though only Choose raises it.
                isLoadingSprite = false;
            }));
            //播放当前菜单音频
            Play();
        }

        /// <summary>
        /// 选择菜单对象
        /// </summary>
        /// <param name="menuNumber"></param>
        public virtual void Choose(int menuNumber)
        {
            // CutMenu takes the index as an argument, so refreshing the UI before the shared index
            // is stored gives the same result.
            CutMenu(menuNumber);
            MonoSingletonDontDestroy<ABCGDM>.My.currentFMMenuNumber = menuNumber;
            isLoadingSprite = true;
            isLoadingAudio = true;
            // Both loads run in parallel; this method returns before either finishes.
            StartCoroutine(LoadImage(menuNumber, (sprite) =>
            {
                mainImage.sprite = sprite;
                isLoadingSprite = false;
            }));
            // Only clip 0 is requested here. The book's other clips come from the bulk download in
            // Start or from later loads.
            StartCoroutine(LoadAudioClip(menuNumber, 0, (audio) =>
            {
                isLoadingAudio = false;
            }));
        }

        /// <summary>
        /// 切换重复播放模式
        /// </summary>
        public virtual void CutPlayModel()
        {
            //模式切换
            MonoSingletonDontDestroy<ABCGDM>.My.FMPlayType = (MonoSingletonDontDestroy<ABCGDM>.My.FMPlayType == PlayType.Normal) ? PlayType.Repeat : PlayType.Normal;
            //按钮状态切换
            repeat.sprite = (MonoSingletonDontDestroy<ABCGDM>.My.FMPlayType == PlayType.Normal) ? MonoSingletonDontDestroy<ABCGDM>.My.nomarl : MonoSingletonDontDestroy<ABCGDM>.My.repeat;
        }

        /// <summary>
        /// 按钮事件——按钮被点击
        /// </summary>
        /// <param name="id"></param>
        public virtual void ButtonChoose(int id)
        {
            // Choose leaves currentAudioNumber as it is, so Play starts from whatever clip index
            // was last stored.
            Choose(id);
            Play();
        }

        /// <summary>
        /// 按钮事件——按钮减按钮被点击
        /// </summary>
        public virtual void ButtonDown()
        {
            // Moves forward one menu: after 9 it wraps to 0, then starts playback.
            Cut(1);
        }

        /// <summary>
        /// 按钮事件——按钮加按钮被点击
        /// </summary>
        public virtual void ButtonUp()
        {
            // Moves back one menu: before 0 it wraps to 9, then starts playback.
            Cut(-1);
        }

        /// <summary>
        /// 按钮事件——播放按钮被点击
        /// </summary>
        public virtual void ButtonPlay()
        {
            // Each press restarts the PlayAudio loop from currentAudioNumber before the event is
            // tracked.
            Play();
            TalkingDataPlugin.TrackEventWithLabel("TDEvent_FM_PlayButton", "default");
        }

        /// <summary>
        /// 回退到书架场景
        /// </summary>
        public void ButtonBack()
        {
            // The sound is requested before the scene load begins.
            MonoSingletonDontDestroy<ABCGDM>.My.PlayAudio("back");
            MonoSingletonDontDestroy<GM>.My.LoadNextScene("LibraryScene", null, null);
            // haveBookid is set to 0 after the LibraryScene load has been requested.
            MonoSingletonDontDestroy<ABCGDM>.My.haveBookid = 0;
        }

        /// <summary>
        /// Starts false, so the first press runs the first branch of ButtonMenuMove.
        /// </summary>
        bool ifHasOpened = false;
        /// <summary>
        /// This name and the next are looked up through GM.GetGameObject on every press.
        /// </summary>
        string scrollViewFM = "ScrollViewFM";
        string FMMainBody = "FMMainBody";

        /// <summary>
        /// FM目录抽屉开关
        /// </summary>
        public void ButtonMenuMove()
        {
            if (ifHasOpened == false)
            {
                // Both panels tween together over 0.6 s with OutQuart, each toward the position of
                // a named marker object.
                MonoSingletonDontDestroy<GM>.My.GetGameObject(scrollViewFM).transform.DOMove(MonoSingletonDontDestroy<GM>.My.GetGameObject("FMScrollStatus2").transform.position, 0.6f).SetEase(Ease.OutQuart);
                MonoSingletonDontDestroy<GM>.My.GetGameObject(FMMainBody).transform.DOMove(MonoSingletonDontDestroy<GM>.My.GetGameObject("FMMainBodyStatus1").transform.position, 0.6f).SetEase(Ease.OutQuart);
                // This branch ends the "FMList" page track, and the other branch begins it.
                TalkingDataPlugin.TrackPageEnd("FMList");
            }
            else
            {
                MonoSingletonDontDestroy<GM>.My.GetGameObject(scrollViewFM).transform.DOMove(MonoSingletonDontDestroy<GM>.My.GetGameObject("FMScrollStatus1").transform.position, 0.6f).SetEase(Ease.OutQuart);
                MonoSingletonDontDestroy<GM>.My.GetGameObject(FMMainBody).transform.DOMove(MonoSingletonDontDestroy<GM>.My.GetGameObject("FMMainBodyStatus").transform.position, 0.6f).SetEase(Ease.OutQuart);
                TalkingDataPlugin.TrackPageBegin("FMList");
            }
            // The flag flips right after the tweens start, not when they complete, so a quick
            // second press reverses direction mid-tween.
            ifHasOpened = !ifHasOpened;
        }

        bool Ifopen;
        /// <summary>
        /// Names the same object as FMMainBody above, so both drawer handlers move one shared
        /// panel.
        /// </summary>
        string fmMainbody = "FMMainBody";
        string left = "Left";
        bool currentStatus = true;

        /// <summary>
        /// FM书本抽屉开关
        /// </summary>
        public void ButtonDrawer()
        {
            // Ifopen starts false, so the first press takes the else branch.
            if (Ifopen == true)
            {
                MonoSingletonDontDestroy<GM>.My.GetGameObject(fmMainbody).transform.DOMove(MonoSingletonDontDestroy<GM>.My.GetGameObject("FMStatus1").transform.position, 0.7f);
                // The Left panel moves in two legs, the second started from OnComplete. Here a
                // 0.08 s move to LeftStatus3 is followed by 0.6 s to LeftStatus1, and the ButtonUp
                // arrow is reset to 0°.
                MonoSingletonDontDestroy<GM>.My.GetGameObject(left).transform.DOMove(MonoSingletonDontDestroy<GM>.My.GetGameObject("LeftStatus3").transform.position, 0.08f).OnComplete(() =>
                {
                    MonoSingletonDontDestroy<GM>.My.GetGameObject(left).transform.DOMove(MonoSingletonDontDestroy<GM>.My.GetGameObject("LeftStatus1").transform.position, 0.6f);
                    MonoSingletonDontDestroy<GM>.My.GetGameObject("ButtonUp").transform.localEulerAngles = new Vector3(0, 0, 0);
                }
                );
            }
            else
            {
                MonoSingletonDontDestroy<GM>.My.GetGameObject(fmMainbody).transform.DOMove(MonoSingletonDontDestroy<GM>.My.GetGameObject("BookShelfStatus2").transform.position, 0.7f);
                // Mirrors the other branch: 0.6 s to LeftStatus3, then 0.08 s to LeftStatus2, with
                // the arrow turned 180°.
                MonoSingletonDontDestroy<GM>.My.GetGameObject(left).transform.DOMove(MonoSingletonDontDestroy<GM>.My.GetGameObject("LeftStatus3").transform.position, 0.6f).OnComplete(() =>
                {
                    MonoSingletonDontDestroy<GM>.My.GetGameObject(left).transform.DOMove(MonoSingletonDontDestroy<GM>.My.GetGameObject("LeftStatus2").transform.position, 0.08f);
                    MonoSingletonDontDestroy<GM>.My.GetGameObject("ButtonUp").transform.localEulerAngles = new Vector3(0, 0, 180);
                }
            );
            }
            // Toggled at once, while the OnComplete leg may still be pending.
            Ifopen = !Ifopen;
        }

        /// <summary>
        /// Also resolves to the FMMainBody object, so ButtonDrawer, ButtonLeftDrawer and
        /// ButtonMenuMove all move one panel.
        /// </summary>
        string bookShelf = "FMMainBody";
        string top = "Top";
        /// <summary>
        /// Kept apart from Ifopen, although both handlers move the same Left panel and the same
        /// ButtonUp arrow.
        /// </summary>
        bool leftIfopen = false;

        /// <summary>
        /// 左边抽屉开关
        /// </summary>
        public void ButtonLeftDrawer()
        {
            // Starts false, so the first press takes the else branch.
            if (leftIfopen == true)
            {
                MonoSingletonDontDestroy<GM>.My.GetGameObject(bookShelf).transform.DOMove(MonoSingletonDontDestroy<GM>.My.GetGameObject("BookShelfStatus1").transform.position, 0.7f);
                MonoSingletonDontDestroy<GM>.My.GetGameObject(top).transform.DOMove(MonoSingletonDontDestroy<GM>.My.GetGameObject("TopStatus2").transform.position, 0.7f);
                // Same two-leg move of Left as in ButtonDrawer, while the Top panel tweens to
                // TopStatus2 over 0.7 s.
                MonoSingletonDontDestroy<GM>.My.GetGameObject(left).transform.DOMove(MonoSingletonDontDestroy<GM>.My.GetGameObject("LeftStatus3").transform.position, 0.08f).OnComplete(() =>
                {
                    MonoSingletonDontDestroy<GM>.My.GetGameObject(left).transform.DOMove(MonoSingletonDontDestroy<GM>.My.GetGameObject("LeftStatus1").transform.position, 0.6f);
                    MonoSingletonDontDestroy<GM>.My.GetGameObject("ButtonUp").transform.localEulerAngles = new Vector3(0, 0, 0);
                }
                );
            }
            else
            {
                MonoSingletonDontDestroy<GM>.My.GetGameObject(bookShelf).transform.DOMove(MonoSingletonDontDestroy<GM>.My.GetGameObject("BookShelfStatus2").transform.position, 0.7f);
                MonoSingletonDontDestroy<GM>.My.GetGameObject(top).transform.DOMove(MonoSingletonDontDestroy<GM>.My.GetGameObject("TopStatus1").transform.position, 0.7f);
                // The opening path mirrors the other branch, sending Top to TopStatus1 and ending
                // with the arrow turned 180°.
                MonoSingletonDontDestroy<GM>.My.GetGameObject(left).transform.DOMove(MonoSingletonDontDestroy<GM>.My.GetGameObject("LeftStatus3").transform.position, 0.6f).OnComplete(() =>
                {
                    MonoSingletonDontDestroy<GM>.My.GetGameObject(left).transform.DOMove(MonoSingletonDontDestroy<GM>.My.GetGameObject("LeftStatus2").transform.position, 0.08f);
                    MonoSingletonDontDestroy<GM>.My.GetGameObject("ButtonUp").transform.localEulerAngles = new Vector3(0, 0, 180);
                }
            );
            }
            // Flipped right away, like the other drawer flags.
            leftIfopen = !leftIfopen;
        }
    }
}
