/*
 * Switches a weapon scene between its normal and demo gameplay modes and reloads the scene so the
 * new mode takes effect. Start stores the injected GameSettings in a static field. It hides the
 * button in game or no-mode scenes, and otherwise opens clicks after a short delay. OnClick then
 * calls the static Handle, which FinishDemoModeOnClick also calls. Handle reads that static field,
 * so some DemoClick must have run Start before either caller uses it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Talrevan.StateSystem;
using Talrevan.StateSystem.UI;
using Talrevan.UI;
using Daltalia.DependencyInjection;

public class DemoClick : ClickableInject
{
	public Toggle toggle;
	[Inject] private readonly GameSettings injSsettings;
	[Inject] private readonly UISettings uiSettings;
	/// <summary>
	/// Static copy of the injected settings, so the static Handle can reach them.
	/// </summary>
	private static GameSettings settings;
	ToggleColor tColor;
	bool uiLocked = true;
	private static bool wasGame = false;

	void Start ()
	{
		Awake();

		settings = injSsettings;

		tColor = GetComponent<ToggleColor>();
		// Without a toggle, Start stops here: the object stays active, no unlock coroutine runs,
		// and uiLocked stays true, so OnClick never acts.
		if (toggle == null)
			return;
		if (settings.gamePlayType == GamePlayType.DemoDissasemble || 
			settings.gamePlayType == GamePlayType.DemoAssemble)
		{
			toggle.isOn = true;
			tColor.ToggleGraphicColor(true);
		}
		if (settings.gamePlayType == GamePlayType.None || 
			settings.gamePlayType == GamePlayType.GameAssemble || 
			settings.gamePlayType == GamePlayType.GameDissasemble)
		{
			gameObject.SetActive(false); //demo not available in game mode
		}
		else
		{
			// Clicks are accepted only after the 0.45 second delay in UnlockUI.
			this.StartCoroutine(UnlockUI());
		}
	}

	IEnumerator UnlockUI ()
	{
		yield return new WaitForSeconds(0.45f);
		uiLocked = false;
	}

	public override void OnClick()
	{
		// Both the shared UI lock and this button's own start-up lock must be off.
		if (!uiSettings.UiLocked && !uiLocked)
		{
			base.OnClick();

			tColor.ToggleGraphicColor(toggle.isOn);

			Handle();
			// The analytics event is tagged with the current weapon id.
			UASendEvent.SendEvent("WeaponEventCommon", new Dictionary<string, object>(){{"demo", UAWeaponID.Instance.id}});
		}
	}

	public static void Handle ()
	{
		// Assemble and Dissasemble go to their demo modes, and GameDissasemble also goes to
		// DemoDissasemble. Each demo mode returns to its normal mode, and None and GameAssemble
		// stay as they are.
		GamePlayType gtype = settings.gamePlayType;
		if (settings.gamePlayType == GamePlayType.Dissasemble)
		{
			gtype = GamePlayType.DemoDissasemble;
		}
		else if (settings.gamePlayType == GamePlayType.Assemble)
		{
			gtype = GamePlayType.DemoAssemble;
		}
		else if (settings.gamePlayType == GamePlayType.GameDissasemble)
		{
			wasGame = true;
			gtype = GamePlayType.DemoDissasemble;
		}
		else if (settings.gamePlayType == GamePlayType.DemoAssemble)
		{
			gtype = GamePlayType.Assemble;
		}
		else if (settings.gamePlayType == GamePlayType.DemoDissasemble)
		{
			gtype = GamePlayType.Dissasemble;
		}
		// The scene reloads only when the mode changed, so None or GameAssemble leave it
		// untouched.
		if (gtype != settings.gamePlayType)
		{
			settings.gamePlayType = gtype;
			LoadLevelHelper.LoadScene(SceneManager.GetActiveScene().name);
		}
	}
}
