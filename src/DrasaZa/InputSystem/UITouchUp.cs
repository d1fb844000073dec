/*
 * On pointer release, compares the touch count with fingerNumber before anything else. A mismatch
 * calls DownUnusualEnd, and a match runs MyTouchFunction.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace DrasaZa.InputSystem
{
    public abstract class UITouchUp : UITouch, IPointerUpHandler
    {
        /// <summary>
        /// 鼠标在图片上释放时回调方法
        /// </summary>
        /// <param name="eventData"></param>
        public void OnPointerUp(PointerEventData eventData)
        {
            // Checked even with isFingerDetection off. With fingerNumber 1, a release while two
            // touches are down counts as unusual.
            if(Input.touchCount != fingerNumber)
            {
                DownUnusualEnd();
                
            }
            else
            {
                MyTouchFunction();
            }
        }


        /// <summary>
        /// 非正常抬起执行的结束函数
        /// </summary>
        public abstract void DownUnusualEnd();
        
    }
}
