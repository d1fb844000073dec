/*
 * On a click, reads the ProductData on the same GameObject and passes it to
 * PayManager.SetProductOpen. SignName returns the GameObject's name, and SetFingerNumber returns
 * 1.
 */
using UnityEngine;
using DrasaZa.InputSystem;
using DrasaZa.MonoSingleton;
namespace DrasaZa.Pay
{
    public class ButtonChooseProducts : UITouchClick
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
            MonoSingleton<PayManager>.My.SetProductOpen(GetComponent<ProductData>());
        }
    }
}
