// The content server stand-in's console program: ContentServer <port> <contentFolder> [servedFolder].
using System;
using System.IO;
using System.Threading;

namespace ContentServer
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.Error.WriteLine("usage: ContentServer <port> <contentFolder> [servedFolder]");
                return 2;
            }
            string served = args.Length > 2 ? args[2] : Path.Combine(Path.GetTempPath(), "contentserver-" + args[0]);
            if (Directory.Exists(served))
                Directory.Delete(served, true);
            Server.Pack(args[1], served);
            using (Server server = new Server(served, int.Parse(args[0])))
            {
                server.Start();
                Console.WriteLine("Content server serving " + served + " at " + server.Url);
                ManualResetEventSlim stop = new ManualResetEventSlim();
                Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
                AppDomain.CurrentDomain.ProcessExit += (s, e) => stop.Set();
                stop.Wait();
            }
            return 0;
        }
    }
}
