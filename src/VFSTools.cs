/*
 * Inflates a raw Deflate archive fully into memory, reads its file table and writes the listed
 * files to disk. The decompressed stream starts with an Int64, in BitConverter's platform byte
 * order, giving the absolute position where the table ends. Entries follow, each a path string, an
 * Int64 offset and an Int64 length, and the offsets are absolute positions in that same stream.
 * Either constructor fills packData and calls ReadFileTable, after which Extract and ExtractAll
 * seek packData to each entry and copy its bytes out.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections.Generic;
using Daltalia.IO;
using Path = System.IO.Path;
using File = Daltalia.IO.File;
using Directory = Daltalia.IO.Directory;

// format for the file table, which maps files to offsets & sizes inside the archive
public class FileSystemFileEntry
{
	/// <summary>
	/// Absolute position of the file's bytes within the decompressed archive.
	/// </summary>
	public long dataOffset;
	public long dataLength;
	/// <summary>
	/// The decoder stores an empty string here.
	/// </summary>
	public string timeStamp;
	
	public FileSystemFileEntry()
	{
		// empty entry
	}
	
	public FileSystemFileEntry(long offset, long length, string timestamp)
	{
		this.dataOffset = offset;
		this.dataLength = length;
		this.timeStamp = timestamp;
	}
}

// contains logic for de-compressiung data files
public class FileSystemDecoder
{
	// memory stream to unpack
	private MemoryStream packData;
	
	// filetable, to map paths into offsets & sizes
	private Dictionary<string, FileSystemFileEntry> files = 
		new Dictionary<string, FileSystemFileEntry>();
	
	// constructor
	public FileSystemDecoder(MemoryStream compressedData)
	{
		packData = new MemoryStream();
		
		// read from the MemoryStream, output it into an output MemoryStream
		using (MemoryStream output = new MemoryStream())
		{
                using 
                (
                    Ionic.Zlib.DeflateStream decompressionStream = 
                        new Ionic.Zlib.DeflateStream(compressedData, Ionic.Zlib.CompressionMode.Decompress)
                )
                {
                    decompressionStream.CopyTo(output);
                }
				
			// write the bytes to the caller link
			packData.Write(output.ToArray(), 0, (int)output.Length);
			// Rewinding to 0 lets ReadFileTable start at the table-size header.
			packData.Position = 0;
		}

		// read the file table
		ReadFileTable();
	}
	
	// constructor
	public FileSystemDecoder(byte[] compressedData)
	{
		packData = new MemoryStream();
		
		// read from the MemoryStream, output it into an output MemoryStream
		using (MemoryStream output = new MemoryStream())
		{
                using 
                (
                    Ionic.Zlib.DeflateStream decompressionStream = 
                    new Ionic.Zlib.DeflateStream(
                        new MemoryStream(compressedData), Ionic.Zlib.CompressionMode.Decompress)
                )
                {
                    decompressionStream.CopyTo(output);
                }
			
			// write the bytes to the caller link
			packData.Write(output.ToArray(), 0, (int)output.Length);
			packData.Position = 0;
		}

		// read the file table
		ReadFileTable();
	}
	
	// reads the file table to populate the filetable with the various file offsets
	private void ReadFileTable()
	{
		// read the total size of the table, so we know where it stops
		byte[] tableSizeBytes = new byte[sizeof(Int64)];
		packData.Read(tableSizeBytes, 0, sizeof(Int64));
		
		// The loop compares this value against the absolute stream position, so it counts the
		// 8-byte header too: a table ending at 120 holds 112 bytes of entries.
		long tableSize = BitConverter.ToInt64(tableSizeBytes, 0);
		
		// read the actual tree
		while (packData.Position < tableSize)
		{
			// read the path
			string pathString = EncodingUtilities.getString(packData);
			
			// read the offset
			byte[] offsetBytes = new byte[sizeof(Int64)];
			packData.Read(offsetBytes, 0, sizeof(Int64));

			// read the size
			byte[] sizeBytes = new byte[sizeof(Int64)];
			packData.Read(sizeBytes, 0, sizeof(Int64));
			

            // for some reason, the entry is 0, not it should be
			if (BitConverter.ToInt64(offsetBytes, 0) == 0)
			{
				// A zero offset cannot name file data, since the header occupies position 0. The
				// reader jumps to the table end and reads no further entries.
				packData.Position = tableSize;
				continue;
			}
			
			// map the link
			FileSystemFileEntry entry = new FileSystemFileEntry(
				BitConverter.ToInt64(offsetBytes, 0), BitConverter.ToInt64(sizeBytes, 0), string.Empty);
			
			// add it to the dictionary
			files.Add(pathString, entry);
		}
		
		UnityEngine.MonoBehaviour.print("Loaded " + files.Count + " files.");
	}
	
	// extracts an asset with a given path to a path on the filesystem
	public bool Extract(string assetPath)
	{
		return Extract(assetPath, assetPath);
	}

	// extracts an asset with a given path to the given destination path
	public bool Extract(string assetPath, string destPath)
	{
	    FileSystemFileEntry entry;
		// Unknown paths return false before anything on disk is touched. Otherwise the destination
		// folder is created and the file is opened with FileMode.Create.
		if (!files.TryGetValue(assetPath, out entry))
			return false;
		
		// position ourselves in the pack file
		packData.Position = entry.dataOffset;
		
		// write to the cache path
		Directory.CreateDirectory(Path.GetDirectoryName(destPath));

		// we only need to compute this once
		byte[] buffer = new byte[64 * 1024];

        // write bytes at a time
		using (FileStream fileStream = File.Open(destPath, FileMode.Create))
		{
		    // Copies in 64 KB chunks: a 150000-byte entry is read as 65536, 65536 and 18928 bytes,
		    // and towrite reaches 0 after the third pass.
		    for (int towrite = (int) entry.dataLength; towrite > 0; )
		    {
                int readBytes = packData.Read(buffer, 0, Math.Min(64 * 1024, towrite));
                if (readBytes <= 0)
                    break;
                fileStream.Write(buffer, 0, readBytes);

		        towrite -= readBytes;
		    }
		}
		
		return true;
	}
	
	// extracts all files to a filesystem root
	public void ExtractAll(string destRoot)
	{
		// Keys come from the table itself, so every Extract here finds its entry. Each path is
		// joined under destRoot with System.IO.Path.Combine.
		string rootFull = Path.GetFullPath(destRoot).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
		foreach (var pair in files)
		{
			string path = Path.Combine(destRoot, pair.Key);
			if (!Path.GetFullPath(path).StartsWith(rootFull, StringComparison.Ordinal))
				continue;
			Extract(pair.Key, path);
		}
	}

	// Determines if the asset exists in filesystem
	public bool FileExists(string assetPath)
	{
		return files.ContainsKey(assetPath);
	}
}
