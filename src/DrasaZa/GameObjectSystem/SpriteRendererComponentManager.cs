/*
 * Passes a SpriteRenderer's sprite, colour, sorting order, sorting layer id and name, and material
 * straight through as read-write properties.
 */
using UnityEngine;
using UnityEngine.UI;
namespace DrasaZa.GameObjectSystem
{
    public class SpriteRendererComponentManager : MyComponentManager<SpriteRenderer>
    {

        /// <summary>
        /// 对现在2D渲染器精灵的编辑方式
        /// </summary>
        public Sprite MySpriteRendererSprite { get => MyComponent.sprite; set => MyComponent.sprite = value; }

        /// <summary>
        /// 对现在2D渲染器精灵的颜色编辑方式
        /// </summary>
        public Color MySpriteRendererColor { get => MyComponent.color; set => MyComponent.color = value; }

        /// <summary>
        /// 对现在2D渲染器精灵的图层内排序的编辑方式
        /// </summary>
        public int MySpriteRendererSortLayer { get => MyComponent.sortingOrder; set => MyComponent.sortingOrder = value; }

        /// <summary>
        /// 对现在2D渲染器精灵的所在图层的Id的编辑方式
        /// </summary>
        public int MySpriteRendererLayerId { get => MyComponent.sortingLayerID; set => MyComponent.sortingLayerID = value; }

        /// <summary>
        /// 对现在2D渲染器精灵的所在图层的名字的编辑方式
        /// </summary>
        public string MySpriteRenderLayerName { get => MyComponent.sortingLayerName; set => MyComponent.sortingLayerName = value; }

        /// <summary>
        /// 对现在2D渲染器精灵的材料的编辑方式
        /// </summary>
        public Material MySpriteRendererMaterial { get => MyComponent.material; set => MyComponent.material = value; }
    }
}
