/*
 * Click handler that calls PictureBookManager.ButtonPlayOrStop in every scene, and reports a
 * finger number of 1 to the base class.
 */
using UnityEngine;
using DrasaZa.InputSystem;
using DrasaZa.MonoSingleton;

namespace DrasaZa.Picture
{
    public class ButtonPlayAudio : UITouchClick
    {
        protected override int SetFingerNumber()
        {
            return 1;
        }
        protected override void _InputFunction()
        {
            MonoSingleton<PictureBookManager>.My.ButtonPlayOrStop();
        }
    }
}
