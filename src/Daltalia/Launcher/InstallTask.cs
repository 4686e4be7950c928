/*
 * Defines the steps of an install pipeline as BaseTask subclasses, each doing one job and
 * reporting through the same two events: a fractional progress value and a success flag.
 * DowloadTask fetches a URL into a temporary file through the shared WWWLoadManager and then moves
 * it to its target path. UnPackTask and UnZipTask hand an archive to FilePacker, SaveETagInfoTask
 * writes a one-entry descriptor, and DeleteZipFileTask moves unpacked files to their final folder.
 * Start begins the work, and completion arrives through OnComplete, either synchronously inside
 * Start or later from a callback.
 */
using System;

using Talrevan;


namespace Daltalia.Launcher
{
	public class BaseTask
	{
		public event Action<float> OnProgressEvent;
		public event Action<bool> OnCompleteEvent;

		public virtual void Start()
		{

		}

		protected virtual void OnProgress(float val )
		{
			OnProgressEvent?.Invoke(val);
		}
		
		protected virtual void OnComplete(bool val)
		{
			OnCompleteEvent?.Invoke(val);
		}
	}

	public class DowloadTask: BaseTask
	{
		private string tempFile = string.Empty;
		public string url = string.Empty;
		public string filePath = string.Empty;

		public DowloadTask(string url, string filePath)
		{
			this.url = url;
			this.filePath = filePath;
		}
	
		/// <summary>
		/// If WWWLoadManager already holds a loader for this URL, its file is kept and this task
		/// only adds handlers, so two tasks for one URL share one temporary file.
		/// </summary>
		public override void Start()
		{
			WWWLoader loader = WWWLoadManager.Instance.GetLoader(url);

			if (loader == null)
			{
				loader = WWWLoadManager.Instance.CreateLoader(url);
				loader.url = url;

				tempFile = GetTempFile(filePath);
				
				loader.file = tempFile;
			}
			
			tempFile = loader.file;

			loader.Complete += OnComplete;
			// On errors the rename is skipped and failure is reported directly.
			loader.Error += (WWWLoader obj) => {OnComplete(false);};
			loader.Progress += OnProgress;
			
			WWWLoadManager.Instance.Download(loader);
		}

        private void RenameFile()
        {
            if (!Daltalia.IO.Directory.Exists(Daltalia.IO.Path.GetDirectoryName(filePath)))
            {
                Daltalia.IO.Directory.CreateDirectory(Daltalia.IO.Path.GetDirectoryName(filePath));
            }

            if (Daltalia.IO.File.Exists(filePath))
            {
                Daltalia.IO.File.Delete(filePath);
            }

            Daltalia.IO.File.Move(tempFile, filePath);
        }

		/// <summary>
		/// Moving the temporary file into place can throw; any exception is logged and reported as
		/// failure instead of propagating into the loader callback.
		/// </summary>
		private void OnComplete(WWWLoader loader)
		{
            bool bSuccess = false;
            try
            {
                RenameFile();
                bSuccess = true;
            }
            catch (Exception ex)
            {
                UnityEngine.Debug.LogError(ex.Message);
                bSuccess = false;
            }

            OnComplete(bSuccess);
        }

        /// <summary>
        /// Keeps only the file name and its immediate parent folder name, so a/b/pack/data.bin
        /// becomes pack/data.bin under a fixed subfolder of TempPathFolder. Files with the same
        /// name under same-named parents map to the same temporary path.
        /// </summary>
        private static string GetTempFile(string file)
        {
            string name = System.IO.Path.GetFileName(file);
            string dir = System.IO.Path.GetFileName(System.IO.Path.GetDirectoryName(file));
            
            string path = Daltalia.IO.Path.TempPathFolder + Daltalia.IO.Path.DirectorySeparatorChar + "rallaza_temp" + Daltalia.IO.Path.DirectorySeparatorChar + dir + Daltalia.IO.Path.DirectorySeparatorChar + name;
            path = Daltalia.IO.Path.ConvertPath(path);
            return path;
        }
	}

