/*
 * An injectable form of Clickable, where overrides keep the tap sound by calling base.OnClick.
 */
using UnityEngine;
using Talrevan.Audio;
using Daltalia.DependencyInjection;

public class ClickableInject : MonoBehaviourInject {

	virtual public void OnClick()
	{
		if (UITapSounds.Instance != null)
			UITapSounds.Instance.PlayNow();
	}
}
