/*
 * Describes one stretch of samples: where it starts and ends, its index and two counters. It also
 * holds peak and valley values and an interval flag, which the constructor does not set.
 */
namespace DrasaZa.AudioSystem
{
    /// <summary>
    /// 片段数据类
    /// </summary>
    public class SampleFragment
    {
        public float starPoint;
        public float peakValue;
        public float valleyValue;
        public float endPoint;
        public int index;
        public int hits;
        public int count;
        public bool isInterval = false;

        /// <summary>
        /// peakValue and valleyValue are left at zero here, and isInterval at false, until assigned
        /// later.
        /// </summary>
        public SampleFragment(float starPoint, float endPoint, int index, int hits, int count)
        {
            this.starPoint = starPoint;
            this.endPoint = endPoint;
            this.index = index;
            this.hits = hits;
            this.count = count;
        }

    }
}
