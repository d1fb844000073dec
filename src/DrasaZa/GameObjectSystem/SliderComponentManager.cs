/*
 * Wraps a Slider. Direction, value and whole-number mode pass through read-write, while min and
 * max are read-only and change only together through SetSliderMaxAndMinValue.
 */
using UnityEngine;
using UnityEngine.UI;
namespace DrasaZa.GameObjectSystem
{
    public class SliderComponentManager : MyComponentManager<Slider>
    {

        /// <summary>
        /// 控制条的移动方向
        /// </summary>
        public Slider.Direction MySliderDirection { get => MyComponent.direction; set => MyComponent.direction = value; }
        /// <summary>
        /// 获取当前控制条的位置
        /// </summary>
        public float MySliderValue { get => MyComponent.value; set => MyComponent.value = value; }
        /// <summary>
        /// 获取控制条的最大值
        /// </summary>
        public float MySliderMaxValue { get => MyComponent.maxValue; }
        /// <summary>
        /// 获取控制条的最小值
        /// </summary>
        public float MySliderMinValue { get => MyComponent.minValue; }
        public void SetSliderMaxAndMinValue(float minValue, float maxValue)
        {
            MyComponent.minValue = minValue;
            MyComponent.maxValue = maxValue;
        }
        /// <summary>
        /// 选择控制条的滑动取值方式，是整数还是浮点数
        /// </summary>
        public bool WholeNumber { get => MyComponent.wholeNumbers; set => MyComponent.wholeNumbers = value; }

    }
}
