// Stand-in for UnityEngine.Networking.UnityWebRequest: a real HTTP request (HttpClient) whose answer is handed back on
// the engine's frame loop, as Unity completes a request on the main thread after an Update.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    public class DownloadHandler
    {
        public string text { get; internal set; }
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
    }

    public class UnityWebRequest : IDisposable
    {
        private static readonly HttpClient Client = new HttpClient();
        private static readonly List<UnityWebRequest> Sending = new List<UnityWebRequest>();
        private readonly HttpRequestMessage _message;
        private readonly UnityWebRequestAsyncOperation _operation = new UnityWebRequestAsyncOperation();
        private Task<HttpResponseMessage> _task;

        static UnityWebRequest()
        {
            EngineLoop.Updated += Deliver;
            EngineLoop.Cleared += Sending.Clear;
        }

        private UnityWebRequest(string method, string uri, string body)
            => _message = new HttpRequestMessage(new HttpMethod(method), uri) { Content = new StringContent(body ?? "", Encoding.UTF8) };

        public static UnityWebRequest Put(string uri, string bodyData) => new UnityWebRequest("PUT", uri, bodyData);

        public static UnityWebRequest Post(string uri, string postData) => new UnityWebRequest("POST", uri, postData);

        public string error { get; private set; }
        public DownloadHandler downloadHandler { get; } = new DownloadHandler();
        public bool isDone => _operation.isDone;

        /// <summary>
        /// Headers that .NET keeps on the request content, such as Content-Type, are refused by
        /// TryAddWithoutValidation and silently dropped here, while Unity sends them with the
        /// request.
        /// </summary>
        public void SetRequestHeader(string name, string value) => _message.Headers.TryAddWithoutValidation(name, value);

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            _task = Client.SendAsync(_message);
            Sending.Add(this);
            return _operation;
        }

        private static void Deliver()
        {
            foreach (UnityWebRequest request in Sending.FindAll(r => r._task.IsCompleted))
            {
                Sending.Remove(request);
                if (request._task.IsCompletedSuccessfully)
                {
                    HttpResponseMessage response = request._task.Result;
                    request.downloadHandler.text = response.Content.ReadAsStringAsync().Result;
                    if (!response.IsSuccessStatusCode) request.error = "HTTP/1.1 " + (int)response.StatusCode + " " + response.ReasonPhrase;
                }
                else request.error = "Cannot connect to destination host";
                request._operation.Complete();
            }
        }

        public void Dispose() => _message.Dispose();
    }
}
