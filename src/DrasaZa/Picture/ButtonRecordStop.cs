/*
 * Touch-up handler that calls StopRecord on the active scene's book manager when the press is
 * released. It calls RecordUnusualEnd when the base class reports an abnormal end of the press.
 * FTEReadWords selects FTEPictureBookManager, and every other scene selects PictureBookManager.
 */
using UnityEngine;
using DrasaZa.InputSystem;
using DrasaZa.MonoSingleton;
using UnityEngine.SceneManagement;

namespace DrasaZa.Picture
{
    public class ButtonRecordStop : UITouchUp
    {
        /// <summary>
        /// The base class decides when this runs. It picks the manager by scene in the same way as
        /// _InputFunction.
        /// </summary>
        public override void DownUnusualEnd()
        {
            if (SceneManager.GetActiveScene().name == "FTEReadWords")
            {
                MonoSingleton<FTEPictureBookManager>.My.RecordUnusualEnd();
            }
            else
            {
                MonoSingleton<PictureBookManager>.My.RecordUnusualEnd();
            }

        }

        protected override int SetFingerNumber()
        {
            return 1;
        }

        public override string SignName()
        {
            return "ButtonStopRecordGrade";
        }

        protected override void _InputFunction()
        {

            if (SceneManager.GetActiveScene().name == "FTEReadWords")
            {
                MonoSingleton<FTEPictureBookManager>.My.StopRecord();
            }
            else
            {
                MonoSingleton<PictureBookManager>.My.StopRecord();
            }

            
        }
    }
}
