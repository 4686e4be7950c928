/*
 * Packs a directory tree into one stream and unpacks it again. Each entry is a type byte. A
 * directory entry adds a length-prefixed name, and a file entry adds a name, an Int64 byte count
 * and the raw bytes. The recursive encoder methods close the sequence with a bare End byte.
 * FileSystemDecoder reads the same sequence back, either one entry at a time through ReadEntry and
 * ReadFile or all at once through ExtractAll, so entries must be read in the order they were
 * written.
 */
using System.Collections.Generic;
using System.IO;

namespace Daltalia.IO
{
    public class FileSystemEncoder
    {
        readonly BinaryWriter binaryWriter;
        readonly Stream stream;
        public FileSystemEncoder(Stream stream)
        {
            this.stream = stream;
            binaryWriter = new BinaryWriter(stream);
        }

        /// <summary>
        /// The header records fileStream.Length, but the copy starts at the stream's current
        /// position, so pass a seekable stream positioned at its start. Bytes go out in 4096-byte
        /// chunks, so a 10000-byte file is written as 4096, 4096 and 1808 bytes.
        /// </summary>
        public void AddFile(string fileName, Stream fileStream)
        {
            Write(FileSystemEntryType.File);
            binaryWriter.Write(fileName);
            binaryWriter.Write(fileStream.Length);
            byte[] buffer = new byte[4096];
            while (fileStream.CanRead)
            {
                int read = fileStream.Read(buffer, 0, buffer.Length);
                if (read <= 0)
                    break;

                stream.Write(buffer, 0, read);
            }
        }

        public void AddDirectory(string name)
        {
            Write(FileSystemEntryType.Directory);
            binaryWriter.Write(name);
        }

        /// <summary>
        /// Writes every subdirectory and file under path with names relative to it, then the End
        /// byte that stops ExtractAll; the root folder itself gets no entry. The Native variant
        /// calls System.IO directly, so its path cannot carry placeholder prefixes.
        /// </summary>
        public void AddDirectoryRecursive(string path)
        {
            AddDirectoryRecursive(path, string.Empty);
            Write(FileSystemEntryType.End);
        }

        public void AddDirectoryRecursiveNative(string path)
        {
            AddDirectoryRecursiveNative(path, string.Empty);
            Write(FileSystemEntryType.End);
        }

        /// <summary>
        /// A directory's entry is written before its subdirectories and files, so extraction
        /// creates each folder before anything inside it. Names drop rootPath plus one separator:
        /// with rootPath "data", "data/sub/a.txt" becomes "sub/a.txt".
        /// </summary>
        void AddDirectoryRecursive(string rootPath, string path)
        {
            if (path.Length > 0)
                AddDirectory(path);

            string appPath = Path.Combine(rootPath, path);

            foreach (string directory in Directory.GetDirectories(appPath))
            {
                AddDirectoryRecursive(rootPath, directory.Remove(0, rootPath.Length + 1));
            }

            foreach (string fileName in Directory.GetFiles(appPath))
            {
                Stream fileStream = File.FileStream(fileName, FileMode.Open, FileAccess.Read);
                AddFile(fileName.Remove(0, rootPath.Length + 1), fileStream);
                fileStream.Close();
            }
        }

        void AddDirectoryRecursiveNative(string rootPath, string path)
        {
            if (path.Length > 0)
                AddDirectory(path);

            string appPath = System.IO.Path.Combine(rootPath, path);

            foreach (string directory in System.IO.Directory.GetDirectories(appPath))
            {
                AddDirectoryRecursiveNative(rootPath, directory.Remove(0, rootPath.Length + 1));
            }

            foreach (string fileName in System.IO.Directory.GetFiles(appPath))
            {
                System.IO.FileStream fileStream = System.IO.File.OpenRead(fileName);
                AddFile(fileName.Remove(0, rootPath.Length + 1), fileStream);
                fileStream.Close();
            }
        }


        /// <summary>
        /// The decoder maps bytes back by their position in its own table, so File, Directory and
        /// End must cast to 1, 2 and 3 for a round trip to work.
        /// </summary>
        void Write(FileSystemEntryType entryType)
        {
            binaryWriter.Write((byte) entryType);
        }
    }

