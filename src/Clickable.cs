/*
 * A base click handler that plays a tap sound if UITapSounds exists.
 */
using UnityEngine;
using Talrevan.Audio;

public class Clickable : MonoBehaviour {
	
	virtual public void OnClick()
	{
		if (UITapSounds.Instance != null)
			UITapSounds.Instance.PlayNow();
	}
}
