using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using DrasaZa.MonoSingleton;

namespace DrasaZa.AudioSystem
{
    /// <summary>
    /// 音频播放管理器
    /// </summary>
    public  class AudioPlayerManager : MonoSingleton<AudioPlayerManager>
    {
        /// <summary>
        /// 是否开启了播放功能
        /// </summary>
        [Tooltip("是否開啟了播放功能")]
        protected bool isStartPlay = false;
        /// <summary>
        /// 开始播放时的图片UI
        /// </summary>
        [Tooltip("开始播放图片")]
        protected Sprite playSprite;
        /// <summary>
        /// 正在播放时的图片UI
        /// </summary>
        [Tooltip("正在播放图片")]
        protected Sprite pauseSprite;
        /// <summary>
        /// 开始录音时的图片UI
        /// </summary>
        [Tooltip("开始录音图片")]
        protected Sprite speechSprite;
        /// <summary>
        /// 正在录音时的图片UI
        /// </summary>
        [Tooltip("正在录音图片")]
        protected Sprite stopSpeedSprite;
        /// <summary>
        /// 音频播放组件
        /// </summary>
        protected AudioSource audioSource;
        /// <summary>
        /// 是否是第一次开启
        /// </summary>
        [Tooltip("是否是第一次开启")]
        protected bool isFristStart = true;

        /// <summary>
        /// Setup hook for derived players. The fields above hold the play/pause and record/stop
        /// sprites, the AudioSource and a first-start flag, which start as true.
        /// </summary>
        protected void InitAudioPlayer()
        {
        }

    }
}
