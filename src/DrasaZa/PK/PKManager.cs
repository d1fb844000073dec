using DrasaZa.MonoSingleton;
using UnityEngine;

namespace DrasaZa.PK
{
    /// <summary>
    /// PK场景管理: records one player's reading at a time through GARTARIX and keeps each
    /// player's last score.
    /// </summary>
    public class PKManager : MonoSingleton<PKManager>
    {
        /// <summary>
        /// In a single-player PK, taken off the chosen page number to find the sentence read.
        /// </summary>
        public int isChange;

        /// <summary>
        /// 当前录音的玩家, -1 when nobody records.
        /// </summary>
        public int currentPlayer = -1;

        /// <summary>
        /// 每个玩家最后的分数
        /// </summary>
        public int[] scores = new int[2];

        public void ButtonBigenRecord(int playNumber)
        {
            currentPlayer = playNumber;
            GARTARIX.My.StarRecord(null, null);
        }

        public void ButtonStopRecordPK()
        {
            if (currentPlayer < 0)
            {
                return;
            }
            int player = currentPlayer;
            currentPlayer = -1;
            GARTARIX.My.StopRecord(null, null, (isSuccess, score, savePath, e) =>
            {
                if (isSuccess && player < scores.Length)
                {
                    scores[player] = score;
                }
            });
        }

        /// <summary>
        /// The press ended without a release: the recording is dropped.
        /// </summary>
        public void ButtonStopRecordPKDownEnd()
        {
            if (currentPlayer < 0)
            {
                return;
            }
            currentPlayer = -1;
            GARTARIX.My.RecordUnusualEnd(null, null);
        }

        /// <summary>
        /// 结束PK: a recording still running is dropped.
        /// </summary>
        public void TKEnd()
        {
            ButtonStopRecordPKDownEnd();
        }

        /// <summary>
        /// 关闭结果页: the scores are cleared for the next PK.
        /// </summary>
        public void TKResultPageEnd()
        {
            scores = new int[2];
            isChange = 0;
        }
    }
}
