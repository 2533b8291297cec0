// Stand-in for the Unity engine's WWW: file:// URLs read the file at once; http:// URLs go
// through HttpClient (GET, or POST when postData is given, with the given headers) and are done
// when the response has arrived. error is null on success, else a message with the HTTP status.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : IDisposable
    {
        static readonly HttpClient s_Client = new HttpClient();
        readonly CancellationTokenSource m_Cancel = new CancellationTokenSource();
        readonly Task m_Task;
        byte[] m_Bytes;
        string m_Error;

        public WWW(string url) : this(url, null, null) { }

        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            var uri = new Uri(url);
            if (uri.IsFile)
            {
                if (File.Exists(uri.LocalPath)) m_Bytes = File.ReadAllBytes(uri.LocalPath);
                else m_Error = "Couldn't open file " + uri.LocalPath;
                m_Task = Task.CompletedTask;
                return;
            }
            var request = new HttpRequestMessage(postData != null ? HttpMethod.Post : HttpMethod.Get, uri);
            if (postData != null)
            {
                request.Content = new ByteArrayContent(postData);
                request.Content.Headers.TryAddWithoutValidation("Content-Type", "application/x-www-form-urlencoded");
            }
            if (headers != null)
                foreach (var kv in headers) request.Headers.TryAddWithoutValidation(kv.Key, kv.Value);
            m_Task = Send(request);
        }

        async Task Send(HttpRequestMessage request)
        {
            try
            {
                using (var response = await s_Client.SendAsync(request, m_Cancel.Token))
                {
                    byte[] body = await response.Content.ReadAsByteArrayAsync(m_Cancel.Token);
                    if (response.IsSuccessStatusCode) m_Bytes = body;
                    else m_Error = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
            }
            catch (Exception e)
            {
                m_Error = e is OperationCanceledException ? "Request aborted" : "Cannot connect to destination host: " + e.Message;
            }
        }

        public bool isDone { get { return m_Task.IsCompleted; } }
        /// <summary>
        /// Progress is only 0 or 1 in this stub, while Unity's WWW reports the fraction received as
        /// the download runs.
        /// </summary>
        public float progress { get { return isDone ? 1f : 0f; } }
        public string error { get { return isDone ? m_Error : null; } }
        public byte[] bytes { get { return isDone && m_Bytes != null ? m_Bytes : new byte[0]; } }

        public string text
        {
            get
            {
                string s = Encoding.UTF8.GetString(bytes);
                return s.Length > 0 && s[0] == '\uFEFF' ? s.Substring(1) : s;
            }
        }

        public void Dispose() { if (!isDone) m_Cancel.Cancel(); }
    }
}
