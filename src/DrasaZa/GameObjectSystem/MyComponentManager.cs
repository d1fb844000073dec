/*
 * Base class for the component managers. On Awake it caches the T component from its own
 * GameObject into MyComponent, then runs the AddComponent and ComponentAwakeOtherFunction hooks;
 * on OnDestroy it runs RemoveComponent and then ComponentDestroyOtherFunction.
 */
using UnityEngine;
namespace DrasaZa.GameObjectSystem
{
    /// <summary>
    /// 所有关于GameObject类物体下的Comonent的设置的基类
    /// </summary>
    public abstract class MyComponentManager<T> : MonoBehaviour where T : Component
    {
        /// <summary>
        /// Public, so it shows in the Inspector, but Awake overwrites it with
        /// GetComponent&lt;T&gt;(), which is null when the GameObject has no T.
        /// </summary>
        public T MyComponent;

        protected MyComponentManager()
        {
        }

        /// <summary>
        /// 入口函数
        /// </summary>
        private void Awake()
        {
            //修改组件
            MyComponent = gameObject.GetComponent<T>();
            //修改附加组件
            AddComponent();
            //其他设置
            ComponentAwakeOtherFunction();
        }

        /// <summary>
        /// 新增组件，入口只能从MyComponentManager发起，不再进行多继承机制
        /// </summary>
        public virtual void AddComponent()
        {

        }


        /// <summary>
        /// 在每个组件的Start函数中调用的函数
        /// </summary>
        public virtual void ComponentStartOtherFunction()
        {

        }

        /// <summary>
        /// 在每个组件的Awake函数中调用的函数
        /// </summary>
        public virtual void ComponentAwakeOtherFunction()
        {

        }

        /// <summary>
        /// 在每个组件的OnDestroy函数中调用的函数
        /// </summary>
        public virtual void ComponentDestroyOtherFunction()
        {

        }

        /// <summary>
        /// 移除组件
        /// </summary>
        public virtual void RemoveComponent()
        {

        }


        /// <summary>
        /// 获取组件
        /// </summary>
        /// <returns></returns>
        public T GetComponent()
        {
            // Returns the cached field rather than doing a fresh lookup.
            return MyComponent;
        }

        /// <summary>
        /// 入口函数，是对组件进行处理的入口，其他修改不能再单独以Monobehaviour发起，入口都是该函数
        /// </summary>
        private void OnDestroy()
        {
            //修改组件
            RemoveComponent();
            //其他设置
            ComponentDestroyOtherFunction();
        }
    }
}
