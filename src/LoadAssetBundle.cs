/*
 * Wraps a WWW download of an asset bundle, which the caller polls once per frame through
 * UpdateProgress after Load starts it. Progress fires only when the reported progress value
 * changes. When the download finishes, the bundle is stored, registered with
 * LoadAssetBundleManager if Managed is set, and passed to Complete.
 */
using System;
using UnityEngine;

public class LoadAssetBundle
{
	public event Action<object, EventArgs> Progress;

	public event Action<object, AssetBundle> Complete;

	public event Action<object, EventArgs> Error;

	private float lastProgress;

	/// <summary>
	/// When true, a finished bundle is added to LoadAssetBundleManager's untagged list so it can be
	/// unloaded together with the others later.
	/// </summary>
	private bool Managed = true;

	private WWW download;

	private string _url;

	public string URL
	{
		get
		{
			return _url;
		}
		set
		{
			_url = value;
		}
	}

	private DateTime timeStartLoad;

	private float timeStartLoadAB;

	private AssetBundle bundle;

	public void Load(string url, string path, out float progress, out AssetBundle assetBundle, bool managed = true)
	{
		if (!string.IsNullOrEmpty(path))
		{
			URL = CopyABToTemp(url, path);
		}
		else
		{
			URL = url;
		}

		progress = 0f;
		assetBundle = null;
		Managed = managed;
		timeStartLoadAB = Time.time;
		timeStartLoad = DateTime.Now;
		download = new WWW(URL);
	}

	private string CopyABToTemp(string url, string path)
	{
		string result = url;
		return result;
	}

	public bool UpdateProgress(out float progress, out AssetBundle assetBundle)
	{
		// Returns false with no bundle when no download is active. That includes every call after
		// a finish, because download is cleared then.
		if (download == null)
		{
			assetBundle = null;
			progress = 0f;
			return false;
		}
		assetBundle = bundle;
		progress = download.progress;
		if (lastProgress != download.progress)
		{
			lastProgress = download.progress;
			if (Progress != null)
			{
				Progress(this, new EventArgs());
			}
		}
		if (download.isDone)
		{
			if (!string.IsNullOrEmpty(download.error))
			{
				download.Dispose();
				download = null;
				if (Error != null)
				{
					Error(this, new EventArgs());
				}
				return false;
			}
			Debug.LogWarning("I have downloaded " + download.assetBundle);
            assetBundle = download.assetBundle;
            bundle = assetBundle;

			if (Managed)
			{
				LoadAssetBundleManager.Instance.AddAssetBundle(assetBundle);				
			}
			// download is cleared before Complete is raised, so later polls return false. Complete
			// is invoked directly, so it must have a subscriber by this point.
			download.Dispose();
			download = null;
			Complete(this, assetBundle);
			return false;
		}
		return true;
	}
}
