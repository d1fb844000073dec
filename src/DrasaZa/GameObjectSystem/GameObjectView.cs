/*
 * Plain data structs for a game object: its naming and grouping strings, its initial transform
 * vectors with an active flag, and a last and current position pair.
 */
using UnityEngine;

namespace DrasaZa.GameObjectSystem
{

    /// <summary>
    /// 游戏对象基础属性数据
    /// </summary>
    [System.Serializable]
    public struct GameObjectBasicsData
    {
        public string myName;                   //创建的对象名
        public string groupNumber;              //添加到的组号
        public string parentName;               //父对象名       
        public string currentScaneName;         //所处场景
    }

    /// <summary>
    /// 物体的首次变换数据
    /// </summary>
    [System.Serializable]
    public struct GameObjectFirstDeltaData
    {
        public Vector3 firstDeltaRotation;
        public Vector3 firstDeltaLocalRotation;
        public Vector3 firstDeltaLocalScale;
        public Vector3 firstDeltaPosition;
        public Vector3 firstDeltaLocalPosition;
        public bool firstDeltaActiveType;
    }

    /// <summary>
    /// 变换的更新数据
    /// </summary>
    public struct GameObjectUpdataData
    {
        /// <summary>
        /// This struct lacks the Serializable attribute, so unlike the two structs above, Unity
        /// will not show it or save it in the Inspector.
        /// </summary>
        public Vector3 lastDeltaPosition;
        public Vector3 currentDeltaPosition;
    }
}
