/*
 * A random tap-sound player reached through the static Instance that Clickable uses.
 */
using UnityEngine;

namespace Talrevan.Audio
{
	public class UITapSounds : PlayRandomSound
	{
		public static UITapSounds Instance;

		protected override void Awake()
		{
			base.Awake();
			Instance = this;
		}
	}
}