	public class UnPackTask: BaseTask
	{
		public string filePath = string.Empty;
		public string directoryPath = string.Empty;

		public UnPackTask (string filePath, string directoryPath)
		{
			this.filePath = filePath;
			this.directoryPath = directoryPath;
		}

		public override void Start ()
		{
			FilePacker packer = new FilePacker();
			packer.OnCompleteEvent += OnComplete;
			packer.UnPackAsync(filePath, directoryPath);
		}

		protected override void OnComplete (bool val)
		{
			base.OnComplete(val);
		}
	}

	public class UnZipTask: BaseTask
	{
		public string filePath = string.Empty;
		public string directoryPath = string.Empty;

		public UnZipTask (string filePath, string directoryPath)
		{
			this.filePath = filePath;
			this.directoryPath = directoryPath;
		}

		public override void Start ()
		{
			FilePacker packer = new FilePacker();
			packer.OnCompleteEvent += OnComplete;
			// Any existing destination folder and its contents are removed first, so the result
			// holds only what this archive unpacks.
			if (Daltalia.IO.Directory.Exists(directoryPath))
			{
				Daltalia.IO.Directory.Delete(directoryPath, true);
			}
			packer.UnPackAsync(filePath, directoryPath);
		}

		protected override void OnComplete (bool val)
		{
			base.OnComplete(val);
		}
	}

    public class SaveETagInfoTask : BaseTask
    {
		public string filePath = string.Empty;
		public string name = string.Empty;
		public string eTag = string.Empty;

		public SaveETagInfoTask (string filePath, string name, string eTag)
		{
			this.filePath = filePath;
			this.name = name;
			this.eTag = eTag;
        }

		/// <summary>
		/// Writes a descriptor with a single entry whose md5 field holds the given ETag. It
		/// finishes synchronously, raising OnComplete before Start returns.
		/// </summary>
		public override void Start ()
		{
			bool res = false;
			try
			{
				DistributiveDesc.FileDesc desc = new DistributiveDesc.FileDesc();
				desc.name = name;
				desc.md5 = eTag;
				
				DistributiveDesc doc = new DistributiveDesc();
				doc.Data.Add(desc);
				
				doc.Save(filePath);
				res = true;
			}catch(Exception ex)
			{
				UnityEngine.Debug.LogError(ex.Message);
				res = false;
			}

			OnComplete(res);
		}
	}

    public class DeleteZipFileTask: BaseTask
    {
        private string directoryPath;
        private string eTag;

		public string resultPath = string.Empty;
		public string tempPath = string.Empty;
		public string directoryName = string.Empty;

		public DeleteZipFileTask (string tempPath, string resultPath, string directoryName)
		{
			this.tempPath = tempPath;
			this.resultPath = resultPath;
			this.directoryName = directoryName;
        }

		public override void Start ()
		{
			bool res = false;
			try
			{
				if(!Daltalia.IO.Directory.Exists(resultPath))
				{
					Daltalia.IO.Directory.CreateDirectory(resultPath);
				}
				string[] files = Daltalia.IO.Directory.GetFiles(tempPath);
				foreach (var file in files)
				{
					string name = Daltalia.IO.Path.GetFileName(file);
					// The downloaded archive, named download plus directoryName plus .bin just as
					// InstallTaskQueue names its temporary file, is deleted rather than moved.
					if(name == "download"+directoryName+".bin" )
					{
						Daltalia.IO.File.Delete(file);
						continue;
					}
					// An existing file of the same name in resultPath is deleted first so the move
					// does not collide.
					string temp = resultPath + "/" + name;
					if(Daltalia.IO.File.Exists(temp))
					{
						Daltalia.IO.File.Delete(temp);
					}
					Daltalia.IO.File.Move(file, temp);
				}
				
				if(Daltalia.IO.Directory.Exists(tempPath))
				{
					Daltalia.IO.Directory.Delete(tempPath, true);
				}
				res = true;
			}catch(Exception ex)
			{
				UnityEngine.Debug.LogError(ex.Message+"with install task");
				res = false;
			}

			OnComplete(res);
		}
	}
}
