/*
 * Holds a single reference to an instantiated GameObject.
 */
using UnityEngine;

namespace DrasaZa.GameObjectSystem
{
    /// <summary>
    /// 实例化物体数据类
    /// </summary>
    public class InstantiateData
    {
        public GameObject instantiateGameObject;
    }
}
