/*
 * Sets the stored GuidIndex to 1, plays FTEVideo.mp4 full screen over black, cancellable by input,
 * then after one yield passes "LibraryScene" to LoadNextScene.
 */
using DrasaZa;
using DrasaZa.MonoSingleton;
using System.Collections;
using UnityEngine;

namespace DrasaZa.FTE
{
    /// <summary>
    /// 游客模式 toFTE
    /// </summary>
    public class FTEVideoManger : MonoBehaviour
    {

        IEnumerator Start()
        {
            MonoSingletonDontDestroy<ABCGDM>.My.GuidIndex = 1;
            Handheld.PlayFullScreenMovie("FTEVideo.mp4",Color.black, FullScreenMovieControlMode.CancelOnInput, FullScreenMovieScalingMode.Fill);
            yield return 1;
            MonoSingletonDontDestroy<GM>.My.LoadNextScene("LibraryScene", null, null);
        }
        
    }
}
