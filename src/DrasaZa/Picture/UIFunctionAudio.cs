/*
 * Wraps an AudioPlayerSign to play or pause clips, and sets PictureBookManager's playButton sprite
 * as it does so. Init must run before any other method: audioPlayerSign is null until then, and
 * every method calls it. CutAudio stores the clip that ContinueAudio later passes to PlayOrPause.
 */
using UnityEngine;
using DrasaZa.AudioSystem;
using DrasaZa.MonoSingleton;
using UnityEngine.SceneManagement;

namespace DrasaZa.Picture
{
    public class UIFunctionAudio
    {
        AudioPlayerSign audioPlayerSign;
        public AudioClip currentAudioClip;

        public void Init(AudioPlayerSign audioPlayerSign)
        {
            this.audioPlayerSign = audioPlayerSign;
        }

        public void ContinueAudio()
        {
            // All three callbacks set the play sprite, and the last two arguments are null.
            audioPlayerSign.PlayOrPause(currentAudioClip, () => { MonoSingleton<PictureBookManager>.My.playButton.sprite = MonoSingletonDontDestroy<ABCGDM>.My.play; }, () => { MonoSingleton<PictureBookManager>.My.playButton.sprite = MonoSingletonDontDestroy<ABCGDM>.My.play; }, () => { MonoSingleton<PictureBookManager>.My.playButton.sprite = MonoSingletonDontDestroy<ABCGDM>.My.play; }, null, null);
        }

        /// <summary>
        /// Replaces the stored clip before calling PlayOrPause, so later ContinueAudio calls use
        /// this clip.
        /// </summary>
        public void CutAudio(AudioClip audioClip)
        {
            currentAudioClip = audioClip;
            audioPlayerSign.PlayOrPause(currentAudioClip, () => { MonoSingleton<PictureBookManager>.My.playButton.sprite = MonoSingletonDontDestroy<ABCGDM>.My.play; }, () => { MonoSingleton<PictureBookManager>.My.playButton.sprite = MonoSingletonDontDestroy<ABCGDM>.My.play; }, () => { MonoSingleton<PictureBookManager>.My.playButton.sprite = MonoSingletonDontDestroy<ABCGDM>.My.play; }, null, null);
        }

        public void PauseAudio()
        {
            audioPlayerSign.Pause();
            MonoSingleton<PictureBookManager>.My.playButton.sprite = MonoSingletonDontDestroy<ABCGDM>.My.pause;
        }

        /// <summary>
        /// Does the same as PauseAudio: it pauses and shows the pause sprite.
        /// </summary>
        public void StopAudio()
        {
            audioPlayerSign.Pause();
            MonoSingleton<PictureBookManager>.My.playButton.sprite = MonoSingletonDontDestroy<ABCGDM>.My.pause;
        }

    }
}
