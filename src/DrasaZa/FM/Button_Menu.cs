/*
 * Tap handler that toggles a menu layout between two states with DOTween, choosing which objects
 * to move from the active scene's name. Each toggle method moves its objects to the positions of
 * named status objects fetched through GM.My.GetGameObject. It also rotates ButtonUp and flips the
 * shared ifHasOpened flag, which sets the direction of the next toggle. ChangeSelf moves only Left
 * and ButtonUp along the same two paths.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;
using DrasaZa.InputSystem;
using DrasaZa.MonoSingleton;

namespace DrasaZa.FM
{
    public class Button_Menu : UITouchClick
    {
        enum CurrentScene
        {
            LibraryScene,
            FmScene
        }

        private string bookShelf = "SV_BookShelf";
        private string fmMainObject = "FMMainBody";
        private string scrollViewFM = "ScrollViewFM";
        private string top = "Top";
        private string left = "Left";
        /// <summary>
        /// True makes the next toggle run the else branch (BookShelfStatus2, TopStatus1,
        /// LeftStatus2, ButtonUp at 180°), and false runs the if branch. Because it starts true,
        /// the first tap runs the else branch.
        /// </summary>
        public bool ifHasOpened = true;
        private bool currentStatus = true;

        /// <summary>
        /// 在图书馆界面复位读书柜位置
        /// </summary>
        public void ChangeOpenStatusInLibraryScene()
        {
            if (!ifHasOpened)
            {
                GM.My.GetGameObject(bookShelf).transform.DOMove(GM.My.GetGameObject("BookShelfStatus1").transform.position, 0.7f);
                GM.My.GetGameObject(top).transform.DOMove(GM.My.GetGameObject("TopStatus2").transform.position, 0.7f);
                // Left travels in two legs through LeftStatus3: here a quick 0.08 s hop, then 0.6
                // s to LeftStatus1. The else branch reverses the timing, 0.6 s then 0.08 s to
                // LeftStatus2. ButtonUp rotates only after the first leg completes.
                GM.My.GetGameObject(left).transform.DOMove(GM.My.GetGameObject("LeftStatus3").transform.position, 0.08f).OnComplete(() =>
                {
                    GM.My.GetGameObject(left).transform.DOMove(GM.My.GetGameObject("LeftStatus1").transform.position, 0.6f);
                    GM.My.GetGameObject("ButtonUp").transform.localEulerAngles = new Vector3(0, 0, 0);
                });
            }
            else
            {
                GM.My.GetGameObject(bookShelf).transform.DOMove(GM.My.GetGameObject("BookShelfStatus2").transform.position, 0.7f);
                GM.My.GetGameObject(top).transform.DOMove(GM.My.GetGameObject("TopStatus1").transform.position, 0.7f);
                GM.My.GetGameObject(left).transform.DOMove(GM.My.GetGameObject("LeftStatus3").transform.position, 0.6f).OnComplete(() =>
                {
                    GM.My.GetGameObject(left).transform.DOMove(GM.My.GetGameObject("LeftStatus2").transform.position, 0.08f);
                    GM.My.GetGameObject("ButtonUp").transform.localEulerAngles = new Vector3(0, 0, 180);
                });
            }
            // The flag flips right after the tweens start, not when they finish, so a second tap
            // during the animation starts the opposite tweens at once.
            ifHasOpened = !ifHasOpened;
        }

        public void ChangeSelf()
        {
            // This is the same Left and ButtonUp sequence without the shelf or FM panels. It
            // shares ifHasOpened, so calling it also reverses the direction of the next scene
            // toggle.
            if (!ifHasOpened)
            {
                GM.My.GetGameObject(left).transform.DOMove(GM.My.GetGameObject("LeftStatus3").transform.position, 0.08f).OnComplete(() =>
                {
                    GM.My.GetGameObject(left).transform.DOMove(GM.My.GetGameObject("LeftStatus1").transform.position, 0.6f);
                    GM.My.GetGameObject("ButtonUp").transform.localEulerAngles = new Vector3(0, 0, 0);
                });
            }
            else
            {
                GM.My.GetGameObject(left).transform.DOMove(GM.My.GetGameObject("LeftStatus3").transform.position, 0.6f).OnComplete(() =>
                {
                    GM.My.GetGameObject(left).transform.DOMove(GM.My.GetGameObject("LeftStatus2").transform.position, 0.08f);
                    GM.My.GetGameObject("ButtonUp").transform.localEulerAngles = new Vector3(0, 0, 180);
                });
            }
            ifHasOpened = !ifHasOpened;
        }

        /// <summary>
        /// 在Fm界面复位Fm相关现象
        /// </summary>
        public void ChangeOpenStatusInFMScene()
        {
            if (!ifHasOpened)
            {
                // When the flag is false, the scroll view goes to FMScrollStatus3 and the main
                // body to FMMainBodyStatus1. When it is true, they go to FMScrollStatus1 and
                // FMMainBodyStatus2, all over 0.7 s.
                GM.My.GetGameObject(fmMainObject).transform.DOMove(GM.My.GetGameObject("FMMainBodyStatus1").transform.position, 0.7f);
                GM.My.GetGameObject(scrollViewFM).transform.DOMove(GM.My.GetGameObject("FMScrollStatus3").transform.position, 0.7f);
                GM.My.GetGameObject(left).transform.DOMove(GM.My.GetGameObject("LeftStatus3").transform.position, 0.08f).OnComplete(() =>
                {
                    GM.My.GetGameObject(left).transform.DOMove(GM.My.GetGameObject("LeftStatus1").transform.position, 0.6f);
                    GM.My.GetGameObject("ButtonUp").transform.localEulerAngles = new Vector3(0, 0, 0);
                });
            }
            else
            {
                GM.My.GetGameObject(fmMainObject).transform.DOMove(GM.My.GetGameObject("FMMainBodyStatus2").transform.position, 0.7f);
                GM.My.GetGameObject(scrollViewFM).transform.DOMove(GM.My.GetGameObject("FMScrollStatus1").transform.position, 0.7f);
                GM.My.GetGameObject(left).transform.DOMove(GM.My.GetGameObject("LeftStatus3").transform.position, 0.6f).OnComplete(() =>
                {
                    GM.My.GetGameObject(left).transform.DOMove(GM.My.GetGameObject("LeftStatus2").transform.position, 0.08f);
                    GM.My.GetGameObject("ButtonUp").transform.localEulerAngles = new Vector3(0, 0, 180);
                });
            }
            ifHasOpened = !ifHasOpened;
        }
        #region VirtualFunction

        private void JudgeSceneAndMove(bool Ifopen)
        {
            // Matches the exact active scene name. In any scene other than "LibraryScene" or "FM",
            // nothing moves and ifHasOpened keeps its value.
            if (SceneManager.GetActiveScene().name == "LibraryScene")
            {
                ChangeOpenStatusInLibraryScene();
            }
            else if (SceneManager.GetActiveScene().name == "FM")
            {
                ChangeOpenStatusInFMScene();
            }
        }

        protected override void _InputFunction()
        {
            JudgeSceneAndMove(ifHasOpened);
        }

        public override string SignName()
        {
            return this.gameObject.name;
        }

        protected override int SetFingerNumber()
        {
            return 1;
        }
        #endregion

    }
}
