/*
 * On a touch-down, sets PayManager.SetOnPress to true; ButtonDownOut and ButtonUPPress set it back
 * to false.
 */
using UnityEngine;
using DrasaZa.InputSystem;
using DrasaZa.MonoSingleton;
namespace DrasaZa.Pay
{
    public class ButtonDownPress : UITouchDown
    {
        protected override void _InputFunction()
        {           
            MonoSingleton<PayManager>.My.SetOnPress=true;
        }
    }
}
