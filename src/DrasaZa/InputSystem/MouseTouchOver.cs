/*
 * Runs MyTouchFunction on each frame Unity reports the mouse resting over this collider.
 */
using UnityEngine;

namespace DrasaZa.InputSystem
{
    public abstract class MouseTouchOver : MouseTouch
    {
        /// <summary>
        /// 点击触碰回调
        /// </summary>
        public void OnMouseOver()
        {
            MyTouchFunction();
        }
    }
}
