/*
 * Downloads one URL to one file with WebClient, turning the client's asynchronous callbacks into
 * Progress, Complete and Error events, plus isDone and isError flags for callers that poll. A
 * finished download counts as complete only when it raised no error, its length matches the
 * Content-Length header when the server sent one, and, when md5 is set, its hash matches. Timeouts
 * are retried a limited number of times before being reported as errors.
 */
using UnityEngine;
using System;
using System.Net;
using System.IO;
using Daltalia.IO;
using System.ComponentModel;

namespace Daltalia.Launcher
{
	public class WWWLoader
	{
		public float progress = 0.0f;
		public bool isDone = false;
		public bool isError = false;
		
		public bool isRestart = false;
		public bool getDateFromServer = false;

		public string file = string.Empty;
		public string url = string.Empty;
		public string md5 = string.Empty;
		
		private WebClientExt client = new WebClientExt();
		private int restartMax = 3;

		public event Action<float> Progress;
		public event Action<WWWLoader> Complete;
		public event Action<WWWLoader> Error;

		public WWWLoader ()
		{
			// The same value, in milliseconds, is applied by WebClientExt as both the request
			// timeout and the read/write timeout.
			client.Timeout = 135000; // 2 min 15 sec
			client.DownloadFileCompleted += new AsyncCompletedEventHandler(OnDownloadComplete);
			client.DownloadProgressChanged += new System.Net.DownloadProgressChangedEventHandler(OnUpdateDownloadProgress);
		}

		/// <summary>
		/// Restarts with the stored url and file, without the directory creation and file deletion
		/// that DownloadFileAsync does.
		/// </summary>
		public void RestartOperation ()
        {
			Uri myUri = new Uri(this.url);
			client.DownloadFileAsync(myUri, this.file);
        }
		
		public void DownloadFileAsync()
		{
			DownloadFileAsync(url, file, getDateFromServer);
		}
		
		public void DownloadFileAsync(string uri, string _file, bool _getDateFromServer )
		{
			file = _file;
			url = uri;
			getDateFromServer = _getDateFromServer;

			Uri myUri	 = new Uri(uri);

			if (!Daltalia.IO.Directory.Exists(Daltalia.IO.Path.GetDirectoryName(file)))
			{
				Daltalia.IO.Directory.CreateDirectory(Daltalia.IO.Path.GetDirectoryName(file));
			}

			// A leftover file from an earlier attempt is removed before writing.
			if (Daltalia.IO.File.Exists(file))
			{
				Daltalia.IO.File.Delete(file);
			}
			try
			{
				client.DownloadFileAsync(myUri, this.file);
			}
			catch
			{
				UnityEngine.Debug.Log(StackTraceUtility.ExtractStackTrace());
				isError = true;
				if(Error!=null)
				{
					Error(this);
				}
			}
		}

		public void CancelAsync()
		{
			client.CancelAsync();
		}
	
		private void OnDownloadComplete (object sender, AsyncCompletedEventArgs e)
		{
			// Ошибка загрузки файла
			if (e.Error != null)
			{
				Debug.Log(e.Error.ToString());
				WebException web = e.Error as WebException;
				if(web != null)
				{
					if(web.Status == WebExceptionStatus.Timeout)
					{
						// restartMax starts at 3 and the check passes at 3, 2, 1 and 0, so a
						// download can be restarted up to four times before a timeout is reported
						// as an error.
						if(restartMax >=0 )
						{
							Debug.Log(string.Format("Restarted {0} {1}", restartMax, url));
							restartMax--;
							RestartOperation();
							return;
						}
					}
				}
					
				isError = true;
				if(Error!=null)
				{
					Error(this);
				}
				return;
			}

			// Файл загружен содержит ошибки
			if (!CheckFileSize())
			{
				isError = true;
				if(Error!=null)
				{
					Error(this);
				}
				return;
			}

			// Если проверка по MD5 сумме и сумма не совпадает
			if (!string.IsNullOrEmpty(md5) && !CheckMD5Sum())
			{
				isError = true;
				if(Error!=null)
				{
					Error(this);
				}
				return;
			}

			isDone = true;
			if(Complete!=null)
			{
				Complete(this);
			}
		}

		private bool CheckFileSize()
		{
			string length = client.ResponseHeaders.Get("Content-Length");
			// Without a Content-Length header the size cannot be checked, and the download is
			// accepted.
			if (string.IsNullOrEmpty(length))
			{
				return true;
			}
			int size = Convert.ToInt32(length);

			FileInfo info = new FileInfo(file);
			int fileSize = (int)info.Length;

			return (fileSize == size);
		}

		private bool CheckMD5Sum()
		{
			if(string.IsNullOrEmpty(md5))
			{
				return false;
			}
			
			// Passes only when the computed hash string equals md5 exactly, so both must use the
			// same format and letter case.
			string md5Sum = MD5Hash.GetMD5Hash(file);
			
			if(string.IsNullOrEmpty(md5))
			{
				return false;
			}
			
			if(md5 == md5Sum)
			{
				return true;
			}

			return false;
		}

		private void OnUpdateDownloadProgress(object sender, DownloadProgressChangedEventArgs e)
		{
			// ProgressPercentage runs from 0 to 100, so 45 becomes 0.45.
			progress = e.ProgressPercentage / 100.0f;
			
			if(Progress!=null)
			{
				Progress(progress);
			}
		}
	}

	// Обертка WebClient чтобы можно было сделать Timeout
	class WebClientExt : System.Net.WebClient
    {
        public WebClientExt() : base()
        {

        }

        public int Timeout { get; set; }

        protected override WebRequest GetWebRequest(Uri uri)
        {
            WebRequest lWebRequest = base.GetWebRequest(uri);
            // Both the overall timeout and the stream read/write timeout are set. The cast below
            // requires an HTTP or HTTPS request; other schemes would fail with an
            // InvalidCastException.
            lWebRequest.Timeout = Timeout;
            ((HttpWebRequest)lWebRequest).ReadWriteTimeout = Timeout;
            return lWebRequest;
        }
    }
}
