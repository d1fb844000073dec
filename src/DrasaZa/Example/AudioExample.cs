/*
 * Test behaviour that draws IMGUI buttons to drive audioPlayerSign. Play passes the first clip and
 * five logging callbacks to PlayOrPause. WhilePlay passes currentIndex, the whole clip array and a
 * play mode. Its callbacks write the index they receive back into currentIndex, so the next call
 * continues from there, and the all-finished callback resets it to 0.
 */
using UnityEngine;
using DrasaZa.AudioSystem;
using DrasaZa.MonoSingleton;

namespace DrasaZa.Example
{
    public class AudioExample : MonoBehaviour
    {
        public Sprite sprite;
        public AudioPlayerSign audioPlayerSign;
        public AudioClip[] audioClip;
        public int currentIndex;

        void Start()
        {
            // Start must run before any button is pressed, because both Play and WhilePlay
            // dereference audioPlayerSign.
            audioPlayerSign = GM.My.GetAudio("Main Camera", 2);
        }

        public void Test()
        {

        }

        public void Test2()
        {
            Test();
        }

        private void OnGUI()
        {
            if (GUI.Button(new Rect(10, 10, 100, 100), "播放"))
            {
                Play();
            }
            if (GUI.Button(new Rect(120, 10, 100, 100), "单曲循环播放"))
            {
                WhilePlay(PlayType.SingleLoop);
            }
            if (GUI.Button(new Rect(220, 10, 100, 100), "全部循环播放"))
            {
                WhilePlay(PlayType.AllLoop);
            }
            if (GUI.Button(new Rect(320, 10, 100, 100), "随机播放"))
            {
                WhilePlay(PlayType.Random);
            }
            if (GUI.Button(new Rect(420, 10, 100, 100), "切换播放"))
            {
                WhilePlay(PlayType.AllLoop);
            }
        }

        public void Play()
        {
            // Requires audioClip to have at least one element. Index 0 of an empty array throws.
            audioPlayerSign.PlayOrPause(audioClip[0], new System.Action(() =>
            {
                Log.My.PostDebug(new object[] { "第一次" });
            }),
            new System.Action(() =>
            {
                Log.My.PostDebug(new object[] { "切换播放" });
            }),
            new System.Action(() =>
            {
                Log.My.PostDebug(new object[] { "继续播放" });
            }),
            new System.Action(() =>
            {
                Log.My.PostDebug(new object[] { "暂停播放" });
            }),
            new System.Action(() =>
            {
                Log.My.PostDebug(new object[] { "播放完毕" });
            }));
        }
        public void WhilePlay(PlayType playType)
        {
            // Logs the starting index before the player is called, which is useful for comparing
            // it with the index the callbacks report afterwards.
            Log.My.PostDebug(new object[] { "index", currentIndex });

            audioPlayerSign.PlayOrPause(currentIndex, audioClip, playType, new System.Action(() =>
            {
                Log.My.PostDebug(new object[] { "第一次" });
            })
            , new System.Action<int>((int i) =>
            {
                // Each per-clip callback stores the reported index. A later click on any loop
                // button then passes that index back into PlayOrPause.
                currentIndex = i;
                Log.My.PostDebug(new object[] { "序号", i, "切换播放" });
            })
            , new System.Action<int>((int i) =>
            {
                currentIndex = i;
                Log.My.PostDebug(new object[] { "序号", i, "继续播放" });
            }), new System.Action<int>((int i) =>
            {
                currentIndex = i;
                Log.My.PostDebug(new object[] { "序号", i, "暂停播放" });
            }), new System.Action<int>((int i) =>
            {
                currentIndex = i;
                Log.My.PostDebug(new object[] { "序号", i, "播放完毕" });
            })
            , new System.Action(() =>
            {
                // Once every clip has finished, the next WhilePlay call starts again from the
                // first clip.
                currentIndex = 0;
                Log.My.PostDebug(new object[] { "全部播放完毕" });
            }));
        }
    }
}
