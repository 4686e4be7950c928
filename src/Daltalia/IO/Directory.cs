/*
 * Static wrappers over System.IO.Directory that pass every incoming path through Path.ConvertPath
 * and every returned path array through Path.RevertConvertPath. CopyRecursive builds on them,
 * feeding the entries returned by GetDirectories and GetFiles straight back into Exists and the
 * copy calls.
 */
using System.IO;

namespace Daltalia.IO
{
	public static class Directory
	{
		public static bool Exists(string path)
		{
			return System.IO.Directory.Exists(Path.ConvertPath(path));
		}

		public static void CreateDirectory(string path)
		{
		    System.IO.Directory.CreateDirectory(Path.ConvertPath(path));
		}

		public static string[] GetDirectories(string path)
		{
			return Path.RevertConvertPath(System.IO.Directory.GetDirectories(Path.ConvertPath(path)));
		}

		public static string[] GetFiles(string path)
		{
			return Path.RevertConvertPath(System.IO.Directory.GetFiles(Path.ConvertPath(path)));
		}

		public static void Delete(string path, bool recursive)
		{
		    System.IO.Directory.Delete(Path.ConvertPath(path), recursive);
		}

		/// <summary>
		/// A missing source returns without copying anything. Subfolders are recreated depth-first
		/// before the files of each level are copied, and overwrite is handed down to every
		/// File.Copy.
		/// </summary>
		public static void CopyRecursive(string sourceFileName, string destFileName, bool overwrite)
		{
			if (!Exists(sourceFileName)) return;

			CreateDirectory(destFileName);
		    
			foreach (var dir in GetDirectories(sourceFileName))
			{
				CopyRecursive(dir, System.IO.Path.Combine(destFileName, System.IO.Path.GetFileName(dir)), overwrite);
			}

			foreach (var file in GetFiles(sourceFileName))
			{
				File.Copy(file, System.IO.Path.Combine(destFileName, System.IO.Path.GetFileName(file)), overwrite);
			}
		}
	}
}
