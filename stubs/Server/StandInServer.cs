// Stand-in for the app's web server (root "http://api.learnapp.example/v2"): an ASP.NET Core minimal
// API bound to 127.0.0.1 that checks each request the way the real server does (sign over the
// sorted fields + the API key; member_id + token) and answers with the {code,msg,data} envelopes
// the app's model classes parse. The app reaches it through STANDIN_HOSTS.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Hosting.Server;
using Microsoft.AspNetCore.Hosting.Server.Features;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.DependencyInjection;

namespace StandIn.Server
{
    public static class StandInServer
    {
        /// <summary>The host name the app's GDM.SeverRootPath names.</summary>
        public const string AppHost = "api.learnapp.example";

        /// <summary>Starts the server on 127.0.0.1 (port 0 = a free port) with the catalogue from
        /// dataDir (default: the data folder copied beside this assembly, else stubs/Server/data).</summary>
        public static ServerInstance Start(int port = 0, string dataDir = null)
        {
            return new ServerInstance(port, dataDir ?? FindDataDir());
        }

        static string FindDataDir()
        {
            var candidates = new List<string>
            {
                Path.Combine(AppContext.BaseDirectory, "standin-server-data"),
                Path.Combine(Path.GetDirectoryName(typeof(StandInServer).Assembly.Location) ?? ".", "standin-server-data"),
            };
            foreach (string start in new[] { AppContext.BaseDirectory, Directory.GetCurrentDirectory() })
            {
                for (var dir = new DirectoryInfo(start); dir != null; dir = dir.Parent)
                    candidates.Add(Path.Combine(dir.FullName, "stubs", "Server", "data"));
            }
            return candidates.FirstOrDefault(d => File.Exists(Path.Combine(d, "config.json")))
                   ?? throw new DirectoryNotFoundException("server stand-in data (config.json) not found");
        }
    }

    public sealed class ServerInstance : IDisposable
    {
        readonly WebApplication app;
        bool stopped;

        /// <summary>"http://127.0.0.1:PORT".</summary>
        public string BaseUrl { get; }
        public int Port { get; }
        public ServerState State { get; }
        public Catalogue Catalogue { get; }

        /// <summary>The STANDIN_HOSTS entry that points the app's server host here.</summary>
        public string HostsSetting => StandInServer.AppHost + "=127.0.0.1:" + Port;

        internal ServerInstance(int port, string dataDir)
        {
            Catalogue = new Catalogue(dataDir);
            State = new ServerState(Catalogue);

            // An empty builder: no configuration files, environment settings or file watchers,
            // so tests can start many servers in one process.
            var builder = WebApplication.CreateEmptyBuilder(new WebApplicationOptions
            {
                ApplicationName = typeof(ServerInstance).Assembly.GetName().Name,
                ContentRootPath = dataDir,
            });
            builder.WebHost.UseKestrelCore().ConfigureKestrel(o => o.Listen(IPAddress.Loopback, port));
            builder.Services.AddRoutingCore();
            app = builder.Build();

            var api = new Api(app, State, Catalogue);
            Endpoints.MapSession(api);
            Endpoints.MapBooks(api);
            Endpoints.MapPay(api);
            Endpoints.MapReports(api);
            Endpoints.MapMedia(api);
            app.MapFallback(ctx =>
            {
                api.Log(ctx.Request.Method, ctx.Request.Path, "404");
                ctx.Response.StatusCode = 404;
                return Task.CompletedTask;
            });

            app.StartAsync().GetAwaiter().GetResult();
            string address = app.Services.GetRequiredService<IServer>().Features.Get<IServerAddressesFeature>().Addresses.First();
            Port = new Uri(address).Port;
            BaseUrl = "http://127.0.0.1:" + Port;
            Console.WriteLine("[server] listening on " + BaseUrl + " (data " + dataDir + ")");
        }

        /// <summary>Marks an order paid and subscribes its account for the product's days, as the
        /// payment provider's notice would. Only a test calls this; nothing in the server does.</summary>
        public void MarkOrderPaid(string orderNo) => State.MarkOrderPaid(orderNo);

        public void Stop()
        {
            if (stopped) return;
            stopped = true;
            app.StopAsync().GetAwaiter().GetResult();
            ((IAsyncDisposable)app).DisposeAsync().AsTask().GetAwaiter().GetResult();
            Console.WriteLine("[server] stopped " + BaseUrl);
        }

        public void Dispose() => Stop();
    }

    /// <summary>The envelope every API reply has; Data is left out when null.</summary>
    sealed class Reply
    {
        public int Code;
        public string Msg;
        public object Data;

        public static Reply Ok(object data = null) => new Reply { Code = Codes.Ok, Msg = "success", Data = data };
        public static Reply Fail(int code, string msg) => new Reply { Code = code, Msg = msg };

        public string ToJson()
        {
            var body = new Dictionary<string, object> { ["code"] = Code, ["msg"] = Msg };
            if (Data != null) body["data"] = Data;
            return JsonSerializer.Serialize(body, Json.WriteOptions);
        }
    }

    /// <summary>Reply codes. 308/900/2004 are the ones the app turns into a forced logout, 888 into
    /// the maintenance popup; the 1xxx codes are plain failures it shows or ignores.</summary>
    static class Codes
    {
        public const int Ok = 200;
        public const int BadSign = 308;
        public const int TokenInvalid = 900;
        public const int NotLoggedIn = 2004;
        public const int Maintenance = 888;
        public const int NotFound = 1001;
        public const int BadParam = 1002;
        public const int BadPhone = 1003;
        public const int WrongCode = 1005;
        public const int PhoneTaken = 1006;
        public const int PriceMismatch = 1007;
    }

