using System;
using UnityEngine;

namespace DrasaZa.GameObjectSystem
{
    /// <summary>
    /// Serializable so the inspector and JsonUtility can store it; the empty constructor is needed
    /// for that.
    /// </summary>
    [Serializable]
    /// <summary>
    /// 资源信息数据类
    /// </summary>
    public class AssetInformationData
    {
        /// <summary>
        /// 资源类型
        /// </summary>
        public AssetType assetType;
        /// <summary>
        /// 资源路径
        /// </summary>
        public AssetPath assetPath;
        /// <summary>
        /// 资源名称
        /// </summary>
        public string assetName;

        /// <summary>
        /// 初始化资源信息数据
        /// </summary>
        public AssetInformationData() { }
        /// <summary>
        ///  初始化资源信息数据
        /// </summary>
        public AssetInformationData(AssetType assetType, AssetPath assetPath, string assetName)
        {
            this.assetType = assetType;
            this.assetPath = assetPath;
            this.assetName = assetName;
        }
    }
}
