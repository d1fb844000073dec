/*
 * Runs MyTouchFunction when the event system reports a pointer click, meaning a press and release
 * on this object.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace DrasaZa.InputSystem
{
    public abstract class UITouchClick : UITouch, IPointerClickHandler
    {
        /// <summary>
        /// 点击触碰回调
        /// </summary>
        /// <param name="eventData"></param>
        public void OnPointerClick(PointerEventData eventData)
        {
            MyTouchFunction();
        }
    }
}
