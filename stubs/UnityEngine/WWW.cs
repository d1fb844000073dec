// Stand-in for the Unity engine: UnityEngine.WWW (a GET on UnityWebRequest's transport; a yield waits for it) and
// WWWForm (url-encoded fields, or multipart/form-data once binary data is added, as Unity builds them).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using UnityEngine.Networking;

namespace UnityEngine
{
    /// <summary>
    /// WWW starts a GET when it is constructed and reports keepWaiting until the request finishes,
    /// so a coroutine yield waits for it; reading bytes or text early blocks only for file URLs,
    /// and a network error gives an empty result. WWWForm gathers fields in parallel lists and
    /// serialises them on each read of data, switching to multipart with a random 40-character
    /// boundary once any binary field is added.
    /// </summary>
    public class WWW : CustomYieldInstruction
    {
        readonly UnityWebRequest request;

        public WWW(string url)
        {
            request = UnityWebRequest.Get(url);
            request.SendWebRequest();
        }

        public override bool keepWaiting => !request.isDone;

        public byte[] bytes
        {
            get
            {
                if (!WaitUntilDoneIfPossible() || request.isNetworkError) return new byte[0];
                return request.downloadHandler.data ?? new byte[0];
            }
        }

        public string text
        {
            get
            {
                if (!WaitUntilDoneIfPossible() || request.isNetworkError) return "";
                return request.downloadHandler.text;
            }
        }

        // As in Unity: a local file is waited for; reading a web download before it is done logs an error.
        bool WaitUntilDoneIfPossible()
        {
            if (request.isDone) return true;
            if (WebTransport.IsFileUrl(request.url ?? ""))
            {
                request.Running?.Wait();
                return true;
            }
            Debug.LogError("You are trying to load data from a www stream which has not completed the download yet.\nYou need to yield the download or wait until isDone returns true.");
            return false;
        }
    }

    public class WWWForm
    {
        readonly List<byte[]> formData = new List<byte[]>();
        readonly List<string> fieldNames = new List<string>();
        readonly List<string> fileNames = new List<string>();
        readonly List<string> types = new List<string>();
        readonly string boundary;
        bool containsFiles;

        public WWWForm()
        {
            const string chars = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789";
            var random = new System.Random();
            var b = new StringBuilder(40);
            for (int i = 0; i < 40; i++) b.Append(chars[random.Next(chars.Length)]);
            boundary = b.ToString();
        }

        public void AddField(string fieldName, string value)
        {
            fieldNames.Add(fieldName);
            fileNames.Add(null);
            formData.Add(Encoding.UTF8.GetBytes(value ?? ""));
            types.Add("text/plain; charset=\"utf-8\"");
        }

        public void AddBinaryData(string fieldName, byte[] contents)
        {
            containsFiles = true;
            fieldNames.Add(fieldName);
            fileNames.Add(fieldName + ".dat");
            formData.Add(contents ?? new byte[0]);
            types.Add("application/octet-stream");
        }

        internal Dictionary<string, string> headers => new Dictionary<string, string>
        {
            ["Content-Type"] = containsFiles ? "multipart/form-data; boundary=\"" + boundary + "\"" : "application/x-www-form-urlencoded",
        };

        internal byte[] data
        {
            get
            {
                var output = new MemoryStream();
                void Write(string s) { byte[] b = Encoding.UTF8.GetBytes(s); output.Write(b, 0, b.Length); }
                if (containsFiles)
                {
                    for (int i = 0; i < formData.Count; i++)
                    {
                        Write("\r\n--" + boundary + "\r\n");
                        Write("Content-Type: " + types[i] + "\r\n");
                        Write("Content-disposition: form-data; name=\"" + fieldNames[i] + "\"");
                        if (fileNames[i] != null) Write("; filename=\"" + fileNames[i] + "\"");
                        Write("\r\n\r\n");
                        output.Write(formData[i], 0, formData[i].Length);
                    }
                    Write("\r\n--" + boundary + "--\r\n");
                }
                else
                {
                    for (int i = 0; i < formData.Count; i++)
                    {
                        if (i > 0) Write("&");
                        Write(WebUtility.UrlEncode(fieldNames[i]) + "=" + WebUtility.UrlEncode(Encoding.UTF8.GetString(formData[i])));
                    }
                }
                return output.ToArray();
            }
        }
    }
}
