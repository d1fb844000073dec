/*
 * Base for interaction components. InputFunction runs the subclass's _InputFunction only while
 * isOpen and isReady are both true. It does so by starting a GlobalFunctionStatic.KeepTime
 * coroutine, passing the time field and two callbacks.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace DrasaZa.InputSystem
{
    public abstract class AbstractInput : AbstractSign
    {
       

        /// <summary>
        /// 交互总功能函数
        /// </summary>
        public void InputFunction()
        {
            if (isReady && isOpen)
            {
                StartCoroutine(GlobalFunctionStatic.KeepTime(time, () =>
                {
                    // Clearing isReady first makes later InputFunction calls do nothing until the
                    // second callback sets it back.
                    isReady = false;
                    _InputFunction();
                }, () =>
                {
                    isReady = true;
                }));
            }
        }
        /// <summary>
        /// 交互的相应函数
        /// </summary>
        protected abstract void _InputFunction();
        /// <summary>
        /// 最短连击时间
        /// </summary>
        [Tooltip("最短连击时间")]
        public float time;
        /// <summary>
        /// 是否开启该交互方式
        /// </summary>
        [Tooltip("是否开启该功能")]
        public bool isOpen = true;
        /// <summary>
        /// 是否准备就绪
        /// </summary>
        [Tooltip("是否准备就绪")]
        public bool isReady = true;



    }
}
