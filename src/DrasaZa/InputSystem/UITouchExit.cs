/*
 * On pointer exit, calls EnterEnd first, even while closed or not ready, then runs
 * MyTouchFunction.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace DrasaZa.InputSystem
{
    public abstract class UITouchExit : UITouch, IPointerExitHandler
    {
        /// <summary>
        /// 鼠标离开图片范围时回调
        /// </summary>
        /// <param name="eventData"></param>
        public void OnPointerExit(PointerEventData eventData)
        {
            // Called with no arguments, so values arrives as an empty array, not null.
            EnterEnd();
            MyTouchFunction();
        }

        /// <summary>
        /// 退出
        /// </summary>
        /// <param name="values"></param>
        public abstract void EnterEnd( params string[] values);

    }

}
