/*
 * On a click, calls ParentCenterManager.ButtonGotoLogin; the button passes no data of its own.
 */
using UnityEngine;
using DrasaZa.InputSystem;
using DrasaZa.MonoSingleton;
namespace DrasaZa.ParentCenter
{
    public class Button_GOTOLogin : UITouchClick
    {

        protected override void _InputFunction()
        {
           MonoSingleton<ParentCenterManager>.My.ButtonGotoLogin();
        }
    }
}
