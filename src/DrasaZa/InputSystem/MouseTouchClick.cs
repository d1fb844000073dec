/*
 * Runs MyTouchFunction when Unity reports a click released over the collider it was pressed on.
 */
using UnityEngine;

namespace DrasaZa.InputSystem
{
    public abstract class MouseTouchClick : MouseTouch
    {
        /// <summary>
        /// 点击触碰回调
        /// </summary>
        public void OnMouseUpAsButton()
        {
            MyTouchFunction();
        }
    }
}
