using System.Collections;
using System.Collections.Generic;
using System.IO;
using DrasaZa;
using DrasaZa.Networking;

using DrasaZa.Library;
using UnityEngine;
using UnityEngine.UI;
using DrasaZa.MonoSingleton;
using DrasaZa.TalkingData;
using DrasaZa.Apply.Pop;
using DrasaZa.PK;
using DrasaZa.SpeechSys;
using DrasaZa.Picture;
using DrasaZa.AudioSystem;
using System.Net;
using System;
using System.Security.Policy;
using System.Linq;
using System.Security.Cryptography;
using Ionic.Zip;
using DrasaZa.InputSystem;

namespace DrasaZa
{
    public class GARTARIX : MonoSingletonDontDestroy<GARTARIX>
    {
        public RestMonitoring RestMonitoring;
        public AudioClip AlteFenAudio;
        bool isPause;
        bool isFocus;

        //台灯时间统计传参
        bool TimeSitch;
        float Second;

        int bookid;


        public bool NetMonitoringSwitch = true;
        public bool EscapeMonitoringSwitch = true;

        bool _ifFirstLaunch;
        bool _ifWatchedAnim;

        string loginTimes = "loginTimes";

        public void Awake()
        {
            InitFTE();
            ABCGDM.My.InitAlteFenGlobalData();
            InitSpeech();
            LoadAlteFenMain();
        }

        void OnEnable()
        {
            isPause = false;
            isFocus = false;
        }

        void OnApplicationQuit()
        {
            TalkingDataPlugin.TrackPageEnd("AlteFen");
        }

        void OnApplicationPause()
        {
            if (!isPause)
            {
                TalkingDataPlugin.TrackPageEnd("AlteFen");
            }
            else
            {
                isFocus = true;
            }

            isPause = true;
        }

        void OnApplicationPause(bool pause)
        {
            DetectionVoice();
        }

        void OnApplicationFocus()
        {
            if (isFocus)
            {
                TalkingDataPlugin.TrackPageBegin("AlteFen");
                isPause = false;
                isFocus = false;
            }

            if (isPause)
            {
                isFocus = true;
            }
        }

        void Start()
        {
            TalkingDataPlugin.TrackEvent("OpenApplication");
            TalkingDataPlugin.TrackPageBegin("AlteFen");
            RestMonitoring = GetComponent<RestMonitoring>();
        }

        void Update()
        {
            OffNetwork();
            AndroidReturnKey();
            CountTime();
        }

        void CancelFTE(MonoBehaviour stopInvoke, GameObject FTEObj, AudioPlayerSign audioPlayerSign)
        {
            stopInvoke.CancelInvoke();
            FTEObj.SetActive(false);
            audioPlayerSign.Stop();
        }

        public void CreateEffectiveReminderPop(MonoBehaviour stopInvoke, GameObject FTEObj, AudioPlayerSign audioPlayerSign, bool isGuest, bool isPop, bool noticeType)
        {
            if (ABCGDM.My.IsNeedOpenPop == 1 || !isPop)
            {
                return;
            }

            CancelFTE(stopInvoke, FTEObj, audioPlayerSign);

            ABCGDM.My.IsNeedOpenPop = 1;
            Action guidIndexOne = () =>
            {
                if (ABCGDM.My.GuidIndex == 2 && !GM.My.GetGameObject("FTEGuidePointBook").activeSelf && !GM.My.GetGameObject("FTEGuideOpenBook").activeSelf)
                {
                    MonoSingleton<LibrarySceneManager>.My.GuidChangeBookShelf();
                }
            };

            if (!isGuest)
            {
                GM.My.popUICore.InstantiatePopUI(EPopUI.MidiumPopUIThree, EDestoryType.All, default(float), string.Empty,
                "\n您的使用期只剩余" + ABCGDM.My.info.data.spare_date + "天，快快充值吧～\n现在开通一年会员有" + ABCGDM.My.info.data.notice + "折优惠哦！",
                () => { GM.My.LoadNextScene("Register"); },
                "切换账号",
                () => { GM.My.LoadNextScene("Pay"); },
                "开通VIP",
                (p) => { guidIndexOne(); p.DestorySelf(); }, null);
            }
            else if (noticeType)
            {
                GM.My.popUICore.InstantiatePopUI(EPopUI.MidiumPopUIThree, EDestoryType.All, default(float), string.Empty,
                "\n您的使用期只剩余" + ABCGDM.My.guestLogin.data.spare_date + "天，快快充值吧～\n现在开通一年会员有" + ABCGDM.My.guestLogin.data.notice + "折优惠哦！\n若有已付费账号，建议您先去登录哦",
                () => { GM.My.LoadNextScene("Register"); },
                "切换账号",
                () => { GM.My.LoadNextScene("Pay"); },
                "开通VIP",
                (p) => { guidIndexOne(); p.DestorySelf(); }, null);
            }
            else
            {
                GM.My.popUICore.InstantiatePopUI(EPopUI.MidiumPopUIThree, EDestoryType.All, default(float), string.Empty,
                "\n您的使用期只剩余" + ABCGDM.My.guestLogin.data.spare_date + "天，快快充值吧～\n若有已付费账号，建议您先去登录哦",
                () => { GM.My.LoadNextScene("Register"); },
                "切换账号",
                () => { GM.My.LoadNextScene("Pay"); },
                "开通VIP",
                (p) => { guidIndexOne(); p.DestorySelf(); }, null);
            }
        }

        public void OnBeforeTransformParentChanged()
        {
        }

