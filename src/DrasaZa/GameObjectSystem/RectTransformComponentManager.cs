using UnityEngine;
namespace DrasaZa.GameObjectSystem
{
    /// <summary>
    /// 组件矩形偏移管理者
    /// </summary>
    public class RectTransformComponentManager : MyComponentManager<Transform>
    {

    }
}
