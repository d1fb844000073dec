/*
 * Reads and edits a Dropdown's options and caption. The list getters copy option texts or images
 * into new lists in option order, and the caption getters read what the closed dropdown currently
 * shows.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
namespace DrasaZa.GameObjectSystem
{
    public class DropdownComponentManager : MyComponentManager<Dropdown>
    {
        /// <summary>
        /// 获取现在下拉框选择的值
        /// </summary>
        /// <returns></returns>
        public int GetCurrentValue()
        {
            return MyComponent.value;
        }

        /// <summary>
        /// 获取dropdownitem的值
        /// </summary>
        /// <returns></returns>
        public List<string> GetDropdownItemNameList()
        {
            List<string> list = new List<string>();
            List<Dropdown.OptionData> itemDatas = MyComponent.options;
            foreach (Dropdown.OptionData element in itemDatas)
            {
                // There is one entry per option in option order, so list index i matches Dropdown
                // value i.
                list.Add(element.text.ToString());
            }
            return list;
        }

        public List<Sprite> GetDropdownItemSpriteList()
        {
            List<Sprite> list = new List<Sprite>();
            List<Dropdown.OptionData> itemDatas = MyComponent.options;
            foreach (Dropdown.OptionData element in itemDatas)
            {
                // Options without an image add null, so this list stays the same length as the
                // name list.
                list.Add(element.image);
            }
            return list;
        }

        /// <summary>
        /// 用于设置现在下列表的item名字，0是说明文字，设置完改下列表会恢复至初始
        /// </summary>
        /// <param name="index"></param>
        /// <param name="name"></param>
        public void SetDropdownItemName(int index, string name)
        {
            // Only for index 0 is the caption text also written directly; for other indices just
            // the option data changes. An index outside options makes the List indexer throw
            // ArgumentOutOfRangeException.
            if (index == 0)
            {
                MyComponent.captionText.text = name;
            }
            MyComponent.options[index].text = name;
        }

        /// <summary>
        /// 获取视觉实物的sprite
        /// </summary>
        /// <returns></returns>
        public Sprite GetDropdownCaptionSprite()
        {
            return MyComponent.captionImage.overrideSprite;
        }

        /// <summary>
        /// 获取视觉实物的名字
        /// </summary>
        /// <returns></returns>
        public string GetDropdownCaptionName()
        {
            return MyComponent.captionText.text.ToString();
        }

    }
}
