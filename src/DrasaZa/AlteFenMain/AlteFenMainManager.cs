/*
 * Startup coroutine that clears ABCGDM.My.Phone and starts GARTARIX auto-login, whose callback
 * sets a local flag. It then plays the launch audio and picks the first scene once both the delay
 * and the login have finished.
 */
using System.Collections;
using UnityEngine;
using DrasaZa.MonoSingleton;

namespace DrasaZa.AlteFenMain
{
    /// <summary>
    /// 程序开始入口
    /// </summary>
    /// 
    public class AlteFenMainManager : MonoSingleton<AlteFenMainManager>
    {
        #region IE
        public IEnumerator Start()
        {
            ABCGDM.My.Phone = null;
            bool isOK = false;
            GARTARIX.My.AutoLoginAndInitCid(delegate ()
            {
                isOK = true;
            });
            ABCGDM.My.PlayAudio("launchAnimation");
            // The 2.5 s wait runs alongside the login, so a 1 s login still waits 2.5 s and a 4 s
            // login waits about 4 s. If the callback never runs, no scene is loaded.
            yield return new WaitForSeconds(2.5f);
            while (!isOK)
            {
                yield return null;
            }
            LoadScene();
        }
        #endregion
        private void LoadScene()
        {
            // FTEVideo is chosen only when FTEUsable is true and the guide index is 0 or below;
            // every other case goes to LibraryScene.
            if (ABCGDM.My.FTEUsable)
            {
                if (GARTARIX.My.GetGuidIndex() > 0)
                    GM.My.LoadNextScene("LibraryScene");
                else
                    GM.My.LoadNextScene("FTEVideo");
            }
            else
            {
                GM.My.LoadNextScene("LibraryScene");
            }
        }
    }
}
