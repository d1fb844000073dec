/*
 * Handles UI drags in the same way as the mouse drag class. Each OnDrag step with a matching touch
 * count sets isGo and calls InputFunction. A count change mid-drag calls FunctionExceptionalEnd
 * once, and OnEndDrag clears isGo and calls FunctionNormalEnd.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace DrasaZa.InputSystem
{
    public abstract class UITouchDrag : UITouch, IDragHandler, IEndDragHandler
    {
        /// <summary>
        /// 是否正在拖拽
        /// </summary>
        [Tooltip("是否正在拖拽")]
        public bool isGo = false;
        /// <summary>
        /// 鼠标在图片上拖动时回调
        /// </summary>
        /// <param name="eventData"></param>
        public void OnDrag(PointerEventData eventData)
        {
            MyTouchFunction();
        }

        protected override void MyTouchFunction()
        {
            if (isReady & isOpen)
            {
                if (isFingerDetection)
                {
                    int touchCount = Input.touchCount;
                    if (touchCount == fingerNumber)
                    {
                        isGo = true;
                        InputFunction();
                    }
                    else
                    {
                        // isGo makes the exceptional end fire once per drag, since later
                        // mismatched steps find it false.
                        if (isGo)
                        {
                            isGo = false;
                            FunctionExceptionalEnd();
                        }
                    }
                }
                else
                {
                    // Without finger detection isGo stays as it was, and only OnEndDrag ends the
                    // drag.
                    InputFunction();
                }
            }
        }

        public void OnEndDrag(PointerEventData eventData)
        {
            isGo = false;
            FunctionNormalEnd();
        }

        public abstract void FunctionExceptionalEnd();
        public abstract void FunctionNormalEnd();
    }
}
