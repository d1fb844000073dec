/*
 * Touch-up handler whose release and abnormal-end overrides take no action. It only supplies the
 * fixed sign name ButtonStopRecordGrade.
 */
using UnityEngine;
using DrasaZa.InputSystem;
namespace DrasaZa.Picture
{
    public class ButtonStopRecordGrade : UITouchUp
    {
        public override string SignName()
        {
            return "ButtonStopRecordGrade";
        }
        public override void DownUnusualEnd()
        {

        }

        protected override void _InputFunction()
        {
           
        }
    }
}
