/*
 * Reacts only when a press ends unusually, by calling PKManager.My.ButtonStopRecordPKDownEnd, the
 * same call ButtonStopRecordPK makes in that case.
 */
using DrasaZa.InputSystem;
using DrasaZa.MonoSingleton;
using UnityEngine;
namespace DrasaZa.PK
{
    public class MicrophoneButtonUp : UITouchUp
    {
        public override void DownUnusualEnd()
        {
            PKManager.My.ButtonStopRecordPKDownEnd();
        }
        protected override void _InputFunction()
        {

        }
    }
}
