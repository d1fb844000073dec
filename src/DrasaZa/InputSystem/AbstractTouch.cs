/*
 * Puts a finger-count filter in front of InputFunction. Awake stores the subclass's
 * SetFingerNumber result. MyTouchFunction, called from subclass event callbacks, forwards only
 * when isReady and isOpen hold and, with isFingerDetection on, when Input.touchCount equals
 * fingerNumber.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace DrasaZa.InputSystem
{
    public abstract class AbstractTouch : AbstractInput
    {
        /// <summary>
        /// 初始化手指数
        /// </summary>
        public override void Awake()
        {
            base.Awake();
            // Replaces any fingerNumber set in the inspector.
            fingerNumber = SetFingerNumber();
        }
        /// <summary>
        /// 手指数
        /// </summary>
        [Tooltip("手指数量")]
        public int fingerNumber;
        /// <summary>
        /// 设置手指数
        /// </summary>
        /// <returns></returns>
        protected abstract int SetFingerNumber();
        /// <summary>
        /// 触碰消息总功能函数
        /// </summary>
        protected virtual void MyTouchFunction()
        {
            //消息处理总开关
            if (isReady & isOpen)
            {
                //检测手指数量
                if (isFingerDetection)
                {
                    // Input.touchCount counts touches only, so a mouse event without touches
                    // counts as zero fingers.
                    int touchCount = Input.touchCount;
                    if (touchCount == fingerNumber)
                    {
                        InputFunction();
                    }

                }
                else
                {
                    InputFunction();
                }
            }
        }
        /// <summary>
        /// 开始手指检测
        /// </summary>
        [Tooltip("是否开启手指数量检测")]
        public bool isFingerDetection = true;
    }
}
