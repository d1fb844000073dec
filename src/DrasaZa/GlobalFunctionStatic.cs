using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using DrasaZa.MonoSingleton;
using DrasaZa.TalkingData;
using Ionic.Zip;
using UnityEngine;

namespace DrasaZa
{
    /// <summary>
    /// 全局函数类
    /// Static helpers shared by the whole project: runtime paths, files and zips, ids and time,
    /// hashes, small coroutines, curve points, and the Android bridges (activity, WeChat pay,
    /// TalkingData). AlteFenGlobalFunctionStatic derives from it.
    /// </summary>
    public class GlobalFunctionStatic
    {
        #region 路径
        /// <summary>
        /// 运行时可读写路径: the persistent data folder, or a path below it. The result never ends
        /// with '/' for an empty subPath; "a/b" and "/a/b" both give root + "/a/b".
        /// </summary>
        public static string GetReadAndWritePathInRunTime(string subPath = "")
        {
            return JoinPath(Application.persistentDataPath, subPath);
        }

        /// <summary>
        /// The same place as GetReadAndWritePathInRunTime, as a URL for WWW and UnityWebRequest.
        /// </summary>
        public static string GetWWWPathInRunTimeInPersistentPath(string subPath = "")
        {
            return ToWWWPath(GetReadAndWritePathInRunTime(subPath));
        }

        /// <summary>
        /// A file in StreamingAssets as a URL for WWW and UnityWebRequest. On a device the folder
        /// is already a URL (jar:file://...); a plain folder gets "file://".
        /// </summary>
        public static string GetWWWPathInRunTimeInStreamingAssets(string subPath = "")
        {
            return ToWWWPath(JoinPath(Application.streamingAssetsPath, subPath));
        }

        /// <summary>
        /// 临时文件路径
        /// </summary>
        public static string GetTemporaryFilePathInRunTime()
        {
            return Application.temporaryCachePath;
        }

        private static string JoinPath(string root, string subPath)
        {
            if (string.IsNullOrEmpty(subPath))
            {
                return root;
            }
            return subPath[0] == '/' ? root + subPath : root + "/" + subPath;
        }

        private static string ToWWWPath(string path)
        {
            return path.Contains("://") ? path : "file://" + path;
        }
        #endregion

        #region 文件
        /// <summary>
        /// Writes bytes to a path below the persistent data folder, creating its folders.
        /// </summary>
        public static void CreateFile(string pathInPersistentPath, byte[] bytes)
        {
            string path = GetReadAndWritePathInRunTime(pathInPersistentPath);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllBytes(path, bytes);
        }

        /// <summary>
        /// Writes text (UTF-8) to a path below the persistent data folder, creating its folders.
        /// </summary>
        public static void CreateFile(string pathInPersistentPath, string text)
        {
            string path = GetReadAndWritePathInRunTime(pathInPersistentPath);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, text);
        }

        /// <summary>
        /// Creates root/folders[0]/folders[1]/... and returns that path (without a trailing '/').
        /// </summary>
        public static string CreateDirectory(string root, string[] folders)
        {
            string path = root;
            for (int i = 0; i < folders.Length; i++)
            {
                path += "/" + folders[i];
            }
            Directory.CreateDirectory(path);
            return path;
        }

