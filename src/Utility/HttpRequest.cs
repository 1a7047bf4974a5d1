/*
 * Sends requests to the target's web server through one HttpClient shared by all instances, adding
 * Basic authentication when a user name is set. The constructor builds the base address, and
 * callers append a path to m_CurrentUrl before calling SendRequestAsync. The whole body is read
 * into bytes before the response is disposed, so the returned HttpResponse holds no open stream.
 */
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;

namespace WebGate.Utility
{
    /// <summary>
    /// ターゲットのWebサーバーへの要求
    /// </summary>
    class HttpRequest
    {
        public enum RequestMethod { GET }

        /// <summary>
        /// Static so every instance reuses one client and its connections.
        /// </summary>
        private static readonly HttpClient m_Client = new HttpClient();
        private readonly string m_User;
        private readonly string m_PassWord;
        public string m_CurrentUrl;

        public HttpRequest(string _user, string _password, string _ip, string _port, bool _isHttps)
        {
            m_User = _user;
            m_PassWord = _password;
            m_CurrentUrl = (_isHttps ? "https://" : "http://") + _ip + ":" + _port + "/";
        }

        public async Task<HttpResponse> SendRequestAsync(string url, RequestMethod method, HttpContent content)
        {
            HttpRequestMessage request = new HttpRequestMessage(new HttpMethod(method.ToString()), url);
            if (method != RequestMethod.GET)
            {
                request.Content = content;  // GETは本文を送らない
            }
            // A null or empty user sends no Authorization header at all, even if a password was
            // given.
            if (!string.IsNullOrEmpty(m_User))
            {
                // The value is Base64 of user:password in UTF-8; admin and secret give
                // YWRtaW46c2VjcmV0.
                request.Headers.Authorization = new AuthenticationHeaderValue("Basic",
                    Convert.ToBase64String(Encoding.UTF8.GetBytes(m_User + ":" + m_PassWord)));
            }
            // A non-success status does not throw here; it is returned for the caller to check,
            // while network failures do throw.
            using (HttpResponseMessage response = await m_Client.SendAsync(request))
            {
                return new HttpResponse
                {
                    statusCode = response.StatusCode,
                    content = await response.Content.ReadAsByteArrayAsync()
                };
            }
        }
    }
}
