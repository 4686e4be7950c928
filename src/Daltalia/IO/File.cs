/*
 * Mirrors System.IO.File but passes every path through Path.ConvertPath first, so callers can use
 * placeholder prefixes such as "($persistent)/save.json" and either slash style. Text helpers use
 * UTF-8 without a byte-order mark unless given another encoding. The byte helpers open and close a
 * FileStream on each call.
 */
using System;
using System.Text;
using System.IO;

namespace Daltalia.IO
{
    public static class File
    {
        /// <summary>
        /// UTF-8 with the byte-order mark turned off, so written text files start directly with
        /// their content.
        /// </summary>
        public static readonly Encoding DefaultEncoding = new UTF8Encoding(false);

        public static Stream FileStream(string path, FileMode mode, FileAccess access)
        {
            return new FileStream(Path.ConvertPath(path), mode, access);
        }

        public static FileStream Open(string path, FileMode mode)
        {
            return new FileStream(Path.ConvertPath(path), mode);
        }

        public static bool Exists(string path)
        {
            return System.IO.File.Exists(Path.ConvertPath(path));
        }

        public static void Delete(string path)
        {
            System.IO.File.Delete(Path.ConvertPath(path));
        }

        public static void Copy(string sourceFileName, string destFileName, bool overwrite)
        {
            System.IO.File.Copy(Path.ConvertPath(sourceFileName), Path.ConvertPath(destFileName), overwrite);
        }

        public static DateTime GetCreationTime(string path)
        {
            return System.IO.File.GetCreationTime(Path.ConvertPath(path));
        }

        public static DateTime GetCreationTimeUtc(string path)
        {
            return System.IO.File.GetCreationTimeUtc(Path.ConvertPath(path));
        }

        public static DateTime GetLastWriteTime(string path)
        {
            return System.IO.File.GetLastWriteTime(Path.ConvertPath(path));
        }

        public static DateTime GetLastWriteTimeUtc(string path)
        {
            return System.IO.File.GetLastWriteTimeUtc(Path.ConvertPath(path));
        }

        public static void Move(string sourceFileName, string destFileName)
        {
            System.IO.File.Move(Path.ConvertPath(sourceFileName), Path.ConvertPath(destFileName));
        }

        /// <summary>
        /// A null path or null contents makes this a silent no-op instead of an exception; an empty
        /// string still creates or empties the file.
        /// </summary>
        public static void WriteAllText(string path, string contents, Encoding encoding)
        {
            if (path == null || contents == null) return;
            
            WriteAllBytes(path, encoding.GetBytes(contents));
        }

        public static void WriteAllText(string path, string contents)
        {
            WriteAllText(path, contents, DefaultEncoding);
        }


        public static string ReadAllText(string path)
        {
            return ReadAllText(path, DefaultEncoding);
        }

        public static string ReadAllText(string path, Encoding encoding)
        {
            return encoding.GetString(ReadAllBytes(path));
        }

        /// <summary>
        /// Sizes the buffer from the stream length and fills it with a single Read call.
        /// </summary>
        public static byte[] ReadAllBytes(string path)
        {
             Stream stream = FileStream(path, FileMode.Open, FileAccess.Read);
             byte[] result = new byte[stream.Length];
            stream.Read(result, 0, (int) stream.Length);
            stream.Close();
            return result;
        }

        /// <summary>
        /// FileMode.Create together with SetLength(0) leaves an existing file empty before the
        /// bytes are written, so a shorter write leaves no old tail behind.
        /// </summary>
        public static void WriteAllBytes(string path, byte[] bytes)
        {
             Stream stream = FileStream(path, FileMode.Create, FileAccess.Write);
            stream.SetLength(0);
            stream.Write(bytes, 0, bytes.Length);
            stream.Close();
        }
    }
}
