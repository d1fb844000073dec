/*
 * On a click, calls ParentCenterManager.ButtonOpenHelpPanel, the counterpart of the call that
 * Button_CloseHelpPanel makes.
 */
using UnityEngine;
using DrasaZa.InputSystem;
using DrasaZa.MonoSingleton;
using DrasaZa.ParentCenter;
namespace DrasaZa.ParentCenter
{
    public class Button_OpenHelpPanel : UITouchClick
    {
        protected override void _InputFunction()
        {
            MonoSingleton<ParentCenterManager>.My.ButtonOpenHelpPanel();
        }
    }
}
