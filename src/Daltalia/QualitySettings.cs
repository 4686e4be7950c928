/*
 * A user settings entry that holds the chosen quality preset.
 */
using UnityEngine;

namespace Daltalia
{
	public class QualitySettings : UserSettings.UserSettings
	{
		public QualitySettingsMatrix.QualityPreset quality;
	}
}
