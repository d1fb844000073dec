// Stand-in for the Unity engine: AudioClip (PCM samples in memory; decoded from WAV or, through NLayer, MP3)
// and AudioSource (playback position advancing with the simulated time; stops at the clip's end unless loop).
using System;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        public delegate void PCMReaderCallback(float[] data);
        public delegate void PCMSetPositionCallback(int position);

        float[] data;   // interleaved, samples * channels values

        AudioClip() { }

        public int samples { get; private set; }
        public int channels { get; private set; }
        public int frequency { get; private set; }
        public float length => frequency > 0 ? samples / (float)frequency : 0f;

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            Create(name, lengthSamples, channels, frequency, stream, null, null);

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream, PCMReaderCallback pcmreadercallback) =>
            Create(name, lengthSamples, channels, frequency, stream, pcmreadercallback, null);

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream,
            PCMReaderCallback pcmreadercallback, PCMSetPositionCallback pcmsetpositioncallback)
        {
            if (name == null) throw new NullReferenceException();
            if (lengthSamples <= 0) throw new ArgumentException("Length of created clip must be larger than 0");
            if (channels <= 0) throw new ArgumentException("Number of channels in created clip must be greater than 0");
            if (frequency <= 0) throw new ArgumentException("Frequency in created clip must be greater than 0");
            AudioClip clip = new AudioClip { samples = lengthSamples, channels = channels, frequency = frequency, data = new float[(long)lengthSamples * channels] };
            clip.name = name;
            // The stream argument is ignored: the reader callback fills the whole clip at creation
            // here, whereas Unity calls it during playback when stream is true.
            if (pcmreadercallback != null)
            {
                pcmsetpositioncallback?.Invoke(0);
                const int chunk = 4096;
                for (int pos = 0; pos < clip.data.Length; pos += chunk)
                {
                    float[] buf = new float[Math.Min(chunk, clip.data.Length - pos)];
                    pcmreadercallback(buf);
                    Array.Copy(buf, 0, clip.data, pos, buf.Length);
                }
            }
            return clip;
        }

        /// <summary>Fills data with interleaved samples from offsetSamples on, wrapping at the clip's end.</summary>
        public bool GetData(float[] data, int offsetSamples)
        {
            if (data == null || this.data.Length == 0) return false;
            if (offsetSamples < 0 || offsetSamples >= samples) return false;
            int start = offsetSamples * channels;
            for (int i = 0; i < data.Length; i++) data[i] = this.data[(start + i) % this.data.Length];
            return true;
        }

        /// <summary>Writes interleaved samples from offsetSamples on, wrapping at the clip's end.</summary>
        public bool SetData(float[] data, int offsetSamples)
        {
            if (data == null || this.data.Length == 0) return false;
            if (offsetSamples < 0 || offsetSamples >= samples) return false;
            int start = offsetSamples * channels;
            int count = Math.Min(data.Length, this.data.Length);
            for (int i = 0; i < count; i++) this.data[(start + i) % this.data.Length] = data[i];
            return true;
        }

        /// <summary>Decodes WAV (RIFF PCM 8/16/24/32-bit or IEEE float) or MP3 bytes; null when undecodable.</summary>
        internal static AudioClip FromBytes(string name, byte[] bytes)
        {
            if (bytes == null || bytes.Length < 4) return null;
            try
            {
                return IsWav(bytes) ? FromWav(name, bytes) : FromMp3(name, bytes);
            }
            catch (Exception)
            {
                return null;
            }
        }

        static bool IsWav(byte[] b) => b.Length >= 12 && Encoding.ASCII.GetString(b, 0, 4) == "RIFF" && Encoding.ASCII.GetString(b, 8, 4) == "WAVE";

        static AudioClip FromWav(string name, byte[] b)
        {
            int format = 0, ch = 0, rate = 0, bits = 0;
            int p = 12;
            while (p + 8 <= b.Length)
            {
                string id = Encoding.ASCII.GetString(b, p, 4);
                int size = BitConverter.ToInt32(b, p + 4);
                int body = p + 8;
                if (id == "fmt ")
                {
                    format = BitConverter.ToUInt16(b, body);
                    ch = BitConverter.ToUInt16(b, body + 2);
                    rate = BitConverter.ToInt32(b, body + 4);
                    bits = BitConverter.ToUInt16(b, body + 14);
                    if (format == 0xFFFE && size >= 26) format = BitConverter.ToUInt16(b, body + 24); // extensible: sub-format
                }
                else if (id == "data")
                {
                    if (ch <= 0 || rate <= 0 || bits <= 0) return null;
                    int available = b.Length - body;
                    if (size < 0 || size > available) size = available; // header written before the data was complete
                    int bytesPer = bits / 8;
                    int frames = size / (bytesPer * ch);
                    if (frames <= 0) return null;
                    float[] pcm = new float[frames * ch];
                    for (int i = 0; i < pcm.Length; i++)
                    {
                        int o = body + i * bytesPer;
                        if (format == 3 && bits == 32) pcm[i] = BitConverter.ToSingle(b, o);
                        else if (format == 3 && bits == 64) pcm[i] = (float)BitConverter.ToDouble(b, o);
                        else if (format != 1) return null;
                        else if (bits == 8) pcm[i] = (b[o] - 128) / 128f;
                        else if (bits == 16) pcm[i] = BitConverter.ToInt16(b, o) / 32768f;
                        else if (bits == 24) pcm[i] = ((b[o] << 8 | b[o + 1] << 16 | b[o + 2] << 24) >> 8) / 8388608f;
                        else if (bits == 32) pcm[i] = BitConverter.ToInt32(b, o) / 2147483648f;
                        else return null;
                    }
                    return Make(name, pcm, ch, rate);
                }
                p = body + size + (size & 1);
            }
            return null;
        }

        static AudioClip FromMp3(string name, byte[] b)
        {
            bool id3 = b.Length >= 3 && b[0] == 'I' && b[1] == 'D' && b[2] == '3';
            bool sync = b[0] == 0xFF && (b[1] & 0xE0) == 0xE0;
            if (!id3 && !sync) return null;
            using (NLayer.MpegFile mp3 = new NLayer.MpegFile(new MemoryStream(b)))
            {
                int ch = mp3.Channels, rate = mp3.SampleRate;
                if (ch <= 0 || rate <= 0) return null;
                float[] buf = new float[4096 * ch];
                MemoryStream collected = new MemoryStream();
                BinaryWriter w = new BinaryWriter(collected);
                int n;
                while ((n = mp3.ReadSamples(buf, 0, buf.Length)) > 0)
                    for (int i = 0; i < n; i++) w.Write(buf[i]);
                w.Flush();
                byte[] raw = collected.ToArray();
                int frames = raw.Length / 4 / ch;
                if (frames <= 0) return null;
                float[] pcm = new float[frames * ch];
                Buffer.BlockCopy(raw, 0, pcm, 0, pcm.Length * 4);
                return Make(name, pcm, ch, rate);
            }
        }

        static AudioClip Make(string name, float[] pcm, int ch, int rate)
        {
            AudioClip clip = new AudioClip { samples = pcm.Length / ch, channels = ch, frequency = rate, data = pcm };
            clip.name = name ?? "";
            return clip;
        }
    }

    public sealed class AudioSource : Behaviour
    {
        AudioClip clipValue;
        float position;
        bool playing;
        bool paused;
        float volumeValue = 1f;

        public AudioClip clip
        {
            get => clipValue;
            set
            {
                if (ReferenceEquals(clipValue, value)) return;
                Stop();             // a new clip does not carry on the old playback
                clipValue = value;
            }
        }

        public bool loop { get; set; }

        public float volume
        {
            get => volumeValue;
            set => volumeValue = Mathf.Clamp01(value);
        }

        public bool isPlaying => playing && !paused && !IsNull(clipValue);

        /// <summary>Playback position in seconds.</summary>
        public float time
        {
            get => position;
            set
            {
                float len = IsNull(clipValue) ? 0f : clipValue.length;
                position = Mathf.Clamp(value, 0f, len);
            }
        }

        /// <summary>
        /// Only the playing, paused and position state changes; no sound is output, unlike Unity.
        /// </summary>
        public void Play()
        {
            if (IsNull(clipValue)) return;
            if (!isActiveAndEnabledForAudio)
            {
                Debug.LogWarning("Can not play a disabled audio source");
                return;
            }
            if (paused) { paused = false; playing = true; return; }
            if (playing || position >= clipValue.length) position = 0f;
            playing = true;
        }

        public void Pause()
        {
            if (playing) paused = true;
        }

        public void Stop()
        {
            playing = false;
            paused = false;
            position = 0f;
        }

        bool isActiveAndEnabledForAudio => enabled && gameObject != null && gameObject.activeInHierarchy;

        // Called by the engine loop each frame while enabled and active.
        void Update()
        {
            if (!isPlaying) return;
            float len = clipValue.length;
            // Position advances by Time.deltaTime, the simulated frame time, while Unity's
            // playback follows its own audio clock.
            position += Time.deltaTime;
            if (position < len) return;
            if (loop && len > 0f) position %= len;
            else Stop();
        }

        void OnDisable()
        {
            Stop();
        }
    }
}
