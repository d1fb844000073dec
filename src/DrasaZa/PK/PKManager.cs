using DrasaZa.MonoSingleton;
using DrasaZa.TalkingData;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace DrasaZa.PK
{
    /// <summary>
    /// PK场景管理: the players read the book's pages in turn (double PK: player 0 page 1, player 1
    /// page 2, and so on; single PK: player 0 every page). Each score is kept per player in
    /// ABCGDM.currentGetPkScore; after the last page the result page opens and the page scores
    /// are posted to score/pk-add.
    /// </summary>
    public class PKManager : MonoSingleton<PKManager>
    {
        /// <summary>
        /// GARTARIX.StarRecord reads page CurrentChooseNumber + 1 - isChange in a single PK and
        /// CurrentChooseNumber in a double one. Here CurrentChooseNumber is always the page being
        /// read (from 0), so a single PK sets it to 1.
        /// </summary>
        public int isChange;

        // 正在录音的玩家, -1 when nobody records
        int recordingPlayer = -1;
        // 每页的分数, in page order
        List<int> pageScores = new List<int>();
        float startTime;
        bool isEnd;

        private void Start()
        {
            GARTARIX.My.DetectionVoice();
            GARTARIX.My.Init();
            isChange = ABCGDM.My.isSinglePK ? 1 : 0;
            ABCGDM.My.currentGetPkScore = new GetPkScore();
            ABCGDM.My.CurrentChooseNumber = 0;
            startTime = Time.time;
            GM.My.GetOrAddComponent<Text>("Text_BookName").text = ABCGDM.My.currentBookInfo.data.book_name;
            GM.My.GetOrAddComponent<Text>("Text_MaxIndex").text = string.Format("/{0}", PageCount);
            GM.My.SetGameObjectSelfActive("PKResult", false);
            ABCGDM.My.PlayAudio("pkstart");
            ShowPage();
        }

        int PageCount
        {
            get { return ABCGDM.My.currentBookInfo.data.bookpages.Count; }
        }

        // 轮到的玩家
        int TurnPlayer
        {
            get { return ABCGDM.My.isSinglePK ? 0 : ABCGDM.My.CurrentChooseNumber % 2; }
        }

        void ShowPage()
        {
            int page = ABCGDM.My.CurrentChooseNumber;
            GM.My.GetOrAddComponent<Text>("Text_CurrentIndex").text = (page + 1).ToString();
            GM.My.GetOrAddComponent<Text>("Text_PageContent").text = ABCGDM.My.currentBookInfo.data.bookpages[page].page_content;
            for (int i = 0; i < 2; i++)
            {
                GM.My.SetGameObjectSelfActive("Turn_" + i, i == TurnPlayer);
            }
            StartCoroutine(GARTARIX.My.GetZipSprite(page + 1, (n, s) =>
            {
                GM.My.GetOrAddComponent<Image>("Image_Page").sprite = s;
            }));
        }

        /// <summary>
        /// Only the player whose turn it is starts a recording.
        /// </summary>
        public void ButtonBigenRecord(int playNumber)
        {
            if (isEnd || recordingPlayer >= 0 || playNumber != TurnPlayer)
            {
                return;
            }
            recordingPlayer = playNumber;
            GARTARIX.My.StarRecord(null, null);
        }

        public void ButtonStopRecordPK()
        {
            if (recordingPlayer < 0)
            {
                return;
            }
            int player = recordingPlayer;
            recordingPlayer = -1;
            StartCoroutine(StopRecordIEnumerator(player));
        }

        // The speech engine answers on its own thread, so the score is taken on here.
        IEnumerator StopRecordIEnumerator(int player)
        {
            bool isCom = false;
            bool isSuccess = false;
            int score = 0;
            GARTARIX.My.StopRecord(null, null, (_isSuccess, _score, _savePath, _exception) =>
            {
                isSuccess = _isSuccess;
                score = _score;
                isCom = true;
            });
            while (!isCom)
            {
                yield return null;
            }
            if (isSuccess)
            {
                AddScore(player, score);
            }
        }

        /// <summary>
        /// The press ended without a release: the recording is dropped.
        /// </summary>
        public void ButtonStopRecordPKDownEnd()
        {
            if (recordingPlayer < 0)
            {
                return;
            }
            recordingPlayer = -1;
            GARTARIX.My.RecordUnusualEnd(null, null);
        }

        List<Player> PlayerList(int player)
        {
            return player == 0 ? ABCGDM.My.currentGetPkScore.Player1 : ABCGDM.My.currentGetPkScore.Player2;
        }

        // 玩家的分数: the mean of the player's pages
        int PlayerScore(int player)
        {
            List<Player> list = PlayerList(player);
            return list.Count == 0 ? 0 : (int)Math.Round(list.Average(p => p.score));
        }

        void AddScore(int player, int score)
        {
            int page = ABCGDM.My.CurrentChooseNumber;
            PlayerList(player).Add(new Player { content = ABCGDM.My.currentBookInfo.data.bookpages[page].page_content, score = score });
            pageScores.Add(score);
            GM.My.GetOrAddComponent<Text>("Text_PKScore_" + player).text = PlayerScore(player).ToString();
            if (page + 1 < PageCount)
            {
                ABCGDM.My.CurrentChooseNumber = page + 1;
                ShowPage();
            }
            else
            {
                EndMatch();
            }
        }

        // 比赛结束: post the page scores and open the result page
        void EndMatch()
        {
            isEnd = true;
            string score = string.Join(",", pageScores.Select(s => s.ToString()).ToArray());
            GARTARIX.My.StartCoroutine(GARTARIX.My.PostAddPK(ABCGDM.My.currentInputBookID, ((int)(Time.time - startTime)).ToString(),
                GARTARIX.My.CreateAudioPath(score), score, ABCGDM.My.isSinglePK ? "1" : "2", null));
            int score0 = PlayerScore(0);
            int score1 = PlayerScore(1);
            GM.My.SetGameObjectSelfActive("PKResult", true);
            GM.My.SetGameObjectSelfActive("Win_0", ABCGDM.My.isSinglePK || score0 >= score1);
            GM.My.SetGameObjectSelfActive("Win_1", !ABCGDM.My.isSinglePK && score1 >= score0);
            ABCGDM.My.PlayAudio("youwin");
            TalkingDataPlugin.TrackPageBegin("PKResult");
        }

        /// <summary>
        /// 结束PK: a recording still running is dropped; a single PK saves its reading time.
        /// </summary>
        public void TKEnd()
        {
            ButtonStopRecordPKDownEnd();
            if (ABCGDM.My.isSinglePK)
            {
                GARTARIX.My.CloseTiming();
            }
        }

        /// <summary>
        /// 关闭结果页
        /// </summary>
        public void TKResultPageEnd()
        {
            if (isEnd)
            {
                GM.My.SetGameObjectSelfActive("PKResult", false);
                TalkingDataPlugin.TrackPageEnd("PKResult");
            }
        }
    }
}
