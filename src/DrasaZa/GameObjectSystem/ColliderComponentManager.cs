/*
 * Wraps a BoxCollider, exposing trigger mode and physic material as properties. SetColliderCenter
 * and SetColliderSize assign a new value and return the one they replaced, so a caller can undo
 * the change.
 */
using UnityEngine;
namespace DrasaZa.GameObjectSystem
{
    public class ColliderComponentManager : MyComponentManager<BoxCollider>
    {

        //对碰撞器开关的选择
        public bool MyColliderIsTrigger { get => MyComponent.isTrigger; set => MyComponent.isTrigger = value; }
        //对碰撞器材质属性的结果
        public PhysicMaterial MyColliderMaterial { get => MyComponent.material; set => MyComponent.material = value; }

        /// <summary>
        /// 获取现在碰撞器的中心
        /// </summary>
        /// <param name="vec"></param>
        /// <returns></returns>
        public Vector3 SetColliderCenter(Vector3 vec)
        {
            // Reading before writing is what makes the return value the previous centre, e.g.
            // setting (0,1,0) over (0,0,0) hands back (0,0,0).
            Vector3 current = MyComponent.center;
            MyComponent.center = vec;
            return current;
        }

        /// <summary>
        /// 获取碰撞器的大小
        /// </summary>
        /// <param name="vec"></param>
        /// <returns></returns>
        public Vector3 SetColliderSize(Vector3 vec)
        {
            Vector3 current = MyComponent.size;
            MyComponent.size = vec;
            return current;
        }

    }
}
