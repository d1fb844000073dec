/*
 * Click handler that passes isLeft to TurnPage. In FTEReadWords the call always goes to
 * FTEPictureBookManager. In other scenes PictureBookManager turns the page only while its
 * clickToPageLock is true.
 */
using UnityEngine;
using DrasaZa.InputSystem;
using DrasaZa.MonoSingleton;
using UnityEngine.SceneManagement;


namespace DrasaZa.Picture
{
    public class ButtonTurnPage : UITouchClick
    {
        public bool isLeft;
        protected override void _InputFunction()
        {
            if (SceneManager.GetActiveScene().name== "FTEReadWords")
            {
                MonoSingleton<FTEPictureBookManager>.My.TurnPage(isLeft);
            }
            else
            {
                if (MonoSingleton<PictureBookManager>.My.clickToPageLock)
                {
                    MonoSingleton<PictureBookManager>.My.TurnPage(isLeft);
                }
            }
            
        }
    }
}
