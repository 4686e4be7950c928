/*
 * Asset data holding candidate host URLs and the index of the one to use.
 */
using UnityEngine;

namespace Talrevan.Loading
{
	public class HostInfoSettings : ScriptableObject
	{
		public int index;
		public string[] hostURLs;
	}	
}
