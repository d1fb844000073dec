/*
 * Menu entry view. SetText shows id plus one as the number (id 0 shows "1") and the book name from
 * fMMenuData.info. Choose hides the number and UnChoose shows it, and both recolor the label.
 */
using DrasaZa.InputSystem;
using DrasaZa.FM;
using UnityEngine;
using UnityEngine.UI;
namespace DrasaZa.FM
{
    public class FMMenuFunction : MonoBehaviour
    {
        public int id;
        [SerializeField]
        public FMMenuData fMMenuData;
        public Text number;
        public Text buttonText;

        public void Choose(Color color)
        {
            buttonText.color = color;
            number.gameObject.SetActive(false);
        }

        public void UnChoose(Color color)
        {
            buttonText.color = color;
            number.gameObject.SetActive(true);
        }

        public void SetText()
        {
            number.text = (id + 1) + "";
            buttonText.text = fMMenuData.info.book_name;
        }
    }
}
