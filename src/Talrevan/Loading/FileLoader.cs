/*
 * Downloads one file through the shared WWWLoadManager and is polled by the caller. Load starts or
 * joins a download into a temporary file. UpdateProgress is called each frame to report progress
 * and, on the terminal state, to move the file into place and raise Complete or Error.
 * UpdateProgress returns true while the caller should keep polling and false once the outcome has
 * been reported.
 */
using System;
using Daltalia.IO;
using Daltalia.Launcher;

namespace Talrevan.Loading
{
	
	public class FileLoader
	{
		public event Action<object, EventArgs> Progress;
		public event Action<object, EventArgs> Complete;
		public event Action<object, EventArgs> Error;

		private string _url; 
		public string URL
		{
			get {return _url;}
			set {_url = value;}
		}

		private float lastProgress = 0;

		private WWWLoader download; 
		
		private string pathFile;
		private string md5Sum = string.Empty;
		private bool SaveAssetBundle = true;
		
		private string tempFile;

		public void Load (string url, string path, bool checkURL, bool getDateFromServer, string md5Sum, out float progress)
		{
			URL = url;
			this.md5Sum = md5Sum;
			
			pathFile = Daltalia.IO.Path.ConvertPath(path);
			tempFile = GetTempFile(pathFile);
			progress = 0;
			
			// When the check fails no loader is created, so download keeps its previous value; on
			// first use, a later UpdateProgress then reports an error.
			if(checkURL && !IsURLValid(url))
			{
				UnityEngine.Debug.LogError("Bad Url!");
				return;
			}
			
			download = WWWLoadManager.Instance.GetLoader(url);

			if (download == null)
			{
				download = WWWLoadManager.Instance.CreateLoader(url);
				download.md5 = md5Sum;
                download.url = URL;
                download.file = tempFile;
				download.getDateFromServer = getDateFromServer;
				WWWLoadManager.Instance.Download(download);
			}
			else
			{
				// A loader already running for this URL is joined as it is: its own target file,
				// md5 and settings are kept, and only its current progress is reported.
				progress = download.progress;
			}
		}
		
		public bool UpdateProgress (out float progress)
		{
			// Если загрузка прекратилась
			if(download == null)
			{	
				Error(this,null);
				progress = 0;
				return false;
			}
			
			progress = download.progress;
			
			// Если прогресс сменился - вызываем событие обновления прогресса
			if(lastProgress != download.progress)
			{
				lastProgress = download.progress;
				if(Progress!=null)
				{
					Progress(this, new EventArgs());
				}
			}
			
			
			if(download.isRestart)
			{
				download.RestartOperation();
				download.isRestart = false;
				return true;
			}
			
			if (download.isError)
			{
                if (File.Exists(tempFile))
                {
                    File.Delete(tempFile);
                }

				Error(this, null);
				return false;
			}
			
			if (download.isDone)
			{
                RenameFile();
				
				// Once the loader is cleared, a further call after completion takes the null
				// branch and raises Error.
				download = null;
				Complete(this, new EventArgs());
				return false;
			}
			
			return true;
		}

        private void RenameFile()
        {
            if (!Directory.Exists(Path.GetDirectoryName(pathFile)))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(pathFile));
            }

            if (File.Exists(pathFile))
            {
                File.Delete(pathFile);
            }

            File.Move(tempFile, pathFile);
        }
		
		public static bool IsURLValid(string url)
		{
			System.Net.WebRequest request = System.Net.WebRequest.Create(url);
			request.Timeout = 5000;
            
			try
			{
				System.Net.WebResponse response = request.GetResponse();
				response.Close();
		    }
	        catch(Exception ex)
	        {
				UnityEngine.Debug.LogError(ex.Message+" "+ex.Data);
				return false;
	        }


			return true;
        }

        /// <summary>
        /// Maps a path into the temporary folder by its file name and immediate parent folder, so
        /// x/pack/data.bin becomes pack/data.bin under a fixed subfolder of TempPathFolder.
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
}
