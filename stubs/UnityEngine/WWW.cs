// Stand-in for the Unity engine (UnityEngine): WWW, the old HTTP API. A real GET on a background
// task; a coroutine that yields it waits until it is done.
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW
    {
        static readonly HttpClient client = new HttpClient();
        volatile bool _isDone;

        public WWW(string url)
        {
            this.url = url;
            Task.Run(async () =>
            {
                try
                {
                    var response = await client.GetAsync(url);
                    text = await response.Content.ReadAsStringAsync();
                    if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
                catch (System.Exception e) { error = e.Message; text = ""; }
                _isDone = true;
            });
        }

        public string url { get; private set; }
        public bool isDone { get { return _isDone; } }
        /// <summary>Null on success.</summary>
        public string error { get; private set; }
        public string text { get; private set; }
        public string data { get { return text; } }

        public static string EscapeURL(string s) { return WebUtility.UrlEncode(s); }
    }
}
