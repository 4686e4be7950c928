/*
 * Main-menu entry that fills a cloned template with a caption, an optional icon and the link that
 * its OpenURL component opens.
 */
using UnityEngine;
using UnityEngine.UI;
using Talrevan.Loading;

public class MainMenuOpenURL : MainMenuElementBase
{
	public string nameItem;
	public string openURL;
	public Sprite image;

	override public GameObject Template
	{
		get { return template; }
	}

	override public void OnApply(GameObject target)
	{
		var component = target.GetComponentInChildren<MainMenuOpenURLTemplate>(true);
		// With no sprite set, the template's own image stays.
		if (image != null)
		{
			component.image.sprite = image;
		}
		component.textName.text = nameItem;

		var openUrl = target.GetComponentInChildren<OpenURL>(true);
		openUrl.url = openURL;
	}
}
