/*
 * Keeps one persistent hub object that links the rest of the program to audio, text logs, scene
 * loading, JSON data, pop-up UI, Android helpers and payment setup. At its core is a two-level
 * registry, memberDic, which maps a group name to object names and then to ObjectData entries.
 * Network requests, sign components, databases and inputs are stored in groups keyed by ObjectType
 * names, and audio players in groups keyed by game object names. Most lookups run through
 * IsContainAndLog, which calls its callback before it returns, so results gathered inside the
 * lambdas are ready once the call ends. Awake sets up global data first, then the payment, Android
 * and analytics helpers, then the low-memory handler and the market table.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.IO;
using System.Diagnostics;
using UnityEngine.SceneManagement;
using DrasaZa.MonoSingleton;

namespace DrasaZa
{
    /// <summary>
    /// 全局管理器(实例引用)
    /// </summary>
    public class GM : MonoSingletonDontDestroy<GM>
    {
        //声音管理
        public DrasaZa.AudioSystem.AudioSystemCore audioSystem = new DrasaZa.AudioSystem.AudioSystemCore();
        //本地日志文件
        public IO.TXTCore mTXT = new IO.TXTCore();

        /// <summary>
        /// 当前读取txt名字
        /// </summary>
        private string CurrentTXTName;

        //场景切换
        public LoadingSystem.LoadingSystemCore mLoadScene = new LoadingSystem.LoadingSystemCore();
        public Json.JsonCore mJson = new Json.JsonCore();
        public Update.UpdateCore mUpdate = new Update.UpdateCore();
        public Apply.Pop.PopUICore popUICore = new Apply.Pop.PopUICore();

        //与android交互
        public AndroidJavaObject androidToolsObject;

        /// <summary>
        /// 实例存储字典
        /// </summary>
        protected Dictionary<string, Dictionary<string, ObjectData>> memberDic = new Dictionary<string, Dictionary<string, ObjectData>>();

        /// <summary>
        /// InitGlobalData must run first: InitWeiXinPay reads GDM.My.WeiXinPayAppID, and the
        /// Android helper calls pass GDM.My.currentActive, so both depend on the global data being
        /// set up.
        /// </summary>
        public virtual void Awake()
        {
            //跨场景不销毁
            DontDestroyOnLoad(gameObject);

            //全局初始化
            InitGlobalData();
            //初始化微信支付
            InitWeiXinPay();
            //初始化安卓工具
            InitAndroidTools();
            //初始化talkingData
            InitTalkingData();

            // InitApplicationBundleDic uses Dictionary.Add, which throws on a duplicate key, so it
            // can run only once on each instance, which is why it is called only from Awake.
            AddEvent();
            InitApplicationBundleDic();
        }

        public void OnDestroy()
        {
            // Application.lowMemory is a static event. Without this unsubscribe, the event would
            // keep a reference to this destroyed instance and still call OnLowMemery on it.
            ReduceEvent();
        }

        /// <summary>
        /// 添加事件
        /// </summary>
        public void AddEvent()
        {
            // Must be paired with ReduceEvent. Calling AddEvent twice subscribes the handler
            // twice, so it would then run twice on each low-memory warning.
            Application.lowMemory += OnLowMemery;
        }

        /// <summary>
        /// 删除事件
        /// </summary>
        public void ReduceEvent()
        {
            Application.lowMemory -= OnLowMemery;
        }

        /// <summary>
        /// 初始化微信
        /// </summary>
        /// <returns></returns>
        public void InitWeiXinPay()
        {
            //获取微信上下文
            string currentString = GlobalFunctionStatic.GetMainActivityAndAPI();
            //微信初始化
            string InitialResult = GlobalFunctionStatic.CreateIWXAPI(GDM.My.WeiXinPayAppID);
        }

        /// <summary>
        /// 全局变量初始化
        /// </summary>
        public void InitGlobalData()
        {
            // Fills the GDM.My values that the later steps of Awake read.
            GDM.My.InitGlobal();
        }

        /// <summary>
        /// 初始化TD统计
        /// </summary>
        public void InitTalkingData()
        {
            // Starts the analytics plugin that LoadNextScene later reports page and event tracking
            // to.
            GlobalFunctionStatic.InitTalkingData();
        }

        /// <summary>
        /// 是否包含组
        /// </summary>
        /// <param name="groupName">组类型</param>
        /// <returns></returns>
        public virtual bool IsContainObjectGroup(string groupName)
        {
            // memberDic maps a group name to an inner dictionary of object name to ObjectData. A
            // null or empty group name is reported as absent here instead of being passed to
            // ContainsKey, which would throw on null.
            if (string.IsNullOrEmpty(groupName))
            {
                return false;
            }
            return memberDic.ContainsKey(groupName);
        }

        /// <summary>
        /// 是否包含对象
        /// </summary>
        /// <param name="groupName">组类型</param>
        /// <param name="objectName">对象名称</param>
        /// <returns></returns>
        public virtual bool IsContainObjectData(string groupName, string objectName)
        {
            // Both names must be non-empty. A missing group makes the result false without
            // touching the inner dictionary, so no KeyNotFoundException can happen.
            if (string.IsNullOrEmpty(groupName) || string.IsNullOrEmpty(objectName))
            {
                return false;
            }
            if (IsContainObjectGroup(groupName))
            {
                return (memberDic[groupName].ContainsKey(objectName));
            }
            return false;
        }

        /// <summary>
        /// 是否包含组(带返回)
        /// </summary>
        /// <param name="groupName"></param>
        /// <param name="isContain"></param>
        /// <returns></returns>
        public virtual bool IsContainAndLog(string groupName, Action<bool> isContain)
        {
            bool groupResult = IsContainObjectGroup(groupName);
            // The callback runs at once and only if it is not null, and the same bool is then
            // returned, so callers can use either channel.
            isContain?.Invoke(groupResult);

            return groupResult;
        }

        /// <summary>
        /// 是否包含对象(带返回)
        /// </summary>
        /// <param name="groupName"></param>
        /// <param name="objectName"></param>
        /// <param name="isContain"></param>
        /// <returns></returns>
        public virtual bool IsContainAndLog(string groupName, string objectName, Action<bool, bool> isContain)
        {
            bool groupResult = IsContainObjectGroup(groupName);
            // objectResult is always false when groupResult is false, so the callback only ever
            // gets the pairs (false,false), (true,false) or (true,true).
            bool objectResult = IsContainObjectData(groupName, objectName);
            isContain?.Invoke(groupResult, objectResult);

            // Only the object-level result is returned. A present group with a missing object
            // gives false.
            return objectResult;
        }

        /// <summary>
        /// 添加对象
        /// </summary>
        /// <param name="groupName">组名称</param>
        /// <param name="objectName">对象名称</param>
        /// <param name="myObject">对象</param>
        /// <returns></returns>
        public virtual bool AddObjectData<TObject>(string groupName, string objectName, TObject myObject)
        {
            // Returns true only when the object was not registered before the call. Example: the
            // first Add of ("Net","a") returns true, while a second Add with the same names
            // overwrites the entry but returns false.
            return !IsContainAndLog(groupName, objectName, (g, o) =>
                {
                    // Built before the branch so all three paths store the same entry.
                    // myObject.GetType() throws on a null myObject, so null objects cannot be
                    // registered.
                    var objectData = new ObjectData(myObject.GetType().ToString(), groupName, objectName, myObject);
                    if (g)
                    {
                        if (o)
                        {
                            // Replaces the existing entry in place. The old ObjectData is dropped
                            // from the registry without any cleanup of the object it held.
                            memberDic[groupName][objectName] = objectData;
                            return;
                        }
                        // The group exists but the name is new, so Add cannot hit a duplicate key
                        // here.
                        memberDic[groupName].Add(objectName, objectData);
                        return;
                    }
                    // The group is created together with its first entry, so no group is ever
                    // added empty by this method.
                    Dictionary<string, ObjectData> objectDataDic = new Dictionary<string, ObjectData> { { objectName, objectData } };
                    memberDic.Add(groupName, objectDataDic);
                });
        }

        /// <summary>
        /// 获取对象数据
        /// </summary>
        /// <param name="groupName">组名称</param>
        /// <param name="objectName">对象名称</param>
        /// <returns></returns>
        public virtual ObjectData GetObjectData(string groupName, string objectName)
        {
            ObjectData objectData = null;
            // The flags are checked inside the callback because IsContainAndLog only reports them.
            // Null is returned when either the group or the object is missing.
            IsContainAndLog(groupName, objectName, (g, o) =>
            {
                if (g && o) objectData = memberDic[groupName][objectName];
            });
            return objectData;
        }

        /// <summary>
        /// 获取对象
        /// </summary>
        /// <param name="groupName">组名称</param>
        /// <param name="objectName">对象名称</param>
        /// <returns></returns>
        public virtual TObject GetObject<TObject>(string groupName, string objectName) where TObject : class
        {
            TObject myObject = null;
            // The flags are ignored here, because GetObjectData repeats the lookup and already
            // returns null for a missing entry.
            IsContainAndLog(groupName, objectName, (p, o) =>
               {
                   var objectData = GetObjectData(groupName, objectName);
                   if (objectData != null)
                   {
                       // The as cast yields null when the stored object is not a TObject, so a
                       // wrong type parameter and a missing entry look the same to the caller.
                       myObject = (objectData.myObject as TObject);
                   }
               });
            return myObject;
        }

        /// <summary>
        /// 获取对象组
        /// </summary>
        /// <param name="groupName">对象组类型</param>
        /// <returns></returns>
        public virtual Dictionary<string, ObjectData> GetObjectGroup(string groupName)
        {
            Dictionary<string, ObjectData> objectGroup = null;
            // The inner dictionary itself is returned, not a copy, so adding or removing through
            // it changes the registry directly. Null is returned for a missing group.
            IsContainAndLog(groupName, (p) => { if (p) { objectGroup = memberDic[groupName]; } });
            return objectGroup;
        }

        /// <summary>
        /// 获取对象组数目
        /// </summary>
        /// <returns></returns>
        public virtual int GetObjectGroupNumber()
        {
            // Counts groups, including a group whose entries have all been released, since
            // ReleaseObject never removes the outer key.
            return memberDic.Count;
        }

        /// <summary>
        /// 获取对象数目
        /// </summary>
        /// <param name="groupName"></param>
        /// <returns></returns>
        public virtual int GetObjectsCount(string groupName)
        {
            // A missing group and an empty group both give 0.
            if (IsContainObjectGroup(groupName))
            {
                return memberDic[groupName].Count;
            }
            return 0;
        }

        /// <summary>
        /// 获取所有组类型名称
        /// </summary>
        /// <returns></returns>
        public virtual string[] GetObjectGroupNames()
        {
            // The array is sized from Count right before CopyTo, so it holds exactly the group
            // names. An empty registry gives an empty array, not null.
            string[] stringArray = new string[memberDic.Count];
            memberDic.Keys.CopyTo(stringArray, 0);
            return stringArray;
        }

        /// <summary>
        /// 获取所有对象名称
        /// </summary>
        /// <returns></returns>
        public virtual string[] GetObjectNames(string groupName)
        {
            if (IsContainObjectGroup(groupName))
            {
                // The array is sized to the group's current entry count and filled with its object
                // names.
                string[] stringArray = new string[memberDic[groupName].Count];
                memberDic[groupName].Keys.CopyTo(stringArray, 0);
                return stringArray;
            }
            // Unlike GetObjectGroupNames, a missing group gives null rather than an empty array,
            // so callers must check for null.
            return null;
        }

        /// <summary>
        /// 移除对象
        /// </summary>
        /// <param name="groupName"></param>
        /// <param name="objectName"></param>
        /// <returns></returns>
        public virtual bool ReleaseObject(string groupName, string objectName)
        {
            // The group check goes first so memberDic[groupName] is read only when the key exists.
            bool isRemove = IsContainObjectGroup(groupName);

            bool thisReturn = false;
            if (string.IsNullOrEmpty(objectName))
            {
                // A null or empty object name returns false before the dictionary is touched,
                // because Dictionary.Remove would throw on null.
                thisReturn = false;
            }
            else if (isRemove)
            {
                // Returns false when the name was not in the group. The group key stays even if
                // this empties it.
                thisReturn = memberDic[groupName].Remove(objectName);
            }

            return thisReturn;
        }

        /// <summary>
        /// 释放对象组
        /// </summary>
        /// <param name="groupName"></param>
        /// <returns></returns>
        public virtual bool ReleaseObjectGroup(string groupName)
        {
            // Removes the whole inner dictionary in one step. Dictionary.Remove throws
            // ArgumentNullException on a null group name, since there is no IsNullOrEmpty guard
            // here.
            var returnResult = memberDic.Remove(groupName);
            return returnResult;
        }

        /// <summary>
        /// 释放所有内存
        /// </summary>
        public virtual void ReleaseAll()
        {
            // Clears only the registry references. The objects themselves, such as GameObjects or
            // database connections, are not destroyed or closed here.
            memberDic.Clear();
        }

        /// <summary>
        /// 添加服务器与本地交互器
        /// </summary>
        /// <param name="netName"></param>
        /// <param name="net"></param>
        /// <returns></returns>
        public bool AddNet(string netName, Networking.NetworkingSend net)
        {
            // Network requests live in the group named by ObjectType.Net.ToString(). The bool
            // result follows AddObjectData: false means an existing request was replaced.
            return AddObjectData(ObjectType.Net.ToString(), netName, net);
        }

        /// <summary>
        /// 获取网络请求
        /// </summary>
        /// <param name="netName"></param>
        /// <returns></returns>
        public Networking.NetworkingSend GetNet(string netName)
        {
            // Null when no request has that name or the stored object is not a NetworkingSend.
            var thisTask = GetObject<Networking.NetworkingSend>(ObjectType.Net.ToString(), netName);
            return thisTask;
        }

        /// <summary>
        /// 获取网络请求
        /// </summary>
        /// <param name="netName"></param>
        /// <returns></returns>
        public Networking.NetworkingSend GetNet(string netName,
            string url,
            IDictionary<string, string> dic,
            List<Networking.SendBytes> bytes)
        {

            Networking.NetworkingSend net = null;
            // A registered request is reused and url, dic and bytes are ignored for it. Otherwise
            // a new request is built from those arguments, and that new request is not added to
            // the registry.
            IsContainAndLog(ObjectType.Net.ToString(), netName, (g, o) =>
            {
                if (g && o)
                {
                    net = GetObject<Networking.NetworkingSend>(ObjectType.Net.ToString(), netName);
                }
                else
                {
                    net = new Networking.NetworkingSend(netName, url, dic, bytes);
                }
            });
            return net;
        }

        /// <summary>
        ///   获取请求返回字符串
        /// </summary>
        /// <param name="netName"></param>
        /// <returns></returns>
        public virtual string GetString(string netName)
        {
            // Reads the response text of a registered request. Null means no request with that
            // name.
            var net = GetObject<Networking.NetworkingSend>(ObjectType.Net.ToString(), netName);
            if (net == null)
            {
                return null;
            }
            // Relies on downloadHandler being set on the stored request, so it should be called
            // only after the request has completed.
            return net.downloadHandler.text;
        }

        public virtual T GetString<T>(string netName)
        {
            var net = GetObject<Networking.NetworkingSend>(ObjectType.Net.ToString(), netName);
            if (net == null)
            {
                return default(T);
            }
            else
            {
                // Unity's JsonUtility.FromJson parses the body into T. A missing request gives
                // default(T), which is null for reference types.
                return JsonUtility.FromJson<T>(net.downloadHandler.text);
            }
        }

        /// <summary>
        /// 释放网络请求
        /// </summary>
        public virtual bool ReleaseNet(string netName)
        {
            // Goes through ReleaseObject, so a null or empty name, or a missing Net group, returns
            // false.
            return ReleaseObject(ObjectType.Net.ToString(), netName);
        }

        /// <summary>
        /// 释放所有网络请求
        /// </summary>
        public virtual bool ReleaseAllNet()
        {
            // Drops every registered request at once by removing the whole Net group.
            return ReleaseObjectGroup(ObjectType.Net.ToString());
        }

        /// <summary>
        /// 释放所有网络请求
        /// </summary>
        public virtual bool ReleaseAllNet(string groupName)
        {
            // Removes whichever group is named, not only the Net group.
            return ReleaseObjectGroup(groupName);
        }

        /// <summary>
        /// 存在网络请求
        /// </summary>
        /// <returns></returns>
        public virtual bool IsContainNet(string netName)
        {
            // Checks only the Net group, so a sign or database with the same name does not count.
            return IsContainObjectData(ObjectType.Net.ToString(), netName);
        }

        /// <summary>
        /// 请求网络
        /// </summary>
        public IEnumerator DownLoad<TDataType>(string myName, string url, Action<Networking.NetworkingSend> netEnd, Action<Networking.NetworkingSend> netBefore = null)
            where TDataType : class
        {
            // The request is built with no form fields or byte payloads, so it is a plain load of
            // url.
            var thisLoad = new Networking.NetworkingSend(myName, url, null, null);
            thisLoad.Release();

            // A null url still calls netEnd, with the unsent request object, so callers always get
            // exactly one end callback from this path.
            if (url == null)
            {
                netEnd?.Invoke(thisLoad);
                yield break;
            }

            // Waiting on Send keeps this coroutine alive until the nested request coroutine
            // finishes.
            yield return thisLoad.Send<TDataType, Networking.Load>(netEnd, netBefore);
        }

        /// <summary>
        /// 请求网络并且下载
        /// </summary>
        public IEnumerator DownLoadAndSave<TDataType, TSave>(string myName, string url, string savePathInPersistentPath, Action<Networking.NetworkingSend> net)
            where TDataType : class
            where TSave : Networking.AbstractSave, new()

        {
            var thisLoad = new Networking.NetworkingSend(myName, url, null, null);
            yield return thisLoad.Send<TDataType, Networking.Load>(net);
            // The file is saved only after Send has finished and only when webErrorData reports no
            // error, so a failed download never overwrites the saved copy.
            if (thisLoad.webErrorData.IsAllRight())
                thisLoad.Save<TSave>(savePathInPersistentPath);
        }

        /// <summary>
        /// 加载缓存地区本地动态加载
        /// </summary>
        public IEnumerator Load<TDataType>(string myName, string localPathInPersistentPath, Action<Networking.NetworkingSend> net)
            where TDataType : class
        {
            // The relative path is turned into a URL-style path under the persistent data folder,
            // so the same Send pipeline reads the local file that DownLoadAndSave wrote.
            var thisLoad = new Networking.NetworkingSend(myName, GlobalFunctionStatic.GetWWWPathInRunTimeInPersistentPath(localPathInPersistentPath), null, null);
            yield return thisLoad.Send<TDataType, Networking.Load>(net);
        }

        //拥有缓存则从本地加载数据，没有缓存则下载并且保存数据
        public IEnumerator LoadOrDownLoadAndSave<TDataType, TSave>(string myName, string url, string savePathInPersistentPath, Action<Networking.NetworkingSend> net)
            where TDataType : class
            where TSave : Networking.AbstractSave, new()
        {
            // The existence check uses the read-write runtime path, while Load builds its own URL
            // form of the same relative path. Example: with "cache/a.json" saved, the second call
            // reads it locally instead of downloading again.
            if (File.Exists(GlobalFunctionStatic.GetReadAndWritePathInRunTime(savePathInPersistentPath)) == true)
            {
                yield return Load<TDataType>(myName, savePathInPersistentPath, net);
            }
            else
            {
                yield return DownLoadAndSave<TDataType, TSave>(myName, url, savePathInPersistentPath, net);
            }
        }

        /// <summary>
        /// 生物体标记添加(包括游戏人物等)
        /// </summary>
        /// <param name="signName"></param>
        /// <param name="sign"></param>
        public virtual bool AddSign(string signName, AbstractSign sign)
        {
            // Enum.GetName returns the same string as ToString for this value, so signs share one
            // "GameObjectSign" group with the lookups below.
            return AddObjectData(Enum.GetName(typeof(ObjectType), ObjectType.GameObjectSign), signName, sign);
        }

        public virtual T GetOrAddComponent<T>(GameObject gameObject, bool isAdd = false) where T : UnityEngine.Component
        {
            // With isAdd, GlobalFunctionStatic.AddComponent is used instead of GetComponent.
            // Without isAdd, Unity's GetComponent returns null when the object lacks a T.
            if (isAdd)
            {
                return GlobalFunctionStatic.AddComponent<T>(gameObject);
            }
            else
            {
                return gameObject.GetComponent<T>();
            }
        }

        public virtual T GetOrAddComponent<T>(string gameObjectName, bool isAdd = false) where T : UnityEngine.Component
        {
            T thisComponent = null;
            // The name is looked up among registered signs, not in the scene hierarchy. An
            // unregistered name leaves the result null for both values of isAdd.
            IsContainAndLog(Enum.GetName(typeof(ObjectType), ObjectType.GameObjectSign), gameObjectName, (p, o) =>
            {
                if (p && o)
                {
                    if (isAdd)
                    {
                        // With isAdd, the component is fetched, or added when the object has none.
                        thisComponent = GlobalFunctionStatic.AddComponent<T>(GetGameObject(gameObjectName));
                        return;
                    }
                    // Without isAdd, GetComponent is called on the registered sign component,
                    // which searches that sign's GameObject.
                    thisComponent = GetObject<AbstractSign>(Enum.GetName(typeof(ObjectType), ObjectType.GameObjectSign), gameObjectName).GetComponent<T>();
                }
            });

            return thisComponent;
        }

        public virtual GameObject GetGameObject(string gameObjectName)
        {
            GameObject thisGameObejct = null;
            // Null when the sign is not registered. The callers below that call members on the
            // result throw in that case.
            IsContainAndLog(Enum.GetName(typeof(ObjectType), ObjectType.GameObjectSign), gameObjectName, (p, o) =>
            {
                if (p && o)
                {
                    thisGameObejct = GetObject<AbstractSign>(Enum.GetName(typeof(ObjectType), ObjectType.GameObjectSign), gameObjectName).gameObject;
                }
            });

            return thisGameObejct;
        }

        public virtual T GetAbstractSign<T>(string gameObjectName) where T : AbstractSign
        {
            T abstractSign = null;
            IsContainAndLog(Enum.GetName(typeof(ObjectType), ObjectType.GameObjectSign), gameObjectName, (p, o) =>
            {
                if (p && o)
                {
                    // GetObject's as cast gives null when the registered sign is not a T, even if
                    // the name exists.
                    abstractSign = GetObject<T>(Enum.GetName(typeof(ObjectType), ObjectType.GameObjectSign), gameObjectName);
                }
            });

            return abstractSign;
        }

        /// <summary>
        /// 指定标记是否存在
        /// </summary>
        /// <param name="signName"></param>
        public virtual bool IsContainSign(string signName)
        {
            // Only the GameObjectSign group is checked.
            return IsContainObjectData(Enum.GetName(typeof(ObjectType), ObjectType.GameObjectSign), signName);
        }

        /// <summary>
        /// 释放指定游戏对象
        /// </summary>
        /// <param name="groupName"></param>
        /// <param name="signName"></param>
        public virtual bool ReleaseSign(string groupName, string signName)
        {
            // The group is chosen by the caller, so this can remove an entry from any group, not
            // only the sign group.
            return ReleaseObject(groupName, signName);
        }

        /// <summary>
        /// 连接数据(保存到字典中)
        /// </summary>
        /// <param name="dbName">数据库内索引名(即命名)</param>
        /// <param name="dbFullPath">数据库完整名称</param>
        /// <returns></returns>
        public IO.DbAccess ConnectDB(string dbName, string dbFullPath)
        {
            IO.DbAccess dbAccess = null;
            // A cached connection under dbName is returned as is, and dbFullPath is ignored for
            // it.
            IsContainAndLog(Enum.GetName(typeof(ObjectType), ObjectType.DB), dbName, (p, o) =>
               {
                   Exception thisException = null;
                   if (p && o)
                   {
                       dbAccess = GetObject<IO.DbAccess>(Enum.GetName(typeof(ObjectType), ObjectType.DB), dbName);
                       return;
                   }
                   try
                   {
                       // The connection is registered only after its constructor succeeds.
                       dbAccess = new IO.DbAccess(dbFullPath);
                       AddObjectData(Enum.GetName(typeof(ObjectType), ObjectType.DB), dbName, dbAccess);
                   }
                   catch (Exception ex)
                   {
                       // The exception is held in a local and not rethrown, so a failed open makes
                       // ConnectDB return null.
                       thisException = ex;
                   }
               });

            return dbAccess;
        }

        /// <summary>
        ///  Instantiate GameObject
        /// </summary>
        /// <param name="gameObject"></param>
        /// <param name="parent"></param>
        public virtual GameObject InstantiateGameObject(GameObject gameObject, Transform parent, bool isUseFishPool)
        {
            //去除克隆名称
            gameObject.name = gameObject.name.Replace("(Clone)", string.Empty);
            // The pool key is the first space-separated token of the cleaned name. Example:
            // "Bullet (1)(Clone)" becomes "Bullet (1)" and then "Bullet", so the pool sign is
            // "BulletPool". The prefab passed in is itself renamed by the line above.
            string gameObjectName = gameObject.name.Split(' ')[0];

            GameObject thisGameObject;
            // Without pooling, each call makes a fresh copy with a GameObjectSign component added.
            if (!isUseFishPool)
            {
                thisGameObject = UnityEngine.Object.Instantiate(gameObject);
                GlobalFunctionStatic.AddComponent<GameObjectSystem.GameObjectSign>(thisGameObject);
            }
            else
            {
                GameObjectSystem.FishPoolManager fishPool;
                // An existing pool is found by its sign name. With isAdd set to true, the
                // FishPoolManager is added to the pool object if it is missing.
                if (IsContainSign(gameObjectName + "Pool"))
                {
                    fishPool = GetOrAddComponent<GameObjectSystem.FishPoolManager>(gameObjectName + "Pool", true);
                    // An empty pool gets one new instance recycled into it, so the GetFish call
                    // below has something to hand out.
                    if (fishPool.GetCurrentFishesCount() < 1)
                    {
                        thisGameObject = UnityEngine.Object.Instantiate(gameObject);
                        GlobalFunctionStatic.AddComponent<GameObjectSystem.GameObjectSign>(thisGameObject);
                        fishPool.RecycleFish(thisGameObject);
                    }
                }
                else
                {
                    // First use of a pool key: a new GameObject gets a sign renamed to key+"Pool"
                    // and a FishPoolManager, then is seeded with one instance.
                    GameObject gameObjectPool = new GameObject();
                    var sign = GlobalFunctionStatic.AddComponent<GameObjectSystem.GameObjectSign>(gameObjectPool);
                    sign.ReName(gameObjectName + "Pool");
                    fishPool = GlobalFunctionStatic.AddComponent<GameObjectSystem.FishPoolManager>(gameObjectPool);

                    thisGameObject = UnityEngine.Object.Instantiate(gameObject);
                    GlobalFunctionStatic.AddComponent<GameObjectSystem.GameObjectSign>(thisGameObject);
                    fishPool.RecycleFish(thisGameObject);
                }

                // Every pooled path ends here, so the object returned is whatever the pool hands
                // out, not necessarily the copy made just above.
                thisGameObject = fishPool.GetFish();
            }
            // With a parent, the local position, rotation and scale are reset so the object sits
            // at the parent's origin with unit scale. With no parent, the transform is left as it
            // is.
            if (parent != null)
            {
                thisGameObject.transform.parent = parent;
                thisGameObject.transform.localPosition = Vector3.zero;
                thisGameObject.transform.localEulerAngles = Vector3.zero;
                thisGameObject.transform.localScale = new Vector3(1, 1, 1);
            }
            return thisGameObject;
        }

        /// <summary>
        /// 销毁GameObject
        /// </summary>
        /// <param name="gameObjectName"></param>
        public virtual IEnumerator DestoryGameObject(string gameObjectName, bool isUseFishPool, float time)
        {
            // Only registered signs can be destroyed or recycled. An unknown name ends the
            // coroutine at once.
            if (!IsContainSign(gameObjectName))
            {
                yield break;
            }
            // A delay of exactly 0 is raised to 0.01 seconds. Other values, including negative
            // ones, pass through unchanged.
            if (time == 0)
            {
                time = 0.01f;
            }

            GameObject thisGameObject = GetGameObject(gameObjectName);
            // Without pooling, Unity's Destroy is scheduled with the delay and the coroutine ends
            // without waiting for it.
            if (!isUseFishPool)
            {
                UnityEngine.Object.Destroy(thisGameObject, time);
                yield break;
            }

            // Derives the same pool key as InstantiateGameObject, so a recycled object returns to
            // the pool it came from. Example: "Enemy 3(Clone)" gives the key "Enemy" and the pool
            // "EnemyPool".
            string newGameObjectName = gameObjectName.Replace("(Clone)", string.Empty);
            string gameObjectName_ = newGameObjectName.Split(' ')[0];
            GameObjectSystem.FishPoolManager fishPool;

            // Both branches wait the delay before recycling, so the object stays active in the
            // scene until then.
            if (IsContainSign(gameObjectName_ + "Pool"))
            {
                fishPool = GetOrAddComponent<GameObjectSystem.FishPoolManager>(gameObjectName_ + "Pool", true);
                yield return new WaitForSeconds(time);
                fishPool.RecycleFish(thisGameObject);
            }
            else
            {
                // A new pool object is created when none is registered, so recycling never needs
                // an existing pool.
                GameObject gameObjectPool = new GameObject();
                var sign = GlobalFunctionStatic.AddComponent<GameObjectSystem.GameObjectSign>(gameObjectPool);
                sign.ReName(gameObjectName_ + "Pool");
                fishPool = GlobalFunctionStatic.AddComponent<GameObjectSystem.FishPoolManager>(gameObjectPool);
                yield return new WaitForSeconds(time);
                fishPool.RecycleFish(thisGameObject);
            }
        }

        /// <summary>
        /// 设置指定组件是否启用
        /// </summary>
        /// <param name="isActive"></param>
        public virtual void SetComponentActive<T>(string gameObjectName, bool isActive) where T : Behaviour
        {
            // GetOrAddComponent with false never adds a component, so a missing sign or component
            // gives null and the next line throws.
            T component = GetOrAddComponent<T>(gameObjectName, false);
            component.enabled = isActive;
        }

        /// <summary>
        /// 获取指定组件是否激活（注意：不含父对象）
        /// </summary>
        public virtual bool GetComponentActive<T>(string gameObjectName) where T : Behaviour
        {
            // Reads only the component's own enabled flag. The GameObject or its parents can still
            // be inactive.
            T component = GetOrAddComponent<T>(gameObjectName, false);
            return component.enabled;
        }

        /// <summary>
        /// 设置指定游戏对象是否active(不含组件)
        /// </summary>
        /// <param name="gameObjectName"></param>
        /// <param name="isActive"></param>
        public virtual void SetGameObjectSelfActive(string gameObjectName, bool isActive)
        {
            // Throws on an unregistered name, because GetGameObject returns null.
            GameObject Obj = GetGameObject(gameObjectName);
            Obj.SetActive(isActive);
        }

        /// <summary>
        /// 获取指定对象是否激活（注意：若是子对象，需先激活父对象，否则即使为true也无效）
        /// </summary>
        public virtual bool GetGameObjectSelfActive(string gameObjectName)
        {
            // activeSelf is the object's own flag and can be true while a parent is inactive.
            GameObject Obj = GetGameObject(gameObjectName);
            return Obj.activeSelf;
        }

        /// <summary>
        /// 获取指定层级对象是否激活（包括游戏对象、组件、父对象。Hierarchy面板下，对象前是否打勾）
        /// </summary>
        public virtual bool GetGameObjectHierarchyActive(string gameObjectName)
        {
            GameObject Obj = GetGameObject(gameObjectName);
            // activeInHierarchy is true only when the object and all its parents are active.
            return Obj.activeInHierarchy;
        }

        /// <summary>
        /// 设置指定组件为切换启用
        /// </summary>
        public virtual void SetComponentToggleActive<T>(string gameObjectName) where T : Behaviour
        {
            // Flips the current enabled value, so two calls in a row bring back the first state.
            T component = GetOrAddComponent<T>(gameObjectName, false);
            component.enabled = !component.enabled;
        }

        /// <summary>
        /// 设置指定游戏对象为切换启用
        /// </summary>
        public virtual void SetGameObjectToggleActive(string gameObjectName)
        {
            GameObject obj = GetGameObject(gameObjectName);
            // Toggles based on activeSelf, not activeInHierarchy, so an object under an inactive
            // parent still flips its own flag.
            obj.SetActive(!obj.activeSelf);
        }

        //本地输入控制
        public virtual void SetAllInputIsOpen(bool isOpen)
        {
            IsContainAndLog(Enum.GetName(typeof(ObjectType), ObjectType.Touch), (g) =>
            {
                if (g)
                {
                    // Iterates the live Touch group, so every entry in it has to be an
                    // AbstractInput. Any other object casts to null and the assignment throws.
                    foreach (var objectData in memberDic[Enum.GetName(typeof(ObjectType), ObjectType.Touch)])
                    {
                        var thisTouch = objectData.Value.myObject as InputSystem.AbstractInput;
                        thisTouch.isOpen = isOpen;
                    }
                }
            });
        }

        public virtual void SetInputIsOpen(string inputName, bool isOpen)
        {
            IsContainAndLog(Enum.GetName(typeof(ObjectType), ObjectType.Touch), inputName, (g, o) =>
            {
                if (g && o)
                {
                    // Reads the entry directly, which is safe only because the callback checked
                    // both flags first.
                    var thisTouch = memberDic[Enum.GetName(typeof(ObjectType), ObjectType.Touch)][inputName].myObject as InputSystem.AbstractInput;
                    thisTouch.isOpen = isOpen;
                }
            });
        }

        //获取输入控制器
        public virtual InputSystem.AbstractInput GetInput(string groupName, string inputName)
        {
            InputSystem.AbstractInput touch = null;
            IsContainAndLog(Enum.GetName(typeof(ObjectType), ObjectType.Touch), inputName, (g, o) =>
            {
                // Runs for any flag values, relying on GetObject to return null for a missing
                // input. The lookup always uses the Touch group.
                touch = GetObject<InputSystem.AbstractInput>(Enum.GetName(typeof(ObjectType), ObjectType.Touch), inputName);
            });
            return touch;
        }

        /// <summary>
        /// 将Txt加载入内存管理器(用于录入数据)(isCover：是否拷贝到本地后是否强制覆盖（VS本地数据bt）)
        /// </summary>
        public IEnumerator InitializeTXTFromStreamingAssetsTXT(string TXTName, bool isCover, Action<WWW> otherFunction = null)
        {
            // Set before the copy starts so TXTOtherFunciton has a name even if the callback runs
            // during the copy.
            CurrentTXTName = TXTName;
            // Combines delegates so the caller's handler runs first, then the TXT parse under this
            // call's own name, even when another load was started before this one completes.
            otherFunction += (w) => { CurrentTXTName = TXTName; TXTOtherFunciton(w); };
            yield return StartCoroutine(GlobalFunctionStatic.CopyFileToTarget("txt/" + TXTName + ".txt", "txt/" + TXTName + ".txt", isCover, otherFunction));
        }

        /// <summary>
        /// 读取txt的字符串数据
        /// </summary>
        /// <param name="TXTName"></param>
        /// <param name="mainKey"></param>
        /// <param name="subKey"></param>
        /// <returns></returns>
        public string ReadStringInTXT(string TXTName, string mainKey, string subKey)
        {
            return mTXT.ReadString(TXTName, mainKey, subKey);
        }

        /// <summary>
        /// 匹配读取TXT文件
        /// </summary>
        private void TXTOtherFunciton(WWW www)
        {
            // The file is parsed under CurrentTXTName, so the name must be set right before this
            // runs, as the wrapper in InitializeTXTFromStreamingAssetsTXT does.
            mTXT.ReadTXT(CurrentTXTName, www.bytes);
        }

        /// <summary>
        /// 异步加载场景
        /// </summary>
        /// <param name="nextMainSceneName">主场景名称</param>
        /// <param name="nextCommonSceneName">通用场景名称</param>
        /// <param name="nextLoadingSceneName">过度场景名称</param>
        public void LoadNextScene(string nextMainSceneName, string nextCommonSceneName = null, string nextLoadingSceneName = null)
        {
            //生成统计
            TalkingData.TalkingDataPlugin.TrackEventWithLabel("TDEvent_enterScene_" + SceneManager.GetActiveScene().name, "default");
            // Page tracking closes the scene that is active now and opens the next main scene
            // before loading starts, so the analytics timing covers the change of scene.
            TalkingData.TalkingDataPlugin.TrackPageEnd(SceneManager.GetActiveScene().name);
            TalkingData.TalkingDataPlugin.TrackPageBegin(nextMainSceneName);

            // The actual loading, including the common and loading scenes, which may be null, is
            // done by LoadingSystemCore.
            mLoadScene.LoadNextScene(nextMainSceneName, nextCommonSceneName, nextLoadingSceneName);
        }

        /// <summary>
        /// 获取异步加载场景进度
        /// </summary>
        public float GetAsyncOperationProgress()
        {
            // The progress value comes from LoadingSystemCore's current async operation.
            return mLoadScene.GetAsyncOperationProgress();
        }

        /// <summary>
        /// 是否加载完成
        /// </summary>
        public bool IsFinish()
        {
            return mLoadScene.IsFinish();
        }

        /// <summary>
        /// 设置加载完成后是否立刻进行激活跳转
        /// </summary>
        public void SetAllowSceneActivation(bool isAllow)
        {
            // Passes the activation flag to the loader, which controls whether the loaded scene
            // switches in as soon as it is ready.
            mLoadScene.SetAllowSceneActivation(isAllow);
        }

        /// <summary>
        /// 获取加载完成后是否立刻进行激活跳转
        /// </summary>
        /// <returns></returns>
        public bool GetAllowSceneActivation()
        {
            return mLoadScene.GetAllowSceneActivation();
        }

        /// <summary>
        /// 设置加载场景优先级
        /// </summary>
        /// <param name="priority"></param>
        public void SetAsyncOperationPriority(int priority)
        {
            mLoadScene.SetAsyncOperationPriority(priority);
        }

        /// <summary>
        /// 获取加载优先级
        /// </summary>
        /// <returns></returns>
        public int GetAsyncOperationPriority()
        {
            return mLoadScene.GetAsyncOperationPriority();
        }

        /// <summary>
        /// 这个场景列表是否拥有下一个场景
        /// </summary>
        /// <returns></returns>
        public bool IsHaveNext()
        {
            return mLoadScene.IsHaveNext();
        }

        /// <summary>
        /// 这个场景列表是否拥有上一个场景
        /// </summary>
        /// <returns></returns>
        public bool IsHaveLast()
        {
            return mLoadScene.IsHaveLast();
        }

        /// <summary>
        /// 获取上一个主场景名称
        /// </summary>
        /// <returns></returns>
        public string GetLastMainSceneName()
        {
            return mLoadScene.GetLastMainSceneName();
        }

        /// <summary>
        /// 获取上一个通用场景名称
        /// </summary>
        /// <returns></returns>
        public string GetLastCommonSceneName()
        {
            return mLoadScene.GetLastCommonSceneName();
        }

        /// <summary>
        /// 获取上一个过渡场景名称
        /// </summary>
        /// <returns></returns>
        public string GetLastLoadingSceneName()
        {
            return mLoadScene.GetLastLoadingSceneName();
        }

        /// <summary>
        /// 获取当前主场景
        /// </summary>
        /// <returns></returns>
        public string GetCurrentMainSceneName()
        {
            return mLoadScene.GetCurrentMainSceneName();
        }

        /// <summary>
        /// 获取当前通用场景
        /// </summary>
        /// <returns></returns>
        public string GetCurrentCommonSceneName()
        {
            return mLoadScene.GetCurrentCommonSceneName();
        }

        /// <summary>
        /// 获取当前过渡场景
        /// </summary>
        /// <returns></returns>
        public string GetCurrentLoadingSceneName()
        {
            return mLoadScene.GetCurrentLoadingSceneName();
        }

        /// <summary>
        /// 获取下一个主场景名称
        /// </summary>
        /// <returns></returns>
        public string GetNextMainSceneName()
        {
            return mLoadScene.GetNextMainSceneName();
        }

        /// <summary>
        /// 获取下一个通用场景名称
        /// </summary>
        /// <returns></returns>
        public string GetNextCommonSceneName()
        {
            return mLoadScene.GetNextCommonSceneName();
        }

        /// <summary>
        /// 获取下一个过渡场景名称
        /// </summary>
        /// <returns></returns>
        public string GetNextLoadingSceneName()
        {
            return mLoadScene.GetNextLoadingSceneName();
        }

        /// <summary>
        /// 下一个场景
        /// </summary>
        public void LoadNextScene()
        {
            // This overload moves through the loader's own scene list and sends no analytics
            // events, unlike the three-name LoadNextScene.
            mLoadScene.LoadNextScene();
        }

        /// <summary>
        /// 上一个场景
        /// </summary>
        public void LoadLastScene()
        {
            mLoadScene.LoadLastScene();
        }

        /// <summary>
        /// 异步加载场景
        /// </summary>
        /// <param name="nextMainSceneName"></param>
        /// <param name="nextCommonSceneName"></param>
        /// <param name="nextLoadingSceneName"></param>
        public void LoadSceneAsync(string nextMainSceneName, string nextCommonSceneName, string nextLoadingSceneName)
        {
            // Also skips the analytics calls made by LoadNextScene with scene names.
            mLoadScene.LoadSceneAsync(nextMainSceneName, nextCommonSceneName, nextLoadingSceneName);
        }

        /// <summary>
        /// 是否在异步下一场景加载中
        /// </summary>
        /// <returns></returns>
        public bool IsLoadNext()
        {
            return mLoadScene.IsLoadNext();
        }

        /// <summary>
        /// 获取当前场景名称
        /// </summary>
        /// <returns></returns>
        public string GetCrrentSceneName()
        {
            return mLoadScene.GetCrrentSceneName();
        }

        /// <summary>
        /// 获取当前场景
        /// </summary>
        /// <returns></returns>
        public Scene GetCurrentScene()
        {
            return mLoadScene.GetCurrentScene();
        }

        /// <summary>
        /// 获取所有场景
        /// </summary>
        /// <returns></returns>
        public List<Scene> GetAllScene()
        {
            return mLoadScene.GetAllScene();
        }

        /// <summary>
        /// 获取场景中的物体
        /// </summary>
        /// <param name="scene"></param>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        public Dictionary<string, T> GetAllComponentInScene<T>(Scene scene) where T : UnityEngine.Component
        {
            // Collects the T components of the given scene through LoadingSystemCore, keyed by
            // string.
            return mLoadScene.GetAllComponentInScene<T>(scene);
        }

        //低内存警告(手动释放不需要的内存等）
        protected void OnLowMemery()
        {
            // Called through Application.lowMemory. Resources.UnloadUnusedAssets frees only assets
            // that nothing references any more, so registry entries still held in memberDic stay
            // loaded.
            Resources.UnloadUnusedAssets();
            UnityEngine.Debug.Log("内存过低");
        }

        /// <summary>
        /// 初始化Json系统
        /// </summary>
        /// <returns></returns>
        public IEnumerator JsonSystemInitiateIEnumerator()
        {
            // Waiting on the nested coroutine means the JSON system counts as ready only after
            // every listed file has been copied and read.
            yield return StartCoroutine(ReadAndCopyAllJsonToLocal());
        }

        /// <summary>
        /// 添加Json串
        /// </summary>
        /// <param name="jsonName"></param>
        /// <param name="jsonText"></param>
        public void AddJson(string jsonName, string jsonText)
        {
            mJson.Add(jsonName, jsonText);
        }

        /// <summary>
        /// 更新Json串(file只能为streamingassets目录下文件路径除root目录外的路径)
        /// </summary>
        /// <param name="jsonPathWithoutRoot"></param>
        /// <param name="isCover"></param>
        public IEnumerator ReadAndCopyJsonToLocal(string jsonPathWithoutRoot, bool isCover, Action<WWW> otherFunction)
        {
            // Runs the JsonCore coroutine on this MonoBehaviour, so it stops if the hub object is
            // destroyed.
            yield return StartCoroutine(mJson.ReadAndCopyJsonToLocal(jsonPathWithoutRoot, isCover, otherFunction));
        }

        /// <summary>
        /// 更新所有的Json串(file只能为streamingassets目录下文件路径除root目录外的路径)
        /// </summary>
        /// <param name="otherFunction"></param>
        public IEnumerator ReadAndCopyAllJsonToLocal(Action<WWW> otherFunction = null)
        {
            //读取解析Json
            yield return StartCoroutine(ReadAndCopyJsonToLocal("json/json_streamingassets_path.json", false, otherFunction));
            // The index file loaded just above must be stored under this name, or thisData is null
            // and the loop throws.
            var thisData = mJson.ReadJsonFromMemery<FilesData>("json_streamingassets_path");
            List<string> jsons = new List<string>();
            for (int i = 0; i < thisData.fileDataList.Count; i++)
            {
                // Entries whose fileMainKey is "json" are skipped.
                if (thisData.fileDataList[i].fileMainKey == "json")
                {
                    continue;
                }

                // Only entries whose fileType is "json" are loaded, so other file types listed in
                // the index are left alone.
                if (thisData.fileDataList[i].fileType != "json")
                {
                    continue;
                }

                // The path is built as directoryPath/fileMainKey.fileType, for example
                // "json/level.json". Each file is awaited before the next one, so loads run one at
                // a time and in index order. Existing local copies are kept because isCover is
                // false.
                yield return StartCoroutine(ReadAndCopyJsonToLocal(thisData.fileDataList[i].directoryPath + '/' + thisData.fileDataList[i].fileMainKey + "." + thisData.fileDataList[i].fileType, false, otherFunction));
            }
        }

        /// <summary>
        /// 创建Json
        /// </summary>
        /// <param name="jsonName"></param>
        /// <param name="jsonObject"></param>
        public string CreateJson(string pathInStreamingAssets, string jsonName, System.Object jsonObject)
        {
            return mJson.CreateJson(pathInStreamingAssets, jsonName, jsonObject);
        }

        /// <summary>
        /// 读取Json
        /// </summary>
        /// <param name="jsonText"></param>
        /// <returns></returns>
        public T ReadJsonFromText<T>(string jsonText)
        {
            return mJson.ReadJsonFromText<T>(jsonText);
        }

        /// <summary>
        /// 直接读取内存中Json
        /// </summary>
        /// <param name="jsonName"></param>
        /// <returns></returns>
        public T ReadJsonFromMemery<T>(string jsonName)
        {
            return mJson.ReadJsonFromMemery<T>(jsonName);
        }

        /// <summary>
        /// 是否包含Json
        /// </summary>
        /// <param name="jsonName"></param>
        /// <returns></returns>
        public bool IsContainJson(string jsonName)
        {
            return mJson.IsContain(jsonName);
        }

        /// <summary>
        /// 直接读取Json文件到内存中
        /// </summary>
        /// <param name="jsonPathWithoutRoot"></param>
        /// <returns></returns>
        public IEnumerator ReadJsonFormPersistentPathToMemory(string jsonPathWithoutRoot, Action<WWW> otherFunction)
        {
            yield return StartCoroutine(mJson.ReadJsonFormPersistentPathToMemory(jsonPathWithoutRoot, otherFunction));
        }

        /// <summary>
        /// 向微信查询订单
        /// </summary>
        public IEnumerator CheckOrderToWeiXin(string netName, string appid, string mch_id, string out_trade_no, Action<Networking.NetworkingSend> net)
        {
            // A SortedDictionary keeps the parameters in key order, which the signed XML post
            // needs for a stable signature.
            SortedDictionary<string, string> dic = new SortedDictionary<string, string>();

            //当前APPID
            dic.Add("appid", appid);
            //当前商户id
            dic.Add("mch_id", mch_id);
            //商户订单号
            dic.Add("out_trade_no", out_trade_no);
            //随机字符串
            string nonce_str = GlobalFunctionStatic.GetRandomString(32, true, true, false, false, null);
            // A fresh 32-character nonce is made on each call, so two queries for the same order
            // still send different requests.
            dic.Add("nonce_str", nonce_str);

            var thisLoad = new Networking.NetworkingSend(netName, GDM.My.checkFromWeiXin, dic, null);
            // The request is posted as XML through the WeiXinPaySHA256 type parameter. The query
            // URL comes from GDM.My.checkFromWeiXin.
            yield return thisLoad.Send<UnityEngine.Object, Networking.PostXML, Networking.WeiXinPaySHA256>(net);
        }

        /// <summary>
        /// 创建AudioPlayer
        /// </summary>
        /// <param name="gameObject"></param>
        /// <param name="number"></param>
        public void Create(string gameObject, int number)
        {
            //如果没有游戏对象，则创建游戏对象
            if (!IsContainObjectGroup(gameObject))
            {
                // A missing group causes a new GameObject named after the group to be created with
                // an AudioPlayerSign component.
                var thisGameObject = new GameObject();
                thisGameObject.name = gameObject;
                var audioPlayer = thisGameObject.AddComponent<AudioSystem.AudioPlayerSign>();
            }

            // GetAudioCount gives -1 when the group is still missing, which makes the fill count
            // below two larger than number.
            int currentNumber = GetAudioCount(gameObject);
            //如果没有超过indx规定，则自动添加缺失AudioPlayer至规模
            if (currentNumber <= number)
            {
                // Adds number - currentNumber + 1 players. Example: with 2 registered and number
                // 3, it adds 2. When currentNumber is above number, nothing is added.
                int index = number - currentNumber + 1;
                // The group must contain an entry keyed "0", whose GameObject receives the new
                // players. If it is absent, the indexer throws KeyNotFoundException.
                var audioPlayer = memberDic[gameObject]["0"].myObject as AudioSystem.AudioPlayerSign;
                for (int i = 0; i < index; i++)
                {
                    audioPlayer.gameObject.AddComponent<AudioSystem.AudioPlayerSign>();
                }
            }
        }

        public int GetAudioCount(string gameObject)
        {
            int count = 0;
            // Returns -1 for a missing group, so 0 means an existing but empty group.
            IsContainAndLog(gameObject, i =>
            {
                if (i)
                {
                    count = memberDic[gameObject].Count;
                }
                else
                {
                    count = -1;
                }
            });
            return count;
        }

        /// <summary>
        /// 获取AudioPlayer
        /// </summary>
        /// <param name="gameObject"></param>
        /// <param name="number">默认会自动添加缺失size</param>
        /// <returns></returns>
        public AudioSystem.AudioPlayerSign GetAudio(string gameObject, int number)
        {
            Create(gameObject, number);
            // Player entries are keyed by the decimal string of their index, so index 3 is looked
            // up as "3". Create runs first, so this getter can add components as a side effect.
            return memberDic[gameObject][number.ToString()].myObject as AudioSystem.AudioPlayerSign;
        }

        /// <summary>
        /// 获取所有
        /// </summary>
        /// <param name="gameObject"></param>
        /// <returns></returns>
        public List<AudioSystem.AudioPlayerSign> GetAudio(string gameObject)
        {
            // Create with 0 makes sure the group has at least entry "0" before all entries are
            // listed in dictionary order.
            Create(gameObject, 0);
            List<AudioSystem.AudioPlayerSign> thisList = new List<AudioSystem.AudioPlayerSign>();
            var data = memberDic[gameObject];
            foreach (var item in data)
            {
                thisList.Add(item.Value.myObject as AudioSystem.AudioPlayerSign);
            }
            return thisList;
        }

        /// <summary>
        /// 设置音量
        /// </summary>
        /// <param name="gameObject"></param>
        /// <param name="audioIndex"></param>
        /// <param name="volume"></param>
        public void SetVolume(string gameObject, int audioIndex, float volume)
        {
            // Goes through GetAudio, so setting the volume of an index that does not exist yet
            // adds players up to that index first.
            var audio = GetAudio(gameObject, audioIndex).audioSource;
            audio.volume = volume;
        }

        /// <summary>
        /// 设置所有的音量
        /// </summary>
        /// <param name="gameObject"></param>
        /// <param name="volume"></param>
        /// <returns></returns>
        public void SetVolume(string gameObject, float volume)
        {
            // Applies one volume to every player registered in the group, after Create has made
            // sure the group exists.
            var audio = GetAudio(gameObject);

            for (int i = 0; i < audio.Count; i++)
            {
                audio[i].audioSource.volume = volume;
            }
        }

        /// <summary>
        /// 获取当前audioSource是否循环
        /// </summary>
        /// <param name="gameObject"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        public bool GetLoop(string gameObject, int index)
        {
            // GetAudio may add players before the loop flag is read.
            var audio = GetAudio(gameObject, index).audioSource;
            return audio.loop;
        }

        /// <summary>
        /// 设置当前audioSource是否循环
        /// </summary>
        /// <param name="gameObject"></param>
        /// <param name="index"></param>
        /// <param name="isLoop"></param>
        public void SetLoop(string gameObject, int index, bool isLoop)
        {
            // GetAudio may add players before the loop flag is set.
            var audio = GetAudio(gameObject, index).audioSource;
            audio.loop = isLoop;
        }

        /// <summary>
        /// 设置当前行为的所有音频是否循环
        /// </summary>
        /// <param name="gameObject"></param>
        /// <param name="isLoop"></param>
        public void SetLoop(string gameObject, bool isLoop)
        {
            // Applies one loop setting to every player in the group.
            var audio = GetAudio(gameObject);
            for (int i = 0; i < audio.Count; i++)
            {
                audio[i].audioSource.loop = isLoop;
            }
        }

        /// <summary>
        /// 初始化安卓
        /// </summary>
        public void InitAndroidTools()
        {
            // Created once in Awake. Every Android helper call below uses this object, so none of
            // them can run before Awake.
            androidToolsObject = new AndroidJavaObject("com.common.ioi.AndroidTools");
        }

        /// <summary>
        /// 获取是否添加允许录音权限
        /// </summary>
        /// <returns></returns>
        public bool IsVoicePermission()
        {
            // Asks the Java helper whether the audio recording permission has been granted.
            return androidToolsObject.Call<bool>("isVoicePermission");
        }

        /// <summary>
        /// 获取是否添加允许摄像头权限
        /// </summary>
        /// <returns></returns>
        public bool IsCameraPermission()
        {
            // Asks the Java helper whether the camera permission has been granted.
            return androidToolsObject.Call<bool>("isCameraPermission");
        }

        /// <summary>
        /// 获取应用市场数量
        /// </summary>
        /// <returns></returns>
        private int GetApplicationStoreNumber()
        {
            // Passes the current activity from GDM.My so the Java side can query the installed
            // markets.
            return androidToolsObject.Call<int>("getApplicationStoreNumber", GDM.My.currentActive);
        }

        /// <summary>
        /// 获取应用市场列表
        /// </summary>
        /// <returns></returns>
        public List<string> GetApplicationStoreList()
        {
            // The list is read one index at a time from the Java side. A count of 0 or less gives
            // an empty list.
            var num = GetApplicationStoreNumber();
            List<string> thisList = new List<string>();
            for (int i = 0; i < num; i++)
            {
                thisList.Add(androidToolsObject.Call<string>("getApplicationStoreList", i));
            }
            return thisList;
        }

        //获取应用市场
        private void InitApplicationBundleDic()
        {
            // Maps short market keys to their package names. These are the names
            // GetCurrentApplicationBundleID returns and JumpStore expects as marketPkg.
            applicationBundleDic.Add("yingyongbao", "com.tencent.android.qqdownloader");
            applicationBundleDic.Add("huawei", "com.huawei.appmarket");
            applicationBundleDic.Add("xiaomi", "com.xiaomi.market");
            applicationBundleDic.Add("wandoujia", "com.wandoujia.phoenix2");
            applicationBundleDic.Add("oppo", "com.oppo.market");
            applicationBundleDic.Add("baidu", "com.baidu.appsearch");
            applicationBundleDic.Add("_360", "com.qihoo.appstore");
            applicationBundleDic.Add("vivo", "com.bbk.appstore");
            applicationBundleDic.Add("meizu", "com.meizu.store");
            applicationBundleDic.Add("leshi", "com.lenovo.leos.appstore");
            applicationBundleDic.Add("google", "com.android.vending");
        }

        //应用市场包名对应
        public Dictionary<string, string> applicationBundleDic = new Dictionary<string, string>();
        /// <summary>
        /// 当前应用市场名称对应的包名
        /// </summary>
        /// <param name="applicationName"></param>
        /// <returns></returns>
        public string GetCurrentApplicationBundleID(string applicationName)
        {
            // An unknown key gives null instead of throwing, so it must be checked before it is
            // passed to JumpStore.
            if (applicationBundleDic.ContainsKey(applicationName))
            {
                return applicationBundleDic[applicationName];
            }
            return null;
        }

        /// <summary>
        /// 跳转到应用市场
        /// </summary>
        /// <param name="appPkg">包名</param>
        /// <param name="marketPkg">应用市场包名</param>
        /// <returns></returns>
        public bool JumpStore(string appPkg, string marketPkg)
        {
            //检查是否有使用的应用市场
            var thisResult = IsHaveApplication(marketPkg);
            // The store detail page is opened only when the market package is installed. The
            // return value tells the caller whether the jump was tried.
            if (thisResult == true)
            {
                androidToolsObject.Call("launchAppDetail", appPkg, marketPkg, GDM.My.currentActive);
            }

            return thisResult;
        }

        /// <summary>
        /// 检测是否有某个软件
        /// </summary>
        /// <param name="pkgName"></param>
        /// <returns></returns>
        public bool IsHaveApplication(string pkgName)
        {
            // Uses the current activity from GDM.My to check whether the package is installed.
            return androidToolsObject.Call<bool>("isPkgInstalled", GDM.My.currentActive, pkgName);
        }

        /// <summary>
        /// 执行.exe
        /// </summary>
        /// <param name="filePath"></param>
        /// <param name="arguments"></param>
        public void StartProcess(string filePath, string arguments = "1")
        {
            // Starts the process and returns without waiting. The default argument is the string
            // "1".
            Process.Start(filePath, arguments);
        }

        /// <summary>
        /// IEnumerator执行.exe
        /// </summary>
        /// <param name="filePath"></param>
        /// <param name="arguments"></param>
        public IEnumerator StartProcessIEnumerator(string filePath, string arguments = "1")
        {
            // All the work happens before the first yield, so the first step of this coroutine
            // blocks the calling frame until the process exits.
            Process p = new Process();
            p.StartInfo.FileName = filePath;
            p.StartInfo.Arguments = arguments;
            p.Start();
            // WaitForExit with no timeout waits for as long as the process runs.
            p.WaitForExit();
            p.Dispose();
            yield break;
        }

        /// <summary>
        /// IEnumerator执行.exe
        /// </summary>
        /// <param name="filePath"></param>
        /// <param name="waitSecond"></param>
        /// <param name="arguments"></param>
        public IEnumerator StartProcessIEnumerator(string filePath, int waitSecond, string arguments = "1")
        {
            // Like the overload above, the whole wait happens in the coroutine's first step, so
            // the frame is held for up to waitSecond seconds.
            Process p = new Process();
            p.StartInfo.FileName = filePath;
            p.StartInfo.Arguments = arguments;
            p.Start();

            // Process.WaitForExit(int) takes milliseconds. The call returns after that time even if
            // the process is still running.
            p.WaitForExit(waitSecond * 1000);
            // Dispose releases this Process object even when the timed wait ended first.
            p.Dispose();
            yield break;
        }
    }
}
