/*
 * Holds the thresholds that decide which audio samples count as syllables, plus the score weights
 * and the three similarity results read back through getters. With the parameterless constructor
 * every field keeps the default shown beside it. The eight-argument constructor replaces all
 * thresholds and weights but never touches the similarity fields, which stay at zero in this class
 * until something assigns them. With the defaults, the three weights add up to 50 + 25 + 25 = 100.
 */
namespace DrasaZa.AudioSystem
{
    /// <summary>
    /// 分析精度
    /// </summary>
    public class CompareParamete
    {
        /// <summary>
        /// 过滤斜率小于水平精度的音节
        /// </summary>
        public int horizontaPrecision = 200;
        /// <summary>
        /// 获取音节的垂直精度
        /// </summary>
        public float verticalPrecision = 0.08f;
        /// <summary>
        /// 过滤值小于垂直精度的干扰点
        /// </summary>
        public float clearVerticalPrecision = 0.03f;
        /// <summary>
        /// 获取音节的持续采样条数
        /// </summary>
        public int continuousPrecision = 2;
        /// <summary>
        /// 获取剔除杂音后的连续片段，连续采样小于此值则剔除
        /// </summary>
        public int validDataContinuousPrecision = 2;
        /// <summary>
        /// 音节数量得分比值
        /// </summary>
        public float countFullMark = 50;
        /// <summary>
        /// 峰值得分比值
        /// </summary>
        public float peakValueFullMark = 25;
        /// <summary>
        /// 谷值得分比值
        /// </summary>
        public float valleyValueFullMark = 25;
        /// <summary>
        /// Similarity results for syllable count, peak and valley. They are plain public fields, so
        /// whatever writes them and the getters below always agree.
        /// </summary>
        public float countSimilarity;
        public float peakValueSimilarity;
        public float valleyValueSimilarity;

        /// <summary>
        /// 初始化声音分析精度
        /// </summary>
        public CompareParamete() { }
        /// <summary>
        /// 初始化声音分析精度
        /// </summary>
        public CompareParamete(int horizontaPrecision, float verticalPrecision, float clearVerticalPrecision, int continuousPrecision, int validDataContinuousPrecision, float countFullMark, float peakValueFullMark, float valleyValueFullMark)
        {
            // Every argument is copied as given, with no range checks. A negative precision or
            // weight is stored unchanged.
            this.horizontaPrecision = horizontaPrecision;
            this.verticalPrecision = verticalPrecision;
            this.clearVerticalPrecision = clearVerticalPrecision;
            this.continuousPrecision = continuousPrecision;
            this.validDataContinuousPrecision = validDataContinuousPrecision;
            this.countFullMark = countFullMark;
            this.peakValueFullMark = peakValueFullMark;
            this.valleyValueFullMark = valleyValueFullMark;
        }

        /// <summary>
        /// 获取相似度
        /// </summary>
        /// <returns></returns>
        public float GetCountSimilarity()
        {
            // Returns the stored field and computes nothing, so the value is only as current as
            // the last write to countSimilarity.
            return this.countSimilarity;
        }
        /// <summary>
        /// 获取相似度
        /// </summary>
        /// <returns></returns>
        public float GetPeakValueSimilarity()
        {
            return this.peakValueSimilarity;
        }
        /// <summary>
        /// 获取相似度
        /// </summary>
        /// <returns></returns>
        public float GetValleyValueSimilarity()
        {
            return this.valleyValueSimilarity;
        }
    }
}
