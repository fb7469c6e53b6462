// Stand-in for the game engine's WWW: a real HTTP GET in the background, through the http_proxy setting when there is one.
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine;

/// <summary>A download started by the constructor; error is null for a 2xx answer.</summary>
public class WWW
{
    volatile bool m_done;
    string m_text = string.Empty;
    string m_error;

    public WWW(string _Url) => Task.Run(() => Fetch(_Url));

    public bool isDone => m_done;
    public string text => m_done ? m_text : string.Empty;
    public string error => m_done ? m_error : null;

    async Task Fetch(string _Url)
    {
        try
        {
            string proxy = Environment.GetEnvironmentVariable("http_proxy");
            HttpClientHandler handler = new HttpClientHandler { UseProxy = !string.IsNullOrEmpty(proxy) };
            if (handler.UseProxy)
            {
                handler.Proxy = new System.Net.WebProxy(proxy);
            }
            using HttpClient client = new HttpClient(handler) { Timeout = TimeSpan.FromSeconds(5) };
            using HttpResponseMessage response = await client.GetAsync(_Url).ConfigureAwait(false);
            m_text = System.Text.Encoding.UTF8.GetString(await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false));
            if (!response.IsSuccessStatusCode)
            {
                m_error = (int)response.StatusCode + " " + response.ReasonPhrase;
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
