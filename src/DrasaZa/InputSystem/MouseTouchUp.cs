/*
 * On mouse release, calls DownEnd first, even when closed or not ready, then runs MyTouchFunction.
 */
using UnityEngine;

namespace DrasaZa.InputSystem
{
    public abstract class MouseTouchUp : MouseTouch
    {
        /// <summary>
        /// 点击触碰回调
        /// </summary>
        public void OnMouseUp()
        {
            DownEnd();
            MyTouchFunction();
        }

        public abstract void DownEnd();
    }
}
