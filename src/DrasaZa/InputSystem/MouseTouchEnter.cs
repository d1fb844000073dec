/*
 * Runs MyTouchFunction when Unity reports the mouse first moving over this collider.
 */
using UnityEngine;

namespace DrasaZa.InputSystem
{
    public abstract class MouseTouchEnter : MouseTouch
    {
        /// <summary>
        /// 点击触碰回调
        /// </summary>
        public void OnMouseEnter()
        {
            MyTouchFunction();
        }
    }
}
