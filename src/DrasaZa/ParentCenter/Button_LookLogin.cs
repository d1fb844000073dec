/*
 * On a click, calls GARTARIX.SetTalkingDataEvent with "Login" and "VisitorLoginInParentCenter" and
 * then GARTARIX.ButtonGotoLogin, so the event call always comes first.
 */
using UnityEngine;
using DrasaZa.InputSystem;
using DrasaZa.MonoSingleton;
namespace DrasaZa.ParentCenter
{
    public class Button_LookLogin : UITouchClick
    {
        protected override void _InputFunction()
        {
            MonoSingletonDontDestroy<GARTARIX>.My.SetTalkingDataEvent("Login", "VisitorLoginInParentCenter");
            MonoSingletonDontDestroy<GARTARIX>.My.ButtonGotoLogin();
        }
    }
}
