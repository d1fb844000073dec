/*
 * Prepares an object for Unity's OnMouse callbacks. Awake adds a BoxCollider, a trigger unless
 * IsTrigger is overridden, sized from the RectTransform's sizeDelta plus EnLargeTiggerRange, and
 * also adds a MeshRenderer.
 */
using UnityEngine;
using UnityEngine.UI;

namespace DrasaZa.InputSystem
{
    public abstract class MouseTouch : AbstractTouch
    {
        public BoxCollider m_collider;
        public RectTransform m_rect;
        public MeshRenderer m_meshRenderer;
        public override void Awake()
        {
            base.Awake();
            m_collider = gameObject.AddComponent<BoxCollider>();
            // The object needs a RectTransform; without one m_rect is null and the sizing step
            // throws.
            m_rect = gameObject.GetComponent<RectTransform>();
            m_meshRenderer = gameObject.AddComponent<MeshRenderer>();
            //检测器为触发器
            m_collider.isTrigger = IsTrigger();
            //包围盒大小
            m_collider.size = new Vector3(m_rect.sizeDelta.x, m_rect.sizeDelta.y, 0) + EnLargeTiggerRange();
        }
        /// <summary>
        /// 是否开后检测器为触发器
        /// </summary>
        /// <returns></returns>
        protected virtual bool IsTrigger()
        {
            return true;
        }

        /// <summary>
        /// 扩大触发器范围
        /// </summary>
        /// <returns></returns>
        protected virtual Vector3 EnLargeTiggerRange()
        {
            // Added to the collider size in Awake: sizeDelta (200, 100) plus (10, 10, 1) gives
            // (210, 110, 1), while zero keeps depth 0.
            return Vector3.zero;
        }

        /// <summary>
        /// 设置触碰分组
        /// </summary>
        /// <returns></returns>
        public override string GroupName()
        {
            return ObjectType.Touch.ToString();
        }
    }
}
