/*
 * Starts a weapon scene from the weapon menu. It records the current scene as the one to return
 * to, sets the gameplay mode from the GamePlay field, shows the LoadPrefab object and sends a menu
 * analytics event.
 */
using UnityEngine;
using Talrevan.StateSystem.UI;
using Talrevan.StateSystem;

public class LoadWeaponSceneOnClick : ClickableInject
{
	public GameObject LoadPrefab;
	public GamePlayType GamePlay;
	[Daltalia.DependencyInjection.Inject] private readonly GameSettings settings;

	public override void OnClick()
	{
		base.OnClick();
		Load();
	}

	void Load()
	{
		// LoadWeaponMenuOnClick and GameFinishedUI read this name to come back here.
		settings.WeaponMenuSceneName = (Application.loadedLevelName);
		settings.gamePlayType = GamePlay;
		LoadPrefab.SetActive (true);

		// statistic
		if (GamePlay == GamePlayType.Assemble)
		{
			// Only Assemble, Dissasemble and GameDissasemble send an event; any other mode sends
			// none.
			UASendEvent.SendEvent("WeaponMenuEvent", new System.Collections.Generic.Dictionary<string, object>(){{"assembly", UAWeaponID.Instance.id}});
		}
		else if (GamePlay == GamePlayType.Dissasemble)
		{
			UASendEvent.SendEvent("WeaponMenuEvent", new System.Collections.Generic.Dictionary<string, object>(){{"disassembly", UAWeaponID.Instance.id}});
		}
		else if (GamePlay == GamePlayType.GameDissasemble)
		{
			UASendEvent.SendEvent("WeaponMenuEvent", new System.Collections.Generic.Dictionary<string, object>(){{"game", UAWeaponID.Instance.id}});
		}
	}
}
