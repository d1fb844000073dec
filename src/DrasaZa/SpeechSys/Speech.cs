/*
 * Wraps a Java speech evaluation engine through Unity's Android bridge and reads back its JSON
 * scoring report. InitSpeech must run first, because it creates the static engine object that
 * every other Speech method calls. SetOnVoiceEvalStopListener then attaches a StopListener, and
 * StartRecordEval and StopRecord drive one recording. When evaluation stops, Java calls back into
 * the StopListener, which parses the report into Record and passes the overall score to the
 * caller's action. The setup methods return status text rather than throwing, and a step label is
 * updated before each call, so a failure message names the step that failed.
 */
namespace DrasaZa.SpeechSys
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    //-----------------------------------------------------
    // json 类
    [Serializable]
    public class RecordScores
    {
        public int pronunciation;
    }
    [Serializable]
    public class RecordWordsItem
    {
        public RecordScores scores;
    }
    [Serializable]
    public class Record
    {
        public int fluency;
        public int integrity;
        public string locale;
        public int overall;
        public int pronunciation;
        public string version;
        public List<RecordWordsItem> words;
    }
    //-----------------------------------------------------
    /// <summary>
    /// 评测结束后的回调
    /// </summary>
    public class StopListener : AndroidJavaProxy
    {
        public Action<int, string, Exception> action;
        public StopListener(AndroidJavaClass androidJavaClass) : base(androidJavaClass)
        {
        }
        /// <summary>
        /// Java reaches this through AndroidJavaProxy, which dispatches by method name, so the name
        /// and parameters must match the Java interface method.
        /// </summary>
        void onVoiceEvalStop(string savePath, string report)
        {
            var overall = 0;
            Exception ex = null;
            try
            {
                overall = JsonUtility.FromJson<Record>(report).overall;
            }
            catch (Exception e)
            {
                ex = e;
            }
            // A zero score becomes 1, so a failed parse, where overall stays 0, is still reported
            // as 1 along with the exception; a report with overall 85 passes 85 and a null
            // exception.
            action?.Invoke(overall == 0 ? 1 : overall, savePath, ex);
        }
    }
    public static class Speech
    {
        private static AndroidJavaObject speech;
        public static string InitSpeech(VoiceEvalTypeEnum voiceEvalTypeEnum = VoiceEvalTypeEnum.EVAL_TYPE_LOCAL_SENT)
        {
            var str = string.Empty;
            try
            {
                str = "找主Class";
                var unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                str = "找主Activity";
                var activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
                str = "找sdk";
                var SDKParam = new AndroidJavaObject("com.tal.ailab.speech.entity.SDKParam", "YOUR_APP_ID", "YOUR_APP_SECRET");
                str = "new";
                // The engine receives the enum member's name as a string, not its numeric value.
                speech = new AndroidJavaObject("com.tal.ailab.speech.TALVoiceEvalEngine", activity, SDKParam, voiceEvalTypeEnum.ToString(), false);
                return str + "成功";
            }
            catch (Exception e)
            {
                return str + ":" + e.Message;
            }
        }
        public static string SetOnVoiceEvalStopListener(out StopListener onVoiceEvalStopListener)
        {
            var str = string.Empty;
            try
            {
                str = "找接口";
                // Written in JNI form: slashes separate packages and $ marks the nested listener
                // interface.
                var TALVoiceEvalEngine = new AndroidJavaClass("com/tal/ailab/speech/TALVoiceEvalEngine$OnVoiceEvalStopListener");
                str = "new接口";
                onVoiceEvalStopListener = new StopListener(TALVoiceEvalEngine);
                str = "传接口";
                speech.Call("setOnVoiceEvalStopListener", onVoiceEvalStopListener);
                return str + ":调取StopListener成功";
            }
            catch (Exception e)
            {
                // An out parameter must be assigned on every path, and null here tells the caller
                // that no listener was attached.
                onVoiceEvalStopListener = null;
                return str + ":调取StopListener失败:" + e.Message;
            }
        }
        public static string StartRecordEval(string spokenText, string filePath)
        {
            try
            {
                speech.Call("startRecordEval", spokenText, filePath);
                return "开始录音成功";
            }
            catch (Exception e)
            {
                return "开始录音失败:" + e.Message;
            }
        }
        public static string StopRecord()
        {
            try
            {
                speech.Call("stopRecord");
                return "结束录音成功";
            }
            catch (Exception e)
            {
                return "结束录音失败:" + e.Message;
            }
        }
        public static bool IsRecording()
        {
            // Unlike the methods above, this and IsAvailable do not catch exceptions, so a failing
            // Java call reaches the caller.
            return speech.Call<bool>("isRecording");
        }
        public static bool IsAvailable()
        {
            return speech.Call<bool>("isAvailable");
        }
    }
}