        /// <summary>
        /// The folder names of a file path, outermost first, without the file name:
        /// "/Data/a/b.json" gives Data, a. With rootType 1 the path is a full path below
        /// GetReadAndWritePathInRunTime(), and the folders of that root are left out.
        /// </summary>
        public static List<string> GetFolderHierarchyByFileFullPath(string fileFullPath, int rootType = 0)
        {
            string path = fileFullPath.Replace('\\', '/');
            string root = GetReadAndWritePathInRunTime().Replace('\\', '/');
            if (rootType == 1 && path.StartsWith(root))
            {
                path = path.Substring(root.Length);
            }
            List<string> folders = new List<string>(path.Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries));
            if (folders.Count > 0)
            {
                folders.RemoveAt(folders.Count - 1);
            }
            return folders;
        }

        /// <summary>
        /// The file name without folders or extension: "json/a.json" gives "a".
        /// </summary>
        public static string GetFileName(string path)
        {
            return Path.GetFileNameWithoutExtension(path);
        }

        /// <summary>
        /// Copies a StreamingAssets file to a path below the persistent data folder, unless the
        /// target exists and isCover is false; then the existing copy is read instead. Either way
        /// loadEnd gets the WWW that was read.
        /// </summary>
        public static IEnumerator CopyFileToTarget(string pathInStreamingAssets, string pathInPersistentPath, bool isCover, Action<WWW> loadEnd = null)
        {
            bool isCopy = isCover || !File.Exists(GetReadAndWritePathInRunTime(pathInPersistentPath));
            WWW www = new WWW(isCopy ? GetWWWPathInRunTimeInStreamingAssets(pathInStreamingAssets) : GetWWWPathInRunTimeInPersistentPath(pathInPersistentPath));
            yield return www;
            // A missing source reads as no bytes, and then nothing is written.
            if (isCopy && www.bytes != null && www.bytes.Length > 0)
            {
                CreateFile(pathInPersistentPath, www.bytes);
            }
            if (loadEnd != null)
            {
                loadEnd(www);
            }
        }

        /// <summary>
        /// 压缩: writes the files into a new zip at zipPath, each at the zip's root.
        /// </summary>
        public static void Zip(string zipPath, string[] filePaths)
        {
            using (ZipFile zip = new ZipFile())
            {
                for (int i = 0; i < filePaths.Length; i++)
                {
                    zip.AddFile(filePaths[i], string.Empty);
                }
                Directory.CreateDirectory(Path.GetDirectoryName(zipPath));
                zip.Save(zipPath);
            }
        }

        /// <summary>
        /// 解压: extracts zip bytes into targetFolder, replacing files already there. A null or
        /// empty password reads an unprotected zip.
        /// </summary>
        public static void Unzip(byte[] bytes, string targetFolder, string password)
        {
            using (MemoryStream stream = new MemoryStream(bytes))
            using (ZipFile zip = ZipFile.Read(stream))
            {
                if (!string.IsNullOrEmpty(password))
                {
                    zip.Password = password;
                }
                zip.ExtractAll(targetFolder, ExtractExistingFileAction.OverwriteSilently);
            }
        }
        #endregion

        #region 标识与时间
        public static string GetGUID()
        {
            return Guid.NewGuid().ToString();
        }

        /// <summary>
        /// 时间戳: the current Unix time in whole seconds, as the server and WeChat expect it.
        /// </summary>
        public static string CreateTimesTamp()
        {
            return ((long)(DateTime.UtcNow - UnixEpoch).TotalSeconds).ToString();
        }

        /// <summary>
        /// A Unix time in seconds as a local date, e.g. "2019-05-01".
        /// </summary>
        public static string GetTimeByTimeTamp(string timeTamp)
        {
            return UnixEpoch.AddSeconds(long.Parse(timeTamp)).ToLocalTime().ToString("yyyy-MM-dd");
        }

        private static readonly DateTime UnixEpoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        private static readonly System.Random random = new System.Random();

        /// <summary>
        /// 随机字符串: length characters drawn from custom plus the chosen sets (digits, lower
        /// case, upper case, punctuation).
        /// </summary>
        public static string GetRandomString(int length, bool useNumber = true, bool useLower = true, bool useUpper = true, bool useSpecial = false, string custom = null)
        {
            string chars = custom ?? string.Empty;
            if (useNumber)
            {
                chars += "0123456789";
            }
            if (useLower)
            {
                chars += "abcdefghijklmnopqrstuvwxyz";
            }
            if (useUpper)
            {
                chars += "ABCDEFGHIJKLMNOPQRSTUVWXYZ";
            }
            if (useSpecial)
            {
                chars += "!\"#$%&'()*+,-./:;<=>?@[\\]^_`{|}~";
            }
            StringBuilder result = new StringBuilder(length);
            lock (random)
            {
                for (int i = 0; i < length; i++)
                {
                    result.Append(chars[random.Next(chars.Length)]);
                }
            }
            return result.ToString();
        }
        #endregion

        #region 加密
        /// <summary>
        /// 请求签名: lower-case hex of SHA-256 over the UTF-8 bytes of the text.
        /// </summary>
        public static string SHA256Encrypt(string text)
        {
            using (SHA256 sha256 = SHA256.Create())
            {
                return ToHex(sha256.ComputeHash(Encoding.UTF8.GetBytes(text)), "x2");
            }
        }

        /// <summary>
        /// 微信签名: upper-case hex of MD5 over the UTF-8 bytes of "k1=v1&amp;...&amp;key=API key".
        /// </summary>
        public static string HashString(string text)
        {
            using (MD5 md5 = MD5.Create())
            {
                return ToHex(md5.ComputeHash(Encoding.UTF8.GetBytes(text)), "X2");
            }
        }

        private static string ToHex(byte[] bytes, string format)
        {
            StringBuilder hex = new StringBuilder(bytes.Length * 2);
            for (int i = 0; i < bytes.Length; i++)
            {
                hex.Append(bytes[i].ToString(format));
            }
            return hex.ToString();
        }
        #endregion

        #region 协程与组件
        /// <summary>
        /// 防连点: runs begin, waits the given seconds, then runs end.
        /// </summary>
        public static IEnumerator KeepTime(float time, Action begin, Action end)
        {
            if (begin != null)
            {
                begin();
            }
            yield return new WaitForSeconds(time);
            if (end != null)
            {
                end();
            }
        }

        /// <summary>
        /// The object's component of type T, added when it has none.
        /// </summary>
        public static T AddComponent<T>(GameObject gameObject) where T : Component
        {
            T component = gameObject.GetComponent<T>();
            if (component == null)
            {
                component = gameObject.AddComponent<T>();
            }
            return component;
        }

        /// <summary>
        /// Pings the address and hands the round trip in milliseconds to pingEnd, or -1 when no
        /// answer came within two seconds.
        /// </summary>
        public static IEnumerator Ping(string ip, Action<float> pingEnd)
        {
            UnityEngine.Ping ping = new UnityEngine.Ping(ip);
            float start = Time.realtimeSinceStartup;
            while (!ping.isDone && Time.realtimeSinceStartup - start < 2f)
            {
                yield return null;
            }
            float time = ping.isDone ? ping.time : -1;
            if (pingEnd != null)
            {
                pingEnd(time);
            }
        }

        /// <summary>
        /// AddArrayToDictionary keys each element by its name (Unity objects) or text; when two
        /// elements share a key, the first one stays.
        /// </summary>
        public static void AddArrayToDictionary<T>(ref Dictionary<string, T> dictionary, T[] array)
        {
            if (dictionary == null)
            {
                dictionary = new Dictionary<string, T>();
            }
            for (int i = 0; i < array.Length; i++)
            {
                if (array[i] == null)
                {
                    continue;
                }
                UnityEngine.Object unityObject = array[i] as UnityEngine.Object;
                string key = unityObject != null ? unityObject.name : array[i].ToString();
                if (!dictionary.ContainsKey(key))
                {
                    dictionary.Add(key, array[i]);
                }
            }
        }
        #endregion

        #region 相似度
        /// <summary>
        /// 0..1: 1 for equal values, falling with the difference relative to the larger size.
        /// For example 8 and 10 give 0.8.
        /// </summary>
        public static float ValueSimilarity(int value1, int value2)
        {
            return ValueSimilarity((float)value1, (float)value2);
        }

        /// <summary>
        /// 0..1: the mean of ValueSimilarity over the positions of the longer array; a position
        /// that only one array has counts 0. Two empty arrays give 1.
        /// </summary>
        public static float ValueSimilarity(float[] values1, float[] values2)
        {
            int count = Math.Max(values1.Length, values2.Length);
            if (count == 0)
            {
                return 1;
            }
            float sum = 0;
            for (int i = 0; i < Math.Min(values1.Length, values2.Length); i++)
            {
                sum += ValueSimilarity(values1[i], values2[i]);
            }
            return sum / count;
        }

        private static float ValueSimilarity(float value1, float value2)
        {
            float size = Math.Max(Math.Abs(value1), Math.Abs(value2));
            if (size == 0)
            {
                return 1;
            }
            return Math.Max(0f, 1f - Math.Abs(value1 - value2) / size);
        }
        #endregion

        #region 曲线
        /// <summary>
        /// 三阶贝塞尔: the point at t (0..1) on the cubic curve from p0 to p3 with controls p1, p2.
        /// </summary>
        public static Vector3 BezierPathCalculation(Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3, float t)
        {
            float u = 1 - t;
            return p0 * (u * u * u) + p1 * (3 * u * u * t) + p2 * (3 * u * t * t) + p3 * (t * t * t);
        }

        /// <summary>
        /// count points from start to end (both included) on a curve bowed by (offsetX, offsetY):
        /// its two controls sit at a third and two thirds of the line, moved by that offset.
        /// </summary>
        public static Vector3[] GetBezierPoint(Vector3 start, Vector3 end, int count, float offsetY, float offsetX)
        {
            Vector3 offset = new Vector3(offsetX, offsetY, 0);
            Vector3 control1 = Vector3.Lerp(start, end, 1f / 3) + offset;
            Vector3 control2 = Vector3.Lerp(start, end, 2f / 3) + offset;
            Vector3[] points = new Vector3[Math.Max(count, 0)];
            for (int i = 0; i < points.Length; i++)
            {
                points[i] = BezierPathCalculation(start, control1, control2, end, count > 1 ? (float)i / (count - 1) : 0);
            }
            return points;
        }

        /// <summary>
        /// count points round an ellipse with radii axisX and axisY about center, starting at
        /// angle 0; the last point meets the first, so a line through them closes.
        /// </summary>
        public static Vector3[] GetCirclePoint(float axisX, float axisY, Vector3 center, int count)
        {
            Vector3[] points = new Vector3[Math.Max(count, 0)];
            float step = count > 1 ? 2 * Mathf.PI / (count - 1) : 0;
            for (int i = 0; i < points.Length; i++)
            {
                points[i] = center + new Vector3(axisX * Mathf.Cos(step * i), axisY * Mathf.Sin(step * i), 0);
            }
            return points;
        }
        #endregion

        #region 安卓
        /// <summary>
        /// 当前安卓Activity (UnityPlayer.currentActivity).
        /// </summary>
        public static AndroidJavaObject GetActive()
        {
            return new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
        }

        private static AndroidJavaObject mainActivity;

        private static AndroidJavaObject wxApi;

        /// <summary>
        /// 获取微信上下文: keeps the activity that CreateIWXAPI hands to WeChat.
        /// </summary>
        public static string GetMainActivityAndAPI()
        {
            try
            {
                mainActivity = GetActive();
                return "获取上下文成功";
            }
            catch (Exception e)
            {
                return "获取上下文:" + e.Message;
            }
        }

        /// <summary>
        /// 微信初始化: creates the WeChat API for the app id and registers the app with it.
        /// </summary>
        public static string CreateIWXAPI(string appId)
        {
            try
            {
                wxApi = new AndroidJavaClass("com.tencent.mm.opensdk.openapi.WXAPIFactory").CallStatic<AndroidJavaObject>("createWXAPI", mainActivity, appId);
                return wxApi.Call<bool>("registerApp", appId) ? "微信注册成功" : "微信注册失败";
            }
            catch (Exception e)
            {
                return "微信初始化:" + e.Message;
            }
        }

        /// <summary>
        /// 微信支付拉起 with a sign made here from the API key (WeChat's rule: the fields sorted by
        /// name as "k=v" joined with '&amp;', then "&amp;key=" and the key, MD5 upper case).
        /// </summary>
        public static bool TuningUpPay(string appId, string partnerId, string prepayId, string packageValue, string nonceStr, string timeStamp, string apiKey)
        {
            string sign = HashString("appid=" + appId + "&noncestr=" + nonceStr + "&package=" + packageValue + "&partnerid=" + partnerId
                + "&prepayid=" + prepayId + "&timestamp=" + timeStamp + "&key=" + apiKey);
            return TuningUpPayWithSign(appId, partnerId, prepayId, packageValue, nonceStr, timeStamp, sign);
        }

        /// <summary>
        /// 微信支付拉起 with the sign the server made. False when the WeChat API was not created,
        /// WeChat is not installed, or WeChat refuses the request.
        /// </summary>
        public static bool TuningUpPayWithSign(string appId, string partnerId, string prepayId, string packageValue, string nonceStr, string timeStamp, string sign)
        {
            if (wxApi == null || !wxApi.Call<bool>("isWXAppInstalled"))
            {
                return false;
            }
            AndroidJavaObject request = new AndroidJavaObject("com.tencent.mm.opensdk.modelpay.PayReq");
            request.Set<string>("appId", appId);
            request.Set<string>("partnerId", partnerId);
            request.Set<string>("prepayId", prepayId);
            request.Set<string>("packageValue", packageValue);
            request.Set<string>("nonceStr", nonceStr);
            request.Set<string>("timeStamp", timeStamp);
            request.Set<string>("sign", sign);
            return wxApi.Call<bool>("sendReq", request);
        }

        /// <summary>
        /// 初始化TalkingData: starts App Analytics and ad tracking with GDM's ids; the app's
        /// distribution source is the channel. Creates the agent TalkingDataAdvertising calls.
        /// </summary>
        public static void InitTalkingData()
        {
            string channelId = MonoSingletonDontDestroy<ABCGDM>.My.source_id;
            TalkingDataPlugin.SessionStarted(MonoSingletonDontDestroy<GDM>.My.TalkingDataAppAnalytics, channelId);
            TalkingDataAdvertising.CreateAgent();
            TalkingDataAdvertising.Init(MonoSingletonDontDestroy<GDM>.My.TalkingDataADTracking, channelId);
        }
        #endregion
    }
}
