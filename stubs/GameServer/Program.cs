// Stand-in for the game's server: starts Server on the port from the first argument or from Application.json's ServerUrl.
using System;
using System.IO;
using System.Text.Json;
using System.Threading;

namespace GameServer
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : DefaultPort();
            Server server = new Server(port);
            server.Start();
            Console.WriteLine("[GameServer] listening on http://127.0.0.1:{0}/api/messages", server.Port);
            ManualResetEvent done = new ManualResetEvent(false);
            Console.CancelKeyPress += (s, e) => { e.Cancel = true; done.Set(); };
            done.WaitOne();
            server.Stop();
        }

        // The port of ServerUrl in Application.json beside the program; 18080 when the file is missing.
        private static int DefaultPort()
        {
            string path = Path.Combine(AppContext.BaseDirectory, "Application.json");
            if (!File.Exists(path))
            {
                return 18080;
            }
            using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(path)))
            {
                return new Uri(doc.RootElement.GetProperty("ServerUrl").GetString()).Port;
            }
        }
    }
}
