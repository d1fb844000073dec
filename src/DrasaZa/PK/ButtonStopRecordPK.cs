/*
 * Handles a touch-up on this UI element. A normal release calls PKManager.My.ButtonStopRecordPK,
 * while DownUnusualEnd routes to PKManager.My.ButtonStopRecordPKDownEnd.
 */
using DrasaZa.InputSystem;
using DrasaZa.MonoSingleton;
using UnityEngine;

namespace DrasaZa.PK
{
    public class ButtonStopRecordPK : UITouchUp
    {
        public override string SignName()
        {
            return "ButtonStopRecordPK";
        }
        public override void DownUnusualEnd()
        {
            PKManager.My.ButtonStopRecordPKDownEnd();
        }
        protected override void _InputFunction()
        {
            PKManager.My.ButtonStopRecordPK();
        }
    }
}
