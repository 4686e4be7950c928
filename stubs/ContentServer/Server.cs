// A stand-in for the game's content server: serves a folder over HTTP/1.1 on 127.0.0.1 (GET and HEAD,
// Content-Length, a stable ETag per file) and packs content folders into <version>/<bundleId>/android/data.bin.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Serialization;
using Daltalia.IO;

namespace ContentServer
{
    public sealed class Server : IDisposable
    {
        private readonly string root;
        private readonly Dictionary<string, Tuple<long, DateTime, string>> eTags = new Dictionary<string, Tuple<long, DateTime, string>>();
        private TcpListener listener;
        private CancellationTokenSource stopping;

        public Server(string root, int port = 0)
        {
            this.root = System.IO.Path.GetFullPath(root);
            Port = port;
        }

        public int Port { get; private set; }

        public string Url
        {
            get { return "http://127.0.0.1:" + Port; }
        }

        public void Start()
        {
            listener = new TcpListener(IPAddress.Loopback, Port);
            listener.Server.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            stopping = new CancellationTokenSource();
            Task.Run(() => AcceptLoop(listener, stopping.Token));
        }

        public void Stop()
        {
            if (listener == null)
                return;
            stopping.Cancel();
            listener.Stop();
            listener = null;
        }

        public void Dispose()
        {
            Stop();
        }

        private async Task AcceptLoop(TcpListener l, CancellationToken token)
        {
            while (!token.IsCancellationRequested)
            {
                TcpClient client;
                try
                {
                    client = await l.AcceptTcpClientAsync(token);
                }
                catch (Exception)
                {
                    return;
                }
                _ = Task.Run(() => Serve(client));
            }
        }

        private void Serve(TcpClient client)
        {
            using (client)
            using (NetworkStream stream = client.GetStream())
            {
                try
                {
                    string requestLine = ReadLine(stream);
                    while (ReadLine(stream).Length > 0)
                    {
                    }
                    string[] parts = requestLine.Split(' ');
                    if (parts.Length < 2 || (parts[0] != "GET" && parts[0] != "HEAD"))
                    {
                        WriteHead(stream, "405 Method Not Allowed", 0, null);
                        return;
                    }
                    string file = MapPath(parts[1]);
                    if (file == null || !System.IO.File.Exists(file))
                    {
                        WriteHead(stream, "404 Not Found", 0, null);
                        return;
                    }
                    byte[] body = System.IO.File.ReadAllBytes(file);
                    WriteHead(stream, "200 OK", body.Length, GetETag(file));
                    if (parts[0] == "GET")
                        stream.Write(body, 0, body.Length);
                }
                catch (IOException)
                {
                }
            }
        }

        private string MapPath(string target)
        {
            string path = Uri.UnescapeDataString(target.Split('?')[0]).TrimStart('/');
            string full = System.IO.Path.GetFullPath(System.IO.Path.Combine(root, path));
            return full.StartsWith(root + System.IO.Path.DirectorySeparatorChar, StringComparison.Ordinal) ? full : null;
        }

        private string GetETag(string file)
        {
            FileInfo info = new FileInfo(file);
            lock (eTags)
            {
                Tuple<long, DateTime, string> known;
                if (!eTags.TryGetValue(file, out known) || known.Item1 != info.Length || known.Item2 != info.LastWriteTimeUtc)
                {
                    using (FileStream stream = info.OpenRead())
                        known = Tuple.Create(info.Length, info.LastWriteTimeUtc, "\"" + Convert.ToHexStringLower(MD5.HashData(stream)) + "\"");
                    eTags[file] = known;
                }
                return known.Item3;
            }
        }

        private static void WriteHead(Stream stream, string status, long length, string eTag)
        {
            StringBuilder head = new StringBuilder();
            head.Append("HTTP/1.1 ").Append(status).Append("\r\n");
            head.Append("Content-Type: application/octet-stream\r\n");
            head.Append("Content-Length: ").Append(length).Append("\r\n");
            if (eTag != null)
                head.Append("ETag: ").Append(eTag).Append("\r\n");
            head.Append("Connection: close\r\n\r\n");
            byte[] bytes = Encoding.ASCII.GetBytes(head.ToString());
            stream.Write(bytes, 0, bytes.Length);
        }

        private static string ReadLine(Stream stream)
        {
            StringBuilder line = new StringBuilder();
            int b;
            while ((b = stream.ReadByte()) >= 0 && b != '\n')
            {
                if (b != '\r')
                    line.Append((char)b);
            }
            if (b < 0 && line.Length == 0)
                throw new IOException("Connection closed");
            return line.ToString();
        }

        /// <summary>
        /// Packs every content folder <contentFolder>/<version>/<bundleId>/ into
        /// <servedFolder>/<version>/<bundleId>/android/data.bin: a flat FileSystemEncoder stream holding
        /// desc.xml (each file's name and lowercase MD5) and the folder's files.
        /// </summary>
        public static void Pack(string contentFolder, string servedFolder)
        {
            foreach (string versionFolder in System.IO.Directory.GetDirectories(contentFolder))
            {
                foreach (string bundleFolder in System.IO.Directory.GetDirectories(versionFolder))
                {
                    string[] files = System.IO.Directory.GetFiles(bundleFolder);
                    Array.Sort(files, StringComparer.Ordinal);
                    DistributiveDesc desc = new DistributiveDesc();
                    foreach (string file in files)
                        desc.Data.Add(new DistributiveDesc.FileDesc { name = System.IO.Path.GetFileName(file), md5 = MD5Hash.GetMD5Hash(file) });

                    string target = System.IO.Path.Combine(servedFolder, System.IO.Path.GetFileName(versionFolder),
                        System.IO.Path.GetFileName(bundleFolder), "android");
                    System.IO.Directory.CreateDirectory(target);
                    using (FileStream data = System.IO.File.Create(System.IO.Path.Combine(target, "data.bin")))
                    {
                        FileSystemEncoder encoder = new FileSystemEncoder(data);
                        MemoryStream descStream = new MemoryStream();
                        new XmlSerializer(typeof(DistributiveDesc)).Serialize(descStream, desc);
                        descStream.Position = 0;
                        encoder.AddFile("desc.xml", descStream);
                        foreach (string file in files)
                        {
                            using (FileStream stream = System.IO.File.OpenRead(file))
                                encoder.AddFile(System.IO.Path.GetFileName(file), stream);
                        }
                    }
                }
            }
        }
    }
}
