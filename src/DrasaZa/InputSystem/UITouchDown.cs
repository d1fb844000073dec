/*
 * Runs MyTouchFunction when the event system reports a pointer pressed down on this UI object.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace DrasaZa.InputSystem
{
    public abstract class UITouchDown : UITouch, IPointerDownHandler
    {
        /// <summary>
        /// 鼠标在图片上按下时回调
        /// </summary>
        /// <param name="eventData"></param>
        public void OnPointerDown(PointerEventData eventData)
        {
            MyTouchFunction();
        }

       
    }
}
