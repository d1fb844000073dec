/*
 * Popup variant that shows ABCGDM's userIcon in its Head image. In LibraryScene while GuidIndex is
 * 2, opening it hides FTEChangeBookShelf and stops a sign sound, and closing it may call
 * GuidChangeBookShelf.
 */
using DrasaZa.Library;
using DrasaZa.MonoSingleton;
using DrasaZa.Pop;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace DrasaZa.Pop
{
    public class PopUISpec : PopUIBase
    {
        private void Start()
        {
            Image icon = this.gameObject.GetComponent<PopUIDateBase>().Head;
            icon.sprite = ABCGDM.My.userIcon;
            if (SceneManager.GetActiveScene().name == "LibraryScene" && ABCGDM.My.GuidIndex == 2)
            {
                CancelInvoke();
                GM.My.GetGameObject("FTEChangeBookShelf").SetActive(false);
                LibrarySceneManager.My.audioPlayerSign.Stop();
            }
        }
        private void Update()
        {

        }

        public override void DestorySelf()
        {
            // Destroy is deferred to the end of the frame, so the scene check below still runs.
            UnityEngine.Object.Destroy(this.gameObject);
            if (SceneManager.GetActiveScene().name == "LibraryScene" && ABCGDM.My.GuidIndex == 2)
            {
                // GuidChangeBookShelf is called only when neither FTEGuidePointBook nor
                // FTEGuideOpenBook is active.
                if (!GM.My.GetGameObject("FTEGuidePointBook").activeSelf && !GM.My.GetGameObject("FTEGuideOpenBook").activeSelf)
                {
                    LibrarySceneManager.My.GuidChangeBookShelf();
                }
            }
        }
        public override void DefineDestoryTime(float time)
        {
            UnityEngine.Object.Destroy(this.gameObject, time);
        }

    }
}
