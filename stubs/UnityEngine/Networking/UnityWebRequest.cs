// Stand-in for Unity's web requests (UnityEngine.Networking): a real HTTP GET sent only to the host named by UNITY_WEB_HOST. Not Unity's code.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        public UnityWebRequest webRequest { get; internal set; }
        public override bool isDone { get { return webRequest.isDone; } }
    }

    public class UnityWebRequest : IDisposable
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };

        string url;
        public bool isNetworkError { get; private set; }
        public bool isDone { get { return task == null || task.IsCompleted; } }
        Task task;
        Dictionary<string, string> headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public static UnityWebRequest Get(string url) { return new UnityWebRequest { url = url }; }

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            task = Fetch(url, (body, hdrs, err) =>
            {
                // Any error string counts as a network error here, including HTTP status 400 and
                // above, whereas Unity leaves isNetworkError false for HTTP errors and reports
                // them through isHttpError.
                isNetworkError = err != null;
                foreach (var h in hdrs) headers[h.Key] = h.Value;
            });
            return new UnityWebRequestAsyncOperation { webRequest = this };
        }

        /// <summary>
        /// The body is empty in this stub, whereas Unity's Dispose releases the request's native
        /// resources.
        /// </summary>
        public void Dispose() { }

        public string GetResponseHeader(string name)
        {
            string v;
            return headers.TryGetValue(name, out v) ? v : null;
        }

        // The URL's scheme and host are replaced by UNITY_WEB_HOST (a URL with no scheme is a path on it); without it nothing leaves the machine.
        internal static Task Fetch(string url, Action<byte[], Dictionary<string, string>, string> done)
        {
            var hdrs = new Dictionary<string, string>();
            string host = Environment.GetEnvironmentVariable("UNITY_WEB_HOST");
            if (string.IsNullOrEmpty(host))
            {
                done(new byte[0], hdrs, "Cannot resolve destination host");
                return Task.CompletedTask;
            }
            return Task.Run(async () =>
            {
                try
                {
                    var to = new Uri(host);
                    var target = url.Contains("://") ? new UriBuilder(new Uri(url)) { Scheme = to.Scheme, Host = to.Host, Port = to.Port }.Uri : new Uri(to, url);
                    using (var resp = await client.GetAsync(target))
                    {
                        byte[] body = await resp.Content.ReadAsByteArrayAsync();
                        foreach (var h in resp.Headers) hdrs[h.Key] = string.Join(", ", h.Value);
                        foreach (var h in resp.Content.Headers) hdrs[h.Key] = string.Join(", ", h.Value);
                        int code = (int)resp.StatusCode;
                        done(body, hdrs, code >= 400 ? "HTTP/1.1 " + code + " " + resp.ReasonPhrase : null);
                    }
                }
                catch (Exception e)
                {
                    done(new byte[0], hdrs, e.Message);
                }
            });
        }
    }
}
