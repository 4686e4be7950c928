/*
 * Attaches localization behaviours across the hierarchy under this object at Start. For each
 * GameObject that lacks one, the module's table maps the exact runtime type of its Graphic to a
 * behaviour type, which is then added and injected.
 */
using UnityEngine.UI;
using UnityEngine;
using Daltalia.Localization;
using Daltalia.DependencyInjection;
using System;

namespace Daltalia
{
	public class uGUILocalization: MonoBehaviourInject
	{
		[Inject]
		readonly uGUILocalizationModule module;

		public void LocalizeiGUIControl(GameObject go)
		{
			if(go.GetComponent<uGUILocalizationBehavior>() != null)
				return;
			var guiElement = go.GetComponent<Graphic>();
			if(guiElement == null) return;

			Type goHandler = module.GetLocalizationHandler(guiElement.GetType());
			if(goHandler == null) return;

			var instance = go.AddComponent(goHandler) as uGUILocalizationBehavior;

			// Injection here fills the localization field before the new behaviour's own Start
			// subscribes to it.
			instance.Inject();

		}

		public void LocalizeiGUIControlRecursive(GameObject go)
		{
			LocalizeiGUIControl(go);

			foreach(Transform child in go.transform)
				LocalizeiGUIControlRecursive(child.gameObject);
		}

		void Start()
		{
			LocalizeiGUIControlRecursive(gameObject);
		}
	}
}
