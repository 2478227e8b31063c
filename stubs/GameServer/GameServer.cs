// Stand-in for the game's backend (its Azure mobile service and file storage): an HTTP server on 127.0.0.1 serving
// a folder of files by catalog and path, api/FriendScores and api/Device/GetValueOption from its own data, and the time
// server's utc/now.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Threading;

namespace GameBackend
{
    /// <summary>One A/B value option of a var, as api/Device/GetValueOption returns it. An empty VarVersion or
    /// GeoLocation matches any catalog or country.</summary>
    public class VarOption
    {
        public string Id { get; set; } = "";
        public string VarName { get; set; } = "";
        public string VarVersion { get; set; } = "";
        public string GeoLocation { get; set; } = "";
        public string VarValueName { get; set; } = "";
        public string VarValue { get; set; } = "";
    }

    public class GameServer : IDisposable
    {
        readonly string folder;
        readonly HttpListener listener = new HttpListener();

        /// <summary>The var options GetValueOption chooses from.</summary>
        public List<VarOption> VarOptions { get; } = new List<VarOption>();

        /// <summary>Access tokens the server accepts, and the player id each stands for (the Facebook stand-in's
        /// token for user X is "token-X").</summary>
        public Dictionary<string, string> Tokens { get; } = new Dictionary<string, string>();

        /// <summary>Players' scores by player id, with the time each was posted.</summary>
        public Dictionary<string, (long Score, DateTime Date)> Scores { get; } = new Dictionary<string, (long, DateTime)>();

        public int Port { get; private set; }
        public string Url { get { return "http://127.0.0.1:" + Port + "/"; } }

        /// <summary>Serves the files under folder (URL path = catalog/file) on the port given (0: a free one).</summary>
        public GameServer(string folder, int port = 0)
        {
            this.folder = Path.GetFullPath(folder);
            if (port == 0)
            {
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
            }
            Port = port;
        }

        public GameServer Start()
        {
            listener.Prefixes.Add(Url);
            listener.Start();
            new Thread(() =>
            {
                while (listener.IsListening)
                {
                    // GetContext throws once Dispose stops the listener (the loop then ends).
                    try { var context = listener.GetContext(); ThreadPool.QueueUserWorkItem(_ => serve(context)); }
                    catch (Exception) { }
                }
            }) { IsBackground = true }.Start();
            return this;
        }

        public void Dispose()
        {
            if (listener.IsListening) listener.Stop();
            listener.Close();
        }

        void serve(HttpListenerContext context)
        {
            var request = context.Request;
            var response = context.Response;
            try
            {
                try
                {
                    var path = Uri.UnescapeDataString(request.Url.AbsolutePath).TrimStart('/');
                    var args = (request.Url.Query.TrimStart('?')).Split('&', StringSplitOptions.RemoveEmptyEntries)
                        .Select(a => a.Split('=', 2)).ToDictionary(a => Uri.UnescapeDataString(a[0]), a => a.Length > 1 ? Uri.UnescapeDataString(a[1]) : "");
                    if (path.Equals("api/FriendScores", StringComparison.OrdinalIgnoreCase)) friendScores(request.HttpMethod, args, response);
                    else if (path.Equals("api/Device/GetValueOption", StringComparison.OrdinalIgnoreCase)) getValueOption(args, response);
                    else if (path.Equals("utc/now", StringComparison.OrdinalIgnoreCase)) reply(response, 200, DateTime.UtcNow.ToString("o"));
                    else file(path, request.HttpMethod, response);
                }
                catch (Exception e) when (!(e is HttpListenerException))
                {
                    reply(response, 500, e.Message);
                }
                response.Close();
            }
            catch (Exception)
            {
                // The client went away.
                response.Abort();
            }
        }

