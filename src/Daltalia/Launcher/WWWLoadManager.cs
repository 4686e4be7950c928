/*
 * Shares downloads across callers. One WWWLoader per URL is kept in a cache so later requests for
 * the same URL can attach to it. Queued loaders start only while fewer than maxDownloadCount are
 * running. A loader leaves the cache and frees its slot when it completes or errors, which also
 * lets the next queued loader start.
 */
using UnityEngine;
using System;
using System.Net;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;
using Daltalia.IO;

namespace Daltalia.Launcher
{
	public class WWWLoadManager
	{
		public static int maxDownloadCount = 2;	
		public static int maxConnectionCount = 99;
		
		private int currentConection;

		private Dictionary<string, WWWLoader> loaderCache = new Dictionary<string, WWWLoader>();
		private Queue<WWWLoader> workQueue = new Queue<WWWLoader>();

		private static WWWLoadManager instance;
		private object lockObject = new object();

		public WWWLoadManager () {}

		public static WWWLoadManager Instance 
		{
			get
			{
				if(instance == null)
				{
					instance = new WWWLoadManager();
				}

				return instance;
			}
		}

		public WWWLoader GetLoader (string url)
		{
			WWWLoader loader = null;

			lock (lockObject)
			{
				if(loaderCache.ContainsKey(url))
				{
					loader = loaderCache[url];
				}
			}


			return loader;
        }

		public void Download (WWWLoader loader)
		{
			lock (lockObject)
			{
				workQueue.Enqueue(loader);
			}

			UpdateQueue();
		}

		private static void ConfigureServicePoint(string uri)
		{
			try
			{
				Uri itemUri = new Uri(uri);
				ServicePoint sp = ServicePointManager.FindServicePoint(itemUri);

				if (sp != null)
				{
					// Raises the per-host connection limit of the .NET ServicePoint for this URL;
					// a URL that fails to parse is only logged.
					sp.ConnectionLimit = 99;
				}
			}
			catch (Exception)
			{
				Debug.LogWarning(UnityEngine.StackTraceUtility.ExtractStackTrace());
			}
        }

		public WWWLoader CreateLoader (string url)
		{
			ConfigureServicePoint(url);
			WWWLoader loader = null;
			
			loader = new WWWLoader();

			lock (lockObject)
			{
				// Dictionary.Add throws on a URL that is already cached, so callers check
				// GetLoader first.
				loaderCache.Add(url, loader);
			}

			loader.Complete += OnComplete;
			loader.Error += OnComplete;

			return loader;
        }

		private void UpdateQueue()
		{
			lock (lockObject)
			{					
				// At most one loader starts per call. With the limit of 2 and three loaders
				// queued, the third waits until a completion decrements the counter and calls this
				// again.
				if (currentConection < maxDownloadCount && workQueue.Count > 0)
				{
					WWWLoader loader = workQueue.Dequeue();
					loader.DownloadFileAsync();
					currentConection++;
				}
			}
		}

		public void CancelAll ()
		{
			lock (lockObject)
			{
				foreach (var item in loaderCache)
				{
					item.Value.CancelAsync();
				}
			}
		}

		public bool IsDownloading (string url)
		{
			lock (lockObject)
			{
				return loaderCache.ContainsKey(url);
			}
		}

		private void OnComplete (WWWLoader loader)
		{
			lock (lockObject)
			{
				loaderCache.Remove(loader.url);
				currentConection--;
			}
			
			UpdateQueue();
        }
	}
}
