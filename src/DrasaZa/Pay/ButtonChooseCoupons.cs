/*
 * On a click, reads the CouponData on the same GameObject and passes it to
 * PayManager.SetCouponOpen. SignName returns the GameObject's name, and SetFingerNumber returns 1.
 */
using UnityEngine;
using DrasaZa.InputSystem;
using DrasaZa.MonoSingleton;
namespace DrasaZa.Pay
{
    public class ButtonChooseCoupons : UITouchClick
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
            MonoSingleton<PayManager>.My.SetCouponOpen(GetComponent<CouponData>());
        }
    }
}