        /// <summary>GET ?ids=a,b: the scores of those players that have one. POST ?accessToken=t&amp;score=n: keeps the
        /// score of the player the token stands for.</summary>
        void friendScores(string method, Dictionary<string, string> args, HttpListenerResponse response)
        {
            lock (Scores)
            {
                if (method == "GET")
                {
                    var ids = args.TryGetValue("ids", out var list) ? list.Split(',') : new string[0];
                    json(response, ids.Where(Scores.ContainsKey).Distinct()
                        .Select(id => new { Id = id, score = Scores[id].Score, Date = Scores[id].Date.ToString("o") }));
                }
                else if (method != "POST") reply(response, 405, "GET or POST");
                else if (!args.TryGetValue("accessToken", out var token) || !Tokens.TryGetValue(token, out var id)) reply(response, 401, "Unknown access token");
                else if (!args.TryGetValue("score", out var value) || !long.TryParse(value, out var score)) reply(response, 400, "score must be a number");
                else
                {
                    Scores[id] = (score, DateTime.UtcNow);
                    json(response, new { Id = id, score });
                }
            }
        }

        /// <summary>The option of varName for the catalog (version) and country (geo), chosen among the matching
        /// options by the device id, so a device always gets the same one.</summary>
        void getValueOption(Dictionary<string, string> args, HttpListenerResponse response)
        {
            string get(string key) { return args.TryGetValue(key, out var v) ? v : ""; }
            List<VarOption> options;
            lock (VarOptions)
                options = VarOptions.Where(o => o.VarName == get("varName") && (o.VarVersion == "" || o.VarVersion == get("version"))).ToList();
            var local = options.Where(o => o.GeoLocation.Equals(get("geo"), StringComparison.OrdinalIgnoreCase)).ToList();
            options = local.Count > 0 ? local : options.Where(o => o.GeoLocation == "").ToList();
            if (options.Count == 0)
            {
                reply(response, 404, "No value option for " + get("varName"));
                return;
            }
            uint hash = 2166136261;
            foreach (var c in get("deviceID")) hash = (hash ^ c) * 16777619;
            json(response, options[(int)(hash % (uint)options.Count)]);
        }

        /// <summary>HEAD or GET of folder/catalog/file, with its Last-Modified.</summary>
        void file(string path, string method, HttpListenerResponse response)
        {
            var full = Path.GetFullPath(Path.Combine(folder, path));
            if (!full.StartsWith(folder + Path.DirectorySeparatorChar) || !File.Exists(full))
            {
                reply(response, 404, "Not found: " + path);
                return;
            }
            if (method != "GET" && method != "HEAD")
            {
                reply(response, 405, "GET or HEAD");
                return;
            }
            var bytes = File.ReadAllBytes(full);
            response.Headers["Last-Modified"] = File.GetLastWriteTimeUtc(full).ToString("R");
            response.ContentType = full.EndsWith(".zip") ? "application/zip" : full.EndsWith(".json") ? "application/json" : "text/plain; charset=utf-8";
            response.ContentLength64 = bytes.Length;
            if (method == "GET") response.OutputStream.Write(bytes, 0, bytes.Length);
        }

        static void json(HttpListenerResponse response, object value)
        {
            response.ContentType = "application/json";
            reply(response, 200, JsonSerializer.Serialize(value));
        }

        static void reply(HttpListenerResponse response, int status, string text)
        {
            var bytes = Encoding.UTF8.GetBytes(text);
            response.StatusCode = status;
            response.ContentLength64 = bytes.Length;
            response.OutputStream.Write(bytes, 0, bytes.Length);
        }

        /// <summary>GameServer folder port [var-options.json]: serves until the process is stopped.</summary>
        public static int Main(string[] args)
        {
            if (args.Length < 2 || !int.TryParse(args[1], out var port))
            {
                Console.Error.WriteLine("usage: GameServer <folder> <port> [var-options.json]");
                return 1;
            }
            var server = new GameServer(args[0], port);
            if (args.Length > 2) server.VarOptions.AddRange(JsonSerializer.Deserialize<List<VarOption>>(File.ReadAllText(args[2])));
            server.Start();
            Console.WriteLine("Game server stand-in on " + server.Url + " serving " + server.folder);
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}
