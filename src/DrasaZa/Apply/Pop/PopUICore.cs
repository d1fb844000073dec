/*
 * Builds a popup from a prefab. It loads the prefab from Resources by the EPopUI name, parents it
 * under the scene's PopCanvesType canvas, fills its PopUIDateBase texts and button listeners, then
 * sets how it removes itself according to EDestoryType. It returns the live instance, and each
 * call sets isPop to true.
 */
using UnityEngine;
using UnityEngine.Events;
using DrasaZa.MonoSingleton;

namespace DrasaZa.Apply.Pop
{
    /// <summary>
    /// 消除自身类型
    /// </summary>
    public enum EDestoryType
    {
        /// <summary>
        /// 无删除
        /// </summary>
        None,
        /// <summary>
        /// 点击第一個(左邊)按鈕刪除
        /// </summary>
        First,
        /// <summary>
        /// 点击第二個(右邊)按鈕刪除
        /// </summary>
        Second,
        /// <summary>
        /// 点击全部按钮(左右邊)刪除
        /// </summary>
        All,
        /// <summary>
        /// 用户自定刪除时间
        /// </summary>
        UserDefined,
    }

    /// <summary>
    /// UI呼叫核心類
    /// </summary>
    public class PopUICore 
    {
        /// <summary>
        /// Each callback and label is optional; a null one leaves that button without a handler or
        /// text. Destime is read only for EDestoryType.UserDefined.
        /// </summary>
        public GameObject InstantiatePopUI(EPopUI popUI, EDestoryType eDestoryType = EDestoryType.None, float Destime = 0f, string title = null, string content = null, System.Action Btn0 = null, string btn0String = null,
         System.Action Btn1 = null, string btn1Stirng = null, System.Action<PopUIBase> Btn2 = null, string btn2String = null)
        {
            Log.My.PostDebug("****************************************************************");

            isPop = true;
            // The prefab must be stored under Resources/PopUI/ with the enum member's exact name,
            // e.g. EPopUI.SmallPopUI loads "PopUI/SmallPopUI".
            Object instantiateScr = Resources.Load("PopUI/" + popUI.ToString(), typeof(GameObject));
            // Needs a PopCanvesType object in the loaded scene; the one FindObjectOfType returns
            // becomes the parent.
            GameObject instantiateObj = Object.Instantiate(instantiateScr, Object.FindObjectOfType<PopCanvesType>().GetComponent<RectTransform>()) as GameObject;
            PopUIDateBase dateBase = instantiateObj.GetComponent<PopUIDateBase>();
            PopUIBase UIbase = instantiateObj.GetComponent<PopUIBase>();
            dateBase.Title.text = title;

            // 设定通知内容
            if (popUI != EPopUI.ToostPopUI) 
            {
                // Reached for every type except ToostPopUI, so a toast gets only its title and
                // needs no content or button fields.
                dateBase.Content.text = content;

                // 注册委托
                dateBase.Btn0.onClick.AddListener(() => { if (Btn0 != null) Btn0(); });
                // Btn0 and its label are used without a presence check, so non-toast prefabs need
                // both; Btn1 and Btn2 below are optional.
                dateBase.Btn0Txt.text = btn0String;
                if (dateBase.Btn1 && Btn1 != null)
                {
                    dateBase.Btn1.onClick.AddListener(() => { Btn1(); });

                }
                if (dateBase.Btn1Txt && btn1Stirng != null)
                {
                    dateBase.Btn1Txt.text = btn1Stirng;
                }
                if (dateBase.Btn2 && Btn2 != null)
                {
                    // The third button's handler receives this popup's PopUIBase so it can close
                    // or inspect the popup itself.
                    dateBase.Btn2.onClick.AddListener(() => { Btn2(UIbase); });

                }
                if (dateBase.Btn2Txt && btn2String != null)
                {
                    dateBase.Btn2Txt.text = btn2String;
                }
            }

            // 注冊消除事件 ；消除類型時間
            // 消除事件
            switch (eDestoryType)
            {
                case EDestoryType.None:
                    break;
                // Closing listeners are added after the caller's handlers above, so on a click the
                // caller's action runs before DestorySelf.
                case EDestoryType.First:
                    dateBase.Btn0.onClick.AddListener(() => { UIbase.DestorySelf(); });
                    break;
                case EDestoryType.Second:
                    dateBase.Btn1.onClick.AddListener(() => { UIbase.DestorySelf(); });
                    break;
                case EDestoryType.All:
                    dateBase.Btn0.onClick.AddListener(() => { UIbase.DestorySelf(); });
                    dateBase.Btn1.onClick.AddListener(() => { UIbase.DestorySelf(); });
                    break;
                // Destime is a delay in seconds passed to DefineDestoryTime, which schedules the
                // destroy.
                case EDestoryType.UserDefined:
                    UIbase.DefineDestoryTime(Destime);
                    break;

            }

            return instantiateObj;

        }
        /// <summary>
        /// 是否Pop
        /// </summary>
        public bool isPop;
    }
}
