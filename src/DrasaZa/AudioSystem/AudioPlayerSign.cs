/*
 * Plays AudioClips on an AudioSource that the component adds to its own GameObject, either one
 * clip as a play/pause toggle or a list of clips in sequence. The single-clip PlayOrPause picks
 * pause, first play, switch or resume from the isPlaying and isFristStart flags and the source's
 * current clip, then starts IsPlayEnd, which polls until the source stops and fires the end
 * callback. The list version runs WhilePlay, which calls the single-clip version for each clip,
 * waits for its end callback and picks the next index with GetPlayIndex. Both coroutines are
 * started and stopped by name, so Pause can halt the list and the end watcher together.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace DrasaZa.AudioSystem
{
    public class AudioPlayerSign : AbstractSign
    {
        /// <summary>
        /// Stays true until the first CutPlay, and routes the next start to the fristPlay callback
        /// instead of cutPlay; Init sets it back to true.
        /// </summary>
        public bool isFristStart = true;
        public AudioSource audioSource;
        /// <summary>
        /// The component's own flag, separate from audioSource.isPlaying: set by CutPlay and Play,
        /// cleared by Pause and by IsPlayEnd once the source stops.
        /// </summary>
        public bool isPlaying;
        /// <summary>
        /// Looked up from GM by this object's name, with -1 mapped to 0; SignName returns it as
        /// text.
        /// </summary>
        public int count;

        public AudioPlayerSign()
        {
        }

        public override void Awake()
        {
            this.count = MonoSingleton.MonoSingletonDontDestroy<GM>.My.GetAudioCount(this.gameObject.name);
            if (this.count == -1)
            {
                this.count = 0;
            }
            this.audioSource = this.gameObject.AddComponent<AudioSource>();
            // count and audioSource are assigned before the base Awake runs, so SignName already
            // returns the looked-up count by then.
            base.Awake();
        }

        public override string GroupName()
        {
            return this.gameObject.name;
        }

        public override string SignName()
        {
            return this.count.ToString();
        }

        /// <summary>
        /// Returns to the first-start state: with the clip cleared, the next PlayOrPause takes the
        /// first-play branch and fires fristPlay. Running coroutines are not stopped here.
        /// </summary>
        public void Init()
        {
            this.isFristStart = true;
            this.isPlaying = false;
            this.audioSource.clip = null;
        }

        /// <summary>
        /// 用于队列播放
        /// </summary>
        public void PlayOrPause(int playIndex, AudioClip[] audioClips, PlayType playType, System.Action fristPlay, System.Action<int> everyCutPlay, System.Action<int> everyContinuePlay, System.Action<int> everyPause, System.Action<int> everyPlayEnd, System.Action playEnd)
        {
            // Started by name so that Pause's StopCoroutine call with the same name can end the
            // list; the string overload takes one argument, hence the WhilePlayData bundle.
            StartCoroutine("WhilePlay", new WhilePlayData(playIndex, audioClips, playType, fristPlay, everyCutPlay, everyContinuePlay, everyPause, everyPlayEnd, playEnd));
        }

        protected IEnumerator WhilePlay(WhilePlayData whilePlayData)
        {
            bool isHaveIndex = true;
            while (isHaveIndex)
            {
                AudioClip currentAudio = whilePlayData.audioClips[whilePlayData.playIndex];
                bool isDone = false;
                // Each callback hands the current index to the per-clip handler; only the end
                // callback sets isDone, which releases the wait below. fristPlay only fires while
                // isFristStart is still true.
                PlayOrPause(currentAudio, whilePlayData.fristPlay, () =>
                {
                    if (whilePlayData.everyCutPlay != null)
                    {
                        whilePlayData.everyCutPlay(whilePlayData.playIndex);
                    }
                }, () =>
                {
                    if (whilePlayData.everyContinuePlay != null)
                    {
                        whilePlayData.everyContinuePlay(whilePlayData.playIndex);
                    }
                }, () =>
                {
                    if (whilePlayData.everyPause != null)
                    {
                        whilePlayData.everyPause(whilePlayData.playIndex);
                    }
                }, () =>
                {
                    isDone = true;
                    if (whilePlayData.everyPlayEnd != null)
                    {
                        whilePlayData.everyPlayEnd(whilePlayData.playIndex);
                    }
                });
                while (isDone == false)
                {
                    yield return null;
                }
                // With three clips, Down gives 0, 1, 2, then 3 ends the loop and playEnd fires;
                // AllLoop gives 0, 1, 2, 0 and never ends. When the next clip equals the one just
                // played, isPlaying is already false, so everyContinuePlay fires instead of
                // everyCutPlay.
                whilePlayData.playIndex = GetPlayIndex(whilePlayData.playIndex, whilePlayData.audioClips.Length, whilePlayData.playType);
                if (whilePlayData.playIndex >= whilePlayData.audioClips.Length)
                {
                    isHaveIndex = false;
                }
            }
            if (whilePlayData.playEnd != null)
            {
                whilePlayData.playEnd();
            }
        }

        /// <summary>
        /// Carries the list's arguments as one object; playIndex is advanced in place as the list
        /// moves on.
        /// </summary>
        protected class WhilePlayData
        {
            public int playIndex;
            public AudioClip[] audioClips;
            public PlayType playType;
            public System.Action fristPlay;
            public System.Action<int> everyCutPlay;
            public System.Action<int> everyContinuePlay;
            public System.Action<int> everyPause;
            public System.Action<int> everyPlayEnd;
            public System.Action playEnd;

            public WhilePlayData(int playIndex, AudioClip[] audioClips, PlayType playType, System.Action fristPlay, System.Action<int> everyCutPlay, System.Action<int> everyContinuePlay, System.Action<int> everyPause, System.Action<int> everyPlayEnd, System.Action playEnd)
            {
                this.playIndex = playIndex;
                this.audioClips = audioClips;
                this.playType = playType;
                this.fristPlay = fristPlay;
                this.everyCutPlay = everyCutPlay;
                this.everyContinuePlay = everyContinuePlay;
                this.everyPause = everyPause;
                this.everyPlayEnd = everyPlayEnd;
                this.playEnd = playEnd;
            }
        }

        /// <summary>
        /// Any PlayType other than Down, AllLoop and Random leaves the index unchanged, so the same
        /// clip plays again.
        /// </summary>
        protected int GetPlayIndex(int currentIndex, int maxIndex, PlayType playType)
        {
            if (playType == PlayType.Down)
            {
                currentIndex++;
            }
            else if (playType == PlayType.AllLoop)
            {
                currentIndex++;
                if (currentIndex >= maxIndex)
                {
                    currentIndex = 0;
                }
            }
            else if (playType == PlayType.Random)
            {
                // The int overload of Random.Range excludes maxIndex, so the result is a valid
                // index and the list never ends in this mode.
                currentIndex = Random.Range(0, maxIndex);
            }
            return currentIndex;
        }

        /// <summary>
        /// 播放音效
        /// </summary>
        public void PlayOrPause(AudioClip audioClip, System.Action fristPlay = null, System.Action cutPlay = null, System.Action continuePlay = null, System.Action pause = null, System.Action playEnd = null)
        {
            // Cancels the previous end watcher first, so its end callback cannot fire for a clip
            // that was switched away from or paused.
            StopCoroutine("IsPlayEnd");
            // A null clip returns here, leaving no end watcher running.
            if (audioClip)
            {
                // Calling again while the same clip plays pauses it; Pause also stops WhilePlay,
                // so this ends any running list.
                if (isPlaying && audioClip == audioSource.clip)
                {
                    //暂停音乐
                    Pause();
                    if (pause != null)
                    {
                        pause();
                    }
                }
                else
                {
                    if (isFristStart)
                    {
                        //播放音乐
                        CutPlay(audioClip);
                        if (fristPlay != null)
                        {
                            fristPlay();
                        }
                    }
                    else
                    {
                        // A different clip starts over with the new clip; the same clip after a
                        // pause or after it ended goes to Play.
                        if (audioSource.clip != audioClip)
                        {
                            CutPlay(audioClip);
                            if (cutPlay != null)
                            {
                                cutPlay();
                            }
                        }
                        else
                        {
                            //接续播放音乐
                            Play(audioClip);
                            if (continuePlay != null)
                            {
                                continuePlay();
                            }
                        }
                    }
                    if (playEnd == null)
                    {
                        playEnd = () =>
                        {

                        };
                    }
                    StartCoroutine("IsPlayEnd", playEnd);
                }
            }
        }

        /// <summary>
        /// Polls once per frame. Pause stops this coroutine because a paused AudioSource reports
        /// isPlaying as false, which would otherwise read as the clip ending.
        /// </summary>
        protected IEnumerator IsPlayEnd(System.Action playEnd)
        {
            while (audioSource.isPlaying)
            {
                yield return null;
            }
            isPlaying = false;
            if (playEnd != null)
            {
                playEnd();
            }
        }

        /// <summary>
        /// Assigns the clip unconditionally and plays it, clearing the first-start state.
        /// </summary>
        protected void CutPlay(AudioClip audioClip)
        {
            isFristStart = false;
            isPlaying = true;
            audioSource.clip = audioClip;
            audioSource.Play();
        }

        /// <summary>
        /// Keeps the current clip if one is set, so the audioClip argument is used only when the
        /// source has none.
        /// </summary>
        protected void Play(AudioClip audioClip)
        {
            isPlaying = true;
            if (audioSource.clip == null)
            {
                audioSource.clip = audioClip;
            }
            audioSource.Play();
        }

        /// <summary>
        /// Pause first clears isPlaying and both coroutines, so no end callback fires for a stop;
        /// isFristStart and the clip are left as they are.
        /// </summary>
        public void Stop()
        {
            Pause();
            audioSource.Stop();
        }

        public void Pause()
        {
            audioSource.Pause();
            isPlaying = false;
            StopCoroutine("WhilePlay");
            StopCoroutine("IsPlayEnd");
        }
    }
}
