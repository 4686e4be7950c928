/*
 * Keeps, for each key, a list of handlers sorted by priority, and makes it possible to change
 * those lists while they are being walked. BeginEventProcessing sets a lock. While the lock is
 * set, Subscribe and both Unsubscribe overloads only queue a PendingActionData record.
 * EndEventsProcessing releases the lock, then replays the queue in arrival order against the real
 * lists. A key whose list becomes empty is removed, so enumerating the dictionary yields only keys
 * that still have at least one handler.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Daltalia.Misc;

namespace Daltalia.Input
{
internal class InputEventHandlersDictionary< KeyType, HandlerType > : Dictionary< KeyType, CustomSortedList< HandlerType, Int32 > >
where HandlerType : InputEventTarget
{
	/// <summary>
	/// While true, every mutation is queued in pendingActions instead of touching the dictionary,
	/// because callers may be enumerating it.
	/// </summary>
	private Boolean modificationLocked;
	private enum ActionType { Subscribe, Unsubscribe, UnsubscribeAny}
	private class PendingActionData
	{
		public ActionType actionType;
		public HandlerType handler;
		public KeyType key;
		public Int32 priority;
		public PendingActionData()
		{
		}
	}

	public InputEventHandlersDictionary()
	{
	}

	private readonly List<PendingActionData> pendingActions = new List<PendingActionData>();

	public void BeginEventProcessing()
	{
		modificationLocked = true;
	}

	public void EndEventsProcessing()
	{
		modificationLocked = false;
		// The lock is cleared before the replay so each call applies directly; otherwise each
		// replayed call would append to pendingActions inside this foreach, and modifying a List
		// during foreach throws.
		foreach (var pendingAction in pendingActions)
		{
			switch(pendingAction.actionType)
			{
			case ActionType.Subscribe:
				Subscribe(pendingAction.handler, pendingAction.key, pendingAction.priority );
				break;
			case ActionType.Unsubscribe:
				Unsubscribe(pendingAction.handler, pendingAction.key);
				break;
			case ActionType.UnsubscribeAny:
				Unsubscribe(pendingAction.handler);
				break;
			}
		}
		pendingActions.Clear();
	}

	public void Subscribe( HandlerType handler, KeyType key, Int32 priority )
	{
		if(modificationLocked)
		{
			pendingActions.Add(new PendingActionData()
			{
				actionType = ActionType.Subscribe,
				handler = handler,
				key = key,
				priority = priority
			});
			return;
		}

		CustomSortedList< HandlerType, Int32 > handlersList;
		if( TryGetValue( key, out handlersList ) == false )
		{
			handlersList = new CustomSortedList< HandlerType, Int32 >();
			this[ key ] = handlersList;
		}
		else
		{
			// A second subscription of the same handler to the same key is logged and ignored, so
			// the handler keeps its original priority.
			if( handlersList.Contains( handler ) )
			{
				UnityEngine.Debug.LogWarning( String.Format( "Can't subscribe [{0}] for [{1}:{2}]. already subscribed.", handler.GetType(), typeof(KeyType), key ) );
				return;
			}
		}

		handlersList.Add( handler, priority );
	}

	public void Unsubscribe( HandlerType handler, KeyType key )
	{
		if(modificationLocked)
		{
			pendingActions.Add(new PendingActionData()
			{
				actionType = ActionType.Unsubscribe,
				handler = handler,
				key = key
			});
			return;
		}

		CustomSortedList< HandlerType, Int32 > handlersList;
		if( TryGetValue( key, out handlersList ) == false )
		{
			UnityEngine.Debug.LogWarning( String.Format( "can not unregister handler for [{0}]", key ) );
			return;
		}

		if( handlersList.RemoveItem( handler ) == false )
		{
			UnityEngine.Debug.LogWarning( String.Format( "can not unregister handler for [{0}]", key ) );
			return;
		}

		// Dropping the empty list keeps the invariant that every key present has handlers.
		if( handlersList.Count == 0 )
			Remove( key );
	}

	public void Unsubscribe( HandlerType handler )
	{
		if(modificationLocked)
		{
			pendingActions.Add(new PendingActionData()
			{
				actionType = ActionType.UnsubscribeAny,
				handler = handler
			});
			return;
		}

		// Allocated lazily, so the common case of no list becoming empty allocates nothing.
		List< KeyType > emptyLists = null;
		foreach( var pair in this )
		{
			if( pair.Value.RemoveItem( handler ) == false )
				continue;

			if( pair.Value.Count == 0 )
			{
				if( emptyLists == null )
					emptyLists = new List< KeyType >();

				emptyLists.Add( pair.Key );
			}
		}

		// Keys are removed after the loop because removing from a Dictionary while enumerating it
		// throws.
		if( emptyLists != null )
			foreach( var key in emptyLists )
				Remove( key );
	}
}
}