    /// <summary>One API request: its fields (query, form or JSON body), the signed-in account and
    /// the base for media URLs (same host the request came to).</summary>
    sealed class Req
    {
        public Dictionary<string, string> P;
        public Account Account;
        public string MediaBase;
        public long Now;

        public string Get(string key) => P.TryGetValue(key, out var v) ? v : null;

        public int Int(string key, int fallback = 0) => int.TryParse(Get(key), out int v) ? v : fallback;
    }

    sealed class Api
    {
        readonly WebApplication app;
        public readonly ServerState State;
        public readonly Catalogue Catalogue;

        public Api(WebApplication app, ServerState state, Catalogue catalogue)
        {
            this.app = app;
            State = state;
            Catalogue = catalogue;
        }

        public void Log(string method, string path, string result)
        {
            string line = method + " " + path + " -> " + result;
            lock (State.Sync) State.Requests.Add(line);
            Console.WriteLine("[server] " + line);
        }

        /// <summary>Maps an API path under /v2 (GET or POST, as the app sends it). Every request
        /// must carry a valid sign; with auth it must also carry a live member_id + token.</summary>
        public void Map(string path, bool auth, Func<Req, Reply> handler)
        {
            app.MapMethods("/v2" + path, new[] { "GET", "POST" }, async (HttpContext ctx) =>
            {
                var fields = await ReadFields(ctx.Request);
                Reply reply;
                try
                {
                    lock (State.Sync)
                    {
                        reply = Handle(fields, auth, handler, ctx.Request);
                    }
                }
                catch (Exception e)
                {
                    Log(ctx.Request.Method, ctx.Request.Path, "500 " + e.GetType().Name + ": " + e.Message);
                    ctx.Response.StatusCode = 500;
                    return;
                }
                Log(ctx.Request.Method, ctx.Request.Path, reply.Code.ToString());
                ctx.Response.ContentType = "application/json; charset=utf-8";
                await ctx.Response.WriteAsync(reply.ToJson());
            });
        }

        Reply Handle(Dictionary<string, string> fields, bool auth, Func<Req, Reply> handler, HttpRequest request)
        {
            if (State.Maintenance) return Reply.Fail(Codes.Maintenance, "系统维护");
            if (!fields.TryGetValue("sign", out string sign) || sign != Sign(fields, Catalogue.Config.ApiKey))
                return Reply.Fail(Codes.BadSign, "签名错误");
            var req = new Req
            {
                P = fields,
                Now = ServerState.Now(),
                MediaBase = request.Scheme + "://" + request.Host + "/v2/media",
            };
            if (auth)
            {
                if (!int.TryParse(req.Get("member_id"), out int memberId) || string.IsNullOrEmpty(req.Get("token")))
                    return Reply.Fail(Codes.NotLoggedIn, "请先登录");
                var account = State.Accounts.FirstOrDefault(a => a.MemberId == memberId);
                if (account == null) return Reply.Fail(Codes.NotLoggedIn, "账户不存在");
                if (account.Token != req.Get("token")) return Reply.Fail(Codes.TokenInvalid, "该账户已在其他设备上登录");
                req.Account = account;
            }
            return handler(req);
        }

        /// <summary>The sign rule: every field but sign, sorted by name, written as name+value with
        /// '=' and '&' removed, then the API key; lowercase hex SHA-256 of its UTF-8 bytes.</summary>
        public static string Sign(IDictionary<string, string> fields, string key)
        {
            var sb = new StringBuilder();
            foreach (var kv in fields.Where(f => f.Key != "sign").OrderBy(f => f.Key, StringComparer.Ordinal))
                sb.Append(kv.Key).Append(kv.Value);
            sb.Replace("=", string.Empty).Replace("&", string.Empty).Append(key);
            return Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(sb.ToString()))).ToLowerInvariant();
        }

        static async Task<Dictionary<string, string>> ReadFields(HttpRequest request)
        {
            var fields = new Dictionary<string, string>();
            foreach (var q in request.Query) fields[q.Key] = q.Value.ToString();
            if (request.HasFormContentType)
            {
                var form = await request.ReadFormAsync();
                foreach (var f in form) fields[f.Key] = f.Value.ToString();
            }
            else if (request.ContentType != null && request.ContentType.Contains("json"))
            {
                using var doc = await JsonDocument.ParseAsync(request.Body);
                if (doc.RootElement.ValueKind == JsonValueKind.Object)
                {
                    foreach (var p in doc.RootElement.EnumerateObject())
                        fields[p.Name] = p.Value.ValueKind == JsonValueKind.String ? p.Value.GetString() : p.Value.GetRawText();
                }
            }
            return fields;
        }

        /// <summary>Maps a plain GET (media files), unsigned as the app downloads them.</summary>
        public void MapGet(string path, Func<HttpContext, (byte[] bytes, string type)> handler)
        {
            app.MapGet("/v2" + path, async (HttpContext ctx) =>
            {
                var (bytes, type) = handler(ctx);
                Log(ctx.Request.Method, ctx.Request.Path, bytes == null ? "404" : "200");
                if (bytes == null)
                {
                    ctx.Response.StatusCode = 404;
                    return;
                }
                ctx.Response.ContentType = type;
                ctx.Response.ContentLength = bytes.Length;
                await ctx.Response.Body.WriteAsync(bytes);
            });
        }
    }
}
