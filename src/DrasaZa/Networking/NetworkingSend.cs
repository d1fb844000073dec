/*
 * Wraps one HTTP exchange made with UnityWebRequest. The constructor stores the URL, the form
 * dictionary and the byte parts and, when a name is given, registers the object with GM.My. A Send
 * coroutine builds the request through a pluggable AbstractCreateWebRequest, optionally with an
 * AbstractEncryption, runs it, and leaves the handlers, raw bytes, text and a WebErrorData on
 * public fields before invoking the end callback. Get decodes the stored download handler through
 * an AbstractSwitch, and Save hands the stored text and bytes to an AbstractSave, so both are
 * meant to follow a finished Send.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DrasaZa;
using DrasaZa.Apply;
using DrasaZa.Apply.Pop;
using DrasaZa.MonoSingleton;
using UnityEngine;
using UnityEngine.Networking;

//!!!!!!!!此脚本开放性较高/适合有项目经验的人进行修改调试开发!!!!!!!

namespace DrasaZa.Networking
{
    public class NetworkingSend
    {
        /// <summary>
        /// 本类唯一值对象名称
        /// </summary>
        public string                           myName;

        public string                           url;
        /// <summary>
        /// Send passes this field and sendBytes to CreateUnityWebRequest, so changes made before
        /// Send takes effect reach the request.
        /// </summary>
        public IDictionary<string, string>      dictionary;
        public List<SendBytes>                  sendBytes;

        /// <summary>
        /// 异步
        /// </summary>
        public AsyncOperation                   async;
        /// <summary>
        /// Cached from the request by Send so that Get can decode it after the coroutine finishes.
        /// </summary>
        public DownloadHandler                  downloadHandler;

        /// <summary>
        /// 文本形式数据/乱码
        /// </summary>
        public string                           context;
        /// <summary>
        /// Raw response body from the last Send.
        /// </summary>
        public byte[]                           bytes;
        public UploadHandler                    uploadHandler;
        public WebErrorData                     webErrorData;
        /// <summary>
        /// Type names of the generic arguments used by the last Send or Save, kept only for
        /// inspection.
        /// </summary>
        public string                           dataType;
        public string                           saveType;
        public string                           createWebRequestType;
        public string                           encryptionType;

        /// <summary>
        /// 网络通讯类对象构造
        /// </summary>
        /// <param name="objectName"></param>
        /// <param name="url"></param>
        /// <param name="dictionary"></param>
        /// <param name="sendBytes"></param>
        public NetworkingSend(string objectName, string url, IDictionary<string, string> dictionary, List<SendBytes> sendBytes)
        {
            // Unnamed objects are not registered, and Release later returns false for them.
            if (!String.IsNullOrEmpty(objectName))
            {
                myName = objectName;

                // Registered under the Net object type with objectName as the key; behaviour on a
                // duplicate name is up to AddObjectData.
                GM.My.AddObjectData<NetworkingSend>(ObjectType.Net.ToString(), objectName, this);
            }

            this.url        = url;
            this.dictionary = dictionary;
            this.sendBytes  = sendBytes;
        }

        /// <summary>
        /// 网络通讯类对象注销
        /// </summary>
        /// <returns></returns>
        public bool Release()
        {
            if (string.IsNullOrEmpty(myName))
            {
                return false;
            }

            return GM.My.ReleaseNet(myName);
        }//释放网络类对象

        /// <summary>
        /// 独立的UnityRequest数据创建(提供忽略加密/开放给你自己的加密方式⇾加密方式需要继承自加密抽象类/位于Encryption文件夹)
        /// </summary>
        /// <typeparam name="TData"></typeparam>
        /// <typeparam name="TCreateWebRequest"></typeparam>
        /// <param name="dictionary"></param>
        /// <param name="sendBytes"></param>
        /// <returns></returns>
        public virtual UnityWebRequest CreateUnityWebRequest<TData, TCreateWebRequest>(IDictionary<string, string> dictionary, List<SendBytes> sendBytes)
            where TData              : class
            where TCreateWebRequest  : AbstractCreateWebRequest, new()
        {
            AbstractCreateWebRequest abstractCreateWebRequest  = new TCreateWebRequest();

            // url is passed by ref, so the creator may rewrite this object's url; passing null as
            // the last argument is how this overload skips encryption.
            UnityWebRequest          webRequest                = abstractCreateWebRequest.CreateWebRequest<TData>(ref url, dictionary, sendBytes, null);

            return webRequest;
        }

        /// <summary>
        /// 独立的UnityRequest数据创建(提供开放加密方式)
        /// </summary>
        /// <typeparam name="TData"></typeparam>
        /// <typeparam name="TCreateWebRequest"></typeparam>
        /// <typeparam name="TEncryption"></typeparam>
        /// <param name="dictionary"></param>
        /// <param name="sendBytes"></param>
        /// <returns></returns>
        public virtual UnityWebRequest CreateUnityWebRequest<TData, TCreateWebRequest, TEncryption>(IDictionary<string, string> dictionary, List<SendBytes> sendBytes)
            where TData: class
            where TCreateWebRequest: AbstractCreateWebRequest, new()
            where TEncryption: AbstractEncryption, new()
        {
            AbstractCreateWebRequest abstractCreateWebRequest = new TCreateWebRequest();
            AbstractEncryption       encryption               = new TEncryption();
            // The encryption object's EncryptionURL method is handed to the creator where the
            // other overload passes null.
            UnityWebRequest webRequest                        = abstractCreateWebRequest.CreateWebRequest<TData>(ref url, dictionary, sendBytes, encryption.EncryptionURL);

            return webRequest;
        } //创建请求数据


        /// <summary>
        /// 网络通讯执行(忽略加密处理)
        /// </summary>
        /// <typeparam name="TData"></typeparam>
        /// <typeparam name="TCreateWebRequest"></typeparam>
        /// <param name="netEnd"></param>
        /// <param name="netBefore"></param>
        /// <returns></returns>
        public virtual IEnumerator Send <TData, TCreateWebRequest>(Action<NetworkingSend> netEnd
                                                                    , Action<NetworkingSend> netBefore = null)
            where TData : class
            where TCreateWebRequest : AbstractCreateWebRequest, new()
        {
            dataType                                                     = typeof (TData).ToString();
            createWebRequestType                                         = typeof (TCreateWebRequest).ToString();
            UnityWebRequest web                                          = CreateUnityWebRequest<TData, TCreateWebRequest>(dictionary,
                                                                                                                            sendBytes);
            downloadHandler                                              = web.downloadHandler;
            uploadHandler                                                = web.uploadHandler;
            // SendWebRequest starts the request at once; netBefore is called afterwards so it can
            // watch async and the handlers while the request runs.
            async                                                        = web.SendWebRequest();

            if (null != netBefore)
            {
                netBefore(this);
            }

            // Yielding the AsyncOperation resumes the coroutine when the request completes, so
            // Send must be run through StartCoroutine.
            yield return async;

            // Error analysis runs before the body is copied and can show pop-ups as a side effect.
            webErrorData                                                 = SendError(web);

            bytes                                                        = downloadHandler.data;

            try
            {
                // Reading text can throw for handlers that do not support text; the empty catch
                // then leaves context holding its value from any earlier Send.
                context                                                  = downloadHandler.text;
            }
            catch (Exception)
            {

            }

            if (null != netEnd)
            {
                // netEnd runs after every field is set, so it can read webErrorData, bytes and
                // context.
                netEnd(this);
            }
        } //网络通讯执行


        /// <summary>
        /// 网络通讯执行(提供开放的加密方式)
        /// </summary>
        /// <typeparam name="TData"></typeparam>
        /// <typeparam name="TCreateWebRequest"></typeparam>
        /// <typeparam name="TEncryption"></typeparam>
        /// <param name="sendEnd"></param>
        /// <param name="sendBefore"></param>
        /// <returns></returns>
        public virtual IEnumerator Send<TData, TCreateWebRequest, TEncryption>(Action<NetworkingSend> sendEnd
                                                                               , Action<NetworkingSend> sendBefore = null)
            where TData                          : class
            where TCreateWebRequest              : AbstractCreateWebRequest, new()
            where TEncryption                    : AbstractEncryption, new()
        {
            dataType                                                     = typeof (TData).ToString();
            createWebRequestType                                         = typeof (TCreateWebRequest).ToString();
            encryptionType                                               = typeof (TEncryption).ToString();
            UnityWebRequest web                                          =
                CreateUnityWebRequest<TData, TCreateWebRequest, TEncryption>(dictionary, sendBytes);
            downloadHandler                                              = web.downloadHandler;
            uploadHandler                                                = web.uploadHandler;
            async                                                        = web.SendWebRequest();

            if (null != sendBefore)
            {
                sendBefore(this);
            }

            yield return async;

            // This overload also waits frame by frame until the download handler reports done
            // before reading it.
            while (!downloadHandler.isDone)
            {
                yield return null;
            }

            webErrorData                                                 = SendError(web);

            bytes                                                        = downloadHandler.data;

            // As in the overload above, handlers that do not support text keep context as it was.
            try
            {
                context                                                  = downloadHandler.text;
            }
            catch (Exception)
            {

            }

            if (null != sendEnd)
            {
                sendEnd(this);
            }
        } //网络通讯执行(用于解码和解密的类)


        /// <summary>
        /// 数据操作可以自定义
        /// 提供一个解码类(自定义-项目-混淆-DES可选 这里的方式就需要和服务器协商)
        /// </summary>
        /// <typeparam name="TData"></typeparam>
        /// <typeparam name="TSwitch"></typeparam>
        /// <returns></returns>
        public virtual TData Get<TData, TSwitch>()
            where TData                   : class
            where TSwitch                 : AbstractSwitch, new()
        {
            AbstractSwitch abstractSwitch = new TSwitch();

            // Decodes the handler stored by the last Send, so it must follow a completed Send;
            // SwitchJson, for example, parses the text.
            return abstractSwitch.Switch<TData>(downloadHandler);
        }//获取/解码接收的数据

        //↑↑↑↑↑↑↑↑↑↑↑↑↑↑↑↑↑上面是黑盒
        //↓↓↓↓↓↓↓↓↓↓↓↓↓↓↓↓↓下面是白盒的加入接口扩展的流程

        /// <summary>
        /// 对于如自制AssetBundle的数据我们也可以使用Save[XXX]函数处理
        /// </summary>
        /// <typeparam name="TSave"></typeparam>
        /// <param name="pathInPersistentPath"></param>
        /// <param name="otherString"></param>
        public virtual void Save<TSave>(string pathInPersistentPath, params string[] otherString)
            where TSave : AbstractSave, new()
        {
            saveType = typeof (TSave).ToString();
            AbstractSave abstractSave = new TSave();
            // Passes both context and bytes; each AbstractSave chooses which one to write, and
            // otherString carries the extra paths the zip savers use.
            abstractSave.Save(pathInPersistentPath, context, bytes, otherString);
        } //这块将数据操作可以对应到项目中的代码(提供白盒的需要给出抽象类简化项目代码)

        /// <summary>
        /// 网络通讯错误信息处理
        /// </summary>
        /// <param name="webRequest"></param>
        /// <returns></returns>
        public virtual WebErrorData SendError(UnityWebRequest webRequest)
        {
            // A null request yields null rather than a WebErrorData.
            if (null == webRequest)
            {
                return null;
            }

            WebErrorData webErrorData            = new WebErrorData();
            webErrorData.isCommunicationRight    = !webRequest.isNetworkError;
            webErrorData.CommunicationError      = webRequest.error;
            // Only an exact 200 counts as a right response; other 2xx codes do not.
            webErrorData.isResposeRight          = webRequest.responseCode == 200;
            webErrorData.responseCode            = webRequest.responseCode;

            // Without a download handler the body cannot be checked, so the information is marked
            // wrong.
            if (null == webRequest.downloadHandler)
            {
                webErrorData.isInformationRight  = false;
            }
            else
            {
                try
                {
                    // The body is parsed as a ServeCode; a body that is not valid JSON throws and
                    // is handled by the catch below.
                    ServeCode serveCode = JsonUtility.FromJson<ServeCode>(webRequest.downloadHandler.text);
                    webErrorData.serveCode      = serveCode;

                    // A code of 0 counts as right, and 0 is also what JsonUtility leaves when the
                    // body has no code field. Any other code is right only when it is 200, and
                    // then the code and message are copied.
                    if (0 == serveCode.code)
                    {
                        webErrorData.isInformationRight = true;
                    }
                    else
                    {
                        webErrorData.isInformationRight = serveCode.code == 200;

                        webErrorData.informationCode    = serveCode.code;

                        webErrorData.massage            = serveCode.msg;
                    }

                    // Pop-ups are skipped while the history's current main scene is GameMain.
                    if ("GameMain" != GM.My.GetCurrentMainSceneName())
                    {
                        // For these codes a small pop-up is shown. Confirming it loads Register
                        // through the appending LoadNextScene with no common or loading scene,
                        // then clears player data.
                        if (900 == serveCode.code || 2004 == serveCode.code || 308 == serveCode.code)
                        {
                            Log.My.PostDebug("url", url);
                            GM.My.popUICore
                                .InstantiatePopUI(EPopUI.SmallPopUI, EDestoryType.First, 0.0f, String.Empty,
                                "该账户已在其他设备上登录", () =>
                                    {
                                        GM.My.LoadNextScene("Register", null, null);
                                        ABCGDM.My.ClearPlayerInfoData();
                                    }, "确定");
                        }
                        else if (888 == serveCode.code)
                        {
                            GM.My.popUICore
                                .InstantiatePopUI(EPopUI.SmallPopUI,  EDestoryType.First, 0.0f, String.Empty,
                                "系统维护", () =>
                                    {
                                        GM.My.LoadNextScene("Register", null, null);
                                    }, "确定"); //本行可更改为你的需求逻辑
                        }
                    }
                }
                catch
                {
                    // Any exception in this block, from parsing, the scene check or the pop-up
                    // calls, marks the information right, so non-JSON bodies such as images pass.
                    webErrorData.isInformationRight  = true;
                }
            }

            return webErrorData;
        } //网络错误处理
    }
}
