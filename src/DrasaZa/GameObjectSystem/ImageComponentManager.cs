/*
 * Lets an Image be taken out of UI raycasting. As an ICanvasRaycastFilter on the same object,
 * IsRaycastLocationValid is consulted by the Graphic raycaster, so setting IsStopRay false lets
 * pointer events pass through the image.
 */
using UnityEngine;
using UnityEngine.UI;
namespace DrasaZa.GameObjectSystem
{
    public class ImageComponentManager : MyComponentManager<Image>, ICanvasRaycastFilter
    {

        //对图片类型的编辑 适用于多样的UI效果
        public Sprite MyImageSprite { get => MyComponent.sprite; set => MyComponent.sprite = value; }
        //对图片色调的编辑 
        public Color MyImageColor { get => MyComponent.color; set => MyComponent.color = value; }
        public bool isStopRay = true;
        public bool IsStopRay
        {
            set => isStopRay = value;
            get => isStopRay;
        }

        /// <summary>
        /// 对Image的射线检测
        /// </summary>
        /// <param name="sp"></param>
        /// <param name="eventCamera"></param>
        /// <returns></returns>
        public bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera)
        {
            // With IsStopRay true, the Image's own test decides, including its alpha hit
            // threshold.
            return IsStopRay && MyComponent.IsRaycastLocationValid(sp, eventCamera);
        }

    }
}
