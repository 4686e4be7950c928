/*
 * On Awake, replaces the shared host URL with this component's indexed entry.
 */
using UnityEngine;
using Daltalia.Launcher;

namespace Talrevan.Loading
{
	public class HostInfoSettingsScript : MonoBehaviour
	{
		public int index;
		public string[] hostURLs;

		void Awake()
		{
			HostInfoService.Instance.HostURL = hostURLs[index];
		}
	}
}
