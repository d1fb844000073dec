/*
 * Keeps a history of scene loads as a list of LoadingData entries linked by lastID and nextID
 * indices, and starts the actual loads through SceneManager. The three-argument LoadNextScene
 * appends an entry and loads it. The parameterless LoadNextScene and LoadLastScene walk the links
 * without appending, and the Get[Last|Current|Next] accessors read names relative to currentID.
 * Only the most recent AsyncOperation is kept, and the progress, completion, activation and
 * priority methods read it. Most history methods index loadingList[currentID], so a scene must
 * first have been loaded through the three-argument overload.
 */
using System;
using System.Collections.Generic;
using DrasaZa.MonoSingleton;
using UnityEngine;
using UnityEngine.SceneManagement;
using Object = System.Object;

namespace DrasaZa.LoadingSystem
{
    public class LoadingSystemCore
    {
        /// <summary>
        /// The history starts empty; currentID is 0 and async is null until the first load.
        /// </summary>
        public LoadingSystemCore()
        {
            loadingList = new List<LoadingData>();
        }

        public void LoadNextScene(string nextMainSceneName, string nextCommonSceneName, string nextLoadingSceneName)
        {
            isNext = true;

            LoadingData loadingData;

            // Links the current entry forward to the index the new entry will get, and links the
            // new entry back to it. With entries 0 and 1 and currentID 1, list[1].nextID becomes 2
            // and the new entry's lastID is 1. If currentID had been moved back to 0,
            // list[0].nextID is overwritten to 2, and entry 1 stays in the list but is no longer
            // reached from 0.
            if (loadingList.Count > 0)
            {
                loadingList[currentID].nextID = loadingList.Count;

                loadingData = new LoadingData(nextMainSceneName, nextCommonSceneName, nextLoadingSceneName);

                loadingData.lastID = loadingList[currentID].currentID;
            }
            else
            {
                // The first entry gets no links here, so its lastID and nextID are whatever the
                // LoadingData constructor sets.
                loadingData = new LoadingData(nextMainSceneName, nextCommonSceneName, nextLoadingSceneName);
            }

            // IDs equal list indices because each entry takes the count before it is added.
            loadingData.currentID = loadingList.Count;

            currentID             = loadingData.currentID;

            loadingList.Add(loadingData);

            // currentID is already updated before the load starts, so the GetCurrent methods
            // report the target while it is still loading.
            LoadSceneAsync(nextMainSceneName, nextCommonSceneName, nextLoadingSceneName); //当前ID改变!!!!
        } //加载下一个场景内容

        public void LoadSceneAsync(string nextMainSceneName, string nextCommonSceneName, string nextLoadingSceneName)
        {
            // A non-empty loading scene wins and is loaded alone in Single mode; the main and
            // common names are not loaded here. Otherwise a common scene replaces everything and
            // the main scene is added on top, and async then holds only the main scene's
            // operation. With neither, the main scene replaces everything.
            if (!String.IsNullOrEmpty(nextLoadingSceneName))
            {
                async = SceneManager.LoadSceneAsync(nextLoadingSceneName);
            }
            else if (!String.IsNullOrEmpty(nextCommonSceneName))
            {
                async = SceneManager.LoadSceneAsync(nextCommonSceneName);
                async = SceneManager.LoadSceneAsync(nextMainSceneName, LoadSceneMode.Additive);
            }
            else
            {
                async = SceneManager.LoadSceneAsync(nextMainSceneName);
            }
        }

        #region LoadingMessage

        /// <summary>
        /// 进度(0-1)
        /// </summary>
        /// <returns></returns>
        public float GetAsyncOperationProgress()
        {
            // Reports 0 rather than throwing when no load has been started.
            if (null == async)
            {
                return 0f;
            }

            return async.progress;
        }

        /// <summary>
        /// 加载是否完成
        /// </summary>
        /// <returns></returns>
        public bool IsFinish()
        {
            if (null == async)
            {
                return false;
            }

            return async.isDone;
        }

