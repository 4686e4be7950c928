/*
 * These behaviours capture a label's marked text as a translation key at start and rewrite the
 * label with its translation whenever the language changes. The info-marker variant also resizes
 * its RectTransform to the text's preferred width and height, at start and after each translation,
 * so the rect fits the new string.
 */
using UnityEngine;
using UnityEngine.UI;
using Daltalia.Localization;

namespace Daltalia
{
	public class uGUITextLocalization: uGUILocalizationBehavior
	{
		string key;
		Text component = null;

		protected override void OnStart()
		{
			// Keeps the first captured key; a repeated start would otherwise read the already
			// translated text. Example: "##menu.title" becomes the key, while plain "Menu" leaves
			// key null and the label is never touched.
			if(key != null) return;
			component = GetComponent<Text>();
			if(component == null) return;

			if(IsNeedLocalization(component.text))
				key = component.text;
		}

		protected override void OnLanguageChanged()
		{
			if(key == null) return;
			component = GetComponent<Text>();
			if(component == null) return;

			component.text = Localization.Localize(key);
		}

		protected override void OnDestroy()
		{
			base.OnDestroy();
		}
	}

	public class uGUITextLocalizationInfoMarker: uGUILocalizationBehavior
	{
		string key;

		private RectTransform rt = null;
		private Text txt = null;
		protected override void OnStart()
		{
			if(key != null) return;
			Text component = GetComponent<Text>();
			if (component == null) return;

			if (IsNeedLocalization(component.text))
				key = component.text;
			rt = gameObject.GetComponent<RectTransform>();
			txt = gameObject.GetComponent<Text>();
			if(rt != null && txt != null)
            {
				rt.sizeDelta = new Vector2(txt.preferredWidth, txt.preferredHeight);
				rt.sizeDelta = new Vector2(txt.preferredWidth, txt.preferredHeight);
            }

		}

		protected override void OnLanguageChanged()
		{
			if(key == null) return;
			Text component = GetComponent<Text>();
			if(component == null) return;

			component.text = Localization.Localize(key);

			if(rt != null && txt != null)
			{
				rt.sizeDelta = new Vector2(txt.preferredWidth, txt.preferredHeight);
				rt.sizeDelta = new Vector2(txt.preferredWidth, txt.preferredHeight);
			}

		}

		protected override void OnDestroy()
		{
			base.OnDestroy();
		}
	}
}
