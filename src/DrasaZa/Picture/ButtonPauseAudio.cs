/*
 * Click handler that asks PictureBookManager to pause audio, and keeps the base class's finger
 * number.
 */
using UnityEngine;
using DrasaZa.InputSystem;
using DrasaZa.MonoSingleton;
namespace DrasaZa.Picture
{
    public class ButtonPauseAudio : UITouchClick
    {
        protected override void _InputFunction()
        {
            MonoSingleton<PictureBookManager>.My.PauseAudio();
        }
    }
}
