// Stand-in for Unity's UnityEngine.WWW and WWWForm (the engine is not rebuilt): a real HTTP GET or form POST on a background task, 5 s timeout; `yield return www` waits until it is done.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    /// <summary>
    /// WWWForm collects fields that WWW posts URL-encoded, or WWW sends a GET without a form; the
    /// request runs on a thread-pool task that sets isDone after a response or failure.
    /// </summary>
    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

        public WWWForm()
        {
        }

        public void AddField(string fieldName, string value)
        {
            fields.Add(new KeyValuePair<string, string>(fieldName, value ?? string.Empty));
        }

        public void AddField(string fieldName, int i)
        {
            AddField(fieldName, i.ToString());
        }
    }

    public class WWW : CustomYieldInstruction, IDisposable
    {
        private static readonly HttpClient s_Client = new HttpClient { Timeout = TimeSpan.FromSeconds(5) };

        private readonly string m_Url;
        private volatile bool m_IsDone;
        private byte[] m_Bytes = new byte[0];
        private string m_Error;

        public WWW(string url)
        {
            m_Url = url;
            Start(null);
        }

        public WWW(string url, WWWForm form)
        {
            m_Url = url;
            Start(form);
        }

        public string url { get { return m_Url; } }
        public bool isDone { get { return m_IsDone; } }
        /// <summary>
        /// Jumps from 0 to 1 on completion; Unity reports partial download progress.
        /// </summary>
        public float progress { get { return m_IsDone ? 1f : 0f; } }

        // 请求失败时非空（本机无外网，总走这里）
        public string error { get { return m_IsDone ? m_Error : null; } }
        public byte[] bytes { get { return m_IsDone ? m_Bytes : new byte[0]; } }
        public string text { get { return m_IsDone ? Encoding.UTF8.GetString(m_Bytes) : string.Empty; } }

        public override bool keepWaiting { get { return !m_IsDone; } }

        private void Start(WWWForm form)
        {
            Task.Run(async () =>
            {
                try
                {
                    HttpResponseMessage response;
                    if (form == null)
                    {
                        response = await s_Client.GetAsync(m_Url).ConfigureAwait(false);
                    }
                    else
                    {
                        response = await s_Client.PostAsync(m_Url, new FormUrlEncodedContent(form.fields)).ConfigureAwait(false);
                    }
                    using (response)
                    {
                        m_Bytes = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                        if (!response.IsSuccessStatusCode)
                        {
                            m_Error = (int)response.StatusCode + " " + response.ReasonPhrase;
                        }
                    }
                }
                catch (Exception e)
                {
                    m_Error = e is TaskCanceledException ? "Request timeout" : e.Message;
                    m_Bytes = new byte[0];
                }
                m_IsDone = true;
            });
        }

        public void Dispose()
        {
        }
    }
}
