/*
 * Turns a touch-down on this UI element into a PKManager.My.ButtonBigenRecord call with
 * playNumber, and sets the finger number to one.
 */
using DrasaZa;
using DrasaZa.InputSystem;
using DrasaZa.MonoSingleton;
using UnityEngine;
namespace DrasaZa.PK
{
    public class ButtonBeginRecord : UITouchDown
    {
        /// <summary>
        /// Passed unchanged to ButtonBigenRecord on each press, and defaults to 0.
        /// </summary>
        public int playNumber = 0;
        protected override int SetFingerNumber()
        {
            return 1;
        }
        protected override void _InputFunction()
        {
            PKManager.My.ButtonBigenRecord(playNumber);
        }
        public override string SignName()
        {
            return "ButtonBeginRecord";
        }
    }
}
