using UnityEngine;
using System.Collections.Generic;
using DrasaZa.MonoSingleton;

namespace DrasaZa.FM
{
    public class FMAssetsData
    {
        public int id;//id
        public Sprite image;//图片
        /// <summary>
        /// Clips are keyed by int, so adding a clip under a key that already exists throws. Sorted by
        /// track number, so the queue plays the tracks in order whichever download ends first.
        /// </summary>
        public SortedDictionary<int, AudioClip> audioDictionary = new SortedDictionary<int, AudioClip>();//字典音频
        public FMAssetsData(int id)
        {
            this.id = id;
        }
    }

    /// <summary>
    /// Serializable so FMMenuFunction.fMMenuData can be set in the Inspector.
    /// </summary>
    [System.Serializable]
    public class FMMenuData
    {
        public GetList_Info info;
        public List<Get_List_ListItem> list;
    }
}
