/*
 * Sets PayManager.SetOnPress to false both in EnterEnd and on its own input, so the flag that
 * ButtonDownPress raises is lowered on either path.
 */
using UnityEngine;
using DrasaZa.InputSystem;
using DrasaZa.MonoSingleton;
namespace DrasaZa.Pay
{
    public class ButtonDownOut : UITouchExit
    {
        public override void EnterEnd(params string[] values)
        {
            MonoSingleton<PayManager>.My.SetOnPress = false;
        }
        protected override void _InputFunction()
        {
            MonoSingleton<PayManager>.My.SetOnPress = false;
        }
    }
}
