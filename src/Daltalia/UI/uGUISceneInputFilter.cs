/*
 * Marks mouse, touch and keyboard events handled so scene handlers can ignore them. Pointer events
 * are marked when a uGUI raycast at the pointer hits any object missing from the shared
 * GUISceneElementsContainer list, which GUISceneElementsComponent instances fill. Keyboard events
 * are marked while a focused input field is selected. Init, marked AfterInject, subscribes one
 * instance for all three event kinds.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Daltalia.DependencyInjection;
using Daltalia.Input;
using static Daltalia.Input.Keyboard;
using static Daltalia.Input.Mouse;
using static Daltalia.Input.Touches;

namespace Daltalia.UI
{
	public class uGUISceneInputFilter: Daltalia.Input.Mouse.EventTarget, Daltalia.Input.Keyboard.EventTarget, Daltalia.Input.Touches.EventTarget
	{
		[Inject]
		readonly InputSystem inputSystem;

		[Inject]
		readonly GUISceneElementsContainer sceneElementsContainer;

		[AfterInject]
		void Init()
		{
			inputSystem.Subscribe(this as Daltalia.Input.Mouse.EventTarget);
			inputSystem.Subscribe(this as Daltalia.Input.Keyboard.EventTarget);
			inputSystem.Subscribe(this as Daltalia.Input.Touches.EventTarget);
		}

		public void HandleEvent(Daltalia.Input.Mouse.Event ev)
		{
			// While the cursor is locked, no pointer event is marked, so scene input is never
			// blocked in that mode.
			if(Screen.lockCursor)
				return;

			var eventSystem = UnityEngine.EventSystems.EventSystem.current;
			var raycastResults = new System.Collections.Generic.List<RaycastResult>();
			var pointerEventData = new PointerEventData(eventSystem);
			pointerEventData.position = UnityEngine.Input.mousePosition;
			// Without a current EventSystem the results list stays empty and the event passes
			// through unmarked.
			if(eventSystem != null)
				eventSystem.RaycastAll(pointerEventData, raycastResults);


			// One hit outside the scene-element list is enough. For a button over a listed panel,
			// the button's hit marks the event; hits only on listed objects leave it unmarked.
			foreach(var result in raycastResults)
			{
				if(sceneElementsContainer.SceneElements.Contains(result.gameObject))
					continue;
				ev.MarkHandled();
				break;
			}
		}

		/// <summary>
		/// True only when the selected object has an InputField that is both enabled and focused; a
		/// selected button or no selection gives false.
		/// </summary>
		private bool IsInputFieldActive()
		{
			var selectedGo = EventSystem.current != null ? EventSystem.current.currentSelectedGameObject : null;
			if(selectedGo == null)
				return false;

			var iField = selectedGo.GetComponent<UnityEngine.UI.InputField>();
			if(iField != null && iField.isFocused && iField.enabled) return true;

			return false;
		}

		public void HandleEvent(Daltalia.Input.Keyboard.Event ev)
		{
			if(IsInputFieldActive())
				ev.MarkHandled();
		}

		public void HandleEvent(Daltalia.Input.Touches.Event ev)
		{
			if(Screen.lockCursor)
				return;

			var eventSystem = UnityEngine.EventSystems.EventSystem.current;
			var raycastResults = new System.Collections.Generic.List<RaycastResult>();
			var pointerEventData = new PointerEventData(eventSystem);
			pointerEventData.position = ev.Touch.Position;
			if(eventSystem != null)
				eventSystem.RaycastAll(pointerEventData, raycastResults);


			foreach(var result in raycastResults)
			{
				if(sceneElementsContainer.SceneElements.Contains(result.gameObject))
					continue;
				ev.MarkHandled();
				break;
			}
		}
	}
}
