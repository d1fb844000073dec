/*
 * Sets PayManager.SetOnPress to false both in DownUnusualEnd and on its own input, so the flag
 * that ButtonDownPress raises is lowered on either path.
 */
using DrasaZa.InputSystem;
using DrasaZa.MonoSingleton;
namespace DrasaZa.Pay
{
    public class ButtonUPPress : UITouchUp
    {
        public override void DownUnusualEnd()
        {
            MonoSingleton<PayManager>.My.SetOnPress = false;
        }
        protected override void _InputFunction()
        {
            MonoSingleton<PayManager>.My.SetOnPress = false;
        }
    }
}
