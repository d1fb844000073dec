/*
 * Builds a GameObjectBasicsData record in Awake, right after the base class wakes. The record
 * holds the sign name, the group string, the active scene's name and the parent's name. Each step
 * can be overridden. The record is a snapshot, so calling CreateBasicsData again is what refreshes
 * it.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

namespace DrasaZa.GameObjectSystem
{
    public class GameObjectSign : AbstractSign
    {
         public GameObjectBasicsData gameObjectBasicsData;


        public override void Awake()
        {
            base.Awake();
            AwakeInitGameObjectBasicsData();
        }
        public virtual void AwakeInitGameObjectBasicsData()
        {
            gameObjectBasicsData = CreateBasicsData();
        }

        /// <summary>
        /// 创建GameObject基础数据,
        /// 如果物体重命名，需要重新创建并更新组
        /// </summary>
        /// <returns></returns>
        public virtual GameObjectBasicsData CreateBasicsData()
        {
            GameObjectBasicsData gameObjectBasicsData = new GameObjectBasicsData
            {
                myName = signName,
                groupNumber = GroupName(),
                currentScaneName = InitCurrentSceneName(),
                parentName = InitParentName()
            };
            return gameObjectBasicsData;
        }

        /// <summary>
        /// 初始化当前场景
        /// </summary>
        /// <returns></returns>
        protected virtual string InitCurrentSceneName()
        {
            // Reads whichever scene is active at call time, which with additively loaded scenes
            // may differ from the scene holding this object.
            return SceneManager.GetActiveScene().name;
        }

        /// <summary>
        /// 初始化父对象名称
        /// </summary>
        /// <returns></returns>
        protected virtual string InitParentName()
        {
            if (gameObject.transform.parent == null)
            {
                // A root object records null as its parent name.
                return null;
            }
            return gameObject.transform.parent.name;
        }

        /// <summary>
        /// 设置GameObjectSign分组
        /// </summary>
        /// <returns></returns>
        public override string GroupName()
        {
            return ObjectType.GameObjectSign.ToString();
        }

        public override string SignName()
        {
            return this.gameObject.name;
        }
    }
}
