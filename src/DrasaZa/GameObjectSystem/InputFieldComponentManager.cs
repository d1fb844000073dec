/*
 * Wraps an InputField. Text, selection colour, text colour and the raycast flag pass through
 * read-write, while the normal, highlighted and pressed colours are read-only copies from the
 * field's ColorBlock.
 */
using UnityEngine;
using UnityEngine.UI;
namespace DrasaZa.GameObjectSystem
{
    public class InputFieldComponentManager : MyComponentManager<InputField>
    {

        /// <summary>
        /// 编辑输入框的射线事件
        /// </summary>
        public bool MyInputFieldRaycast { get => MyComponent.textComponent.raycastTarget; set => MyComponent.textComponent.raycastTarget = value; }
        /// <summary>
        /// 对输入框内容的设置
        /// </summary>
        public string MyInputFieldText { get => MyComponent.text; set => MyComponent.text = value; }

        /// <summary>
        /// colors is a struct, so these getters return copies; changing a colour needs a whole
        /// ColorBlock assigned back to colors.
        /// </summary>
        public Color MyInputFieldNormalColor { get => MyComponent.colors.normalColor; }
        public Color MyInputFieldHighlightedlColor { get => MyComponent.colors.highlightedColor; }
        public Color MyInputFieldPressedColor { get => MyComponent.colors.pressedColor; }
        /// <summary>
        /// 输入框文字框内文字的背板色调
        /// </summary>
        public Color MyInputFieldSelectionColor { get => MyComponent.selectionColor; set => MyComponent.selectionColor = value; }
        /// <summary>
        /// 输入框文字框内文字色调
        /// </summary>
        public Color MyInputFieldTextColor { get => MyComponent.textComponent.color; set => MyComponent.textComponent.color = value; }

    }
}
