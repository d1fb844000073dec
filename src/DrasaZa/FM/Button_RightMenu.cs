/*
 * Single-finger tap handler that forwards every tap to FMAssetsManager.ButtonMenuMove and uses its
 * GameObject's name as its sign name. The moving is left to ButtonMenuMove, not to tweens in this
 * class.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;
using DrasaZa.InputSystem;
using DrasaZa.MonoSingleton;

namespace DrasaZa.FM
{
    public class Button_RightMenu : UITouchClick
    {
        enum CurrentScene
        {
            LibraryScene,
            FmScene
        }

        private string bookShelf = "SV_BookShelf";
        private string fmMainObject = "FMMainBody";
        private string top = "Top";
        private string left = "Left";
        private bool currentStatus = true;

        protected override int SetFingerNumber()
        {
            return 1;
        }

        protected override void _InputFunction()
        {
            MonoSingleton< FMAssetsManager>.My.ButtonMenuMove();
        }

        public override string SignName()
        {
            return this.gameObject.name;
        }
    }
}
