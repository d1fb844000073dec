/*
 * Declares two serializable enums, one naming kinds of asset and one naming two asset locations,
 * Resources and StreamingAssets.
 */
using UnityEngine;

namespace DrasaZa.GameObjectSystem
{
    /// <summary>
    /// 资源类型
    /// </summary>
    [System.Serializable]
    public enum AssetType
    {
        AssetBundle,
        Sprite,
        Texture,
        AudioClip,
        Prefab
    }

    /// <summary>
    /// 资源路径
    /// </summary>
    [System.Serializable]
    public enum AssetPath
    {
        Resources,
        StreamingAssets
    }
}
