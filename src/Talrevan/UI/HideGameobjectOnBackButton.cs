/*
 * Hides ToHide on an Escape key-down, and listens only while this component is enabled.
 */
using System;
using UnityEngine;
using Daltalia.DependencyInjection;
using Daltalia.Input;
using static Daltalia.Input.Keyboard;

namespace Talrevan.UI
{
	public class HideGameobjectOnBackButton : MonoBehaviourInject, EventTarget
	{
		public GameObject ToHide;
		[Inject]
		private readonly InputSystem	inputSystem;

		void OnEnable()
		{
			inputSystem.Subscribe(this, KeyCode.Escape);
		}

		void OnDisable()
		{
			inputSystem.Unsubscribe(this, KeyCode.Escape);
		}

		public void HandleEvent(Daltalia.Input.Keyboard.Event ev)
		{
			if (ev.KeyCode == KeyCode.Escape)
			{
				if (ev.EventType == Daltalia.Input.Keyboard.EventType.KeyDown)
				{
					ToHide.SetActive(false);
					// Marking the event handled keeps ExitAppOnBackButton from opening its exit
					// prompt for the same press.
					ev.MarkHandled();
				}
			}
		}
	}
}
