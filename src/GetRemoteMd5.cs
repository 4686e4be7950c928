/*
 * Asks a server for a file's size and ETag with an HTTP HEAD request and lets a caller poll for
 * the answer. In starts the request. UpdateProgress returns true while the request is pending,
 * then raises IsOK or IsFailed and returns false with the values filled in. The response arrives
 * on an asynchronous callback that sets the shared fields and finally the volatile complete flag.
 */
using UnityEngine;
using System;
using System.Net;
using System.IO;

using Talrevan;

public class GetRemoteMd5 {

	public event Action<object, EventArgs> IsOK;
	public event Action<object, EventArgs> IsFailed;

	public bool error = false;

	volatile bool complete = false;
	string url = string.Empty;

	int size = 0;
	string eTag = string.Empty;

	public bool Out
	{
		get{
			return true;
		}
    }

	public void In(string url, out int size, out string md5)
	{
		// The out values here are always zero and empty; the real results come from
		// UpdateProgress.
		size = 0;
		md5 = string.Empty;

		this.url = url;
		complete = false;
			
		RequestInfo(url);
    }

	public bool UpdateProgress(out int size, out string md5)
	{
		size = this.size;
		md5 = this.eTag;

		if (complete)
		{
			if (!error)
			{
				size = this.size;
				md5 = this.eTag;

				if(IsOK != null)
				{
					IsOK(this, null);
				}
			}
			else
			{
				if(IsFailed != null)
				{
					IsFailed(this, null);
				}
			}
			return false;
		}

        
		return true;
	}

	private void RequestInfo(string url)
	{
		size = 0;
		eTag = string.Empty;

        HttpWebRequest request = (HttpWebRequest)HttpWebRequest.Create(url);
		request.Timeout = 5000;
		request.Method = WebRequestMethods.Http.Head;

		request.BeginGetResponse(FinishWebRequest, request);
	}

	private void FinishWebRequest(IAsyncResult result)
	{
		HttpWebResponse response = null;
		try {
			HttpWebRequest request = (HttpWebRequest)result.AsyncState;
			response = request.EndGetResponse(result) as HttpWebResponse;
			// error stays true unless the status is exactly 200, so any other status is reported
			// as failure.
			error = true;

			long length = response.ContentLength;
			if((int)response.StatusCode == 200)
			{
				size = Convert.ToInt32(length);
				eTag = response.Headers.Get("ETag");
				error = false;
			}

			request.Abort();
		}catch(Exception ex)
		{
			Debug.LogWarning(ex.Message);
			error = true;
		}
		finally
		{
			if (response != null)
				response.Close();
		}
		complete = true;
	}

	/// <summary>
	/// Makes a blocking request with a one-second timeout; any exception, including one for an
	/// error status, yields false.
	/// </summary>
	public static bool IsURLValid(string url)
	{
        try
		{
            System.Net.WebRequest request = System.Net.WebRequest.Create(url);
			request.Timeout = 1000;
            System.Net.WebResponse response = request.GetResponse();
			response.Close();
        }
        catch 
        {
			UnityEngine.Debug.Log(string.Format("Network is offline or url is invalid {0} exception", url));
            return false;
        }
		return true;
    }
}
