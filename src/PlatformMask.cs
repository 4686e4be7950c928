/*
 * Holds two platform bitmasks, one for where the object is allowed and one for where it starts
 * enabled. Both are tested by enum name against the PlatformID flags, with Mobile also covering
 * iOS and Android.
 */
using UnityEngine;

public class PlatformMask : MonoBehaviour
{
	/// <summary>
	/// Each value is a distinct bit, so values can be ORed together; for example, PC and iOS
	/// together give 9.
	/// </summary>
	public enum PlatformID
	{
		PC = 1,
		WebGL = 2,
		Android = 4,
		iOS = 8,
        Mobile = 16
	};
	
	[HideInInspector]
	public int platform;
    [HideInInspector]
    public int enableByDefault = -1;

	public bool IsPlatformAllow(string platformName)
	{
        PlatformID platformID = (PlatformID)System.Enum.Parse(typeof(PlatformID), platformName);
        return ((platform & (int)platformID) != 0) || ((platform & (int)PlatformID.Mobile) != 0 
            && (platformID == PlatformID.iOS || platformID == PlatformID.Android));
    }

    public bool IsEnableByDefault(string platformName)
    {
        PlatformID platformID = (PlatformID)System.Enum.Parse(typeof(PlatformID), platformName);
        return ((enableByDefault & (int)platformID) != 0) || ((enableByDefault & (int)PlatformID.Mobile) != 0 
                && (platformID == PlatformID.iOS || platformID == PlatformID.Android));
    }
}
