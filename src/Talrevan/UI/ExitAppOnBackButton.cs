/*
 * Shows an exit confirmation on an Escape key-down that no handler has taken yet, and quits after
 * the user confirms.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Daltalia.DependencyInjection;
using static Daltalia.Input.Keyboard;
using Daltalia.Input;

namespace Talrevan.UI
{
	public class ExitAppOnBackButton : MonoBehaviourInject, EventTarget
	{
		public	GameObject	ShowOnExitObj;

		private int frameBeforeQuit = 1;
		private bool flagQuit = false;

		[Inject]
		private readonly InputSystem	inputSystem;

		public void ConfirmExit()
		{
			this.flagQuit = true;
			this.ShowOnExitObj.SetActive(false);
		}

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
					// An event already marked handled, as HideGameobjectOnBackButton marks it,
					// does not open the confirmation.
					if (!ev.IsHandled) {
						if (this.ShowOnExitObj.activeSelf == false)
							this.ShowOnExitObj.SetActive (true);
					}
				}
			}
		}

		public void Return()
		{
			this.ShowOnExitObj.SetActive(false);            
		}

		void Update()
		{
			if (flagQuit)
			{
				// The check reads the value before the decrement. The first frame after confirming
				// sees 1, the second sees 0 and quits, so the hidden panel gets one frame. After
				// that the value goes negative and Quit is not called again.
				if (frameBeforeQuit-- == 0)
				{
					Application.Quit();
				}
			}
		}
	}
}