        /// <summary>
        /// 加载完成后是否直接显示
        /// </summary>
        /// <param name="isAllow"></param>
        public void SetAllowSceneActivation(bool isAllow)
        {
            // Unlike the other accessors this reads async without a null check, so a load must
            // have been started first.
            async.allowSceneActivation = isAllow;
        }

        public bool GetAllowSceneActivation()
        {
            if (null == async)
            {
                return false;
            }

            return async.allowSceneActivation;
        }

        public void SetAsyncOperationPriority(int priority)
        {
            if (null == async)
            {
                return;
            }

            async.priority = priority;
        }

        public int GetAsyncOperationPriority()
        {
            if (null == async)
            {
                return 0;
            }

            return async.priority;
        }

        private LoadingData GetLastLoadingData()
        {
            // Indexes without bounds checks; callers must first confirm IsHaveLast, as
            // LoadLastScene does.
            return loadingList[loadingList[currentID].lastID];
        }

        private LoadingData GetNextLoadingData()
        {
            // Likewise relies on IsHaveNext having been checked, as the parameterless
            // LoadNextScene does.
            return loadingList[loadingList[currentID].nextID];
        }

        #endregion //LoadingMessage

        #region Member

        //ID存在意义
        //当前数据建议使用本类的GetCurrent[XXX]
        //记录上场景数据和下场景数据就不需要手动清理。

        #region LoadInformation

        /// <summary>
        /// 是否存在下个场景
        /// </summary>
        /// <returns></returns>
        public bool IsHaveNext()
        {
            // nextID 0 or less means no next entry, which works because entry 0 can never be a
            // forward target.
            return (loadingList[currentID].nextID > 0
                    && loadingList.Count > loadingList[currentID].nextID);
        }

        /// <summary>
        /// 是否存在上个场景
        /// </summary>
        /// <returns></returns>
        public bool IsHaveLast()
        {
            // Any lastID of 0 or more counts as a previous entry; every entry appended after the
            // first gets one from the entry it was appended from.
            return loadingList[currentID].lastID > -1;
        }

        /// <summary>
        /// 获取上一个场景主场景名
        /// </summary>
        /// <returns></returns>
        public string GetLastMainSceneName()
        {
            return GetLastLoadingData().currentMainSceneName;
        }

        /// <summary>
        /// 获取上一个场景公共场景名
        /// </summary>
        /// <returns></returns>
        public string GetLastCommonSceneName()
        {
            return GetLastLoadingData().currentCommonSceneName;
        }

        /// <summary>
        /// 获取上一个场景过渡场景名
        /// </summary>
        /// <returns></returns>
        public string GetLastLoadingSceneName()
        {
            return GetLastLoadingData().currentLoadingSceneName;
        }

        /// <summary>
        /// 获取当前场景主场景名
        /// </summary>
        /// <returns></returns>
        public string GetCurrentMainSceneName()
        {
            // Reads the entry currentID points at, which changes as soon as a load is requested,
            // not when it finishes.
            return loadingList[currentID].currentMainSceneName;
        }

        /// <summary>
        /// 获取当前场景公共场景名
        /// </summary>
        /// <returns></returns>
        public string GetCurrentCommonSceneName()
        {
            return loadingList[currentID].currentCommonSceneName;
        }

        /// <summary>
        /// 获取当前场景过渡场景名
        /// </summary>
        /// <returns></returns>
        public string GetCurrentLoadingSceneName()
        {
            return loadingList[currentID].currentLoadingSceneName;
        }

        /// <summary>
        /// 获取下一个场景主场景名
        /// </summary>
        /// <returns></returns>
        public string GetNextMainSceneName()
        {
            return GetNextLoadingData().currentMainSceneName;
        }

        /// <summary>
        /// 获取下一个场景公共场景名
        /// </summary>
        /// <returns></returns>
        public string GetNextCommonSceneName()
        {
            return GetNextLoadingData().currentCommonSceneName;
        }

        /// <summary>
        /// 获取下一个场景过渡场景名
        /// </summary>
        /// <returns></returns>
        public string GetNextLoadingSceneName()
        {
            return GetNextLoadingData().currentLoadingSceneName;
        }

