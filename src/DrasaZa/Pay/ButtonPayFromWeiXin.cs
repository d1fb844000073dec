/*
 * A click component whose SignName returns its GameObject's name and whose SetFingerNumber returns
 * 1, like the other pay buttons.
 */
using UnityEngine;
using DrasaZa.InputSystem;
using DrasaZa.MonoSingleton;
namespace DrasaZa.Pay
{
    public class ButtonPayFromWeiXin : UITouchClick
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
        }
    }
}
