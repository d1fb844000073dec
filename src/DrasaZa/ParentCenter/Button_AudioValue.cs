/*
 * On a click, hands its own GameObject to ParentCenterManager.ButtonAudioSound, so the manager
 * receives the object itself.
 */
using UnityEngine;
using DrasaZa.InputSystem;
using DrasaZa.MonoSingleton;
namespace DrasaZa.ParentCenter
{
    public class Button_AudioValue : UITouchClick
    {
        protected override void _InputFunction()
        {
            MonoSingleton<ParentCenterManager>.My.ButtonAudioSound(this.gameObject);
        }
    }

}
