/*
 * Computes local positions inside a Text's RectTransform for a fixed grid of character cells and
 * for horizontal rules between lines. Cell width is fontSize times a horizontal ratio, and cell
 * height is fontSize times a vertical ratio times lineSpacing, each plus a gap. The grid holds as
 * many whole cells as fit in sizeDelta. Positions start at the rect's top-left corner measured
 * from its centre, and each one points at the centre of a cell or line.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
namespace DrasaZa.GameObjectSystem
{
    public class TextComponentManager : MyComponentManager<Text>
    {
        /// <summary>
        /// 已知类型为Text的组件 通过现有文本自身设置获取指定字符所在的相对于字符组件所在的Scene文档中的文本内容中的坐标
        /// </summary>
        /// <param name="index">字符排序</param>
        /// <param name="horizontalRatio">字符横向比率</param>
        /// <param name="verticalRatio">字符竖向比率</param>
        /// <param name="horizontalInterpolation">字符之间横向插值</param>
        /// <param name="verticalInterpolation">字符之间竖向插值</param>
        /// <returns></returns>
        public Vector3 GetCharacterLocalPosition(int index, float horizontalRatio, float verticalRatio, float horizontalInterpolation, float verticalInterpolation)
        {
            // Worked example used below: fontSize 20, both ratios 1, lineSpacing 1, gaps 2 and 4,
            // and sizeDelta (100, 60) give horizontal 20, horizontalInsert 22, vertical 20 and
            // verticalInsert 24.
            float horizontal = MyComponent.fontSize * horizontalRatio;//字符的宽度 = 字体大小X缩放比例+字符之间的间隔
            float horizontalInsert = horizontal + horizontalInterpolation;
            float vertical = MyComponent.fontSize * verticalRatio * MyComponent.lineSpacing;//字符的高度 文本默认vertical = horizontal*1.5
            float verticalInsert = vertical + verticalInterpolation;
            // Truncation keeps only whole cells: (int)(100 / 22) = 4 columns and (int)(60 / 24) =
            // 2 rows, so num is 8.
            int lookCol = (int)(MyComponent.rectTransform.sizeDelta.x / horizontalInsert);//一行个数
            int lookRow = (int)(MyComponent.rectTransform.sizeDelta.y / verticalInsert);//一列个数
            int num = lookCol * lookRow;
            // An index past the grid returns the zero vector, which is 8 or more in the example.
            if (index >= num)
            {
                return new Vector3();
            }
            // Cells run in row-major order, so index 5 lands in row 1, column 1.
            int row = (int)((float)index / (float)lookCol);//第index个字符
            int col = index % lookCol;
            Vector3 position = new Vector3(horizontalInsert * col, -verticalInsert * (row));
            Vector3 anchorPosition = new Vector3(-(MyComponent.rectTransform.sizeDelta.x) / 2, (MyComponent.rectTransform.sizeDelta.y) / 2);
            Vector3 adjustPosition = new Vector3(horizontal / 2, -vertical / 2);
            // Top-left corner (-50, 30) plus cell offset (22, -24) plus half a cell (10, -10)
            // gives (-18, -4) for index 5.
            Vector3 poisitionOfArrange = anchorPosition + position + adjustPosition;
            return poisitionOfArrange;
        }
        /// <summary>
        /// 已知类型为Text的组件 通过获取现有文本自身所有字符所在的相对于字符组件所在的Scene文档中的文本内容中的坐标
        /// </summary>
        /// <param name="horizontalRatio"></param>
        /// <param name="verticalRatio"></param>
        /// <param name="horizontalInterpolation"></param>
        /// <param name="verticalInterpolation"></param>
        /// <returns></returns>
        public List<Vector3> GetCharactersPosition(float horizontalRatio, float verticalRatio, float horizontalInterpolation, float verticalInterpolation)
        {
            float horizontal = MyComponent.fontSize * horizontalRatio;//横向间距
            float horizontalInsert = horizontal + horizontalInterpolation;
            float vertical = MyComponent.fontSize * verticalRatio * MyComponent.lineSpacing;//竖向间距
            float verticalInsert = vertical + verticalInterpolation;
            int lookCol = (int)(MyComponent.rectTransform.sizeDelta.x / horizontalInsert);//横向个数
            int lookRow = (int)(MyComponent.rectTransform.sizeDelta.y / verticalInsert);//竖向个数
            List<Vector3> poisitionOfArranges = new List<Vector3>();
            Vector3 anchorPosition = new Vector3(-(MyComponent.rectTransform.sizeDelta.x) / 2, (MyComponent.rectTransform.sizeDelta.y) / 2);
            Vector3 adjustPosition = new Vector3(horizontal / 2, -vertical / 2);
            // Cells run rows then columns, so the i-th entry equals GetCharacterLocalPosition(i)
            // with the same arguments; the example yields 8 points starting at (-40, 20).
            for (int row = 0; row < lookRow; row++)
            {
                for (int col = 0; col < lookCol; col++)
                {
                    Vector3 position = new Vector3(horizontalInsert * col, -verticalInsert * (row));
                    Vector3 poisitionOfArrange = anchorPosition + position + adjustPosition;
                    poisitionOfArranges.Add(poisitionOfArrange);
                }
            }
            return poisitionOfArranges;
        }

        /// <summary>
        /// 已知类型为Text的组件 通过现有文本自身设置获取指定行所在的相对于字符组件所在的Scene文档中的文本内容中的坐标
        /// </summary>
        /// <param name="index"></param>
        /// <param name="verticalRatio"></param>
        /// <param name="width"></param>
        /// <returns></returns>
        public Vector3 GetLinePosition(int index, float verticalRatio, float width)
        {
            // Unlike the character methods, line height here leaves out lineSpacing, and each line
            // step is vertical + width.
            float vertical = MyComponent.fontSize * verticalRatio;//文本默认vertical = horizontal*1.5
            Vector3 anchorPosition = new Vector3(-(MyComponent.rectTransform.sizeDelta.x) / 2, (MyComponent.rectTransform.sizeDelta.y) / 2);
            // x always ends at 0, the rect's horizontal centre; y is half the height plus half the
            // line width, minus (vertical + width) per index.
            Vector3 adjustPosition = new Vector3((MyComponent.rectTransform.sizeDelta.x) / 2, width / 2);
            // With fontSize 20, ratio 1, width 2 and height 60, index 1 gives y = 30 + 1 - 22 = 9,
            // and index 0 sits above the top edge at 31.
            Vector3 position = new Vector3(0, -(vertical + width) * index);
            Vector3 poisitionOfArrange = anchorPosition + position + adjustPosition;
            return poisitionOfArrange;
        }

        /// <summary>
        /// 已知类型为Text的组件 通过现有文本自身设置获取所有行所在的相对于字符组件所在的Scene文档中的文本内容中的坐标
        /// </summary>
        /// <param name="verticalRatio"></param>
        /// <param name="width"></param>
        /// <returns></returns>
        public List<Vector3> GetLinesPosition(float verticalRatio, float width)
        {
            List<Vector3> poisitionOfArranges = new List<Vector3>();
            float vertical = MyComponent.fontSize * verticalRatio;//文本默认vertical = horizontal*1.5
            Vector3 anchorPosition = new Vector3(-(MyComponent.rectTransform.sizeDelta.x) / 2, (MyComponent.rectTransform.sizeDelta.y) / 2);
            Vector3 adjustPosition = new Vector3((MyComponent.rectTransform.sizeDelta.x) / 2, width / 2);
            // Counting from index 1 skips the line above the first row, so the list holds
            // (int)(height / (vertical + width)) lines: (int)(60 / 22) = 2 lines, at y = 9 and
            // -13.
            int lookRow = (int)(MyComponent.rectTransform.sizeDelta.y / (vertical + width)) + 1;
            for (int index = 1; index < lookRow; index++)
            {
                Vector3 position = new Vector3(0, -(vertical + width) * index);
                Vector3 poisitionOfArrange = anchorPosition + position + adjustPosition;
                poisitionOfArranges.Add(poisitionOfArrange);
            }
            return poisitionOfArranges;
        }

    }
}
