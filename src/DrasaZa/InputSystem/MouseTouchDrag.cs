/*
 * Turns Unity's per-frame OnMouseDrag into a drag with two possible endings. While the touch count
 * matches fingerNumber, each step marks the drag active and calls InputFunction. A mismatch during
 * an active drag calls FunctionExceptionalEnd once. The event system's OnEndDrag calls
 * FunctionNormalEnd.
 */
using UnityEngine.EventSystems;
using UnityEngine;

namespace DrasaZa.InputSystem
{
    public abstract class MouseTouchDrag : MouseTouch, IDragHandler, IEndDragHandler
    {
        /// <summary>
        /// 是否正在拖拽
        /// </summary>
        private bool isGo;

        /// <summary>
        /// 点击触碰回调
        /// </summary>
        public void OnMouseDrag()
        {
            MyTouchFunction();
        }

        /// <summary>
        /// The whole body sits behind isReady, so while KeepTime holds isReady false, a change in
        /// finger count goes unnoticed.
        /// </summary>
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
                        if (isGo)
                        {
                            isGo = false;
                            FunctionExceptionalEnd();
                        }
                    }
                }
                else
                {
                    // Without finger detection isGo is never set, so only OnEndDrag ends the drag.
                    InputFunction();
                }
            }
        }

        /// <summary>
        /// The event system starts a drag, and so sends OnEndDrag, only to a drag handler; each
        /// drag step itself comes through OnMouseDrag.
        /// </summary>
        public void OnDrag(PointerEventData eventData)
        {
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
