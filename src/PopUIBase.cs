/*
 * Declares the popup kinds, whose member names PopUICore uses as prefab names. Also declares the
 * PopCanvesType marker that locates the popup canvas, and PopUIBase, the default closing behaviour
 * that subclasses override.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using DrasaZa;
using DrasaZa.MonoSingleton;
using DrasaZa.Library;
/// <summary>
/// 彈窗呼叫類型
/// </summary>
public enum EPopUI
{
    /// <summary>
    /// Toast
    /// </summary>
    ToostPopUI,
    /// <summary>
    /// 初始
    /// </summary>
    PopUISpec,

    /// <summary>
    /// 声音选择器
    /// </summary>
    PopAudioSystem,

    SmallPopUI,
    SmallPopUI_New,
    SmallPopUI_New_Two,
    MidiumPopUI,
    MidiumPopUITwo,
    MidiumPopUIThree,
    MidiumPopUI_one,
    MidiumPopUI_qrcode,
    MidiumPopUI_timeOver,
    SpecPopUI,
}


/// <summary>
/// Marker only: PopUICore finds it with FindObjectOfType and parents new popups under its
/// RectTransform.
/// </summary>
public class PopCanvesType : MonoBehaviour
{
    private void Start()
    {
    }
    private void Update()
    {
    }

}


public class PopUIBase : MonoBehaviour {
    /// <summary>
    /// 自身刪除
    /// </summary>
    public virtual void DestorySelf()
    {
        UnityEngine.Object.Destroy(this.gameObject);
    }
    /// <summary>
    /// 自身刪除有計時
    /// </summary>
    public virtual void DefineDestoryTime(float time)
    {
        // time is in seconds; the object is destroyed after that delay.
        UnityEngine.Object.Destroy(this.gameObject, time);
    }

    private void Start()
    {
        // In LibraryScene at GuidIndex 2, hides FTEChangeBookShelf and stops both the
        // LibrarySceneManager and the ABCGDM sign sounds.
        if (SceneManager.GetActiveScene().name == "LibraryScene" && ABCGDM.My.GuidIndex == 2)
        {
            CancelInvoke();
            GM.My.GetGameObject("FTEChangeBookShelf").SetActive(false);
            LibrarySceneManager.My.audioPlayerSign.Stop();
            ABCGDM.My.audioPlayerSign.Stop();
        }

    }
}
