/*
 * Enables or disables listed components according to each entry's platform bitmask of
 * PlatformMask.PlatformID flags. Disallowed components can optionally be destroyed. Switch takes
 * the platform as an enum name string.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlatformComponentSwitcher : MonoBehaviour
{
	[System.Serializable]
	public class StateComponents
	{
		public Behaviour component;
		[HideInInspector]
		public int platform;
		
		/// <summary>
		/// The Mobile bit also allows iOS and Android; for example, platform 16 gives true for
		/// "Android" and false for "PC". Enum.Parse throws on a name that is not a PlatformID.
		/// </summary>
		public bool IsPlatformAllow(string platformName)
        {
            PlatformMask.PlatformID platformID = (PlatformMask.PlatformID) System.Enum.Parse(typeof(PlatformMask.PlatformID), platformName);
            return ((platform & (int)platformID) != 0) || ((platform & (int)PlatformMask.PlatformID.Mobile) != 0
                && (platformID == PlatformMask.PlatformID.iOS || platformID == PlatformMask.PlatformID.Android));
        }
    }
	
	public List<StateComponents> stateComponents = new List<StateComponents>();

	public void Switch(string platformName, bool deleteFromScene)
	{
		foreach (StateComponents stateComponent in stateComponents)
		{
			if (stateComponent.IsPlatformAllow(platformName))
			{
				stateComponent.component.enabled = true;
			}
			else
			{
				stateComponent.component.enabled = false;
                if (deleteFromScene)
                {
                    // DestroyImmediate removes the component at once rather than at the end of the
                    // frame.
                    DestroyImmediate(stateComponent.component);
                }
			}
		}
	}
}
