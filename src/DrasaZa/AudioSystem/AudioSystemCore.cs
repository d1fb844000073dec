/*
 * Analyses and stores recorded audio. Clip samples are cut into fixed-width fragments, each
 * holding a peak, a valley and a silence flag (GetSampleFragments), and the fragments are grouped
 * into waves (GetWaves). Raw samples, fragments or waves from two recordings are then scored with
 * GlobalFunctionStatic.ValueSimilarity. Saving converts a clip to 16-bit PCM, writes it after a
 * 44-byte placeholder and back-fills the WAV header once the length is known; GetBytes runs that
 * path on a temporary file to get the PCM bytes in memory. TrimSilence rebuilds a clip without its
 * quiet ends.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using System.IO;
namespace DrasaZa.AudioSystem
{
    /// <summary>
    /// 音频系统核心类
    /// 音频存储问题：
    /// 1、靜態音頻與動態音频的比較
    /// 2、模糊音频比较
    /// AudioSystemCore.cs
    /// 未考量情況:
    /// 1、重複音質
    /// 2、降音質聽不懂
    /// 3、延遲
    /// 4、雜音抵禦
    /// </summary>
    public class AudioSystemCore
    {
        /// <summary>
        /// Save declares a local array of the same name, so saving does not fill this field.
        /// </summary>
        public byte[] bytes;
        #region 录音获取样本核心类
        /// <summary>
        ///  静默值 代表 样本低于设定标点
        /// </summary>
        /// <returns></returns>
        public List<float> GetEffectiveSamples(AudioClip audio, float clearVerticalPrecision, int horizontaPrecision)
        {
            // GetData returns channels interleaved, so the buffer holds samples × channels floats
            // and the blocks below span channels.
            float[] samples = new float[audio.samples * audio.channels];
            audio.GetData(samples, 0);

            List<float> effectiveSamples = new List<float>();       // 有效音频样本集
            // Block length. horizontaPrecision must be at least 1 and no greater than the sample
            // count, since a zero size would leave i unchanged in the loop.
            int size = samples.Length / horizontaPrecision;
            // With 1000 samples and size 100, blocks start at 0 through 900; a remainder forms a
            // shorter last block.
            for (int i = 0; i < samples.Length; i = i + size)
            {

                bool isValid = false;
                for (int j = i; j < size + i && j < samples.Length; j++)
                {
                    // A block counts as effective once any sample leaves the band
                    // (-clearVerticalPrecision, clearVerticalPrecision); values exactly on the
                    // bound do not count.
                    if (samples[j] > clearVerticalPrecision || samples[j] < -clearVerticalPrecision)
                    {
                        isValid = true;
                        break;
                    }
                }

                if (isValid)
                {
                    // The whole block is kept, quiet samples included, so the result joins entire
                    // loud blocks in their original order.
                    for (int j = i; j < size + i && j < samples.Length; j++)
                    {
                        effectiveSamples.Add(samples[j]);
                    }
                }

            }

            return effectiveSamples;
        }
        /// <summary>
        /// 获取音频样本碎片（第一阶段：去除静音和低于垂直标点的声音碎片）
        /// 音频样本碎片字符结构：
        ///     左侧为峰值
        ///     右侧为谷值
        /// </summary>
        /// <param name="horizontaPrecision">水平精度:用于规定精度</param>
        /// <param name="verticalPrecision">垂直精度,用于规定声量精度</param>
        /// <returns></returns>
        public List<SampleFragment> GetSampleFragments(float[] samples, int horizontaPrecision, float verticalPrecision)
        {

            int contingentCount = samples.Length / horizontaPrecision;  // 单位滑块的样本量 e.g.10（内存值）/ 5（精度控制）= 2（每个滑块的内存值）
            List<SampleFragment> sampleFragments = new List<SampleFragment>();
            // Exactly horizontaPrecision fragments are produced, and samples past contingentCount
            // × horizontaPrecision are never examined. For example, 10 samples at precision 3 give
            // [0,3), [3,6) and [6,9), and sample 9 is skipped.
            for (int i = 1; i <= horizontaPrecision; i++)
            {
                // 获取滑块左右边界
                int left = contingentCount * (i - 1);
                int right = contingentCount * i;

                // 计算滑块样本值
                SampleFragment frag = new SampleFragment(left, right, i, contingentCount, horizontaPrecision);
                for (int j = left; j < right; j++)
                {
                    // Peak and valley start from whatever the SampleFragment constructor sets and
                    // are widened by each sample in [left, right).
                    if (frag.peakValue < samples[j])
                    {
                        frag.peakValue = samples[j];
                    }
                    if (frag.valleyValue > samples[j])
                    {
                        frag.valleyValue = samples[j];
                    }
                }

                // 判斷是否為靜音
                if (frag.peakValue < verticalPrecision && frag.valleyValue > -verticalPrecision)
                {
                    // Silent means every sample of the fragment stayed strictly inside
                    // ±verticalPrecision.
                    frag.isInterval = true;
                }

                // 保存滑块值
                sampleFragments.Add(frag);
            }
            return sampleFragments;
        }
        /// <summary>
        /// 获取音频样本波段（第二阶段，去除连续出现的音频碎片事件）
        /// </summary>
        /// <param name="continuousPrecision"></param>
        /// <returns></returns>
        public List<Wave> GetWaves(List<SampleFragment> sampleFragments, int continuousPrecision, int validDataContinuousPrecision)
        {
            List<Wave> waves = new List<Wave>();

            // 判斷
            bool isSave = false; // 是否保存
            int count = 0;
            List<SampleFragment> waveSample = new List<SampleFragment>();
            int start = -1, end = 0;  // 滑块开始的音频碎片索引
            // Counts silent fragments across overlapping windows and is reset only when it reaches
            // continuousPrecision, not at each new window.
            int intervalCount = 0; // 間隔訊息計數器

            // 校验:是否遇到一连串的连续音频，若出现连续音频碎片事件则不保存
            for (int i = 0; i < sampleFragments.Count - continuousPrecision; i++)
            {
                // 校验是否连续音频
                bool isValid = true;
                // Window of continuousPrecision fragments starting at i. The outer loop stops
                // continuousPrecision short of the end, so the last window starts at Count -
                // continuousPrecision - 1.
                for (int j = i; j < i + continuousPrecision; j++)
                {
                    if (sampleFragments[j].isInterval)
                    {
                        intervalCount++;
                        if (intervalCount >= continuousPrecision)
                        {
                            isValid = false;
                            intervalCount = 0;
                        }
                    }
                    else
                    {
                        // start and end hold the first and last non-silent fragment indices seen
                        // since the last save, and become the Wave's bounds.
                        if (start == -1)
                        {
                            start = j;
                        }
                        end = j;
                    }
                }

                // 连续时不作记录 非连续时保存
                if (isValid)
                {
                    // Only the window's first fragment is appended, so each valid window adds one
                    // fragment to the current run.
                    waveSample.Add(sampleFragments[i]);
                    count++;
                }
                else
                {
                    // A window that pushes the silent count to the limit closes the current run.
                    isSave = true;
                }

                // 保存波段
                if (isSave)
                {
                    // Runs shorter than validDataContinuousPrecision fragments are dropped, but
                    // the run state is reset either way. A run still open when the loop ends never
                    // becomes a Wave.
                    if (waveSample.Count >= validDataContinuousPrecision)
                    {
                        Wave wave = new Wave(start, end, count, waveSample);
                        waves.Add(wave);
                    }

                    count = 0;
                    isSave = false;
                    start = -1;
                    end = 0;
                    waveSample.Clear();
                }
            }



            return waves;
        }
        #endregion
        #region 比较录音数据
        /// <summary>
        /// 比较两样本波段相似性
        /// </summary>
        /// <param name="waves1"></param>
        /// <param name="waves2"></param>
        /// <param name="waveCountSimilarity"></param>
        /// <param name="wavePeakValueSimilarity"></param>
        /// <param name="waveValleyValueSimilarity"></param>
        public void CompareWaves(List<Wave> waves1, List<Wave> waves2, out float waveCountSimilarity, out float wavePeakValueSimilarity, out float waveValleyValueSimilarity)
        {
            // A null list on either side yields zero for all three scores.
            if (waves1 == null || waves2 == null)
            {
                waveCountSimilarity = 0;
                wavePeakValueSimilarity = 0;
                waveValleyValueSimilarity = 0;
                return;
            }
            waveCountSimilarity = GlobalFunctionStatic.ValueSimilarity(waves1.Count, waves2.Count);

            List<float> peakValues1 = new List<float>(waves1.Count);
            List<float> valleyValue1 = new List<float>(waves1.Count);
            List<float> peakValues2 = new List<float>(waves2.Count);
            List<float> valleyValue2 = new List<float>(waves1.Count);

            // 获取峰值与谷值的集合
            for (int i = 0; i < waves1.Count; i++)
            {
                // Only each wave's peak and valley feed the value scores; its indices and fragment
                // list are not compared.
                peakValues1.Add(waves1[i].peakValue);
                valleyValue1.Add(waves1[i].valleyValue);
            }
            for (int i = 0; i < waves2.Count; i++)
            {
                peakValues2.Add(waves2[i].peakValue);
                valleyValue2.Add(waves2[i].valleyValue);
            }

            // 比较波段内较具代表性的值
            wavePeakValueSimilarity = GlobalFunctionStatic.ValueSimilarity(peakValues1.ToArray(), peakValues2.ToArray());
            waveValleyValueSimilarity = GlobalFunctionStatic.ValueSimilarity(valleyValue1.ToArray(), valleyValue2.ToArray());
        }
        /// <summary>
        /// 比较两样本碎片相似性
        /// </summary>
        /// <param name="samplesFragment1"></param>
        /// <param name="samplesFragment2"></param>
        /// <param name="samplesFragmentCountSimilarity"></param>
        /// <param name="samplesFragmentPeakValueSimilarity"></param>
        /// <param name="samplesFragmentValleyValueSimilarity"></param>
        public void CompareSampleFragment(List<SampleFragment> samplesFragment1, List<SampleFragment> samplesFragment2, out float samplesFragmentCountSimilarity, out float samplesFragmentPeakValueSimilarity, out float samplesFragmentValleyValueSimilarity)
        {
            // Applies the same scoring as CompareWaves to fragments but has no null check, so both
            // lists must be non-null.
            samplesFragmentCountSimilarity = GlobalFunctionStatic.ValueSimilarity(samplesFragment1.Count, samplesFragment2.Count);

            List<float> peakValues1 = new List<float>(samplesFragment1.Count);
            List<float> peakValues2 = new List<float>(samplesFragment2.Count);
            List<float> valleyValue1 = new List<float>(samplesFragment1.Count);
            List<float> valleyValue2 = new List<float>(samplesFragment2.Count);

            // 获取峰值与谷值的集合
            for (int i = 0; i < samplesFragment1.Count; i++)
            {
                peakValues1.Add(samplesFragment1[i].peakValue);
                valleyValue1.Add(samplesFragment1[i].valleyValue);
            }
            for (int i = 0; i < samplesFragment2.Count; i++)
            {
                peakValues2.Add(samplesFragment2[i].peakValue);
                valleyValue2.Add(samplesFragment2[i].valleyValue);
            }

            // 比较波段值相似性
            samplesFragmentPeakValueSimilarity = GlobalFunctionStatic.ValueSimilarity(peakValues1.ToArray(), peakValues2.ToArray());
            samplesFragmentValleyValueSimilarity = GlobalFunctionStatic.ValueSimilarity(valleyValue1.ToArray(), valleyValue2.ToArray());
        }
        /// <summary>
        /// 比较两样本值相似性
        /// </summary>
        /// <param name="samples1"></param>
        /// <param name="samples2"></param>
        /// <param name="samplesCountSimilarity"></param>
        /// <param name="samplesValueSimilarity"></param>
        public void CompareSamples(float[] samples1, float[] samples2, out float samplesCountSimilarity, out float samplesValueSimilarity)
        {
            // Both arrays must be non-null; length and content are scored separately.
            samplesCountSimilarity = GlobalFunctionStatic.ValueSimilarity(samples1.Length, samples2.Length);
            samplesValueSimilarity = GlobalFunctionStatic.ValueSimilarity(samples1, samples2);
        }

        #endregion
        #region 关于保存
        /// <summary>Audio保存并返回byte</summary>
        /// <param name="savePathInPersistentPath">存储地方他仁</param>
        /// <param name="clip">要存储的AudioClip </param>
        public SaveAudioData Save(string savePathInPersistentPath, AudioClip clip)
        {
            // Returns null, writing nothing, unless the path ends in ".wav" and a clip is given.
            if (!savePathInPersistentPath.EndsWith(".wav"))
            {
                return null;
            }
            if (clip == null)
            {
                return null;
            }

            string refPath = GlobalFunctionStatic.GetReadAndWritePathInRunTime(savePathInPersistentPath);
            // Creates any missing folders for the resolved path so the FileStream can open.
            Directory.CreateDirectory(Path.GetDirectoryName(refPath));
            byte[] bytes = null;
            // Data is written first and the header last, because the header fields come from the
            // final stream length; the using block closes the file.
            using (var fileStream = CreateEmpty(refPath)) // 缓存为 目录/.wav
            {
                bytes = ConvertAndWrite(fileStream, clip);
                WriteHeader(fileStream, clip.frequency, clip.channels, clip.samples);// 加上wav头
            }

            // The returned bytes are the PCM data only, without the 44-byte header.
            SaveAudioData saveAudioData = new SaveAudioData(bytes, clip.frequency, clip.channels, clip.samples);
            return saveAudioData;
        }

        /// <summary>
        /// 給予wav檔案加檔案頭
        /// </summary>
        /// <param name="fileStream"></param>
        /// <param name="audioFrequency">音頻頻率值</param>
        /// <param name="audioChannels">音頻聲道數</param>
        /// <param name="audioSamples">音頻效果樣本量</param>
        private void WriteHeader(FileStream fileStream, int audioFrequency, int audioChannels, int audioSamples)
        {
            int hz = audioFrequency;
            int channels = audioChannels;

            // Rewinds over the 44 placeholder bytes left by CreateEmpty and overwrites them in
            // place.
            fileStream.Seek(0, SeekOrigin.Begin);

            // RIFF区块
            byte[] riff = System.Text.Encoding.UTF8.GetBytes("RIFF");
            fileStream.Write(riff, 0, 4);
            // GetBytes(long) yields eight bytes and only the first four are written, which are the
            // low-order bytes on little-endian platforms. For one second of 44100 Hz mono, 88200
            // data bytes make an 88244-byte file and a chunk size of 88236.
            byte[] chunkSize = BitConverter.GetBytes(fileStream.Length - 8);
            fileStream.Write(chunkSize, 0, 4);
            byte[] wave = System.Text.Encoding.UTF8.GetBytes("WAVE");
            fileStream.Write(wave, 0, 4);

            // fmt子块
            byte[] fmt = System.Text.Encoding.UTF8.GetBytes("fmt ");
            fileStream.Write(fmt, 0, 4);
            byte[] subChunk1 = BitConverter.GetBytes(16);
            fileStream.Write(subChunk1, 0, 4);
            UInt16 two = 2;
            UInt16 one = 1;

            byte[] audioFormat = BitConverter.GetBytes(one);
            fileStream.Write(audioFormat, 0, 2);
            // channels is an int, so the first two of its four encoded bytes fill the 16-bit
            // field.
            byte[] numChannels = BitConverter.GetBytes(channels);
            fileStream.Write(numChannels, 0, 2);
            byte[] sampleRate = BitConverter.GetBytes(hz);
            fileStream.Write(sampleRate, 0, 4);
            // Bytes per second for 16-bit samples, e.g. 44100 Hz stereo gives 44100 × 2 × 2 =
            // 176400; blockAlign is bytes per frame, 4 for stereo.
            byte[] byteRate = BitConverter.GetBytes(hz * channels * two);
            fileStream.Write(byteRate, 0, 4);
            UInt16 blockAlign = (ushort)(channels * two);
            fileStream.Write(BitConverter.GetBytes(blockAlign), 0, 2);
            UInt16 bps = 16;
            byte[] bitsPerSample = BitConverter.GetBytes(bps);
            fileStream.Write(bitsPerSample, 0, 2);

            // data子块
            byte[] datastring = System.Text.Encoding.UTF8.GetBytes("data");
            fileStream.Write(datastring, 0, 4);

            // Data size is the stream length minus the 44-byte header, so the audioSamples
            // parameter does not affect the header.
            byte[] subChunk2 = BitConverter.GetBytes(fileStream.Length - 44);
            fileStream.Write(subChunk2, 0, 4);
        }

        /// <summary>
        /// Audio保存并返回byte
        /// </summary>
        /// <param name="savePathInPersistentPath"></param>
        /// <param name="saveAudioData"></param>
        /// <returns></returns>
        public bool Save(string savePathInPersistentPath, SaveAudioData saveAudioData)
        {
            if (!savePathInPersistentPath.EndsWith(".wav"))
            {
                return false;
            }
            // Rejects a missing or empty PCM buffer; the path must end in ".wav" as in the other
            // overload.
            if (saveAudioData.bytes == null || saveAudioData.bytes.Length <= 0)
            {
                return false;
            }

            string refPath = GlobalFunctionStatic.GetReadAndWritePathInRunTime(savePathInPersistentPath);

            Directory.CreateDirectory(Path.GetDirectoryName(refPath));
            using (var fileStream = CreateEmpty(refPath))
            {
                // bytes are expected to be headerless 16-bit PCM such as Save(path, clip) returns.
                // They go after the placeholder, and the header is filled in afterwards.
                fileStream.Write(saveAudioData.bytes, 0, saveAudioData.bytes.Length);
                WriteHeader(fileStream, saveAudioData.audioFrequency, saveAudioData.audioChannels, saveAudioData.bytes.Length);
            }


            return true;
        }

        /// <summary>
        /// 轉成音頻資料片
        /// </summary>
        /// <param name="clip"></param>
        /// <returns></returns>
        public SaveAudioData GetBytes(AudioClip clip)
        {
            // Writes to a fixed temporary path under the read-write location, then deletes the
            // file and keeps only the in-memory data; a null clip gives null.
            SaveAudioData data = Save("audioMid/audioMid.wav", clip);
            File.Delete(GlobalFunctionStatic.GetReadAndWritePathInRunTime("audioMid/audioMid.wav"));
            return data;

        }
        #endregion
        #region 去除静音
        public AudioClip TrimSilence(AudioClip clip, float min)
        {
            float[] samples = new float[clip.samples * clip.channels];
            clip.GetData(samples, 0);
            return TrimSilence(new List<float>(samples), min, clip.channels, clip.frequency);
        }
        public AudioClip TrimSilence(List<float> samples, float min, int channels, int hz)
        {
            return TrimSilence(samples, min, channels, hz, false, false);
        }
        public AudioClip TrimSilence(List<float> samples, float min, int channels, int hz, bool _3D, bool stream)
        {
            int i = 0;
            // Finds the first sample whose magnitude exceeds min and drops everything before it;
            // if none does, i equals Count and the list becomes empty.
            for (i = 0; i < samples.Count; i++)
            {
                if (Mathf.Abs(samples[i]) > min)
                {
                    break;
                }
            }
            samples.RemoveRange(0, i);
            i = samples.Count - 1;
            // Scans back for the last loud sample and drops the tail after it. With min 0.1, [0,
            // 0, 0.5, 0.2, 0, 0] becomes [0.5, 0.2, 0, 0] and then [0.5, 0.2].
            for (; i > 0; i--)
            {
                if (Mathf.Abs(samples[i]) > min)
                {
                    break;
                }
            }
            samples.RemoveRange(i + 1, samples.Count - i - 1);
            // Length is given per channel, so the trimmed count is divided by channels; the _3D
            // flag is not used here.
            AudioClip clip = AudioClip.Create("TempClip", samples.Count / channels, channels, hz, stream, null);
            clip.SetData(samples.ToArray(), 0);
            return clip;
        }
        #endregion

        #region 工具函数

        //用FileMode.Create模式创建一个空的文件  
        const int HEADER_SIZE = 44;
        private FileStream CreateEmpty(string filepath)
        {

            // FileMode.Create replaces any existing file. The caller owns and must dispose the
            // returned stream, which is positioned just after the header space.
            FileStream fileStream = new FileStream(filepath, FileMode.Create);
            byte emptyByte = new byte();

            for (int i = 0; i < HEADER_SIZE; i++)//预留文件头的位置  
            {
                fileStream.WriteByte(emptyByte);
            }

            return fileStream;
        }

        private byte[] ConvertAndWrite(FileStream fileStream, AudioClip clip)
        {
            float[] samples = new float[clip.samples * clip.channels];
            clip.GetData(samples, 0);
            Int16[] intData = new Int16[samples.Length];
            //converting in 2 float[] steps to Int16[], //then Int16[] to Byte[]  
            Byte[] bytesData = new Byte[samples.Length * 2];
            //bytesData array is twice the size of dataSource array because //a float converted in Int16 is 2 bytes.  
            int rescaleFactor = 32767; //to convert float to Int16  
            for (int i = 0; i < samples.Length; i++)
            {
                // The cast truncates toward zero, e.g. 0.5 × 32767 = 16383.5 becomes 16383, and
                // 1.0 becomes 32767.
                intData[i] = (short)(samples[i] * rescaleFactor);
                Byte[] byteArr = new Byte[2];
                byteArr = BitConverter.GetBytes(intData[i]);
                // Sample i occupies bytes i*2 and i*2+1, in machine byte order.
                byteArr.CopyTo(bytesData, i * 2);
            }
            fileStream.Write(bytesData, 0, bytesData.Length);

            return bytesData;
        }

        /// <summary>
        /// 將byte資料撈出
        /// </summary>
        /// <param name="bytes"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        public byte[] Get(byte[] bytes, int index)
        {
            List<byte> repBytes = new List<byte>();

            // Copies the first index bytes; index must not exceed bytes.Length. For example,
            // Get({1,2,3,4}, 2) returns {1,2}.
            for (int i = 0; i < index; i++)
            {
                repBytes.Add(bytes[i]);
            }
            return repBytes.ToArray();
        }

        #endregion
    }
}
