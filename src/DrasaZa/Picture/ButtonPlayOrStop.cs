/*
 * Click handler that calls ButtonPlayOrStop on FTEPictureBookManager when the active scene is
 * FTEReadWords, and on PictureBookManager otherwise.
 */
using UnityEngine;
using DrasaZa.InputSystem;
using DrasaZa.MonoSingleton;
using UnityEngine.SceneManagement;

namespace DrasaZa.Picture
{
    public class ButtonPlayOrStop : UITouchClick
    {
        protected override void _InputFunction()
        {
            if (SceneManager.GetActiveScene().name == "FTEReadWords")
            {
                MonoSingleton<FTEPictureBookManager>.My.ButtonPlayOrStop();
            }
            else
            {
                MonoSingleton<PictureBookManager>.My.ButtonPlayOrStop();
            }
        }
    }
}
