/*
 * On a click, calls SetChildInfo on the ParentCenterManager reached through
 * MonoSingleton<ParentCenterManager>.My.
 */
using UnityEngine;
using DrasaZa.InputSystem;
using DrasaZa.MonoSingleton;
namespace DrasaZa.ParentCenter
{
    public class ButtonSaveChildInfo : UITouchClick
    {
        protected override void _InputFunction()
        {
            MonoSingleton<ParentCenterManager>.My.SetChildInfo();
        }
    }
}
