// Stand-in for UnityEngine.WWW (Unity engine), for running without Unity: a real HTTP GET in the background.
using System;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction, IDisposable
    {
        static readonly HttpClient s_http = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
        volatile bool m_done;
        byte[] m_bytes = new byte[0];
        string m_error;

        public WWW(string url)
        {
            Task.Run(async () =>
            {
                try
                {
                    using HttpResponseMessage r = await s_http.GetAsync(url);
                    byte[] body = await r.Content.ReadAsByteArrayAsync();
                    if (r.IsSuccessStatusCode) m_bytes = body;
                    else m_error = (int)r.StatusCode + " " + r.ReasonPhrase;
                }
                catch (Exception e) { m_error = e.Message; }
                finally { m_done = true; }
            });
        }

        public bool isDone => m_done;
        /// <summary>Null on success; the status or failure otherwise (text is then empty).</summary>
        public string error => m_done ? m_error : null;
        public string text => m_done ? Encoding.UTF8.GetString(m_bytes).TrimStart('\uFEFF') : "";
        public override bool keepWaiting => !m_done;
        /// <summary>Nothing native to release here.</summary>
        public void Dispose() { }
    }
}
