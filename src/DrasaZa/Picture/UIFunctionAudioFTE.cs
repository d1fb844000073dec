/*
 * Plays and pauses audio through an AudioPlayerSign and keeps the FTEPictureBookManager play
 * button sprite in step with it. Init must run before any other method, because each one calls
 * through the stored player. CutAudio stores a clip and ContinueAudio replays that stored clip
 * later. PauseAudio and StopAudio both pause the player and show the pause sprite.
 */
using DG.Tweening;
using DrasaZa.AudioSystem;
using DrasaZa.MonoSingleton;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

#pragma warning disable 649

namespace DrasaZa.Picture
{
    public class UIFunctionAudioFTE
    {
        /// <summary>
        /// Set only by Init and used by every other method here.
        /// </summary>
        private AudioPlayerSign audioPlayerSign;
        public AudioClip currentAudioClip;

        public void Init(AudioPlayerSign audioPlayerSign)
        {
            this.audioPlayerSign = audioPlayerSign;
        }

        public void ContinueAudio()
        {

            // All three callbacks set the button back to the play sprite, so whichever one the
            // player fires, the button ends up the same.
            audioPlayerSign.PlayOrPause(currentAudioClip, () =>
            {
                MonoSingleton<FTEPictureBookManager>.My.playButton.sprite = MonoSingletonDontDestroy<ABCGDM>.My.play;
            }, () =>
            {
                MonoSingleton<FTEPictureBookManager>.My.playButton.sprite = MonoSingletonDontDestroy<ABCGDM>.My.play;
            }, () =>
            {
                MonoSingleton<FTEPictureBookManager>.My.playButton.sprite = MonoSingletonDontDestroy<ABCGDM>.My.play;
            }, null, null
            );
        }

        public void CutAudio(AudioClip audioClip)
        {
            // Remembered so that a later ContinueAudio call plays or pauses this same clip.
            currentAudioClip = audioClip;

            audioPlayerSign.PlayOrPause(currentAudioClip, () =>
            {
                MonoSingleton<FTEPictureBookManager>.My.playButton.sprite = MonoSingletonDontDestroy<ABCGDM>.My.play;
            }, () =>
            {
                MonoSingleton<FTEPictureBookManager>.My.playButton.sprite = MonoSingletonDontDestroy<ABCGDM>.My.play;
            }, () =>
            {
                MonoSingleton<FTEPictureBookManager>.My.playButton.sprite = MonoSingletonDontDestroy<ABCGDM>.My.play;
            }, null, null
            );
        }

        public void PauseAudio()
        {
            audioPlayerSign.Pause();
            MonoSingleton<FTEPictureBookManager>.My.playButton.sprite = MonoSingletonDontDestroy<ABCGDM>.My.pause;
        }

        public void StopAudio()
        {
            // Same steps as PauseAudio: the player is paused rather than reset.
            audioPlayerSign.Pause();
            MonoSingleton<FTEPictureBookManager>.My.playButton.sprite = MonoSingletonDontDestroy<ABCGDM>.My.pause;
        }

      
    }
}
