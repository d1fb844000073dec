/*
 * Click handler that forwards its own GameObject and Number to ChooseStar. It goes to
 * FTEPictureBookManager when the active scene is FTEReadWords, and to PictureBookManager in any
 * other scene.
 */
using UnityEngine;
using DrasaZa.InputSystem;
using DrasaZa.MonoSingleton;
using UnityEngine.SceneManagement;

namespace DrasaZa.Picture
{
    public class ButtonChooseStar : UITouchClick
    {
        public int Number;

        /// <summary>
        /// Returns the GameObject's name, so two buttons with the same name share a sign name.
        /// </summary>
        public override string SignName()
        {
            return gameObject.name;
        }

        protected override int SetFingerNumber()
        {
            return 1;
        }

        protected override void _InputFunction()
        {
            if (SceneManager.GetActiveScene().name == "FTEReadWords")
            {
                MonoSingleton<FTEPictureBookManager>.My.ChooseStar(gameObject, Number);
            }
            else
            {
                MonoSingleton<PictureBookManager>.My.ChooseStar(gameObject, Number);
            }
        }
    }
}
