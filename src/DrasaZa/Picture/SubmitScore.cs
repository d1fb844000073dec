/*
 * Starts PictureBookManager's ButtonSubmitScore coroutine on this component, so Unity stops it if
 * this GameObject is deactivated or destroyed.
 */
using DrasaZa.InputSystem;
using DrasaZa.MonoSingleton;
using UnityEngine;
namespace DrasaZa.Picture
{
    public class SubmitScore : UITouchClick
    {
        protected override void _InputFunction()
        {
            
            StartCoroutine(MonoSingleton<PictureBookManager>.My.ButtonSubmitScore());
        }
    }
}
