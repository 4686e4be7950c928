/*
 * Holds the base host URL for content downloads in a lazily created singleton, initialized on
 * first access from the index-selected entry of the HostInfo resource asset.
 */
using UnityEngine;

namespace Talrevan.Loading
{
	public class HostInfoService
	{
		private string hostURL;

		public static HostInfoService Instance
		{
			get
			{
				if (instance == null)
				{
					instance = new HostInfoService();
					instance.Load();
				}
				return instance;
			}
		}

		public void Load()
		{
			HostInfoSettings asset = Resources.Load("HostInfo") as HostInfoSettings;
			hostURL = asset.hostURLs[asset.index];
		}

		public string HostURL
		{
			get { return hostURL; }
			set { hostURL = value; }
		}

		private static HostInfoService instance = null;
	}
}
