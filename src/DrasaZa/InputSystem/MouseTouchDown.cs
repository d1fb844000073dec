/*
 * Runs MyTouchFunction when Unity reports a mouse press over this object's collider.
 */
using UnityEngine;

namespace DrasaZa.InputSystem
{
    public abstract class MouseTouchDown : MouseTouch
    {
        /// <summary>
        /// 点击触碰回调 
        /// </summary>
        public void OnMouseDown()
        {
            MyTouchFunction();
        }
    }
}
