/*
 * Holds Inspector-assigned references to a popup's image, title, content text and three buttons
 * with their labels. RequireComponent keeps a PopUIBase on the same GameObject.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// PopUIBase.cs的拓展脚本
/// </summary>
[RequireComponent(typeof(PopUIBase))]
public class PopUIDateBase : MonoBehaviour
{
    public Image Head;
    public Text Title;
    public Text Content;
    public Text Btn0Txt;
    public Text Btn1Txt;
    public Text Btn2Txt;
    public Button Btn0;
    public Button Btn1;
    public Button Btn2;
}
