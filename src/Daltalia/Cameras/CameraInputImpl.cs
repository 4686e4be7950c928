/*
 * Routes axis and keyboard events from the input system to per-name and per-key callbacks. Each
 * Add call records the handler and subscribes this object for that axis or key, and each Remove
 * call undoes both steps. Every incoming event is dropped while the cursor is unlocked. Activate
 * and Deactivate tie that blocked state to the cursor locker, in the same way as the actions
 * locker.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Daltalia.DependencyInjection;
using Daltalia.Input;
using static Daltalia.Input.Axis;
using static Daltalia.Input.Keyboard;
using Daltalia.ScreenMouseLockerSystem;

namespace Daltalia.Cameras
{
	public class CameraInputImpl : CameraInput, Axis.EventTarget, Keyboard.EventTarget
	{
		[Inject]
		readonly InputSystem inputSystem;
		[Inject]
		readonly CursorLocker cursorLocker;

		/// <summary>
		/// Input stays blocked until Activate reads the cursor state.
		/// </summary>
		private bool blocked = true;
		private Dictionary<string, Action<float>> nameToHandlerDictionary = new Dictionary<string, Action<float>>();
		private Dictionary<KeyCode, Action> nameToKeyUpHandlerDictionary = new Dictionary<KeyCode, Action>();
		private Dictionary<KeyCode, Action> nameToKeyDownHandlerDictionary = new Dictionary<KeyCode, Action>();

		public CameraInputImpl()
		{
		}

		public void AddAxisHandler(string name, Action<float> handler)
		{
			// Dictionary.Add throws on a duplicate name before the subscription happens, so a
			// failed add leaves the input system untouched.
			nameToHandlerDictionary.Add(name, handler);
			inputSystem.Subscribe(this, name);
		}

		public void RemoveAxisHandler(string name)
		{
			nameToHandlerDictionary.Remove(name);
			inputSystem.Unsubscribe(this, name);
		}

		public void RemoveAllAxisHandlers()
		{
			inputSystem.Unsubscribe((Axis.EventTarget)this);
			nameToHandlerDictionary.Clear();
		}

		public void HandleEvent(Axis.Event ev)
		{
			// Blocked events are neither handled nor marked, so other targets can still consume
			// them.
			if (blocked) return;

			Action<float> handler;
			// Only axes with a registered handler mark the event as handled, and unknown axis
			// names pass through.
			if (nameToHandlerDictionary.TryGetValue(ev.AxisName, out handler))
			{
				handler(ev.Value);
				ev.MarkHandled();
			}
		}

		public void HandleEvent(Keyboard.Event ev)
		{
			if(blocked) return;
			
			Action handler;
			Dictionary<KeyCode, Action> dictionary;
			// Only KeyUp and KeyDown select a table, and every other keyboard event type is
			// ignored.
			if (ev.EventType == Keyboard.EventType.KeyUp)
				dictionary = nameToKeyUpHandlerDictionary;
			else if (ev.EventType == Keyboard.EventType.KeyDown)
				dictionary = nameToKeyDownHandlerDictionary;
			else
				return;

			if (dictionary.TryGetValue(ev.KeyCode, out handler))
			{
				handler();
				ev.MarkHandled();
			}
		}

		public void AddButtonUpDownHandler(KeyCode key, Action upHandler, Action downHandler)
		{
			// Both tables always receive the key together, so a key found in one table has an
			// entry in the other. A duplicate key throws on the first Add, before anything
			// changes.
			nameToKeyUpHandlerDictionary.Add(key, upHandler);
			nameToKeyDownHandlerDictionary.Add(key, downHandler);
			inputSystem.Subscribe(this, key);
		}

		public void RemoveButtonUpDownHandler(KeyCode key)
		{
			nameToKeyUpHandlerDictionary.Remove(key);
			nameToKeyDownHandlerDictionary.Remove(key);
			inputSystem.Unsubscribe(this, key);
		}

		public void RemoveAllButtonUpDownHandlers()
		{
			inputSystem.UnsubscribeAll(this);
			nameToKeyUpHandlerDictionary.Clear();
			nameToKeyDownHandlerDictionary.Clear();
		}

		private void OnCursorStateChanged(bool newState)
		{
			blocked = !newState;
		}

		public void Activate()
		{
			// Blocked is the inverse of the cursor lock, for example cursor locked gives blocked =
			// false.
			blocked = !cursorLocker.CursorLocked;
			cursorLocker.CursorStateChanged += OnCursorStateChanged;
			cursorLocker.Activate();
		}

		public void Deactivate()
		{
			cursorLocker.Deactivate();
			cursorLocker.CursorStateChanged -= OnCursorStateChanged;
		}
	}
}
