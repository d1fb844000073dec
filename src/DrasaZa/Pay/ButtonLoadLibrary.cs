/*
 * On a click, calls PayManager.LoadLibrary; the button passes no data of its own.
 */
using UnityEngine;
using DrasaZa.InputSystem;
using DrasaZa.MonoSingleton;
namespace DrasaZa.Pay
{
    public class ButtonLoadLibrary : UITouchClick
    {
        protected override void _InputFunction()
        {
            MonoSingleton<PayManager>.My.LoadLibrary();
        }
    }
}
