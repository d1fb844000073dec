/*
 * Plays a video full screen through Unity's Handheld API with the given path, background color and
 * control mode (Full unless given), after setting the large Android activity indicator style.
 */
using UnityEngine;

namespace DrasaZa.GameObjectSystem
{
    public class PlayVideoManager : MonoBehaviour
    {
        /// <summary>
        /// 播放视频
        /// </summary>
        /// <param name="VideoPathInURLOrStreamingAssets"></param>
        /// <param name="backGroundColor"></param>
        /// <param name="controlMode"></param>
        public void PlayVideo(string VideoPathInURLOrStreamingAssets , Color backGroundColor , FullScreenMovieControlMode controlMode = FullScreenMovieControlMode.Full)
        {
            Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Large);

            Handheld.PlayFullScreenMovie(VideoPathInURLOrStreamingAssets, backGroundColor, controlMode);
        }
    }
}
