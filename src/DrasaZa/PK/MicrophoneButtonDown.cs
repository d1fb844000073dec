/*
 * Calls PKManager.My.ButtonBigenRecord with playNumber on touch-down. Unlike ButtonBeginRecord, it
 * keeps the base class's finger number and sign name.
 */
using DrasaZa.InputSystem;
using DrasaZa.MonoSingleton;
using UnityEngine;
namespace DrasaZa.PK
{
    public class MicrophoneButtonDown : UITouchDown
    {
        public int playNumber = 0;
        protected override void _InputFunction()
        {
            PKManager.My.ButtonBigenRecord(playNumber);
        }
    }
}
