/*
 * Wraps the GameObject's Camera with accessors for depth, background colour, clip planes,
 * viewport, culling mask and clear flags. The viewport and clear-flag setters return the value
 * they replaced, so a caller can restore it later.
 */
using UnityEngine;
namespace DrasaZa.GameObjectSystem
{
    public class CameraComponentManager : MyComponentManager<Camera>
    {
        /// <summary>
        /// 获取现在相机的广度
        /// </summary>
        public float MyCameraDepth { get => MyComponent.depth; set => MyComponent.depth = value; }
        /// <summary>
        /// 获取现在相机清除屏幕的背景色 将相机归为空模式的时候使用
        /// </summary>
        public Color MyCameraBackGround { get => MyComponent.backgroundColor; set => MyComponent.backgroundColor = value; }



        /// <summary>
        /// 设置现在相机灵敏度的距离
        /// </summary>
        /// <param name="near"></param>
        /// <param name="far"></param>
        public void SetMyCameraClippingPlane(float near, float far)
        {
            MyComponent.nearClipPlane = near;
            MyComponent.farClipPlane = far;
        }

        /// <summary>
        /// 设置现在相机的矩形
        /// </summary>
        /// <param name="rect"></param>
        public Rect SetMyCameraViewport(Rect rect)
        {
            // The old rect is read before the assignment, which is what lets the caller get it
            // back.
            Rect current = MyComponent.rect;
            MyComponent.rect = rect;
            return current;
        }

        /// <summary>
        /// 获取现在相机摄影图层的编辑结果
        /// </summary>
        /// <returns></returns>
        public int GetMyCameraCullingMask()
        {
            return MyComponent.cullingMask;
        }
        /// <summary>
        /// 在对基于相机进行图层摄影的时候进行操作  使用该函数按索引取消或者开启摄影图层  
        /// <para>使用^取反设置摄像镜头图层表中的layerIndex</para>
        /// </summary>
        /// <param name="layerIndex"></param>
        public void SetMyCameraCullingMask(int layerIndex)
        {
            // XOR toggles one layer bit instead of setting it: with mask 0b1111 and layerIndex 3
            // the mask becomes 0b0111, and a second call restores it. layerIndex should be 0 to
            // 31, since C# uses only the low five bits of an int shift count.
            MyComponent.cullingMask ^= 1 << layerIndex;
        }


        /// <summary>
        /// 设置现在相机的清除方式 并返回之前的清除方式
        /// </summary>
        /// <param name="cameraClearFlags"></param>
        /// <returns></returns>
        public CameraClearFlags SetMyCameraClearFlag(CameraClearFlags cameraClearFlags)
        {
            CameraClearFlags current = MyComponent.clearFlags;
            MyComponent.clearFlags = cameraClearFlags;
            return current;
        }

    }
}
