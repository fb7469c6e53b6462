// Stand-in for the game engine's WWW: a real HTTP GET in the background (through the http_proxy
// setting when there is one), which a coroutine can yield on.
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    /// <summary>
    /// A download started by the constructor. Until isDone, text and bytes are empty and error is
    /// null; afterwards error is null for a 2xx answer and a message otherwise.
    /// </summary>
    public class WWW
    {
        #region Fields
        static readonly HttpClient m_client = new HttpClient { Timeout = TimeSpan.FromSeconds(5) };
        volatile bool m_done;
        byte[] m_bytes = new byte[0];
        string m_text = string.Empty;
        string m_error;
        #endregion

        public WWW(string _Url)
        {
            url = _Url;
            Task.Run(() => Fetch(_Url));
        }

        #region Properties
        public string url { get; }
        public bool isDone => m_done;
        public string text => m_done ? m_text : string.Empty;
        public byte[] bytes => m_done ? m_bytes : new byte[0];
        public string error => m_done ? m_error : null;
        #endregion

        async Task Fetch(string _Url)
        {
            try
            {
                using (HttpResponseMessage response = await m_client.GetAsync(_Url).ConfigureAwait(false))
                {
                    m_bytes = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                    m_text = System.Text.Encoding.UTF8.GetString(m_bytes);
                    if (!response.IsSuccessStatusCode)
                    {
                        m_error = (int)response.StatusCode + " " + response.ReasonPhrase;
                    }
                }
            }
            catch (Exception exception)
            {
                m_error = exception.Message;
            }
            finally
            {
                m_done = true;
            }
        }
    }
}
