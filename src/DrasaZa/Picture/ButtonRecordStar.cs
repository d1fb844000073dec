/*
 * On touch down, calls StarRecord on the book manager for the active scene. In FTEReadWords it
 * also deactivates the FTEGuideRecord object it gets from GM.
 */
using UnityEngine;
using DrasaZa.InputSystem;
using DrasaZa.MonoSingleton;

using UnityEngine.SceneManagement;

namespace DrasaZa.Picture
{
    public class ButtonRecordStar : UITouchDown
    {
        /// <summary>
        /// The name is fixed, so every instance shares this sign name.
        /// </summary>
        public override string SignName()
        {
            return "ButtonBeginRecord";
        }

        protected override void _InputFunction()
        {
            if (SceneManager.GetActiveScene().name == "FTEReadWords")
            {
                MonoSingleton<FTEPictureBookManager>.My.StarRecord();
                MonoSingletonDontDestroy<GM>.My.GetGameObject("FTEGuideRecord").SetActive(false);
            }
            else
            {
                MonoSingleton<PictureBookManager>.My.StarRecord();
            }
        }
    }
}
