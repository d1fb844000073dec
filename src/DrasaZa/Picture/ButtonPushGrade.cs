/*
 * Click handler that calls PictureBookManager.ButtonPushGrade only when the active scene is named
 * ReadWords. In any other scene the click does nothing.
 */
using UnityEngine;
using DrasaZa.InputSystem;
using DrasaZa.MonoSingleton;

using UnityEngine.SceneManagement;


namespace DrasaZa.Picture
{
    public class ButtonPushGrade : UITouchClick
    {

        protected override void _InputFunction()
        {
            if (SceneManager.GetActiveScene().name == "ReadWords")
            {
                MonoSingleton<PictureBookManager>.My.ButtonPushGrade();
            }
        }
    }
}
