// Stand-in for the Unity engine: UnityWebRequest over HttpClient, loopback hosts only (any other host fails at once, as offline).
using System;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    public class DownloadHandler
    {
        internal byte[] data = new byte[0];

        public string text { get { return Encoding.UTF8.GetString(data); } }
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
    }

    public class UnityWebRequest : IDisposable
    {
        /// <summary>
        /// Redirects are not followed here, while Unity follows them up to its redirectLimit, which
        /// is 32 by default.
        /// </summary>
        private static readonly HttpClient client = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false, UseProxy = false });
        private byte[] upload;

        internal UnityWebRequest(string url, string method) { this.url = url; this.method = method; }

        public string url { get; set; }

        public string method { get; set; }

        public DownloadHandler downloadHandler { get; } = new DownloadHandler();

        public long responseCode { get; private set; }

        public string error { get; private set; }

        public bool isHttpError { get { return responseCode >= 400; } }

        public bool isNetworkError { get; private set; }

        public static UnityWebRequest Get(string uri) { return new UnityWebRequest(uri, "GET"); }

        public static UnityWebRequest Put(string uri, byte[] bodyData) { return new UnityWebRequest(uri, "PUT") { upload = bodyData }; }

        public AsyncOperation Send() { return SendWebRequest(); }

        // The request runs on the thread pool; coroutines poll isDone from the frame loop.
        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            var op = new UnityWebRequestAsyncOperation();
            if (!Uri.TryCreate(url, UriKind.Absolute, out var uri) || !IsLoopback(uri))
            {
                Fail("Cannot resolve destination host");
                op.isDone = true;
                return op;
            }
            op.task = Task.Run(async () =>
            {
                try
                {
                    var request = new HttpRequestMessage(new HttpMethod(method), uri);
                    if (upload != null) request.Content = new ByteArrayContent(upload);
                    using (var response = await client.SendAsync(request))
                    {
                        downloadHandler.data = await response.Content.ReadAsByteArrayAsync();
                        responseCode = (long)response.StatusCode;
                        if (responseCode >= 400) error = "HTTP/1.1 " + responseCode + " " + response.ReasonPhrase;
                    }
                }
                catch (Exception)
                {
                    Fail("Cannot connect to destination host");
                }
                op.isDone = true;
            });
            return op;
        }

        private void Fail(string message)
        {
            error = message;
            responseCode = 0;
            isNetworkError = true;
        }

        private static bool IsLoopback(Uri uri)
        {
            if (string.Equals(uri.Host, "localhost", StringComparison.OrdinalIgnoreCase)) return true;
            return IPAddress.TryParse(uri.Host.Trim('[', ']'), out var ip) && IPAddress.IsLoopback(ip);
        }

        /// <summary>
        /// Releases nothing in this stub, whereas Unity's Dispose frees the request's native
        /// resources and handlers.
        /// </summary>
        public void Dispose() { }
    }
}
