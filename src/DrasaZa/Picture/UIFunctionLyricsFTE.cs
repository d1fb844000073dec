/*
 * Highlights lyric words one at a time in the "Text_BookDetal" Text as the FTEPictureBookManager
 * audio time passes each word's cue_start_ms. The word position is kept in
 * ABCGDM.currentLyricsIndex rather than here, so stopping and restarting the coroutine carries on
 * from the same word. Once the last word has been shown and the audio has stopped, the plain line
 * is shown and the index is reset to 0. PlayLyrics and PauseLyrics start and stop the coroutine by
 * name.
 */
using System.Collections;
using System.Collections.Generic;
using DrasaZa.MonoSingleton;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

#pragma warning disable 649

namespace DrasaZa.Picture
{
    public class UIFunctionLyricsFTE : MonoBehaviour
    {
        public static bool ChangeColor = false;

        public GetterEnum getterEnum;
        public bool isAnswer;
        public int answerNumber;

        private bool PrepareStop = false;

        private AudioSource audioS;

        /// <summary>
        /// Rich-text opening and closing tags placed around the word being spoken.
        /// </summary>
        private string[] ShowCurrent = new string[] {"<color=#DB0000FF>", "</color>"};
        private string AnswerString;

        public IEnumerator IPlayLyrics(List<LyricsWords> words)
        {
            // The loop ends only after the index passes Count, which happens in the PrepareStop
            // branch or at the break below.
            while (MonoSingletonDontDestroy<ABCGDM>.My.currentLyricsIndex <= words.Count)
            {
                // Example: with 5 words, the index is 5 after the fifth word is highlighted, and
                // it waits here until the audio stops.
                if (MonoSingletonDontDestroy<ABCGDM>.My.currentLyricsIndex == words.Count &&
                    !(MonoSingleton<FTEPictureBookManager>.My.audioPlayerSign.isPlaying))
                    PrepareStop = true;
                if (words != null && MonoSingletonDontDestroy<ABCGDM>.My.currentLyricsIndex < words.Count)
                {
                    // A word without a cue has no timing, so the untimed page text of section 0 is
                    // shown with line breaks removed, and the loop ends.
                    if (string.IsNullOrEmpty(words[MonoSingletonDontDestroy<ABCGDM>.My.currentLyricsIndex].cue_start_ms))
                    {
                        MonoSingletonDontDestroy<GM>.My.GetOrAddComponent<Text>("Text_BookDetal", false).text = MonoSingleton<FTEPictureBookManager>.My.lyricsRoot
                            .pages[MonoSingletonDontDestroy<ABCGDM>.My.CurrentChooseNumber].sections[0].text.Replace("\r", string.Empty)
                            .Replace("\r\n", string.Empty).Replace("\n", string.Empty);
                        break;
                    }
                    // The cue is in milliseconds and the audio time is in seconds. A cue of "1500"
                    // is highlighted once playback passes 1.5 s.
                    if (float.Parse(words[MonoSingletonDontDestroy<ABCGDM>.My.currentLyricsIndex].cue_start_ms) <
                        MonoSingleton<FTEPictureBookManager>.My.audioPlayerSign.audioSource.time * 1000)
                    {
                        AnswerString = string.Empty;
                        // The whole line is rebuilt each time, so only the current word carries
                        // the colour tags.
                        for (int i = 0; i < words.Count; i++)
                        {
                            if (i == MonoSingletonDontDestroy<ABCGDM>.My.currentLyricsIndex)
                            {
                                AnswerString += ShowCurrent[0] + words[i].word_text + ShowCurrent[1] + " ";
                                //变色
                            }
                            else
                            {
                                AnswerString += words[i].word_text + " ";
                            }
                        }

                        // At most one word advances per frame, so if several cues have already
                        // passed, the text catches up over the next frames.
                        MonoSingletonDontDestroy<ABCGDM>.My.currentLyricsIndex++;
                        MonoSingletonDontDestroy<GM>.My.GetOrAddComponent<Text>("Text_BookDetal", false).text = AnswerString;
                    }
                }
                else if (PrepareStop)
                {
                    // Rebuilt without tags, so no word stays highlighted at the end.
                    AnswerString = string.Empty;
                    for (int i = 0; i < words.Count; i++)
                    {
                        AnswerString += words[i].word_text + " ";
                    }

                    MonoSingletonDontDestroy<GM>.My.GetOrAddComponent<Text>("Text_BookDetal", false).text = AnswerString;

                    // Moves the index to Count + 1, which ends the loop.
                    MonoSingletonDontDestroy<ABCGDM>.My.currentLyricsIndex++;
                    PrepareStop = false;
                }

                yield return null;
            }

            // Reset so that the next playback starts at the first word.
            MonoSingletonDontDestroy<ABCGDM>.My.currentLyricsIndex = 0;
        }

        public void PlayLyrics(List<LyricsWords> words)
        {
            // Started by its string name, because StopCoroutine with a string only stops
            // coroutines started this way.
            StartCoroutine("IPlayLyrics", words);
        }

        public void PauseLyrics()
        {
            // The shared index is left as it is, so PlayLyrics resumes from the current word.
            StopCoroutine("IPlayLyrics");
        }
    }
}
