/*
 * On a click, calls PayManager.WeiXinPayFromServer. SignName reports the GameObject's name, and
 * SetFingerNumber returns 1, as the other pay buttons do.
 */
using UnityEngine;
using DrasaZa.InputSystem;
using DrasaZa.MonoSingleton;
namespace DrasaZa.Pay
{
    public class ButtonConfirmFromServer : UITouchClick
    {

        public override string SignName()
        {
            return this.gameObject.name;
        }
        protected override int SetFingerNumber()
        {
            return 1;
        }
        protected override void _InputFunction()
        {
            bool isPayFromServer=MonoSingleton<PayManager>.My.WeiXinPayFromServer();
        }
    }
}
