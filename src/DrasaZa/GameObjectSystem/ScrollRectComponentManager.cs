/*
 * Tracks how far each of a ScrollRect's scrollbars moved during the last frame. Update shifts the
 * previous reading into the last field and stores the new one, and the getters return the
 * difference between the two.
 */
using UnityEngine;
using UnityEngine.UI;
namespace DrasaZa.GameObjectSystem
{
    public class ScrollRectComponentManager : MyComponentManager<ScrollRect>
    {
        /// <summary>
        /// 上次刷新UI的Slider值
        /// </summary>
        private float lastDeltaHorizontalScrollbarValue;
        /// <summary>
        /// 这次刷新UI的Slider值
        /// </summary>
        private float currentDeltaHorizontalScrollbarValue;

        /// <summary>
        /// 上次刷新UI的Slider值
        /// </summary>
        private float lastDeltaVerticalScrollbarValue;
        /// <summary>
        /// 这次刷新UI的Slider值
        /// </summary>
        private float currentDeltaVerticalScrollbarValue;

        void Update()
        {
            // A missing scrollbar skips its pair of fields, so its reported change stays at 0.
            if (MyComponent.horizontalScrollbar != null)
            {
                lastDeltaHorizontalScrollbarValue = currentDeltaHorizontalScrollbarValue;
                currentDeltaHorizontalScrollbarValue = MyComponent.horizontalScrollbar.value;
            }
            if (MyComponent.verticalScrollbar != null)
            {
                lastDeltaVerticalScrollbarValue = currentDeltaVerticalScrollbarValue;
                currentDeltaVerticalScrollbarValue = MyComponent.verticalScrollbar.value;
            }
        }

        /// <summary>
        /// 获取每更新改变的Slider值
        /// </summary>
        /// <returns></returns>
        public float GetHorizontalScrollbarChangeValueEveryDelta()
        {
            // A value of 0.40 last frame and 0.35 now gives -0.05. A caller running before this
            // Update in the same frame gets the previous frame's change.
            return currentDeltaHorizontalScrollbarValue - lastDeltaHorizontalScrollbarValue;
        }

        /// <summary>
        /// 获取每更新改变的Slider值
        /// </summary>
        /// <returns></returns>
        public float GetVerticalScrollbarChangeValueEveryDelta()
        {
            return currentDeltaVerticalScrollbarValue - lastDeltaVerticalScrollbarValue;
        }

    }
}
