/*
 * Main-menu weapon entry that copies its preview, name and bundle id into the clone's
 * InstallWithModernGUI.
 */
using UnityEngine;
using UnityEngine.UI;
using Talrevan.Loading;

public class MainMenuWeapon : MainMenuElementBase
{
	public string bundleID;
	public Sprite image;
	public bool disable;
	public string nameItem;

	override public void OnApply(GameObject target)
	{
		var component = target.GetComponentInChildren<InstallWithModernGUI>(true);
		component.weaponPreview.sprite = image;
		component.weaponNameText.text = nameItem;
		// Setting disable turns the install component off on that clone.
		component.enabled = !disable;
		component.BundleID = bundleID;
	}
}
