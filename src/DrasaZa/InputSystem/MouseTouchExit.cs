/*
 * On mouse exit, calls EnterEnd first, even when closed or not ready, then runs MyTouchFunction.
 */
using UnityEngine;

namespace DrasaZa.InputSystem
{
    public abstract class MouseTouchExit : MouseTouch
    {
        /// <summary>
        /// 点击触碰回调
        /// </summary>
        public void OnMouseExit()
        {
            EnterEnd();
            MyTouchFunction();
        }

        public abstract void EnterEnd();
    }
}
