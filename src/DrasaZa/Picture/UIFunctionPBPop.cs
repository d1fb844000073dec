/*
 * Two helpers that show or hide a given popup or mark GameObject by calling SetActive with isOpen.
 */
using UnityEngine;
using UnityEngine.UI;

namespace DrasaZa.Picture
{
    public class UIFunctionPBPop
    {
        public void SetRecordPop(GameObject pop, bool isOpen)
        {
            pop.SetActive(isOpen);
        }

        public void SetMark(GameObject mark, bool isOpen)
        {
            mark.SetActive(isOpen);
        }
    }
}