    public class FileSystemDecoder
    {
        readonly BinaryReader binaryReader;
        readonly Stream stream;
        public FileSystemDecoder(Stream stream)
        {
            this.stream = stream;
            binaryReader = new BinaryReader(stream);
        }

        public FileSystemEntryType ReadEntry(out string name)
        {
            return ReadEntryType(out name);
        }

        /// <summary>
        /// Needs a stream that supports Position and Length, and stops at an End entry or at the
        /// end of the stream. Files are opened with FileMode.Create, which replaces existing ones.
        /// An Invalid entry matches no case and is skipped.
        /// </summary>
        public void ExtractAll(string path)
        {            
            while (stream.Position < stream.Length)
            {
                string entryName;
                switch (ReadEntryType(out entryName))
                {
                    case FileSystemEntryType.Directory:
                        Directory.CreateDirectory(GetEntryPath(path, entryName));
                        break;
                    case FileSystemEntryType.File:
                        Stream fileStream = File.FileStream(GetEntryPath(path, entryName), FileMode.Create,
                                                                   FileAccess.Write);
                        ReadFile(fileStream);
                        fileStream.Close();
                        break;
                    case FileSystemEntryType.End:
                        return;
                }
            }
        }

        /// <summary>
        /// Strips leading slashes, then expands both the base and the combined path and makes them
        /// absolute; the entry must equal the base or lie under the base plus a separator. With
        /// base "out", "../x" throws IOException, while "/etc/x" becomes "out/etc/x".
        /// </summary>
        private static string GetEntryPath(string path, string entryName)
        {
            string relativeName = entryName.TrimStart('/', '\\');
            char[] separators = { System.IO.Path.DirectorySeparatorChar, System.IO.Path.AltDirectorySeparatorChar };
            string basePath = string.IsNullOrEmpty(path) ? "." : Path.ConvertPath(path);
            string fullBase = System.IO.Path.GetFullPath(basePath).TrimEnd(separators);
            string entryPath = Path.Combine(path, relativeName);
            string convertedEntry = string.IsNullOrEmpty(entryPath) ? "." : Path.ConvertPath(entryPath);
            string fullEntry = System.IO.Path.GetFullPath(convertedEntry).TrimEnd(separators);
            if (fullEntry != fullBase &&
                !fullEntry.StartsWith(fullBase + System.IO.Path.DirectorySeparatorChar, System.StringComparison.Ordinal))
                throw new IOException("Entry path is outside of the extraction folder: " + entryName);
            return entryPath;
        }

        /// <summary>
        /// Copies exactly the stored Int64 count, asking for at most 4096 bytes per read so the
        /// next entry's bytes are not consumed. If the stream runs out first, EndOfStreamException
        /// is thrown.
        /// </summary>
        public void ReadFile(Stream fileStream)
        {
            long fileLength = binaryReader.ReadInt64();
            byte[] buffer = new byte[4096];
            while (fileLength > 0)
            {
                int read = stream.Read(buffer, 0,(int)(fileLength > buffer.Length ? buffer.Length : fileLength));
                if (read <= 0)
                    throw new EndOfStreamException();                    

                fileStream.Write(buffer, 0, read);
                fileLength -= read;
            }
        }

        FileSystemEntryType ReadEntryType(out string name)
        {
            FileSystemEntryType entryType = ReadEntryType();
            if (entryType == FileSystemEntryType.File || entryType == FileSystemEntryType.Directory)
                name = binaryReader.ReadString();
            else
                name = string.Empty;

            return entryType;
        }

        /// <summary>
        /// Byte 0 reads as Invalid, 1 as File, 2 as Directory and 3 as End; a larger byte makes the
        /// array index throw IndexOutOfRangeException.
        /// </summary>
        FileSystemEntryType ReadEntryType()
        {
            byte val = binaryReader.ReadByte();
            FileSystemEntryType[] types = new[]
                                              {
                                                  FileSystemEntryType.Invalid,
                                                  FileSystemEntryType.File,
                                                  FileSystemEntryType.Directory,
                                                  FileSystemEntryType.End
                                              };
            return types[val];
        }
    }
}
