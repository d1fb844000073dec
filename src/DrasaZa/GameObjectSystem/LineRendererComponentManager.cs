/*
 * Builds a LineRenderer path one point at a time. currentPostionIndex counts the points written so
 * far, and every append, direct or from the circle and Bezier coroutines, sets positionCount to
 * that count plus one and writes at the old count. The coroutines add one point per frame, so a
 * shape takes as many frames as it has points, and two running together interleave their points
 * along one line. Smoothness rewrites the last four points in place and depends on the same
 * counter.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
namespace DrasaZa.GameObjectSystem
{
    public class LineRendererComponentManager : MyComponentManager<LineRenderer>
    {

        /// <summary>
        /// <para>获取现在器继器所存有的点个数 点数大于2才产生摄影结果 </para>
        /// </summary>
        public int MyLineRendererNumPositions { get => MyComponent.positionCount; }
        /// <summary>
        /// 切换对现在器继器的编辑是以世界坐标系为准还是自身坐标为准
        /// <para>true:以世界坐标系为准 false:以自身坐标为准</para>
        /// </summary>
        public bool MyLineRendererIsUseWorldSpace { get => MyComponent.useWorldSpace; set => MyComponent.useWorldSpace = value; }

        /// <summary>
        /// 改变器继器颜色
        /// </summary>
        /// <param name="startColor"></param>
        /// <param name="endColor"></param>
        public void SetLineRendererColor(Color startColor, Color endColor)
        {
            MyComponent.startColor = startColor;
            MyComponent.endColor = endColor;
        }

        /// <summary>
        /// 改变器继器平滑度
        /// </summary>
        /// <param name="startWidth"></param>
        /// <param name="endWidth"></param>
        public void SetLineRendererWidth(float startWidth, float endWidth)
        {
            MyComponent.startWidth = startWidth;
            MyComponent.endWidth = endWidth;
        }

        /// <summary>
        /// This is the index of the next point to write; it never decreases in this class, so later
        /// points always go after earlier ones.
        /// </summary>
        private int currentPostionIndex = 0;

        /// <summary>
        /// 设置器继器的点 每次调用在末尾追加一个点
        /// </summary>
        /// <param name="position"></param>
        public void SetLineRendererPosition(Vector3 position)
        {
            // Growing positionCount first makes the index valid for SetPosition; with 3 points
            // this sets the count to 4 and writes index 3.
            MyComponent.positionCount = currentPostionIndex + 1;
            MyComponent.SetPosition(currentPostionIndex++, position);
        }

        /// <summary>
        /// 对器继器平滑曲线的设置
        /// </summary>
        public void Smoothness()
        {
            // Acts only when the point count is a positive multiple of four. At 8 points it uses
            // indices 4 to 7 as start, two middle points and end; at 6 points it does nothing.
            if (currentPostionIndex % 4 == 0 && currentPostionIndex != 0)
            {
                // All four points are read before the loop, so overwriting them below doesn't feed
                // changed points back into later samples.
                Vector3 start = MyComponent.GetPosition(currentPostionIndex - 4);
                Vector3 pointA = MyComponent.GetPosition(currentPostionIndex - 3);
                Vector3 pointB = MyComponent.GetPosition(currentPostionIndex - 2);
                Vector3 end = MyComponent.GetPosition(currentPostionIndex - 1);
                for (int i = 0; i < 4; i++)
                {
                    // i / 3f gives the parameters 0, 1/3, 2/3 and 1, one for each point being
                    // replaced.
                    Vector3 pos = GlobalFunctionStatic.BezierPathCalculation(start, pointA, pointB, end, i / 3f);
                    MyComponent.SetPosition(currentPostionIndex - 4 + i, pos);
                }
            }
        }

        /// <summary>
        /// 使用器继器绘制圆形点
        /// </summary>
        /// <param name="axisX">X轴半径</param>
        /// <param name="axisY">Y轴半径</param>
        /// <param name="centerOfCircle">坐标系原点位置</param>
        /// <param name="frequency">点分打个数</param>
        public void StartPaintCircle(float axisX, float axisY, Vector3 centerOfCircle, int frequency)
        {
            // StartCoroutine needs this component's GameObject to be active; the first point is
            // added during this call and each later one a frame after.
            StartCoroutine(Circle(axisX, axisY, centerOfCircle, frequency));
        }

        /// <summary>
        /// 以每帧显示的方式绘制摄影结果
        /// </summary>
        /// <param name="axisX"></param>
        /// <param name="axisY"></param>
        /// <param name="centerOfCircle"></param>
        /// <param name="frequency"></param>
        /// <returns></returns>
        System.Collections.IEnumerator Circle(float axisX, float axisY, Vector3 centerOfCircle, int frequency)
        {
            Vector3[] pos = GlobalFunctionStatic.GetCirclePoint(axisX, axisY, centerOfCircle, frequency);
            for (int i = 0; i < pos.Length; i++)
            {
                MyComponent.positionCount = currentPostionIndex + 1;
                MyComponent.SetPosition(currentPostionIndex++, pos[i]);
                // yield return null waits one frame, so n points take n frames to appear.
                yield return null;
            }
        }


        /// <summary>
        /// 开始绘制贝塞尔曲线
        /// </summary>
        /// <param name="start"></param>
        /// <param name="end"></param>
        /// <param name="frequency"></param>
        /// <param name="offsetY"></param>
        /// <param name="offsetX"></param>
        public void StartPaintBezier(Vector3 start, Vector3 end, int frequency, float offsetY = 5f, float offsetX = 5f)
        {
            StartCoroutine(Bezier(start, end, frequency, offsetY, offsetX));
        }

        IEnumerator Bezier(Vector3 start, Vector3 end, int frequency, float offsetY, float offsetX)
        {
            Vector3[] pos = GlobalFunctionStatic.GetBezierPoint(start, end, frequency, offsetY, offsetX);
            for (int i = 0; i < pos.Length; i++)
            {
                MyComponent.positionCount = currentPostionIndex + 1;
                MyComponent.SetPosition(currentPostionIndex++, pos[i]);
                yield return null;
            }
        }


    }
}
