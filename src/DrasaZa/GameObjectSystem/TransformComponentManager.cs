/*
 * Records a GameObject's transform at Start so it can be put back later. CreateFirstDeltaData
 * snapshots world position, world and local Euler angles, local scale and local position.
 * RestorationTransform restores rotation and scale, then either the local or the world position,
 * and RestorationActive sets the active state from the stored data.
 */
using UnityEngine;
namespace DrasaZa.GameObjectSystem
{
    public class TransformComponentManager : MyComponentManager<Transform>
    {
        public GameObjectFirstDeltaData gameObjectFirstDeltaData = new GameObjectFirstDeltaData();
        /// <summary>
        /// A subclass that overrides Start must call this base version; otherwise no snapshot is
        /// taken and the restore methods use the field's initial values.
        /// </summary>
        public virtual void Start()
        {
            StartInitGameObjectFirstDeltaData();
        }
        /// <summary>
        /// 在Start中初始化GameObjectFirstDeltaData
        /// </summary>
        public virtual void StartInitGameObjectFirstDeltaData()
        {
            gameObjectFirstDeltaData = CreateFirstDeltaData();
        }
        /// <summary>
        /// 创造初始化数据
        /// </summary>
        /// <returns></returns>
        public virtual GameObjectFirstDeltaData CreateFirstDeltaData()
        {
            return new GameObjectFirstDeltaData
            {
                firstDeltaPosition = gameObject.transform.position,
                firstDeltaRotation = gameObject.transform.eulerAngles,
                firstDeltaLocalRotation = gameObject.transform.localEulerAngles,
                firstDeltaLocalScale = gameObject.transform.localScale,
                firstDeltaLocalPosition = gameObject.transform.localPosition,
            };
        }
        /// <summary>
        /// 恢复初始状态的激活
        /// </summary>
        /// <returns></returns>
        public virtual void RestorationActive()
        {
            gameObject.SetActive(gameObjectFirstDeltaData.firstDeltaActiveType);
        }
        /// <summary>
        /// 恢复初始状态的Transform
        /// <para>param:isLocalPosition 是否使用本地坐标系的位置 如果是则需要手动更新FirstDeltaData的FirstDeltaPosition数据</para>
        /// </summary>
        /// <returns></returns>
        public virtual void RestorationTransform(bool isLocalPosition)
        {
            // World Euler angles and local scale are restored whatever isLocalPosition is.
            gameObject.transform.eulerAngles = gameObjectFirstDeltaData.firstDeltaRotation;
            gameObject.transform.localScale = gameObjectFirstDeltaData.firstDeltaLocalScale;
            if (isLocalPosition)
            {
                gameObject.transform.localPosition = gameObjectFirstDeltaData.firstDeltaLocalPosition;
                // The other stored position is rewritten from the result, so both describe the
                // same place under the current parent; after a reparent, a local restore lands at
                // a new world position, which then replaces firstDeltaPosition.
                gameObjectFirstDeltaData.firstDeltaPosition = gameObject.transform.position;
            }
            else
            {
                gameObject.transform.position = gameObjectFirstDeltaData.firstDeltaPosition;
                gameObjectFirstDeltaData.firstDeltaLocalPosition = gameObject.transform.localPosition;
            }
        }
    }
}
