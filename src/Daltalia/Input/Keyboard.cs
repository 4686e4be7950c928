/*
 * Turns polled Unity key states into keyboard events and delivers them to subscribers. SubSystem
 * keeps two audiences: per-key subscribers in a locking handler dictionary, and catch-all
 * subscribers in one sorted list. Each Update visits only keys that have per-key subscribers. It
 * compares UnityEngine.Input.GetKey with the previous state in keyStates to produce KeyDown, KeyUp
 * or KeyHold. Catch-all targets receive each event first, and per-key targets only if none of them
 * marks it handled. Subscription changes made by handlers during Update are queued by the
 * dictionary and applied when the finally block ends processing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Daltalia.DependencyInjection;
using Daltalia.Misc;

namespace Daltalia.Input
{
public static class Keyboard
{
	[Flags]
	public enum EventType
	{
		KeyDown		= 1 << 0,
		KeyUp		= 1 << 1,
		KeyHold		= 1 << 2,
	}

	public class Event : InputEventBase
	{
		private readonly EventType	eventType;
		private readonly KeyCode	keyCode;

		public
			EventType EventType
		{
			get { return eventType; }
		}

		public
			KeyCode KeyCode
		{
			get { return keyCode; }
		}

		public
			Event( EventType eventType, KeyCode keyCode )
		{
			this.eventType = eventType;
			this.keyCode = keyCode;
		}
	}

	public interface EventTarget : InputEventTarget
	{
		void HandleEvent( Event ev);
	}

	public class SubSystem : InputSubSystem
	{
		[Inject]
		readonly HandlersPriorityManager priorityManager;

		/// <summary>
		/// Holds keys seen pressed at the previous Update; only keys with per-key subscribers ever
		/// enter it.
		/// </summary>
		private readonly HashSet< KeyCode > keyStates = new HashSet< KeyCode >();
		private readonly InputEventHandlersDictionary< KeyCode, EventTarget > subscribedKeys = new InputEventHandlersDictionary< KeyCode, EventTarget >();
		/// <summary>
		/// Not guarded by the dictionary's lock, so changes to it take effect immediately, even
		/// during dispatch.
		/// </summary>
		private readonly CustomSortedList< EventTarget, Int32 > subscribedAllKeyEvents = new CustomSortedList< EventTarget, Int32 >();

		public SubSystem()
		{
		}

		public void Subscribe( EventTarget target )
		{
			// The priority comes from the priority manager for this target with the Keyboard Event
			// type; CustomSortedList orders lower values first.
			var priority = priorityManager.GetHandlerPriority< Event >( target );
			subscribedAllKeyEvents.Add( target, priority );
		}

		public void Subscribe( EventTarget target, KeyCode keyCode )
		{
			var priority = priorityManager.GetHandlerPriority< Event >( target );
			subscribedKeys.Subscribe( target, keyCode, priority);
		}

		public void Unsubscribe( EventTarget target, KeyCode keyCode )
		{
			subscribedKeys.Unsubscribe( target, keyCode );
		}

		public void Unsubscribe( EventTarget target )
		{
			// Removes the target from every key, then from the catch-all list.
			subscribedKeys.Unsubscribe( target );
			subscribedAllKeyEvents.RemoveItem( target );
		}

		/// <summary>
		/// Stops at the first handler that marks the event handled and returns true, which makes
		/// the caller skip the per-key group.
		/// </summary>
		private Boolean CallKeyboardEvent( IEnumerable< EventTarget > handlers, Event ev )
		{
			foreach( var handler in handlers )
			{
				handler.HandleEvent( ev );
				if( ev.IsHandled)
					return true;
			}

			return false;
		}

		void InputSubSystem.Unsubscribe( InputEventTarget target )
		{
			var eventTarget = target as EventTarget;
			if( eventTarget != null)
				Unsubscribe( eventTarget );
		}

		void InputSubSystem.Update()
		{
			// Handlers may unsubscribe while this foreach walks the dictionary. The lock turns
			// those calls into queued actions, so entries are not removed mid-enumeration.
			subscribedKeys.BeginEventProcessing();
			try
			{
				foreach( var keyHandler in subscribedKeys)
				{
					KeyCode keyCode = keyHandler.Key;
					var isKeyPressed = UnityEngine.Input.GetKey( keyCode );

					// Equal states mean no transition: a key still held sends KeyHold on every
					// Update, and a key still up sends nothing.
					if( keyStates.Contains( keyCode ) == isKeyPressed)
					{
						if( isKeyPressed )
						{
							var ev = new Event( EventType.KeyHold, keyCode );
							if( !CallKeyboardEvent( subscribedAllKeyEvents, ev ))
								CallKeyboardEvent( keyHandler.Value, ev ); // "Press Key"
						}

						continue;
					}

					// Example: a key absent from keyStates that now reads pressed is added and
					// sends KeyDown; on the next Update it takes the hold path above.
					if( isKeyPressed )
					{
						keyStates.Add( keyCode );
						var ev = new Event( EventType.KeyDown, keyCode );
						if( !CallKeyboardEvent( subscribedAllKeyEvents, ev ))
							CallKeyboardEvent( keyHandler.Value, ev ); // "Press Key"
					}
					else
					{
						keyStates.Remove( keyCode );
						var ev = new Event( EventType.KeyUp, keyCode );
						if( !CallKeyboardEvent( subscribedAllKeyEvents, ev ))
							CallKeyboardEvent( keyHandler.Value, ev ); // "Release Key"
					}
				}
			}
			finally
			{
				// Runs even if a handler throws, so the lock is always released and queued
				// subscription changes are applied.
				subscribedKeys.EndEventsProcessing();
			}
		}
	}
}
}
