/*
 * On a click, passes this GameObject to ParentCenterManager.ButtonSetSex through
 * MonoSingleton<ParentCenterManager>.My.
 */
using UnityEngine;
using DrasaZa.InputSystem;
using DrasaZa.MonoSingleton;
namespace DrasaZa.ParentCenter
{
    public class Button_SetSex : UITouchClick
    {
        protected override void _InputFunction()
        {
            MonoSingleton<ParentCenterManager>.My.ButtonSetSex(this.gameObject);
        }
    }
}
