/*
 * Helpers that give each test its own stub target server and a new random temporary folder whose
 * path ends in a slash, so file paths can be built by concatenation.
 */
using System.IO;
using System.Net;
using System.Net.Sockets;
using Target;

namespace WebGate.Tests
{
    /// <summary>
    /// Starts stubs/Target on a free 127.0.0.1 port over a fresh folder.
    /// </summary>
    static class TestTarget
    {
        public static TargetServer Start(out string port, out string folder, string user = null, string password = null)
        {
            // Port 0 makes the system pick a free loopback port; the listener is stopped and only
            // the number is passed to TargetServer.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            port = ((IPEndPoint)listener.LocalEndpoint).Port.ToString();
            listener.Stop();
            folder = NewFolder();
            TargetServer server = new TargetServer(int.Parse(port), folder, user, password);
            server.Start();
            return server;
        }

        public static string NewFolder()
        {
            // The trailing slash lets callers append file names directly, as in folder +
            // "Client.zip".
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()) + "/";
            Directory.CreateDirectory(folder);
            return folder;
        }
    }
}
