/*
 * Unpacks an archive file into a folder, either synchronously with UnPackAll or on a new thread
 * with UnPackAsync, and packs a list of files into one archive. UnPackAsync stores the paths in
 * fields that the background thread then reads. OnCompleteEvent fires on that background thread,
 * not on Unity's main thread.
 */
using System;
using System.IO;
using System.Threading;

namespace Daltalia.Launcher
{
    public class FilePacker
    {
        /// <summary>
        /// Raised with true only if UnPackAll returned without throwing.
        /// </summary>
        public event System.Action<bool> OnCompleteEvent;
        public event System.Action<float> OnProgressEvent;       

        string destDirectory;
        string srcFile;

        public void UnPackAsync(string srcFile, string destDirectory)
        {
            this.srcFile = srcFile;
            this.destDirectory = destDirectory;
            System.Threading.Thread thread = new System.Threading.Thread(UnPackBackground);
            thread.Start();
        }

        void UnPackBackground()
        {
            if ((IO.Directory.Exists(destDirectory)))
            {
                IO.Directory.CreateDirectory(destDirectory);
            }

            bool res = false;
            try
            {
                FilePacker.UnPackAll(srcFile, destDirectory);
                res = true;
            }
            catch(Exception ex)
            {
                // Any exception is logged and reported as false instead of escaping the thread.
                UnityEngine.Debug.LogException(ex);
                res = false;
            }

            if (OnCompleteEvent != null)
            {
                OnCompleteEvent(res); 
            }
        }

        void OnProgress(float progress)
        {
            if (OnProgressEvent != null)
            {
                OnProgressEvent(progress);
            }
        }

        public static void UnPackAll(string srcFile, string destFolder)
        {
            if (!IO.Directory.Exists(destFolder))
            {
                IO.Directory.CreateDirectory(destFolder);
            }

            // FileMode.Open requires srcFile to already exist.
            FileStream stream = new FileStream(srcFile, FileMode.Open);
            try
            {
                IO.FileSystemDecoder decoder = new IO.FileSystemDecoder(stream);
                decoder.ExtractAll(destFolder);
            }
            finally
            {
                stream.Close();
            }
        }

        public static void PackFiles(string[] srcFiles, string destFile)
        {
            DateTime time = DateTime.Now;
            FileStream stream = new FileStream(destFile, FileMode.Create);
            try
            {
                IO.FileSystemEncoder encoder = new IO.FileSystemEncoder(stream);
                foreach (string file in srcFiles)
                {
                    FileStream fileStream = File.OpenRead(file);
                    try
                    {
                        // Only the file name is stored with each entry, not its folder path.
                        encoder.AddFile(IO.Path.GetFileName(file), fileStream);
                    }
                    finally
                    {
                        fileStream.Close();
                    }
                }
            }
            finally
            {
                stream.Close();
            }
            // Logs the elapsed seconds of the whole packing run.
            UnityEngine.Debug.Log(string.Format("Pack OK time={0}", DateTime.Now.Subtract(time).TotalSeconds));
        }
    }
}
