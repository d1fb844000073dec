using DrasaZa.IO;
using DrasaZa.Networking;
using System;
using System.Collections;
using UnityEngine;
#if UNITY_IOS 
using UnityEngine.iOS;
#endif
using Ping = UnityEngine.Ping;

namespace DrasaZa.Example
{
    /// <summary>
    /// IO效率测试
    /// </summary>
    public class IOPerformanceTest : MonoBehaviour
    {
        private DbAccess dbAccess;
        private void Start()
        {
            GlobalFunctionStatic.CreateDirectory(GlobalFunctionStatic.GetReadAndWritePathInRunTime(), new string[] { "Test" });
            dbAccess = new DbAccess(GlobalFunctionStatic.GetReadAndWritePathInRunTime("/Test/testDB.db"));
            dbAccess.OpenDB();
            dbAccess.CloseDB();
        }
        /// <summary>
        /// 数据库读取次数测试
        /// </summary>
        public void TestDataBase()
        {
            dbAccess.Read();
        }

        private void OnGUI()
        {

        }
        /// <summary>
        /// Json读取次数
        /// </summary>
        public IEnumerator TestJson()
        {
            NetworkingSend networkingSend = new NetworkingSend(null, GlobalFunctionStatic.GetWWWPathInRunTimeInStreamingAssets("Test/testJson.json"), null, null);
            yield return networkingSend.Send<UnityEngine.Object, DrasaZa.Networking.Load>(null);
            Root root = JsonUtility.FromJson<Root>(networkingSend.downloadHandler.text);
        }

        /// <summary>
        /// TXT读取次数
        /// </summary>
        public IEnumerator TestTXT()
        {
            NetworkingSend networkingSend = new NetworkingSend(null, GlobalFunctionStatic.GetWWWPathInRunTimeInStreamingAssets("Test/testTxt.txt"), null, null);
            yield return networkingSend.Send<UnityEngine.Object, DrasaZa.Networking.Load>(null);
            TXTCore tXTCore = new TXTCore();
            tXTCore.ReadTXT("test", networkingSend.downloadHandler.data);
        }

        public IEnumerator Test()
        {

            IEnumerator enumerator = GlobalFunctionStatic.Ping("203.0.113.10", (float f) =>
            {
                print(f);
            });
            yield return enumerator;
        }
    }
}
