/*
 * A user settings entry that holds an integer sound mode.
 */
using UnityEngine;

namespace Daltalia
{
	public class SoundSettings : UserSettings.UserSettings
	{
		public int mode;
	}
}
