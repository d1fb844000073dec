/*
 * Groups the basic, first-delta and update data objects. All three are created on construction, so
 * none is null on a new instance.
 */
using System;

namespace DrasaZa.GameObjectSystem
{
    /// <summary>
    /// 游戏物体数据类
    /// </summary>
    [Serializable]
    public class GameObjectData
    {
        public GameObjectBasicsData gameObjectBasicsData = new GameObjectBasicsData();
        public GameObjectFirstDeltaData gameObjectFirstDeltaData = new GameObjectFirstDeltaData();
        public GameObjectUpdataData gameObjectUpdataData = new GameObjectUpdataData();
    }
}
