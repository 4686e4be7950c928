// Part of the stand-in for the Unity engine: WWW downloads for real (HTTP with System.Net.Http, or a local file:// path);
// Caching keeps nothing, so a cached load is a download.
using System;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction, IDisposable
    {
        static readonly HttpClient client = new HttpClient();
        readonly CancellationTokenSource cancel = new CancellationTokenSource();
        volatile bool done;
        long received, total;
        byte[] data;
        string failure;
        AssetBundle bundle;

        public WWW(string url)
        {
            this.url = url;
            Task.Run(() => Download(url));
        }

        /// <summary>
        /// The version number is ignored, so a matching version reuses nothing and a higher one
        /// forces nothing: every call starts a new download of the URL.
        /// </summary>
        public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(url); }

        public string url { get; private set; }
        public bool isDone { get { return done; } }
        public override bool keepWaiting { get { return !done; } }

        public float progress
        {
            get
            {
                if (done) return 1f;
                long t = Interlocked.Read(ref total);
                return t > 0 ? (float)Interlocked.Read(ref received) / t : 0f;
            }
        }

        public string error { get { return done ? failure : null; } }
        public byte[] bytes { get { return done && data != null ? data : new byte[0]; } }
        public string text { get { return done && data != null ? new StreamReader(new MemoryStream(data), Encoding.UTF8, true).ReadToEnd() : ""; } }

        public AssetBundle assetBundle
        {
            get
            {
                if (done && bundle == null && failure == null)
                {
                    bundle = AssetBundle.FromBytes(data, url);
                    if (bundle == null) Debug.LogError("The AssetBundle '" + url + "' can't be loaded because it is not a valid AssetBundle.");
                }
                return bundle;
            }
        }

        async Task Download(string address)
        {
            try
            {
                Uri uri;
                if (Uri.TryCreate(address, UriKind.Absolute, out uri) && uri.IsFile)
                {
                    data = await File.ReadAllBytesAsync(uri.LocalPath, cancel.Token);
                    return;
                }
                using (HttpResponseMessage response = await client.GetAsync(address, HttpCompletionOption.ResponseHeadersRead, cancel.Token))
                {
                    Interlocked.Exchange(ref total, response.Content.Headers.ContentLength ?? 0);
                    MemoryStream buffer = new MemoryStream();
                    using (Stream body = await response.Content.ReadAsStreamAsync(cancel.Token))
                    {
                        byte[] chunk = new byte[81920];
                        int n;
                        while ((n = await body.ReadAsync(chunk, 0, chunk.Length, cancel.Token)) > 0)
                        {
                            buffer.Write(chunk, 0, n);
                            Interlocked.Add(ref received, n);
                        }
                    }
                    data = buffer.ToArray();
                    if (!response.IsSuccessStatusCode) failure = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
            }
            catch (Exception e)
            {
                failure = e is OperationCanceledException ? "Request aborted" : e.Message;
            }
            finally
            {
                done = true;
            }
        }

        public void Dispose() { if (!done) cancel.Cancel(); }
    }

    public static class Caching
    {
        public static bool ready { get { return true; } }
    }
}
