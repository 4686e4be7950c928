/*
 * Drives the inherited UpdateBackground from the Toggle: it subscribes in Awake, applies the
 * current isOn at once, and unsubscribes in OnDestroy; ExecuteInEditMode makes this happen in the
 * editor too.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Daltalia.DependencyInjection;

namespace Daltalia.UI
{
	[ExecuteInEditMode]
	[RequireComponent(typeof(Toggle))]
	public class ToggleChangeImage : ChangeImage
	{
		private Toggle toggle;

		protected override void Awake()
		{
			base.Awake();
			this.toggle = GetComponent<Toggle>();
			if (this.toggle != null)
			{
				this.toggle.onValueChanged.AddListener(UpdateBackground);
				UpdateBackground(this.toggle.isOn);
			}
		}

		protected override void OnDestroy()
		{
			if (this.toggle != null)
				this.toggle.onValueChanged.RemoveListener(UpdateBackground);
			base.OnDestroy();
		}
	}
}
