/*
 * A random-sound player reached through the static Instance, which holds whichever one woke last.
 */
using UnityEngine;

namespace Talrevan.Audio
{
	public class DispatchSounds : PlayRandomSound
	{
		public static DispatchSounds Instance;

		protected override void Awake()
		{
			base.Awake();
			Instance = this;
		}
	}
}
