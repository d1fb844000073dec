/*
 * Drives the speech-evaluation recorder for a picture-book page. It also switches the record
 * button sprite and logs analytics events. InitRecord must run before StopRecord, because it is
 * the only place in this class that fills stopListener.
 */
using DrasaZa.SpeechSys;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DrasaZa.TalkingData;
using DrasaZa.MonoSingleton;

namespace DrasaZa.Picture.SpeechSys
{
    public class LogicFunctionDllRecord
    {
        float starTime;
        float endTime;
        public StopListener stopListener;

        public IEnumerator InitRecord()
        {
            // A short wait separates speech initialisation from registering the stop listener.
            string initValue = Speech.InitSpeech(VoiceEvalTypeEnum.EVAL_TYPE_LOCAL_SENT);
            yield return new WaitForSeconds(0.1f);
            string listenerValue = Speech.SetOnVoiceEvalStopListener(out stopListener);
        }
        public void StarRecord(string spokenText, string ﬁlePath)
        {
            // The button shows the recording sprite while recording, and StopRecord switches it
            // back to the idle sprite.
            MonoSingleton<PictureBookManager>.My.recordButton.sprite = MonoSingletonDontDestroy<ABCGDM>.My.recording;
            starTime = Time.time;
            string eRecord = Speech.StartRecordEval(spokenText, ﬁlePath);
        }
        public void StopRecord(System.Action<int, string, System.Exception> action)
        {
            endTime = Time.time;
            MonoSingleton<PictureBookManager>.My.recordButton.sprite = MonoSingletonDontDestroy<ABCGDM>.My.record;
            // The caller's callback is stored on the listener before the stop is requested, so it
            // is in place when the stop is handled.
            stopListener.action = action;
            string eRecord = Speech.StopRecord();
        }
        /// <summary>
        /// Chooses the analytics label from context. The "ReadWords" scene logs a plain record
        /// event, and other scenes log a single or double variant depending on isSinglePK.
        /// </summary>
        public void IsSuccessRecord()
        {
            if (SceneManager.GetActiveScene().name == "ReadWords")
            {
                TalkingDataPlugin.TrackEventWithLabel("TDEvent_book_record", "default");
            }
            else
            {
                if (MonoSingletonDontDestroy<ABCGDM>.My.isSinglePK)
                    TalkingDataPlugin.TrackEventWithLabel("TDEvent_book_singleRecord", "default");
                else
                    TalkingDataPlugin.TrackEventWithLabel("TDEvent_book_doubleRecord", "default");
            }
        }
    }
}