        /// <summary>
        /// 本次是否前进（每次调用的是）
        /// </summary>
        /// <returns></returns>
        public bool IsLoadNext()
        {
            // True after any forward move and false after LoadLastScene; it is not reset when a
            // load finishes.
            return isNext;
        }

        // 以下方法将需要外部去执行调用

        /// <summary>
        /// 加载下个场景
        /// </summary>
        public void LoadNextScene()
        {
            // When there is no next entry nothing happens, and isNext and async keep their old
            // values.
            if (IsHaveNext())
            {
                isNext = true;
                LoadingData loadingData = GetNextLoadingData();

                LoadSceneAsync(loadingData.currentMainSceneName
                                , loadingData.currentCommonSceneName
                                , loadingData.currentLoadingSceneName);

                // currentID moves only after the load request here, but as in the appending
                // overload it changes before the load completes.
                currentID = loadingData.currentID;
            }
        }

        /// <summary>
        /// 加载上个场景
        /// </summary>
        public void LoadLastScene()
        {
            if (IsHaveLast())
            {
                // Walking back removes no entries, so a later LoadNextScene can return along the
                // same nextID link.
                isNext = false;
                LoadingData loadingData = GetLastLoadingData();

                LoadSceneAsync(loadingData.currentMainSceneName
                                , loadingData.currentCommonSceneName
                                , loadingData.currentLoadingSceneName);

                currentID = loadingData.currentID;
            }
        }

        #endregion //LoadInformation

        #region GetSceneInformation

        /// <summary>
        /// 当前场景名
        /// </summary>
        /// <returns></returns>
        public string GetCrrentSceneName()
        {
            // Reads SceneManager, not the history; additive loads do not become active by
            // themselves, so after a common-plus-main load this is the common scene.
            return SceneManager.GetActiveScene().name;
        }

        /// <summary>
        /// 当前场景
        /// </summary>
        /// <returns></returns>
        public Scene GetCurrentScene()
        {
            return SceneManager.GetActiveScene();
        }

        /// <summary>
        /// 获取所有运行时场景
        /// </summary>
        /// <returns>所有运行时场景</returns>
        public List<Scene> GetAllScene()
        {
            List<Scene> scenes = new List<Scene>();

            // Covers every scene SceneManager currently counts, in its order, additive ones
            // included.
            for (int i = 0; i < SceneManager.sceneCount; i++)
            {
                scenes.Add(SceneManager.GetSceneAt(i));
            }

            return scenes;
        }

        /// <summary>
        /// 获取场景内对象的所有组件
        /// </summary>
        /// <param name="scene">提供一个场景对象</param>
        /// <returns>对应场景的所有组件</returns>
        public Dictionary<string, T> GetAllComponentInScene<T>(Scene scene) where T : Component
        {
            // Only root objects are listed; their children are reached through
            // GetComponentsInChildren.
            GameObject[] myRoots                           = scene.GetRootGameObjects();
            Dictionary<string, T> dictionary  = new Dictionary<string, T>();

            for (int j = 0; j < myRoots.Length; j++)
            {
                // includeInactive is left at its default, so components on inactive objects are
                // skipped.
                T[] allM                                   = myRoots[j].GetComponentsInChildren<T>();
                // How entries are keyed, and what happens on duplicate keys, is decided by
                // AddArrayToDictionary.
                GlobalFunctionStatic.AddArrayToDictionary(ref dictionary, allM);
            }

            return dictionary;
        }

        #endregion //GetSceneInformation

        /// <summary>
        /// Loads in the order they were appended; nothing in this class removes entries.
        /// </summary>
        private List<LoadingData>                      loadingList;
        private bool                                   isNext; //场景跳转的向前模式还是向后模式
        /// <summary>
        /// Only the latest operation; each new load overwrites it.
        /// </summary>
        private AsyncOperation                         async;
        /// <summary>
        /// Index into loadingList of the entry the history currently stands on.
        /// </summary>
        private int                                    currentID;

        #endregion //MEMBERS
    }
}