        void OffNetwork()
        {
            if (Application.internetReachability == NetworkReachability.NotReachable && NetMonitoringSwitch)
            {
                if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name != "GameMain")
                {
                    if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name != "FTEReadWords")
                    {
                        NetMonitoringSwitch = false;
                        ABCGDM.My.FTEUsable = false;
                        ABCGDM.My.isOffNetwork = true;
                        GM.My.popUICore.InstantiatePopUI(EPopUI.SmallPopUI, EDestoryType.First, default(float), string.Empty, "网络无法连接，请检查网络情况", () =>
                        {
                            NetMonitoringSwitch = true;
                            GM.My.LoadNextScene("AlteFenMain");
                            ABCGDM.My.isOffNetwork = false;
                        },
                        "确认", null, null);
                    }
                }
            }
        }

        void AndroidReturnKey()
        {
            if (Application.platform == RuntimePlatform.Android && Input.GetKeyDown(KeyCode.Escape))
            {
                EscapeMonitoringSwitch = true;
                GM.My.popUICore.InstantiatePopUI(EPopUI.MidiumPopUI, EDestoryType.All, default(float), string.Empty, "确定要退出吗？", () => Application.Quit(), "确认", () =>
                {

                }, "取消", null, null);
            }
        }

        public IEnumerator AutoLogin(System.Action<bool> waitWhile, System.Action loginRightEnd)
        {
            if (!string.IsNullOrEmpty(ABCGDM.My.MemberID) && !string.IsNullOrEmpty(ABCGDM.My.Token))
            {
                yield return StartCoroutine(GetInfo((n) =>
                {
                    ABCGDM.My.Phone = ABCGDM.My.info.data.phone;
                }));
            }

            if (string.IsNullOrEmpty(ABCGDM.My.MemberID) || string.IsNullOrEmpty(ABCGDM.My.Token) || string.IsNullOrEmpty(ABCGDM.My.Phone))
            {
                yield return InitGuestLogin(waitWhile, (l) =>
                {
                    if (loginRightEnd != null)
                    {
                        loginRightEnd();
                    }
                });
            }
            else
            {
                yield return InitAlteFen(waitWhile, (l) =>
                {
                    if (loginRightEnd != null)
                    {
                        loginRightEnd();
                    }
                });
            }
        }

        public IEnumerator PhoneLogin(string phoneNumber, string code, System.Action<bool> waitWhile, System.Action loginRightEnd)
        {
            bool isDone = false;
            yield return PostPhoneVerification(phoneNumber, code, (n) =>
            {
                StartCoroutine(InitAlteFen(waitWhile, (l) =>
                {
                    if (loginRightEnd != null)
                    {
                        loginRightEnd();
                    }

                    isDone = true;
                }));
            });

            // A wrong code or a failed request gives no token, so no InitAlteFen is waited for.
            while (!isDone && !string.IsNullOrEmpty(ABCGDM.My.login.data.token))
            {
                yield return null;
            }
        }

        void NetCheck(List<WebErrorData> loginCheck, System.Action loginRightEnd)
        {
            List<bool> loginCheckList = new List<bool>();
            List<int> loginCheckCode = new List<int>();

            for (int i = 0; i < loginCheck.Count; i++)
            {
                if (loginCheck[i].serveCode.code != 200)
                {
                    loginCheckList.Add(false);
                    loginCheckCode.Add(loginCheck[i].serveCode.code);
                }
                else
                {
                    loginCheckList.Add(true);
                    loginCheckCode.Add(200);
                }
            }

            if (loginCheckCode.Contains(900) || loginCheckCode.Contains(2004) || loginCheckCode.Contains(308))
            {
                GM.My.popUICore.InstantiatePopUI(EPopUI.SmallPopUI, EDestoryType.First, default(float), string.Empty, "该账户已在其他设备上登录", () => { GM.My.LoadNextScene("Register"); ABCGDM.My.ClearPlayerInfoData(); }, "确定", null, null, null, null);
            }
            else if (loginCheckCode.Contains(1100))
            {
                GM.My.popUICore.InstantiatePopUI(EPopUI.MidiumPopUI, EDestoryType.All, default(float), string.Empty,
                    "伤心…试用期已结束\n \n开通VIP，享受会员权益",
                    () => { GM.My.LoadNextScene("Register"); ABCGDM.My.ClearPlayerInfoData(); },
                    "切换账号",
                    () => { GM.My.LoadNextScene("Pay"); },
                    "开通VIP", null);
            }
            else if (loginCheckCode.Contains(888))
            {
                GM.My.popUICore.InstantiatePopUI(EPopUI.SmallPopUI, EDestoryType.First, default(float), string.Empty, "系统维护", () => { GM.My.LoadNextScene("Register"); }, "确定", null, null, null, null);
            }

            if (!loginCheckList.Contains(false))
            {
                if (loginRightEnd != null)
                {
                    loginRightEnd();
                }
            }
            else
            {
                Debug.Log("有错");
            }
        }

        void LoginCheckEnd()
        {
        }


        public void InitSpeech()
        {
            Speech.InitSpeech(VoiceEvalTypeEnum.EVAL_TYPE_LOCAL_SENT);
            string vl = Speech.SetOnVoiceEvalStopListener(out GDM.My.stopListener);
        }

        #region 启动页跳转主页
        public IEnumerator InitGuestLogin(System.Action<bool> waitWhile, System.Action<List<WebErrorData>> loginEnd)
        {
            bool isEnd = false;
            List<WebErrorData> loginError = null;
            yield return PostGuestLogin((n) =>
            {
                Debug.Log(n.url + "uuuuuuuuuuuuuuuuuurl");
                StartCoroutine(InitAlteFen(null, l =>
                {
                    loginError = l;
                    loginError.Insert(0, n.webErrorData);
                    isEnd = true;
                }));
            });

            // An empty token or a failed request hands on nothing, so there is no InitAlteFen to wait for.
            while (!isEnd && !string.IsNullOrEmpty(ABCGDM.My.guestLogin.data.token))
            {
                yield return null;
                if (waitWhile != null)
                {
                    waitWhile(isEnd);
                }
            }

            // Only a guest login that went through is handed on; a failed one keeps the popup its request raised.
            if (isEnd && loginEnd != null)
            {
                loginEnd(loginError);
            }
        }

        public IEnumerator InitAlteFen(System.Action<bool> waitWhile, System.Action<List<WebErrorData>> initEnd)
        {
            bool isUserIcon = false;
            NetworkingSend infoNet = null;
            bool isQRcode = false;
            NetworkingSend confNet = null;
            bool isShelf = false;
            NetworkingSend shelfNet = null;
            bool isList2 = false;
            NetworkingSend list2Net = null;
            bool isCommodity = false;
            NetworkingSend commodity = null;

            StartCoroutine(GetInfo((n) =>
            {
                Log.My.PostDebug("成功获取info", n.downloadHandler.text);
                infoNet = n;
                StartCoroutine(InitGetuserIcon(gi =>
                {
                    isUserIcon = true;
                }));
            }));

            StartCoroutine(GetConfigData((n) =>
            {
                confNet = n;
                StartCoroutine(InitGetQRCode(qr =>
                {
                    isQRcode = true;
                }));
            }));


            StartCoroutine(InitGetSceneShelf((n) =>
            {
                shelfNet = n;
                isShelf = true;
            }));

            StartCoroutine(InitGetList2(n =>
            {
                list2Net = n;
                isList2 = true;
            }));

            StartCoroutine(InitGetCommodity(n =>
            {
                commodity = n;
                isCommodity = true;
            }));

            bool isDone = true;

            while (isDone)
            {
                yield return null;
                isDone = !isUserIcon || !isQRcode || !isShelf || !isList2 || !isCommodity;
                if (waitWhile != null)
                {
                    waitWhile(isDone);
                }
            }

            if (initEnd != null)
            {
                initEnd(new List<WebErrorData>() { infoNet.webErrorData, confNet.webErrorData, shelfNet.webErrorData, list2Net.webErrorData, commodity.webErrorData });
            }
        }

        public IEnumerator InitGetSceneShelf(System.Action<NetworkingSend> sendEnd)
        {
            yield return StartCoroutine(GetSceneShelf(ABCGDM.My.InitCid().ToString(), "1000", "1000", "5", sendEnd));
        }

        public IEnumerator InitGetList2(System.Action<NetworkingSend> sendEnd)
        {
            yield return StartCoroutine(GetListTwo(ABCGDM.My.InitCid().ToString(), "1000", "1000", "5", sendEnd));
        }

        public IEnumerator InitGetuserIcon(System.Action<NetworkingSend> sendEnd)
        {
            if (ABCGDM.My.info == null)
            {
                ABCGDM.My.userIcon = null;
                if (sendEnd != null)
                {
                    sendEnd(new NetworkingSend(null, null, null, null));
                }

                yield break;
            }

            yield return GM.My.DownLoad<Sprite>(null, ABCGDM.My.info.data.head_img, (n) =>
            {
                ABCGDM.My.userIcon = n.Get<Sprite, SwitchAssets>();
                if (sendEnd != null)
                {
                    sendEnd(n);
                }
            });
        }

        public IEnumerator InitGetQRCode(System.Action<NetworkingSend> sendEnd)
        {
            yield return GM.My.DownLoad<Sprite>(null, ABCGDM.My.confData.data.wx_qrcode_path, (n) =>
            {
                ABCGDM.My.qrcode = n.Get<Sprite, SwitchAssets>();
                if (sendEnd != null)
                {
                    sendEnd(n);
                }
            });
        }

        public IEnumerator InitGetCommodity(System.Action<NetworkingSend> sendEnd)
        {
            yield return GetCreateOrderToServer((n) =>
            {
                Log.My.PostDebug(n.downloadHandler.text, n.url);
                ABCGDM.My.getCommodityDatav2 = n.Get<GetCommodityDataV2, SwitchJson>();

                if(sendEnd != null)
                {
                    sendEnd(n);
                }
            });
        }

        #endregion

        //跳转主页
        public void LoadAlteFenMain()
        {
            GM.My.LoadNextScene("AlteFenMain");
        }

        //跳转书本库
        public void LoadLibrary(UITouchClick uITouchClick)
        {
            uITouchClick.isOpen = false;
            ABCGDM.My.audioPlayerSign.Stop();
            ABCGDM.My.PlayAudio("back");
            ABCGDM.My.haveBookid = int.Parse(ABCGDM.My.currentInputBookID);
            TalkingDataRecordBySceneName();
            GM.My.LoadNextScene("LibraryScene");
        }

        private void TalkingDataRecordBySceneName()
        {
            switch (GM.My.GetCrrentSceneName())
            {
                case "PK":
                    if (ABCGDM.My.isSinglePK)
                    {
                        TalkingDataPlugin.TrackEventWithLabel("TDEvent_book_singlePK_return", "default");
                    }
                    else
                    {
                        TalkingDataPlugin.TrackEventWithLabel("TDEvent_book_doublePK_return", "default");
                    }
                    break;
                case "Words":
                    TalkingDataPlugin.TrackEventWithLabel("TDEvent_book_wordPK_return", "default");
                    break;
                case "ReadWords":
                    TalkingDataPlugin.TrackEventWithLabel("TDEvent_book_readBook_return", "default");
                    break;
            }
        }

        private void InitFTE()
        {
            StartCoroutine(GlobalFunctionStatic.CopyFileToTarget("3/mp3/p1.mp3", "3/mp3/p1.mp3", true));
            StartCoroutine(GlobalFunctionStatic.CopyFileToTarget("3/pic/p1.png", "3/pic/p1.png", true));
            StartCoroutine(GlobalFunctionStatic.CopyFileToTarget("3/lrc.json", "3/lrc.json", true));
        }

        bool AddMemberIDAndToken(ref SortedDictionary<string, string> dictionary)
        {
            if (string.IsNullOrEmpty(ABCGDM.My.MemberID) || string.IsNullOrEmpty(ABCGDM.My.Token))
            {
                return false;
            }

            if (dictionary == null)
            {
                dictionary = new SortedDictionary<string, string>();
            }

            dictionary.Add("member_id", ABCGDM.My.MemberID);
            dictionary.Add("token", ABCGDM.My.Token);
            dictionary.Add("version", ABCGDM.My.version);
            dictionary.Add("source", ABCGDM.My.source);

            return true;
        }

        public IEnumerator Send<TData, TCreateWebRequest, TEncryption>(string name, string url, IDictionary<string, string> dictionary, List<SendBytes> sendBytes, System.Action<NetworkingSend> sendEnd, System.Action<NetworkingSend> sendBefor)
            where TData : class
            where TCreateWebRequest : AbstractCreateWebRequest, new()
            where TEncryption : AbstractEncryption, new()
        {
            NetworkingSend networkingSend = new NetworkingSend(name, url, dictionary, sendBytes);
            yield return networkingSend.Send<TData, TCreateWebRequest, TEncryption>((n) =>
            {
                if (sendEnd != null)
                {
                    sendEnd(n);
                }
            }, sendBefor);
        }

        public IEnumerator Send<WebRequest>(string netName, string url, System.Action<SortedDictionary<string, string>> createDic, System.Action<NetworkingSend> network, List<SendBytes> sendBytes = null) where WebRequest : AbstractCreateWebRequest, new()
        {
            SortedDictionary<string, string> dictionary = new SortedDictionary<string, string>();

            createDic(dictionary);

            bool isAdd = AddMemberIDAndToken(ref dictionary);

            if (isAdd)
            {
                yield return Send<UnityEngine.Object, WebRequest, AlteFenEncryptionSHA256>(netName, url, dictionary, sendBytes, (n) =>
                {
                    if (network != null)
                    {
                        network(n);
                    }
                }, null);
            }
        }

        public IEnumerator Send<WebRequest, Encryption>(string netName, string url, System.Action<SortedDictionary<string, string>> createDic, System.Action<NetworkingSend> network, List<SendBytes> sendBytes = null) where WebRequest : AbstractCreateWebRequest, new() where Encryption : AbstractEncryption, new()
        {
            SortedDictionary<string, string> dictionary = new SortedDictionary<string, string>();

            createDic(dictionary);

            bool isAdd = AddMemberIDAndToken(ref dictionary);

            if (isAdd)
            {
                yield return new NetworkingSend(netName, url, dictionary, sendBytes).Send<UnityEngine.Object, WebRequest, Encryption>((n) =>
                {
                    if (network != null)
                    {
                        network(n);
                    }
                }, null);
            }
        }

        //下载书本记录服务器

        public void PostAddDownloadBookServer()
        {
            StartCoroutine(PostScorePass(ABCGDM.My.currentInputBookID, "0", (n) =>
            {
            }));
        }

        #region 接口访问

        //上传阅读量
        public IEnumerator PostScorePass(string book_id, string duration, System.Action<NetworkingSend> networking)
        {
            yield return Send<PostJson, AlteFenEncryptionSHA256>(null, ABCGDM.My.postScorePass, (d) =>
            {
                d.Add("book_id", book_id);
                d.Add("duration", duration);
                d.Add("uuid", GDM.My.myUUID.ToString());
            }, networking);
        }

        //下载书本记录服务器
        public IEnumerator PostAddDownloadBookServer(string book_id, System.Action<NetworkingSend> networking)
        {
            yield return Send<PostJson, AlteFenEncryptionSHA256>(null, ABCGDM.My.addBookPath, (d) =>
            {
                d.Add("book_id", book_id);
            }, networking);
        }

        //跟读记录服务器
        public IEnumerator PostAddAudioServer(string book_id, string duration, string audioPaths, string scores, System.Action<NetworkingSend> networking)
        {
            yield return Send<PostJson, AlteFenEncryptionSHA256>(null, ABCGDM.My.addAudioPath, (d) =>
            {
                d.Add("book_id", book_id);
                d.Add("duration", duration);
                d.Add("path", audioPaths);
                d.Add("score", scores);
            }, networking);
        }

        public IEnumerator PostAddPay(string goods_name, string goods_type, string money_paid, string pay_type, string payment_type, string product_id, string total_price, string trade_type, System.Action<NetworkingSend> net)
        {
            yield return Send<PostJson>(null, ABCGDM.My.payAddPath, (d) =>
            {
                d.Add("goods_name", goods_name);
                d.Add("goods_type", goods_type);
                d.Add("money_paid", money_paid);
                d.Add("pay_type", pay_type);
                d.Add("payment_type", payment_type);
                d.Add("product_id", product_id);
                d.Add("total_price", total_price);
                d.Add("trade_type", trade_type);
                d.Add("uuid", GDM.My.myUUID.ToString());
            }, net);
        }

        //上传宝宝信息
        public IEnumerator PostEditBabyInfo(string baby_birthday, string baby_name, string baby_sex, string grade, string school_type, string is_new, System.Action<NetworkingSend> net)
        {
            yield return Send<PostJson>(null, ABCGDM.My.edit_Baby_InfoPath, (d) =>
            {
                d.Add("baby_birthday", baby_birthday);
                d.Add("baby_name", baby_name);
                d.Add("baby_sex", baby_sex);
                d.Add("grade", grade);
                d.Add("school_type", school_type);
                d.Add("is_new", is_new);
            }, net);
        }

        public IEnumerator GetFMList(System.Action<NetworkingSend> net)
        {
            yield return Send<Get>(null, ABCGDM.My.getFMListPath, (d) =>
            {
            }, (n) =>
            {
                ABCGDM.My.get_List = n.Get<Get_List, SwitchJson>();
                if (net != null)
                {
                    net(n);
                }
            });
        }

        //登录页游客登录
        public IEnumerator PostGuestLogin(System.Action<NetworkingSend> net = null)
        {
            SortedDictionary<string, string> dictionary = new SortedDictionary<string, string>();

            dictionary.Add("uuid", GDM.My.myUUID.ToString());
            dictionary.Add("version", ABCGDM.My.version);
            dictionary.Add("source_id", ABCGDM.My.source_id);
            dictionary.Add("source", ABCGDM.My.source);

            NetworkingSend networkingSend = new NetworkingSend(null, ABCGDM.My.guestLoginPath, dictionary, null);

            yield return networkingSend.Send<UnityEngine.Object, PostJson, AlteFenEncryptionSHA256>((n) =>
            {
                ABCGDM.My.guestLogin = n.Get<GuestLogin, SwitchJson>();

                if (string.IsNullOrEmpty(ABCGDM.My.guestLogin.data.token))
                {
                    Log.My.PostDebug(Log.ELo.Mj_Log, "MemeberID和Token获取失败", n.downloadHandler.text);
                }
                else
                {
                    ABCGDM.My.MemberID = ABCGDM.My.guestLogin.data.member_id.ToString();
                    ABCGDM.My.Token = ABCGDM.My.guestLogin.data.token;

                    Log.My.PostDebug(Log.ELo.Mj_Log, "MemeberID", ABCGDM.My.MemberID);
                    Log.My.PostDebug(Log.ELo.Mj_Log, "Token", ABCGDM.My.Token);

                    if (net != null)
                    {
                        net(networkingSend);
                        Log.My.PostDebug(Log.ELo.MH_NThrowHttp, "PostGuestLogin_URL", networkingSend.url, "PostGuestLogin_Json", networkingSend.downloadHandler.text);
                    }
                }
            });
        }

        public IEnumerator GetOrderList(System.Action<NetworkingSend> net)
        {
            yield return Send<Get>(null, ABCGDM.My.oderListPath, (d) =>
            {
            }, (n) =>
            {
                ABCGDM.My.orderList = n.Get<OrderList, SwitchJson>();

                if (net != null)
                {
                    net(n);
                }
            });
        }

        public IEnumerator GetPaymentInfo(System.Action<NetworkingSend> net)
        {
            yield return Send<Get>(null, ABCGDM.My.getPaymentInfoPath, (d) =>
            {
            }, (n) =>
            {
                ABCGDM.My.get_Payment_Info = n.Get<Get_Payment_Info, SwitchJson>();

                if (net != null)
                {
                    net(n);
                }
            });
        }

        //手机验证码单独登录
        public IEnumerator PostPhoneVerification(string phone, string code, System.Action<NetworkingSend> net)
        {
            SortedDictionary<string, string> dictionary = new SortedDictionary<string, string>();

            dictionary.Add("phone", phone);
            dictionary.Add("code", code);
            dictionary.Add("source", ABCGDM.My.source);
            dictionary.Add("version", ABCGDM.My.version);
            dictionary.Add("uuid", GDM.My.myUUID.ToString());
            dictionary.Add("source_id", ABCGDM.My.source_id);

            NetworkingSend networkingSend = new NetworkingSend(null, ABCGDM.My.loginPath, dictionary, null);

            yield return networkingSend.Send<UnityEngine.Object, PostJson, AlteFenEncryptionSHA256>((n) =>
            {
                ABCGDM.My.login = n.Get<Login, SwitchJson>();
                if (string.IsNullOrEmpty(ABCGDM.My.login.data.token))
                {
                    Log.My.PostDebug(Log.ELo.Mj_Log, "MemeberID和Token获取失败", n.downloadHandler.text);

                    if (ABCGDM.My.login.code != 200)
                    {
                        GM.My.popUICore.InstantiatePopUI(EPopUI.ToostPopUI, EDestoryType.UserDefined, 1f, "验证码输入有误");
                    }
                }
                else
                {
                    ABCGDM.My.MemberID = ABCGDM.My.login.data.member_id.ToString();
                    ABCGDM.My.Token = ABCGDM.My.login.data.token;
                    ABCGDM.My.Phone = ABCGDM.My.login.data.phone;
                    if (net != null)
                    {
                        net(n);
                    }
                }
            });
        }

        public IEnumerator PostPhoneGuestRegister(string phone, string code, System.Action<NetworkingSend> net)
        {
            SortedDictionary<string, string> dictionary = new SortedDictionary<string, string>();

            dictionary.Add("phone", phone);
            dictionary.Add("code", code);
            dictionary.Add("source", ABCGDM.My.source);
            dictionary.Add("version", ABCGDM.My.version);
            dictionary.Add("uuid", GDM.My.myUUID.ToString());
            dictionary.Add("source_id", ABCGDM.My.source_id);

            NetworkingSend networkingSend = new NetworkingSend(null, ABCGDM.My.touristRegister, dictionary, null);

            yield return networkingSend.Send<UnityEngine.Object, PostJson, AlteFenEncryptionSHA256>((n) =>
            {
                ABCGDM.My.login = n.Get<Login, SwitchJson>();
                if (string.IsNullOrEmpty(ABCGDM.My.login.data.token))
                {
                    Log.My.PostDebug(Log.ELo.Mj_Log, "MemeberID和Token获取失败", n.downloadHandler.text);
                }
                else
                {
                    ABCGDM.My.MemberID = ABCGDM.My.login.data.member_id.ToString();
                    ABCGDM.My.Token = ABCGDM.My.login.data.token;
                    ABCGDM.My.Phone = ABCGDM.My.login.data.phone;
                    if (net != null)
                    {
                        net(n);
                    }
                }
            });
        }

        public IEnumerator GetPKReport(string reportsn, System.Action<NetworkingSend> net)
        {
            yield return Send<Get>(null, ABCGDM.My.pk_ReportPath,
                     (d) =>
                     {
                         d.Add("reportsn", reportsn);
                     }, net);
        }

        public IEnumerator PostAddPK(string book_id, string duration, string path, string score, string type, System.Action<NetworkingSend> net)
        {
            yield return Send<PostJson>(null, ABCGDM.My.postAddPKPath,
                (d) =>
                {
                    d.Add("book_id", book_id);
                    d.Add("duration", duration);
                    d.Add("path", path);
                    d.Add("score", score);
                    d.Add("type", type);
                }, net);
        }

        public IEnumerator PostGetQuiz(string book_id, string cid,
                                        string duration, string quiz_json, string timestamp, System.Action<NetworkingSend> net)
        {
            yield return Send<PostJson>(null, ABCGDM.My.quizPath,
            (d) =>
            {
                d.Add("book_id", book_id);
                d.Add("cid", cid);
                d.Add("duration", duration);
                d.Add("quiz_json", quiz_json);
                d.Add("timestamp", timestamp);
            }, net);
        }

        public IEnumerator GetReadTime(System.Action<NetworkingSend> net)
        {
            yield return Send<Get>(null, ABCGDM.My.getReadTimePath, (d) =>
            {

            }, net);
        }

        public IEnumerator GetReport(string reportsn, System.Action<NetworkingSend> net)
        {
            yield return Send<Get>(null, ABCGDM.My.reportPath,
             (d) =>
             {
                 d.Add("reportsn", reportsn);
             }, net);
        }

        public IEnumerator GetSceneShelf(string cid, string page, string rows, string sid, System.Action<NetworkingSend> net)
        {
            yield return Send<Get>(null, ABCGDM.My.scene_ShelfPath,
            (d) =>
            {
                d.Add("cid", cid);
                d.Add("page", page);
                d.Add("rows", rows);
                d.Add("sid", sid);
            }, (n) =>
            {
                ABCGDM.My.scene_Shelf = n.Get<Scene_Shelf, SwitchJson>();
                if (net != null)
                {
                    net(n);
                }
            });
        }

        //获取验证码
        public IEnumerator PostSendCode(string phone, System.Action<NetworkingSend> net)
        {
            SortedDictionary<string, string> dictionary = new SortedDictionary<string, string>();

            dictionary.Add("phone", phone); //手机号
            dictionary.Add("source", ABCGDM.My.source);
            dictionary.Add("version", ABCGDM.My.version);

            NetworkingSend networkingSend = new NetworkingSend(null, ABCGDM.My.postSendCode, dictionary, null);
            yield return networkingSend.Send<UnityEngine.Object, PostJson, AlteFenEncryptionSHA256>(net);
        }

        //获取个人信息
        public IEnumerator GetInfo(System.Action<NetworkingSend> sendEnd)
        {
            yield return Send<Get>(null, ABCGDM.My.infoPath, (d) =>
            {
            }, (n) =>
            {
                ABCGDM.My.info = n.Get<Info, SwitchJson>();
                ABCGDM.My.lookList = ABCGDM.My.info.data.lookList;
                Log.My.PostDebug(Log.ELo.MH_NThrowHttp, "GetInfo_URL", n.url, "GetInfo_Json", n.downloadHandler.text);
                if (sendEnd != null)
                {
                    sendEnd(n);
                }
            });
        }

        //获取Json配置
        public IEnumerator GetConfigData(System.Action<NetworkingSend> sendEnd)
        {
            SortedDictionary<string, string> dictionary = new SortedDictionary<string, string>();

            dictionary.Add("version", ABCGDM.My.version);

            NetworkingSend networkingSend = new NetworkingSend(null, ABCGDM.My.confDataPath, dictionary, null);

            yield return networkingSend.Send<UnityEngine.Object, Get, AlteFenEncryptionSHA256>((n) =>
            {
                ABCGDM.My.confData = n.Get<ConfData, SwitchJson>();
                if (sendEnd != null)
                {
                    sendEnd(networkingSend);
                }
            });
        }
        //获取书本列表
        public IEnumerator GetLevelList(string cid, string page, string pagesize, string pay_type, string timestamp, string type, System.Action<NetworkingSend> net)
        {
            yield return Send<Get>(null, ABCGDM.My.level_ListPath,
                (d) =>
                {
                    d.Add("cid", cid);
                    d.Add("page", page);
                    d.Add("pagesize", pagesize);
                    d.Add("pay_type", pay_type);
                    d.Add("timestamp", timestamp);
                    d.Add("type", type);
                }, net);
        }

        public IEnumerator GetListOne(string pages, string rows, string search_time, string time_type, System.Action<NetworkingSend> net)
        {
            yield return Send<Get>(null, ABCGDM.My.getListPath,
                (d) =>
                {
                    d.Add("pages", pages);
                    d.Add("rows", rows);
                    d.Add("search_time", search_time);
                    d.Add("time_type", time_type);
                }, net);
        }

        public IEnumerator GetListTwo(string cid, string page, string rows, string sid, System.Action<NetworkingSend> net)
        {
            yield return Send<Get>(null, ABCGDM.My.getList2Path,
                (d) =>
                {
                    d.Add("cid", cid);
                    d.Add("page", page);
                    d.Add("rows", rows);
                    d.Add("sid", sid);
                }, (n) =>
                {
                    ABCGDM.My.getList2 = n.Get<GetList2, SwitchJson>();
                    if (net != null)
                    {
                        net(n);
                    }
                });
        }

        //获取书本信息
        public IEnumerator GetBookInfo(string bookID, string type, System.Action<NetworkingSend> net)
        {
            yield return Send<Get>(null, ABCGDM.My.getBookInfo,
                (d) =>
                {
                    d.Add("id", bookID);
                    d.Add("type", type);
                }, net);
        }

        //登录
        public IEnumerator PostLogin(string phone, string code, string device_info, System.Action<NetworkingSend> net)
        {
            SortedDictionary<string, string> dictionary = new SortedDictionary<string, string>();

            dictionary.Add("code", code);
            dictionary.Add("device_info", device_info);
            dictionary.Add("phone", phone);
            dictionary.Add("uuid", GDM.My.myUUID.ToString());
            dictionary.Add("source_id", ABCGDM.My.source_id);
            dictionary.Add("source", ABCGDM.My.source);
            dictionary.Add("version", ABCGDM.My.version);
            NetworkingSend networkingSend = new NetworkingSend(null, ABCGDM.My.loginPath, dictionary, null);


            yield return networkingSend.Send<UnityEngine.Object, PostJson, AlteFenEncryptionSHA256>(net);
        }

        public void AutoLoginAndInitCid(System.Action LoginEnd)
        {
            StartCoroutine(AutoLogin(null, () =>
            {
                LoginData();
                RegisterData();
                AddLoginTimes();
                ABCGDM.My.Cid = ABCGDM.My.InitCid();
                ABCGDM.My.Sid = 5;
                LoginEnd();
            }));
        }

        //查询微信订单
        public IEnumerator CheckOrderToServer(System.Action<NetworkingSend> net)
        {
            yield return Send<Get>(null, ABCGDM.My.checkOrderToServerPath, (d) =>
            {
                d.Add("pay_order_no", ABCGDM.My.OrderNumber.ToString());
            }, net);
        }

        public IEnumerator PostCreateOrderToServer(string total_price, string money_paid, string product_id, string goods_name, string goods_type,
            string pay_type, string coupons_id, string coupons_name, string coupons_money, System.Action<NetworkingSend> net, string payment_type = "3")
        {
            yield return Send<PostJson>(null, ABCGDM.My.postCreateOrder, (sortedDictionary) =>
            {
                sortedDictionary.Add("total_price", total_price);
                sortedDictionary.Add("money_paid", money_paid);
                sortedDictionary.Add("product_id", product_id);
                sortedDictionary.Add("goods_name", goods_name);
                sortedDictionary.Add("goods_type", goods_type);
                sortedDictionary.Add("payment_type", payment_type);
                sortedDictionary.Add("pay_type", pay_type);
                sortedDictionary.Add("trade_type", "APP");
                sortedDictionary.Add("uuid", GDM.My.myUUID.ToString());
                if (pay_type == "5")
                {
                    sortedDictionary.Add("coupons_id", coupons_id);
                    sortedDictionary.Add("coupons_name", coupons_name);
                    sortedDictionary.Add("coupons_money", coupons_money);
                }
            }, net);
        }

        public IEnumerator GetCreateOrderToServer(System.Action<NetworkingSend> net)
        {
            yield return Send<Get>(null, ABCGDM.My.getCreateOrder, (p) =>
            {
            }, net);
        }

        //获取单词话题
        public IEnumerator GetWordTopic(string bookID, System.Action<NetworkingSend> net)
        {
            yield return Send<Get>(null, ABCGDM.My.topicPath,
            (d) =>
            {
                d.Add("book_id", bookID);
            }, net);
        }

        #endregion


        #region TalkingData
        public void ButtonGoToParentCenter()
        {
            SetTalkingDataEvent("ParentCenter", "ButtonGoToParentCenter");

            GM.My.LoadNextScene("ParentCenter");
        }

        public void ButtonGotoLogin()
        {
            GM.My.LoadNextScene("Register");
        }

        public void SetTalkingDataEvent(string Type, string eventName)
        {
            TalkingDataPlugin.TrackEventWithLabel("TDEvent_" + Type + "_" + eventName, "default");
        }

        public void RegisterData()
        {
            TalkingDataPlugin.OnRegister(ABCGDM.My.login.data.member_id.ToString(), TalkingDataAccountType.REGISTERED, ABCGDM.My.login.data.baby_name);
            TalkingDataAdvertising.onRegister(ABCGDM.My.login.data.member_id.ToString());
        }

        public void LoginData()
        {
            TalkingDataPlugin.OnLogin(ABCGDM.My.info.data.member_id.ToString(), TalkingDataAccountType.REGISTERED, ABCGDM.My.info.data.baby_name);
            TalkingDataAdvertising.onLogin(ABCGDM.My.info.data.member_id.ToString());
        }

        public void AddLoginTimes()
        {
            int loginTimes = ABCGDM.My.LoginTimes;
            ++loginTimes;
            ABCGDM.My.LoginTimes = loginTimes;
            ABCGDM.My.ifLogin = true;
        }



        #endregion
        #region 台灯时间统计相关
        public void Init()
        {
            if (GM.My.GetCurrentMainSceneName() == "ReadWords" || (GM.My.GetCurrentMainSceneName() == "PK" && ABCGDM.My.isSinglePK))
            {
                LoadData();
                TimeSitch = true;
            }
        }

        public void CloseTiming()
        {
            TimeSitch = false;
            SaveData();
        }
        private void LoadData()
        {
            Second = PlayerPrefs.GetInt(ABCGDM.My.info.data.member_id.ToString() + ABCGDM.My.currentInputBookID + GM.My.GetCurrentMainSceneName(), 0);
        }

        public int LoadData(string MemberId, string SceneName, string Bookid)
        {
            Second = PlayerPrefs.GetInt(MemberId + Bookid + SceneName, 0);
            return (int)Second;
        }
        private void SaveData()
        {
            PlayerPrefs.SetInt(ABCGDM.My.info.data.member_id.ToString() + ABCGDM.My.currentInputBookID + GM.My.GetCurrentMainSceneName(), (int)Second);
        }

        public void CountTime()
        {
            if (TimeSitch)
            {
                Second += Time.deltaTime;
            }
        }

        public void CleanData()
        {
            PlayerPrefs.SetInt(ABCGDM.My.info.data.member_id.ToString() + ABCGDM.My.currentInputBookID + GM.My.GetCurrentMainSceneName(), 0);
        }

        public string CreateAudioPath(string score)
        {
            string[] array = score.Split(',');
            string audioFile = null;
            for (int i = 0; i < array.Length; i++)
            {
                if (audioFile == null)
                {
                    audioFile = "null";
                }
                else
                {
                    audioFile = audioFile + ",null";
                }
            }
            return audioFile;
        }
        #endregion

        #region 引导
        public int GetGuidIndex()
        {
            return (PlayerPrefs.GetInt("GuidIndex", 0));
        }


        public void GuidanceOpenBook()
        {
            GM.My.GetGameObject("Panel_FTE").SetActive(true);
        }

        public IEnumerator PostFTE(int num, System.Action<NetworkingSend> sendEnd)
        {
            yield return Send<PostJson>(null, ABCGDM.My.postFTE, (d) =>
            {
                d.Add("num", num.ToString());
            }, sendEnd);
        }
        #endregion

        #region 加载我们自己的包
        public string GetJsonPathInPersistentPath(int bookid)
        {
            return bookid.ToString() + "/lrc.json";
        }

        public bool IsHaveJson(int bookid)
        {
            if (!File.Exists(GlobalFunctionStatic.GetReadAndWritePathInRunTime(GetJsonPathInPersistentPath(bookid))))
            {
                return false;
            }

            return true;
        }

        public string GetImagePathInPersistentPath(int bookid, int assetNumber)
        {
            return GetAssetPathInPersistentPath(bookid, assetNumber, "pic", "png");
        }

        public List<string> GetImagesPathInPersistentPath(int bookid)
        {
            return GetAssetsPathInPersistentPath(bookid, "pic", "png");
        }

        public bool IsHaveImage(int bookid)
        {
            if (GetImagesPathInPersistentPath(bookid).Count == 0)
            {
                return false;
            }

            return true;
        }

        public string GetAudioPathInPersistentPath(int bookid, int assetNumber)
        {
            return GetAssetPathInPersistentPath(bookid, assetNumber, "mp3", "mp3");
        }

        public List<string> GetAudiosPathInPersistentPath(int bookid)
        {
            return GetAssetsPathInPersistentPath(bookid, "mp3", "mp3");
        }

        public bool IsHaveAudio(int bookid)
        {
            if (GetAudiosPathInPersistentPath(bookid).Count == 0)
            {
                return false;
            }

            return true;
        }

        string GetAssetName(int assetNumber)
        {
            string assetName = null;

            if (assetNumber == 0)
            {
                assetName = "cover";
            }
            else
            {
                assetName = "p" + assetNumber.ToString();
            }
            return assetName;
        }

        string GetAssetPathInPersistentPath(int bookid, int assetNumber, string path, string type)
        {
            string assetName = GetAssetName(assetNumber);

            string assetPath = bookid.ToString() + "/" + path + "/" + assetName + "." + type;

            string path2 = GlobalFunctionStatic.GetReadAndWritePathInRunTime(assetPath);

            if (File.Exists(path2))
            {
                return assetPath;
            }

            return null;
        }

        List<string> GetAssetsPathInPersistentPath(int bookid, string path, string type)
        {
            int assetNumber = 0;
            List<string> paths = new List<string>();

            while (true)
            {
                string assetPath = GetAssetPathInPersistentPath(bookid, assetNumber, path, type);
                if (assetPath != null)
                {
                    paths.Add(assetPath);

                    assetNumber++;
                }
                else
                {
                    return paths;
                }
            }
        }

        public void GetQuizPathInPersistentPath(int bookid, int quizNumber, out string questionPath, out List<string> answerPath)
        {
            string quizPath = bookid.ToString() + "/quiz/q" + quizNumber.ToString();

            questionPath = quizPath + ".mp3";

            if (!File.Exists(GlobalFunctionStatic.GetReadAndWritePathInRunTime(questionPath)))
            {
                questionPath = null;
                answerPath = null;
            }
            else
            {
                answerPath = new List<string>();

                int answerNumber = 0;
                string answerPath2 = null;

                while (true)
                {
                    answerPath2 = quizPath + '_' + answerNumber + ".mp3";

                    if (File.Exists(GlobalFunctionStatic.GetReadAndWritePathInRunTime(answerPath2)))
                    {
                        answerPath.Add(answerPath2);
                        answerNumber++;
                    }
                    else
                    {
                        return;
                    }
                }
            }
        }

        public Dictionary<string, List<string>> GetQuizsPathInPersistentPath(int bookid)
        {
            Dictionary<string, List<string>> result = new Dictionary<string, List<string>>();

            string questionPath;
            List<string> answerPath;

            int quizNumber = 0;

            while (true)
            {
                GetQuizPathInPersistentPath(bookid, quizNumber, out questionPath, out answerPath);

                if (questionPath == null)
                {
                    return result;
                }

                result.Add(questionPath, answerPath);

                quizNumber++;
            }
        }

        public bool IsHaveQuiz(int bookid)
        {
            Dictionary<string, List<string>> asdd = GetQuizsPathInPersistentPath(bookid);

            if (asdd.Count == 0)
            {
                return false;
            }

            return true;
        }

        public bool IsHaveRecord(int bookid, int assetNumber)
        {
            if (GetRecordPathInPersistentPath(bookid, assetNumber) == null)
            {
                return false;
            }

            return true;
        }

        public string GetRecordPathInPersistentPath(int bookid, int assetNumber)
        {
            string recordPath = bookid.ToString() + "/record/r" + assetNumber.ToString() + ".wav";

            if (File.Exists(GlobalFunctionStatic.GetReadAndWritePathInRunTime(recordPath)))
            {
                return recordPath;
            }

            return null;
        }

        public IEnumerator GetZipSprite(int assetNumber, System.Action<int, Sprite> loadComplete)
        {
            string imagePath = GetImagePathInPersistentPath(int.Parse(ABCGDM.My.currentInputBookID), assetNumber);

            if (imagePath == null)
            {
                yield break;
            }

            yield return GM.My.Load<Sprite>("s" + assetNumber, imagePath, (n) =>
            {
                if (loadComplete != null)
                {
                    loadComplete(assetNumber, n.Get<Sprite, SwitchAssets>());
                }
            });
        }


        public IEnumerator GetZipAudio(int assetNumber, System.Action<int, AudioClip> loadComplete)
        {
            string audioPath = GetAudioPathInPersistentPath(int.Parse(ABCGDM.My.currentInputBookID), assetNumber);

            if (audioPath == null)
            {
                yield break;
            }

            yield return GM.My.Load<AudioClip>("a" + assetNumber, audioPath, (n) =>
            {
                if (loadComplete != null)
                {
                    loadComplete(assetNumber, n.Get<AudioClip, SwitchAssets>());
                }
            });
        }

        public IEnumerator GetZipJson(System.Action<LyricsRoot> loadComplete)
        {
            string jsonPath = GetJsonPathInPersistentPath(int.Parse(ABCGDM.My.currentInputBookID));

            if (jsonPath == null)
            {
                yield break;
            }

            yield return GM.My.Load<LyricsRoot>("j", jsonPath, (n) =>
            {
                if (loadComplete != null)
                {
                    loadComplete(n.Get<LyricsRoot, SwitchJson>());
                }
            });
        }

        public IEnumerator GetZipGradeAndPKAssets(int bookid, int assetNumber, System.Action<int, int, Sprite> spriteEnd, System.Action<int, int, AudioClip> audioEnd)
        {
            bool isImage = false;
            bool isAudio = false;

            string imagePath = GetImagePathInPersistentPath(bookid, assetNumber);
            string audioPath = GetAudioPathInPersistentPath(bookid, assetNumber);

            StartCoroutine(GM.My.Load<Sprite>("s" + assetNumber, imagePath, (n) =>
            {
                isImage = true;
                if (spriteEnd != null)
                {
                    spriteEnd(bookid, assetNumber, n.Get<Sprite, SwitchAssets>());
                }
            }));

            StartCoroutine(GM.My.Load<AudioClip>("a" + assetNumber, audioPath, (n) =>
            {
                isAudio = true;
                if (audioEnd != null)
                {
                    audioEnd(bookid, assetNumber, n.Get<AudioClip, SwitchAssets>());
                }
            }));

            while (!isImage || !isAudio)
            {
                yield return null;
            }
        }

        public IEnumerator GetZipJsonAssets(int bookid, int assetNumber, System.Action<NetworkingSend> jsonEnd)
        {
            string jsonPath = GetJsonPathInPersistentPath(bookid);

            yield return GM.My.Load<UnityEngine.Object>("j", jsonPath, (n) =>
             {
                 if (jsonEnd != null)
                 {
                     jsonEnd(n);
                 }
             });
        }

        public AudioClip GetRecord(int assetNumber)
        {
            return null;
        }

        public AudioClip GetQuiz(int assetNumber)
        {
            return null;
        }

        public List<AudioClip> GetAnswer(int assetNumber)
        {
            List<AudioClip> audioClips = new List<AudioClip>();

            return audioClips;
        }

        public AudioClip GetAnswer(int assetNumber, int answerNumber)
        {
            return null;
        }

        public bool IsHaveGradeAudio(int assetNumber)
        {
            return GM.My.IsContainNet("a" + assetNumber);
        }

        public AudioClip GetGradeAudio(int assetNumber)
        {
            return GM.My.GetNet("a" + assetNumber).Get<AudioClip, SwitchAssets>();
        }

        public Sprite GetGradeSprite(int assetNumber)
        {
            return null;
        }

        public ZipRoot GetZipJson()
        {
            return null;
        }
        #endregion

        #region 我们自己使用的录音方法
        public bool isVoice;

        public void IsOpenVoice()
        {

        }

        public bool DetectionVoice()
        {
            isVoice = GM.My.IsVoicePermission();
            return isVoice;
        }

        float startTime;
        float stopTime;

        public bool IsRecordSuccess()
        {
            return stopTime - startTime >= ABCGDM.My.minRecord;
        }

        public virtual void StarRecord(Image record, GameObject pop)
        {
            if (!isVoice)
            {
                GameObject popObj = GM.My.popUICore.InstantiatePopUI(EPopUI.SmallPopUI, EDestoryType.First, default(float), null, "录音权限未开启，找爸爸妈妈快开启录音权限吧", () =>
                {
                }, "确定");
                return;
            }

            ABCGDM.My.PlayAudio("recorder");
            if (pop != null)
            {
                pop.SetActive(true);
            }
            if (record != null)
            {
                record.sprite = ABCGDM.My.recording;
            }

            string sentence;

            if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "FTEReadWords")
            {
                sentence = fteText;
            }
            else
            {
                int index = 0;
                
                if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "PK")
                {
                    if (ABCGDM.My.isSinglePK)
                    {
                        index = ABCGDM.My.CurrentChooseNumber + 1 - PKManager.My.isChange;
                    }
                    else
                    {
                        index = ABCGDM.My.CurrentChooseNumber;
                    }
                }
                else
                {
                    index = ABCGDM.My.CurrentChooseNumber - 1;
                }

                sentence = ABCGDM.My.currentBookInfo.data.bookpages[index].page_content.Replace("\r", string.Empty).Replace("\r\n", string.Empty).Replace("\n", string.Empty);
            }

            startTime = Time.time;
            string vl = Speech.StartRecordEval(sentence, GlobalFunctionStatic.GetReadAndWritePathInRunTime(ABCGDM.My.currentInputBookID + "/record/r" + ABCGDM.My.CurrentChooseNumber.ToString() + ".wav"));
            Log.My.PostDebug(vl);
        }

        string fteText = "The dogs go";

        public void StopRecord(Image record, GameObject pop, System.Action<bool, int, string, Exception> speechEnd)
        {
            if (!isVoice)
            {
                GameObject popObj = GM.My.popUICore.InstantiatePopUI(EPopUI.SmallPopUI, EDestoryType.First, default(float), null, "录音权限未开启，找爸爸妈妈快开启录音权限吧", () =>
                {
                }, "确定");

                if (speechEnd != null)
                {
                    speechEnd(false, 1, null, null);
                }

                return;
            }

            if (pop != null)
            {
                pop.SetActive(false);
            }
            if (record != null)
            {
                record.sprite = ABCGDM.My.record;
            }

            stopTime = Time.time;

            if (!IsRecordSuccess())
            {
                GM.My.popUICore.InstantiatePopUI(EPopUI.ToostPopUI, EDestoryType.UserDefined, 1f, "录音时间过短");
            }

            GDM.My.stopListener.action = (score, save, e) =>
            {
                IsSuccessRecord();

                if (speechEnd != null)
                {
                    speechEnd(IsRecordSuccess(), score, save, e);
                }
            };

            string ret = Speech.StopRecord();
            Log.My.PostDebug(ret);
        }

        public void RecordUnusualEnd(Image record, GameObject pop)
        {
            if (pop != null)
            {
                pop.SetActive(false);
            }
            if (record != null)
            {
                record.sprite = ABCGDM.My.record;
            }

            stopTime = Time.time;

            GDM.My.stopListener.action = (i, s, e) => { };

            string ret = Speech.StopRecord();
        }

        public void IsSuccessRecord()
        {
            if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "ReadWords")
            {
                TalkingDataPlugin.TrackEventWithLabel("TDEvent_book_record", "default");
            }
            else
            {
                if (ABCGDM.My.isSinglePK)
                {
                    TalkingDataPlugin.TrackEventWithLabel("TDEvent_book_singleRecord", "default");
                }
                else
                {
                    TalkingDataPlugin.TrackEventWithLabel("TDEvent_book_doubleRecord", "default");
                }
            }
        }
        #endregion

        public string GetCurrentStoreBundleID()
        {
            string storeBindleID = "yingyongbao";
#if UNITY_ANDROID
            storeBindleID = "_360";
#endif

            return GM.My.GetCurrentApplicationBundleID(storeBindleID);
        }

        public string GetCurrentStoreChineseName()
        {
            string storeBindleID = "应用宝";

#if UNITY_ANDROID
            storeBindleID = "360应用商店";
#endif
            return storeBindleID;
        }

        public bool JumpStore()
        {
            return GM.My.JumpStore("com.example.altefenlibrary", GetCurrentStoreBundleID());
        }
    }
}
