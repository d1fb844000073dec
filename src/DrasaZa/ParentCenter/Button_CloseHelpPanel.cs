/*
 * On a click, calls ParentCenterManager.ButtonCloseHelpPanel, naming the manager by its fully
 * qualified type name.
 */
using UnityEngine;
using DrasaZa.InputSystem;
using DrasaZa.MonoSingleton;
namespace DrasaZa.ParentCenter
{
    public class Button_CloseHelpPanel : UITouchClick
    {
        protected override void _InputFunction()
        {
            MonoSingleton<DrasaZa.ParentCenter.ParentCenterManager>.My.ButtonCloseHelpPanel();
        }
    }
}
