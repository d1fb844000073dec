/*
 * On touch down, sets a finger lock flag on the book manager for the active scene.
 * FTEPictureBookManager has a single fingerLock, while PictureBookManager has separate left and
 * right flags.
 */
using UnityEngine;
using DrasaZa.InputSystem;
using DrasaZa.MonoSingleton;
using UnityEngine.SceneManagement;

namespace DrasaZa.Picture
{
    public class ButtonDownUnLock : UITouchDown
    {
        public bool isLeft;
        /// <summary>
        /// isLeft is only read outside FTEReadWords.
        /// </summary>
        protected override void _InputFunction()
        {
            if (SceneManager.GetActiveScene().name == "FTEReadWords")
            {
                MonoSingleton<FTEPictureBookManager>.My.fingerLock = true;
            }
            else if (isLeft)
            {
                MonoSingleton<PictureBookManager>.My.fingerLockLeft = true;
            }
            else
            {
                MonoSingleton<PictureBookManager>.My.fingerLockRight = true;
            }
        }
    }
}
