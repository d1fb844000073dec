/*
 * Wraps raw audio bytes together with the frequency, channel count and sample count needed to
 * interpret them.
 */
using System;

namespace DrasaZa.AudioSystem
{
    /// <summary>
    /// 声音数据，来自WAVData类
    /// </summary>
    public class SaveAudioData
    {
        public byte[] bytes;
        public Int32 audioFrequency;
        public Int32 audioChannels;
        public Int32 audioSamples;

        public SaveAudioData(byte[] bytes)
        {
            this.bytes = bytes;
            // The one-argument form assumes 44100 Hz mono and sets the sample count to the byte
            // length. For example, 88200 bytes gives audioSamples = 88200.
            this.audioFrequency = 44100;
            this.audioChannels = 1;
            this.audioSamples = bytes.Length;
        }
        public SaveAudioData(byte[] bytes, Int32 audioFrequency, Int32 audioChannels, Int32 audioSamples)
        {
            this.bytes = bytes;
            this.audioFrequency = audioFrequency;
            this.audioChannels = audioChannels;
            this.audioSamples = audioSamples;
        }
    }
}
