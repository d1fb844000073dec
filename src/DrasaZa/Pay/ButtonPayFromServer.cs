/*
 * On a click, reads the assigned Toggle's isOn at that moment and passes it to
 * PayManager.ButtonPayFromServer.
 */
using UnityEngine;
using UnityEngine.UI;
using DrasaZa.InputSystem;
using DrasaZa.MonoSingleton;
namespace DrasaZa.Pay
{
    public class ButtonPayFromServer : UITouchClick
    {
        /// <summary>
        /// Must be assigned, because its state is read on every click.
        /// </summary>
        public Toggle toggle;
        protected override int SetFingerNumber()
        {
            return 1;
        }
        protected override void _InputFunction()
        {
            MonoSingleton<PayManager>.My.ButtonPayFromServer(toggle.isOn);
        }
    }
}
