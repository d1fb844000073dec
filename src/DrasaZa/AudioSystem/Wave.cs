/*
 * Summarises a run of fragments as one wave. It keeps the start and end, the span, the highest
 * fragment peak and the lowest fragment valley, and its own list of the fragments.
 */
using System.Collections.Generic;

namespace DrasaZa.AudioSystem
{
    /// <summary>
    /// 获取音节的最大峰值和最大谷值
    /// </summary>
    public class Wave
    {
        public float starIndex;
        public float peakValue;
        public float valleyValue;
        public float endIndex;
        public int span;
        List<SampleFragment> waveformDataList = new List<SampleFragment>();
        public Wave(float starIndex, float endIndex, int span, List<SampleFragment> waveformDataList)
        {
            this.starIndex = starIndex;
            this.endIndex = endIndex;
            this.span = span;
            for (int i = 0; i < waveformDataList.Count; i++)
            {
                // peakValue and valleyValue start at 0, so the result is bounded by zero. Peaks
                // 0.3 and 0.5 give 0.5, and valleys -0.2 and -0.4 give -0.4. If every valley is
                // positive, valleyValue stays 0.
                if (this.peakValue < waveformDataList[i].peakValue)
                    this.peakValue = waveformDataList[i].peakValue;
                if (this.valleyValue > waveformDataList[i].valleyValue)
                    this.valleyValue = waveformDataList[i].valleyValue;
                // Entries are added to this instance's own list, so later changes to the caller's
                // list do not affect it. The fragment objects themselves are still shared.
                this.waveformDataList.Add(waveformDataList[i]);
            }
        }
    }
}
