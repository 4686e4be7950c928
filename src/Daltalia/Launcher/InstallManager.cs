/*
 * Keeps one InstallTaskQueue per tag while it runs, so callers can check for or reuse an install
 * in progress instead of starting another. The entry is dropped when the queue reports completion,
 * whether it succeeded or failed. All dictionary access is under one lock.
 */
using System;
using System.Collections.Generic;

namespace Daltalia.Launcher
{
	public class InstallManager
	{
		private object lockObject = new object();
		private Dictionary<string, InstallTaskQueue> installCache = new Dictionary<string, InstallTaskQueue>();
		
		private static InstallManager instance;
		public event Action<float> OnProgressEvent;
		public event Action<bool> OnCompleteEvent;

		public InstallManager ()
		{}

		public static InstallManager Instance 
		{
			get
			{
				if(instance == null)
				{
					instance = new InstallManager();
				}

				return instance;
			}
		}

		public bool IsInstalling (string url)
		{
			lock (lockObject)
			{
				return installCache.ContainsKey(url);
			}
		}

		public void AddInstallTask(string tag, InstallTaskQueue task)
		{
			lock (lockObject)
			{
				// A duplicate tag is ignored, and the new queue is neither stored nor subscribed.
				if (!installCache.ContainsKey(tag))
				{
					installCache.Add(tag, task);
					task.OnCompleteEvent += Oncomplete;
				}
			}
		}

		public InstallTaskQueue GetInstallTask(string tag)
		{
			lock (lockObject)
			{
				if (installCache.ContainsKey(tag))
				{
					return installCache[tag];
				}
			}

			return null;
		}

		private void Oncomplete(InstallTaskQueue task, bool obj)
		{
			lock (lockObject)
			{
				installCache.Remove(task.Tag);
			}
		}
	}
}
