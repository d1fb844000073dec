// Stand-in for the TAL speech-evaluation Android SDK (com.tal.ailab.speech.*), reached by name
// through AndroidJavaObject. While started it "records" simulated time; stopRecord writes a silent
// WAV of that length at the given path and reports onVoiceEvalStop(savePath, reportJson) to the
// listener proxy. The report's overall score is the share of the sentence's words found in the
// spoken text (setting STANDIN_SPOKEN_TEXT, or TalVoiceEvalEngine.SpokenText set by a test).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace AndroidStandIns
{
    [JavaClass("com.tal.ailab.speech.entity.SDKParam")]
    public sealed class SDKParam
    {
        internal readonly string AppId;
        internal readonly string Secret;

        public SDKParam(string appId, string secret)
        {
            AppId = appId;
            Secret = secret;
        }
    }

    [JavaClass("com.tal.ailab.speech.TALVoiceEvalEngine")]
    public sealed class TalVoiceEvalEngine
    {
        /// <summary>The Java listener interface; a C# AndroidJavaProxy implements it.</summary>
        [JavaClass("com.tal.ailab.speech.TALVoiceEvalEngine$OnVoiceEvalStopListener")]
        public sealed class OnVoiceEvalStopListener
        {
        }

        internal const int SampleRate = 16000;

        /// <summary>Test hook: what the child "says" (overrides STANDIN_SPOKEN_TEXT when not null).</summary>
        internal static string SpokenText { get; set; }

        private AndroidJavaProxy listener;
        private bool recording;
        private float startTime;
        private string sentence;
        private string filePath;

        public TalVoiceEvalEngine(object context, object param, string evalType, bool debug)
        {
        }

        public void setOnVoiceEvalStopListener(AndroidJavaProxy listener)
        {
            this.listener = listener;
        }

        public void startRecordEval(string spokenText, string filePath)
        {
            sentence = spokenText;
            this.filePath = filePath;
            startTime = Time.realtimeSinceStartup;
            recording = true;
        }

        public void stopRecord()
        {
            if (!recording)
                return;
            recording = false;
            float seconds = Math.Max(0f, Time.realtimeSinceStartup - startTime);
            WriteSilentWav(filePath, (int)Math.Round(seconds * SampleRate));
            string report = BuildReport(sentence, SpokenText ?? Environment.GetEnvironmentVariable("STANDIN_SPOKEN_TEXT"));
            if (listener == null)
                return;
            try
            {
                listener.Invoke("onVoiceEvalStop", new object[] { filePath, report });
            }
            catch (Exception e)
            {
                // On a device the callback runs on a Java thread; its failure does not reach stopRecord's caller.
                Debug.LogError("onVoiceEvalStop failed: " + e);
            }
        }

        public bool isRecording() { return recording; }

        public bool isAvailable() { return true; }

        internal static List<string> Words(string text)
        {
            if (string.IsNullOrEmpty(text))
                return new List<string>();
            var sb = new StringBuilder(text.Length);
            foreach (char c in text.ToLowerInvariant())
            {
                if (c == '\'' || c == '\u2019') continue; // "don't" == "dont"
                sb.Append(char.IsLetterOrDigit(c) ? c : ' ');
            }
            return sb.ToString().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).ToList();
        }

        /// <summary>The evaluation report in the SDK's JSON shape (overall, per-word scores, ...).</summary>
        internal static string BuildReport(string sentence, string spoken)
        {
            var spokenLeft = Words(spoken);
            var words = new JArray();
            int found = 0;
            foreach (var word in Words(sentence))
            {
                // Each spoken word matches at most one word of the sentence.
                bool hit = spokenLeft.Remove(word);
                if (hit)
                    found++;
                words.Add(new JObject
                {
                    ["word"] = word,
                    ["scores"] = new JObject { ["pronunciation"] = hit ? 100 : 0 },
                });
            }
            int total = words.Count;
            int overall = total == 0 ? 0 : (int)Math.Round(100.0 * found / total, MidpointRounding.AwayFromZero);
            var report = new JObject
            {
                ["fluency"] = overall,
                ["integrity"] = overall,
                ["locale"] = "en",
                ["overall"] = overall,
                ["pronunciation"] = overall,
                ["version"] = "standin",
                ["words"] = words,
            };
            return report.ToString(Newtonsoft.Json.Formatting.None);
        }

        /// <summary>PCM16 mono 16 kHz WAV of the given number of silent samples.</summary>
        internal static void WriteSilentWav(string path, int samples)
        {
            string dir = Path.GetDirectoryName(path);
            if (!string.IsNullOrEmpty(dir))
                Directory.CreateDirectory(dir);
            int dataBytes = samples * 2;
            using (var w = new BinaryWriter(File.Create(path)))
            {
                w.Write(Encoding.ASCII.GetBytes("RIFF"));
                w.Write(36 + dataBytes);
                w.Write(Encoding.ASCII.GetBytes("WAVE"));
                w.Write(Encoding.ASCII.GetBytes("fmt "));
                w.Write(16);
                w.Write((short)1);              // PCM
                w.Write((short)1);              // mono
                w.Write(SampleRate);
                w.Write(SampleRate * 2);        // byte rate
                w.Write((short)2);              // block align
                w.Write((short)16);             // bits per sample
                w.Write(Encoding.ASCII.GetBytes("data"));
                w.Write(dataBytes);
                w.Write(new byte[dataBytes]);
            }
        }
    }
}
