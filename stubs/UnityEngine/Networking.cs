// Stand-in for the Unity engine: UnityEngine.Networking (UnityWebRequest, its async operation, download and upload
// handlers). Requests really run, in the background over one HttpClient; the yield ends when the request is done.
// file:// (and jar:file://…!/assets/…) URLs read local files. No traffic leaves this machine: loopback hosts go
// through, hosts named in STANDIN_HOSTS="host=127.0.0.1:port,..." are sent to that loopback address (plain http),
// and every other host fails at once as a network error ("Cannot resolve destination host"), as do the mapped
// hosts while STANDIN_NETWORK=none.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    public class UnityWebRequest
    {
        internal readonly Dictionary<string, string> RequestHeaders = new Dictionary<string, string>();

        volatile bool done;
        int sent;
        string errorText;
        bool networkError;
        long code;
        internal long BytesReceived;
        internal long BytesExpected = -1;
        internal Task Running;

        internal UnityWebRequest(string url, string method)
        {
            this.url = url;
            this.method = method;
        }

        public string url { get; set; }
        internal string method { get; set; }
        public DownloadHandler downloadHandler { get; set; }
        public UploadHandler uploadHandler { get; set; }

        public bool isDone => done;
        public string error => done ? errorText : null;
        public bool isNetworkError => done && networkError;
        public long responseCode => code;

        internal float downloadProgress
        {
            get
            {
                if (done) return 1f;
                long expected = Interlocked.Read(ref BytesExpected);
                return expected > 0 ? Math.Min(1f, (float)Interlocked.Read(ref BytesReceived) / expected) : 0f;
            }
        }

        public static UnityWebRequest Get(string uri)
        {
            return new UnityWebRequest(uri, "GET") { downloadHandler = new DownloadHandlerBuffer() };
        }

        public static UnityWebRequest Post(string uri, WWWForm formData)
        {
            var request = new UnityWebRequest(uri, "POST");
            byte[] payload = formData?.data;
            if (payload != null && payload.Length == 0) payload = null;
            request.uploadHandler = new UploadHandler(payload);
            request.downloadHandler = new DownloadHandlerBuffer();
            if (formData != null)
                foreach (var header in formData.headers) request.RequestHeaders[header.Key] = header.Value;
            return request;
        }

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            var operation = new UnityWebRequestAsyncOperation(this);
            // A second call starts nothing and returns a fresh operation over the same request,
            // where Unity throws InvalidOperationException because the request was already sent.
            if (Interlocked.Exchange(ref sent, 1) == 1) return operation;
            Running = WebTransport.Start(this);
            return operation;
        }

        // Called once, from the background, when the request ends.
        internal void Finish(long responseCode, byte[] body, string contentType, string failure, bool isNetwork)
        {
            code = responseCode;
            errorText = failure;
            networkError = isNetwork;
            downloadHandler?.Receive(body, contentType);
            done = true;
        }
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        internal UnityWebRequestAsyncOperation(UnityWebRequest request) { webRequest = request; }

        internal UnityWebRequest webRequest { get; }

        public override bool isDone => webRequest.isDone;

        public override float progress => webRequest.downloadProgress;
    }

    public class UploadHandler
    {
        internal readonly byte[] Data;
        internal UploadHandler(byte[] data) { Data = data; }
    }

    public class DownloadHandler
    {
        volatile bool done;
        byte[] received;
        string receivedContentType;

        internal DownloadHandler() { }

        public byte[] data => GetData();
        public string text => GetText();
        public bool isDone => done;

        protected virtual byte[] GetData() => received;

        // Decoded with the charset the response names, UTF-8 otherwise ("" when there is no data).
        protected virtual string GetText()
        {
            byte[] bytes = GetData();
            if (bytes == null || bytes.Length == 0) return "";
            return TextEncoding().GetString(bytes, 0, bytes.Length);
        }

        Encoding TextEncoding()
        {
            string type = receivedContentType ?? "";
            int at = type.IndexOf("charset=", StringComparison.OrdinalIgnoreCase);
            if (at >= 0)
            {
                string charset = type.Substring(at + 8).Split(';')[0].Trim().Trim('"', '\'');
                try { return Encoding.GetEncoding(charset); } catch (ArgumentException) { }
            }
            return Encoding.UTF8;
        }

        internal void Receive(byte[] body, string contentType)
        {
            received = body;
            receivedContentType = contentType;
            done = true;
        }
    }

    public sealed class DownloadHandlerBuffer : DownloadHandler
    {
        public DownloadHandlerBuffer() { }
    }

    public sealed class DownloadHandlerTexture : DownloadHandler
    {
        Texture2D decoded;
        bool decodedOnce;

        /// <summary>
        /// The readable argument is ignored here; in Unity, passing false leaves the decoded
        /// texture without pixel data readable from script.
        /// </summary>
        public DownloadHandlerTexture(bool readable) { }

        /// <summary>The downloaded PNG/JPEG as a texture; null until done or when the data is no image.</summary>
        public Texture2D texture
        {
            get
            {
                if (!isDone) return null;
                if (!decodedOnce)
                {
                    decoded = Texture2D.FromImageBytes(data);
                    decodedOnce = true;
                }
                return decoded;
            }
        }
    }

    public sealed class DownloadHandlerAudioClip : DownloadHandler
    {
        readonly string clipName;
        AudioClip decoded;
        bool decodedOnce;

        /// <summary>
        /// The audioType argument is ignored here, whereas in Unity it selects the format the
        /// downloaded bytes are decoded as; the clip name is the url's file name without query,
        /// fragment or extension.
        /// </summary>
        public DownloadHandlerAudioClip(string url, AudioType audioType)
        {
            string path = url ?? "";
            int cut = path.IndexOfAny(new[] { '?', '#' });
            if (cut >= 0) path = path.Substring(0, cut);
            clipName = Path.GetFileNameWithoutExtension(path);
        }

        /// <summary>The downloaded WAV/MP3 as a clip; null until done or when it can't be decoded.</summary>
        public AudioClip audioClip
        {
            get
            {
                if (!isDone) return null;
                if (!decodedOnce)
                {
                    decoded = AudioClip.FromBytes(clipName, data);
                    decodedOnce = true;
                }
                return decoded;
            }
        }

        // As in Unity, an audio handler has no text.
        protected override string GetText()
        {
            throw new NotSupportedException("String access is not supported for audio clips");
        }
    }

    /// <summary>Runs the requests: file reads, loopback HTTP, host mapping, and the frame pacing hook.</summary>
    internal static class WebTransport
    {
        const string CannotResolve = "Cannot resolve destination host";
        const string CannotConnect = "Cannot connect to destination host";
        const int RedirectLimit = 32;

        static readonly HttpClient client = new HttpClient(new SocketsHttpHandler
        {
            UseProxy = false,
            AllowAutoRedirect = false,
            UseCookies = false,
            AutomaticDecompression = DecompressionMethods.All,
        })
        { Timeout = Timeout.InfiniteTimeSpan };

        static readonly object gate = new object();
        static readonly List<Task> inFlight = new List<Task>();
        static bool hooked;

        internal static Task Start(UnityWebRequest request)
        {
            Hook();
            string url = request.url ?? "";
            byte[] body = request.uploadHandler?.Data;
            Task task;
            if (IsFileUrl(url))
            {
                task = Task.Run(() => ReadFile(request, url));
            }
            else
            {
                Uri target = Route(url, out string failure);
                if (target == null)
                {
                    // Fails at once, like a lookup of a name that does not resolve.
                    request.Finish(0, null, null, failure, true);
                    return Task.CompletedTask;
                }
                task = Task.Run(() => SendAsync(request, target, body));
            }
            lock (gate) inFlight.Add(task);
            return task;
        }

        // While requests are in flight, a frame also waits (up to one frame step of real time) for one to end,
        // so frames driven in a tight loop still give the network real time to answer.
        static void Hook()
        {
            lock (gate)
            {
                if (hooked) return;
                hooked = true;
            }
            EngineLoop.OnFrameEnd += () =>
            {
                Task[] pending;
                lock (gate)
                {
                    inFlight.RemoveAll(t => t.IsCompleted);
                    pending = inFlight.ToArray();
                }
                if (pending.Length > 0)
                    Task.WaitAny(pending, Math.Max(1, (int)(EngineLoop.FrameStep * 1000f)));
            };
            // A reset ends the player: requests of the old world finish before the next one starts, so none
            // reaches a server after it.
            EngineLoop.OnReset += () =>
            {
                Task[] pending;
                lock (gate)
                {
                    pending = inFlight.ToArray();
                    inFlight.Clear();
                }
                try { Task.WaitAll(pending, 10000); } catch (AggregateException) { }
            };
        }

        internal static bool IsFileUrl(string url)
            => url.StartsWith("file:", StringComparison.OrdinalIgnoreCase) || url.StartsWith("jar:file:", StringComparison.OrdinalIgnoreCase);

        internal static string FilePath(string url)
        {
            string path = url.StartsWith("jar:", StringComparison.OrdinalIgnoreCase) ? url.Substring(4) : url;
            path = path.Substring("file:".Length);
            if (path.StartsWith("//")) path = path.Substring(2);
            if (path.Contains("%")) path = Uri.UnescapeDataString(path);
            // An apk path (…/base.apk!/assets/x): the assets are the streaming assets folder.
            int apk = path.IndexOf("!/assets", StringComparison.Ordinal);
            if (apk >= 0) path = Application.streamingAssetsPath + path.Substring(apk + "!/assets".Length);
            return path;
        }

        static void ReadFile(UnityWebRequest request, string url)
        {
            byte[] bytes;
            try
            {
                bytes = File.ReadAllBytes(FilePath(url));
            }
            catch (Exception)
            {
                request.Finish(0, null, null, CannotConnect, true);
                return;
            }
            Interlocked.Exchange(ref request.BytesExpected, bytes.Length);
            Interlocked.Exchange(ref request.BytesReceived, bytes.Length);
            request.Finish(200, bytes, null, null, false);
        }

        /// <summary>The address a request for url really goes to, or null (failure says why).</summary>
        internal static Uri Route(string url, out string failure)
        {
            failure = null;
            if (!Uri.TryCreate(url, UriKind.Absolute, out Uri uri) || (uri.Scheme != "http" && uri.Scheme != "https"))
            {
                failure = "Malformed URL";
                return null;
            }
            if (IsLoopback(uri.Host)) return uri;

            string mapped = MappedTarget(uri);
            bool offline = string.Equals(Environment.GetEnvironmentVariable("STANDIN_NETWORK"), "none", StringComparison.OrdinalIgnoreCase);
            if (mapped == null || offline)
            {
                failure = CannotResolve;
                return null;
            }
            string host = mapped;
            int port = uri.IsDefaultPort ? 80 : uri.Port;
            int colon = mapped.LastIndexOf(':');
            if (colon > 0 && !mapped.EndsWith("]") && int.TryParse(mapped.Substring(colon + 1), out int p))
            {
                host = mapped.Substring(0, colon);
                port = p;
            }
            if (!IsLoopback(host.Trim('[', ']')))
            {
                failure = CannotResolve;
                return null;
            }
            // The stand-in servers on this machine speak plain http.
            var builder = new UriBuilder(uri) { Scheme = "http", Host = host.Trim('[', ']'), Port = port };
            return builder.Uri;
        }

        static string MappedTarget(Uri uri)
        {
            string setting = Environment.GetEnvironmentVariable("STANDIN_HOSTS");
            if (string.IsNullOrWhiteSpace(setting)) return null;
            string hostOnly = uri.Host;
            string hostPort = uri.IsDefaultPort ? null : uri.Host + ":" + uri.Port;
            string byHost = null;
            foreach (string entry in setting.Split(','))
            {
                int eq = entry.IndexOf('=');
                if (eq <= 0) continue;
                string name = entry.Substring(0, eq).Trim();
                string target = entry.Substring(eq + 1).Trim();
                // An entry naming host:port wins only when the URL has a non-default port;
                // otherwise the first entry naming just the host is used, and later duplicates are
                // ignored.
                if (hostPort != null && string.Equals(name, hostPort, StringComparison.OrdinalIgnoreCase)) return target;
                if (string.Equals(name, hostOnly, StringComparison.OrdinalIgnoreCase)) byHost = byHost ?? target;
            }
            return byHost;
        }

        static bool IsLoopback(string host)
        {
            if (string.Equals(host, "localhost", StringComparison.OrdinalIgnoreCase)) return true;
            return IPAddress.TryParse(host.Trim('[', ']'), out IPAddress ip) && IPAddress.IsLoopback(ip);
        }

        static async Task SendAsync(UnityWebRequest request, Uri target, byte[] body)
        {
            string method = request.method;
            try
            {
                for (int hop = 0; ; hop++)
                {
                    using (var message = new HttpRequestMessage(new HttpMethod(method), target))
                    {
                        string contentType = null;
                        foreach (var header in request.RequestHeaders)
                        {
                            if (string.Equals(header.Key, "Content-Type", StringComparison.OrdinalIgnoreCase)) contentType = header.Value;
                            else message.Headers.TryAddWithoutValidation(header.Key, header.Value);
                        }
                        if (body != null)
                        {
                            message.Content = new ByteArrayContent(body);
                            message.Content.Headers.TryAddWithoutValidation("Content-Type", contentType ?? "application/octet-stream");
                        }

                        using (var response = await client.SendAsync(message, HttpCompletionOption.ResponseHeadersRead).ConfigureAwait(false))
                        {
                            int status = (int)response.StatusCode;
                            Uri location = response.Headers.Location;
                            if (status >= 300 && status < 400 && location != null && hop < RedirectLimit)
                            {
                                Uri next = location.IsAbsoluteUri ? location : new Uri(target, location);
                                string failure = null;
                                // A redirect to a different host or port goes through Route again,
                                // so the loopback and mapping rules hold on every hop, and a
                                // redirect to an unmapped host ends as a network error.
                                target = next.Host == target.Host && next.Port == target.Port ? next : Route(next.ToString(), out failure);
                                if (target == null)
                                {
                                    request.Finish(0, null, null, failure, true);
                                    return;
                                }
                                if (status == 301 || status == 302 || status == 303)
                                {
                                    method = "GET";
                                    body = null;
                                }
                                continue;
                            }

                            Interlocked.Exchange(ref request.BytesExpected, response.Content.Headers.ContentLength ?? -1);
                            var buffer = new MemoryStream();
                            using (var stream = await response.Content.ReadAsStreamAsync().ConfigureAwait(false))
                            {
                                var chunk = new byte[81920];
                                int read;
                                while ((read = await stream.ReadAsync(chunk, 0, chunk.Length).ConfigureAwait(false)) > 0)
                                {
                                    buffer.Write(chunk, 0, read);
                                    Interlocked.Add(ref request.BytesReceived, read);
                                }
                            }
                            string failureText = status >= 400 ? "HTTP/1.1 " + status + " " + response.ReasonPhrase : null;
                            request.Finish(status, buffer.ToArray(), response.Content.Headers.ContentType?.ToString(), failureText, false);
                            return;
                        }
                    }
                }
            }
            catch (Exception)
            {
                request.Finish(0, null, null, CannotConnect, true);
            }
        }
    }
}
