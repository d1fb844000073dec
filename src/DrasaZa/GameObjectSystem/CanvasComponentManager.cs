/*
 * Exposes the GameObject's Canvas render mode and sorting order as read-write properties that pass
 * straight through to the Canvas.
 */
using UnityEngine;
namespace DrasaZa.GameObjectSystem
{
    public class CanvasComponentManager : MyComponentManager<Canvas>
    {
        //对现在画板的编辑方式
        public RenderMode MyCanvaRenderMode { get => MyComponent.renderMode; set { MyComponent.renderMode = value; } }
        //对现在画板整体排序的位置的编辑方式 
        public int MyCanvaSortOrder { get => MyComponent.sortingOrder; set { MyComponent.sortingOrder = value; } }

    }
}
