/*
 * Runs MyTouchFunction when the event system reports the pointer entering this object's area.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace DrasaZa.InputSystem
{
    public abstract class UITouchEnter : UITouch, IPointerEnterHandler
    {
        /// <summary>
        /// 鼠标进入图片范围时回调方法
        /// </summary>
        /// <param name="eventData"></param>
        public void OnPointerEnter(PointerEventData eventData)
        {
            MyTouchFunction();
        }
    }
}
