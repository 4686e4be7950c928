/*
 * Holds the base64, Deflate-packed build data on a scene object and unpacks it into ($builddata)
 * when that object wakes, unless the stored .timestamp already equals TimeStamp. After a fresh
 * unpack it copies the PersistentCache folder into ($persistent). SaveData creates or reuses the
 * single instance and fills both fields.
 */
using UnityEngine;

namespace Daltalia.IO.Tools
{
	// keeps the packed build data in the scene and unpacks it on first start
	public class StoragePersistentData : MonoBehaviour
	{
		public string TimeStamp;
		public TextAsset TextAsset;

		private static StoragePersistentData instance;

		public static StoragePersistentData Instance
		{
			get
			{
				// The scene search runs only while the cached reference is null, which OnDestroy
				// restores.
				return instance ?? (instance = (StoragePersistentData)FindObjectOfType(typeof(StoragePersistentData)));
			}
		}

		public static string GetData()
		{
			if (Instance == null)
				return string.Empty;

			if (instance.TextAsset != null)
				return instance.TextAsset.text;

			return string.Empty;
		}

		public static void CreateStoragePersistentData()
		{
			if (Instance == null)
			{
				GameObject storageObject = new GameObject("_StoragePersistentData");
				instance = storageObject.AddComponent<StoragePersistentData>();
			}
		}

		public static void SaveData(TextAsset textAsset, string timeStamp)
		{
			CreateStoragePersistentData();
			instance.TextAsset = textAsset;
			instance.TimeStamp = timeStamp;
		}

		private void Awake()
		{
			if (instance != null && instance != this)
			{
				instance.hideFlags = HideFlags.None;
				return;
			}

			string data = GetData();
			byte[] packedData = System.Convert.FromBase64String(data);

			// skip unpacking when the data on disk is already up to date
			if (Directory.Exists("($builddata)"))
			{
				if (File.Exists("($builddata)/.timestamp"))
				{
					string storedTimeStamp = File.ReadAllText("($builddata)/.timestamp");
					if (storedTimeStamp == TimeStamp)
						return;
				}
				DeleteDirectory("($builddata)");
			}

			Directory.CreateDirectory("($builddata)");
			FileSystemDecoder decoder = new FileSystemDecoder(new System.IO.MemoryStream(packedData));
			decoder.ExtractAll("($builddata)");
			// The timestamp is written only after every file is extracted, so an interrupted
			// unpack leaves no matching stamp, and the next start deletes the folder and unpacks
			// again.
			File.WriteAllText("($builddata)/.timestamp", TimeStamp);
			CopyCache();
		}

		/// <summary>
		/// Files are deleted first and subfolders are handled by recursion, so the final
		/// non-recursive Delete is called on a folder that is already emptied.
		/// </summary>
		public static void DeleteDirectory(string target_dir)
		{
			string[] files = Directory.GetFiles(target_dir);
			string[] dirs = Directory.GetDirectories(target_dir);

			foreach (string file in files)
			{
				File.Delete(file);
			}

			foreach (string dir in dirs)
			{
				DeleteDirectory(dir);
			}

			Directory.Delete(target_dir, false);
		}

		private void CopyCache()
		{
			string cachePath = Path.Combine(Path.GetDirectoryName(Path.UnityAppDataPath), "PersistentCache");
			if (!Directory.Exists(cachePath))
				return;

			// Runs only after a fresh unpack and overwrites files already in ($persistent).
			Directory.CopyRecursive(cachePath, "($persistent)", true);
		}

		private void OnDestroy()
		{
			instance = null;
		}
	}
}
