// Stand-in for the HMI target's web server: serves the files of a folder on 127.0.0.1, answers the
// target's .html pages with a small page, and asks for Basic sign-in when a user is given.
// Usage: Target.exe <port> <folder> [user password]
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

namespace Target
{
    public class TargetServer
    {
        private readonly HttpListener m_listener = new HttpListener();
        private readonly string m_folder;
        private readonly string m_authorization;

        public TargetServer(int port, string folder, string user = null, string password = null)
        {
            m_folder = folder;
            if (user != null)
            {
                m_authorization = "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(user + ":" + password));
            }
            m_listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        }

        public void Start()
        {
            m_listener.Start();
            new Thread(Listen) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            m_listener.Close();
        }

        private void Listen()
        {
            while (m_listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = m_listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                ThreadPool.QueueUserWorkItem(_ => Answer(context));
            }
        }

        private void Answer(HttpListenerContext context)
        {
            HttpListenerResponse response = context.Response;
            string path = context.Request.Url.AbsolutePath;
            string file = Path.Combine(m_folder, Uri.UnescapeDataString(path).TrimStart('/'));
            byte[] body = new byte[0];
            if (m_authorization != null && context.Request.Headers["Authorization"] != m_authorization)
            {
                response.StatusCode = 401;
                response.AddHeader("WWW-Authenticate", "Basic realm=\"Target\"");
            }
            else if (path != "/" && File.Exists(file))
            {
                body = File.ReadAllBytes(file);
            }
            else if (path.EndsWith(".html"))
            {
                response.ContentType = "text/html; charset=utf-8";
                body = Encoding.UTF8.GetBytes("<html><body><h1>" + path + "</h1><p>lang=" + context.Request.QueryString["lang"] + "</p></body></html>");
            }
            else if (path != "/")
            {
                response.StatusCode = 404;
            }
            response.ContentLength64 = body.Length;
            response.OutputStream.Write(body, 0, body.Length);
            response.Close();
        }

        public static void Main(string[] args)
        {
            TargetServer server = new TargetServer(int.Parse(args[0]), args[1], args.Length > 3 ? args[2] : null, args.Length > 3 ? args[3] : null);
            server.Start();
            Console.WriteLine("Target listening on http://127.0.0.1:" + args[0] + "/ (Enter stops it)");
            Console.ReadLine();
            server.Stop();
        }
    }
}
