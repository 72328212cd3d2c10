// Stand-in for the three HTTP ranking services (get-player-rank.php, get-classement.php,
// search-player.php): a plain HttpListener on 127.0.0.1 answering JSON from the accounts held by the
// game server stand-in (stubs/SmartFoxServer). Ranking order: points descending, then name.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using System.Web;
using SmartFoxServer;

namespace WebServices
{
    public class RankingServices : IDisposable
    {
        private readonly SFSServer _server;
        private readonly object _sync = new object();
        private HttpListener _listener;

        public RankingServices(SFSServer server, int port)
        {
            _server = server;
            Port = port;
        }

        public int Port { get; private set; }

        /// <summary>The base URL, ending in "/" (for SFSManagerController.HOST).</summary>
        public string Host
        {
            get { return "http://127.0.0.1:" + Port + "/"; }
        }

        public void Start()
        {
            lock (_sync)
            {
                if (_listener != null)
                    return;
                HttpListener listener = new HttpListener();
                listener.Prefixes.Add(Host);
                listener.Start();
                _listener = listener;
                Task.Run(() => Serve(listener));
            }
        }

        public void Stop()
        {
            lock (_sync)
            {
                if (_listener == null)
                    return;
                _listener.Close();
                _listener = null;
            }
        }

        public void Dispose()
        {
            Stop();
        }

        private async Task Serve(HttpListener listener)
        {
            while (true)
            {
                HttpListenerContext context;
                try
                {
                    context = await listener.GetContextAsync();
                }
                catch (Exception)
                {
                    return;
                }
                try
                {
                    Answer(context);
                }
                catch (Exception e)
                {
                    Console.WriteLine("[RankingServices] " + e);
                }
            }
        }

        private void Answer(HttpListenerContext context)
        {
            string path = context.Request.Url.AbsolutePath;
            string page = path.Substring(path.LastIndexOf('/') + 1);
            NameValueCollection query = HttpUtility.ParseQueryString(context.Request.Url.Query);
            List<ServerAccount> ranking = _server.Accounts
                .OrderByDescending(a => a.Points)
                .ThenBy(a => a.Name, StringComparer.OrdinalIgnoreCase)
                .ToList();
            JsonArray result = new JsonArray();
            int status = 200;
            switch (page)
            {
                case "get-player-rank.php":
                    string name = query["username"] ?? "";
                    int index = ranking.FindIndex(a => string.Equals(a.Name, name, StringComparison.OrdinalIgnoreCase));
                    if (index >= 0)
                        result.Add(new JsonObject { ["rank"] = Text(index + 1) });
                    break;
                case "get-classement.php":
                    int min = Math.Max(0, Number(query["min"]));
                    int offset = Math.Max(0, Number(query["offset"]));
                    for (int i = min; i < ranking.Count && i < min + offset; i++)
                        result.Add(Row(ranking, i));
                    break;
                case "search-player.php":
                    string search = query["search"] ?? "";
                    for (int i = 0; i < ranking.Count; i++)
                        if (ranking[i].Name.IndexOf(search, StringComparison.OrdinalIgnoreCase) >= 0)
                            result.Add(Row(ranking, i));
                    break;
                default:
                    status = 404;
                    break;
            }
            byte[] body = Encoding.UTF8.GetBytes(status == 200 ? result.ToJsonString() : "Not found");
            context.Response.StatusCode = status;
            context.Response.ContentType = status == 200 ? "application/json; charset=utf-8" : "text/plain";
            context.Response.ContentLength64 = body.Length;
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }

        private static JsonObject Row(List<ServerAccount> ranking, int index)
        {
            return new JsonObject
            {
                ["username"] = ranking[index].Name,
                ["points"] = Text(ranking[index].Points),
                ["rank"] = Text(index + 1),
            };
        }

        private static string Text(int value)
        {
            return value.ToString(CultureInfo.InvariantCulture);
        }

        private static int Number(string value)
        {
            int n;
            return int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out n) ? n : 0;
        }
    }
}
