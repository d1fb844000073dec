/*
 * Highlights the word being spoken in the book text in step with the narration audio. IPlayLyrics
 * runs once per frame. It compares each word's cue_start_ms with the audio playback time and
 * rewrites the "Text_BookDetal" text with the current word in red. The word position lives in the
 * shared ABCGDM.currentLyricsIndex rather than in this component. Stopping the coroutine therefore
 * keeps the position, while a normal finish resets it to 0.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using DrasaZa.MonoSingleton;

namespace DrasaZa.Picture
{
    public class UIFunctionLyrics : MonoBehaviour
    {
        public GetterEnum getterEnum;
        public bool isAnswer;
        public int answerNumber;
        public static bool ChangeColor = false;
        /// <summary>
        /// This flag is set once every word has been shown and the audio has stopped, and it
        /// triggers the final pass that removes the highlight.
        /// </summary>
        private bool PrepareStop;
        /// <summary>
        /// These are rich-text colour tags placed around the highlighted word.
        /// </summary>
        string[] ShowCurrent = new string[] { "<color=#DB0000FF>", "</color>" };
        private AudioSource audioS;
        string AnswerString;
        
        public IEnumerator IPlayLyrics(List<LyricsWords> words)
        {
            // The loop runs one step past the last word (index == Count) so the closing plain-text
            // pass can happen. That pass pushes the index to Count + 1 and ends the loop.
            while (MonoSingletonDontDestroy<ABCGDM>.My.currentLyricsIndex <= words.Count)
            {
                if(MonoSingletonDontDestroy<ABCGDM>.My.currentLyricsIndex == words.Count && !MonoSingleton<PictureBookManager>.My.audioPlayerSign.isPlaying)
                {
                    PrepareStop = true;
                }

                if (words != null && MonoSingletonDontDestroy<ABCGDM>.My.currentLyricsIndex < words.Count)
                {
                    // A word with no cue time means the timing data cannot be used. In that case
                    // the first section of the chosen page is shown with its line breaks removed,
                    // and the loop ends.
                    if (string.IsNullOrEmpty(words[MonoSingletonDontDestroy<ABCGDM>.My.currentLyricsIndex].cue_start_ms))
                    {
                        MonoSingletonDontDestroy<GM>.My.GetOrAddComponent<Text>("Text_BookDetal").text = MonoSingleton<PictureBookManager>.My.lyricsRoot.pages[MonoSingletonDontDestroy<ABCGDM>.My.CurrentChooseNumber].sections[0].text.Replace("\r", string.Empty).Replace("\r\n", string.Empty).Replace("\n", string.Empty);
                        break;
                    }
                    // Audio time is in seconds and cues are in milliseconds. At 1.2s the
                    // comparison value is 1200, so a word cued at "1150" becomes highlighted. At
                    // most one word advances per frame.
                    if (float.Parse(words[MonoSingletonDontDestroy<ABCGDM>.My.currentLyricsIndex].cue_start_ms) < MonoSingleton<PictureBookManager>.My.audioPlayerSign.audioSource.time * 1000)
                    {
                        AnswerString = string.Empty;
                        for (int index = 0; index < words.Count; index++)
                        {
                            if (index == MonoSingletonDontDestroy<ABCGDM>.My.currentLyricsIndex)
                            {
                                AnswerString += ShowCurrent[0] + words[index].word_text + ShowCurrent[1] + " ";
                            }
                            else
                            {
                                AnswerString += words[index].word_text + " ";
                            }
                        }
                        MonoSingletonDontDestroy<ABCGDM>.My.currentLyricsIndex++;
                        MonoSingletonDontDestroy<GM>.My.GetOrAddComponent<Text>("Text_BookDetal").text = AnswerString;
                    }
                }
                else
                {
                    if(PrepareStop)
                    {
                        AnswerString = string.Empty;
                        for (int index = 0; index < words.Count; index++)
                        {
                            AnswerString += words[index].word_text + " ";
                        }
                        MonoSingletonDontDestroy<GM>.My.GetOrAddComponent<Text>("Text_BookDetal").text = AnswerString;
                        MonoSingletonDontDestroy<ABCGDM>.My.currentLyricsIndex++;
                        PrepareStop = false;
                    }
                }
                yield return null;
            }
            MonoSingletonDontDestroy<ABCGDM>.My.currentLyricsIndex = 0;
        }

        
        public void PlayLyrics(List<LyricsWords> words)
        {
            // The coroutine is started by name so that PauseLyrics can stop it by the same name.
            StartCoroutine("IPlayLyrics",words);
        }

        public void PauseLyrics()
        {
            StopCoroutine("IPlayLyrics");
        }
    }
}
