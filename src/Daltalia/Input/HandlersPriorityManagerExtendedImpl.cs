/*
 * Keeps handler priorities in a two-level table keyed first by handler type, then by event type,
 * and persists it as JSON with type full names as keys. The table is filled from the file on
 * construction and by ReLoad, edited through SetPriority and RemovePriority, and written back only
 * by Save. A lookup returns the stored value, or logs a warning and returns 0.
 */
namespace Daltalia.Input
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using Misc;
	using UnityEngine;

	public class HandlersPriorityManagerExtendedImpl : HandlersPriorityManagerExtended
	{
		private const string HandlersPriorityFileName = "($builddata)/InputPriority.json";
		
		/// <summary>
		/// Public and mutable; inner dictionaries are created on demand by SetPriority and Load and
		/// are not removed when they become empty.
		/// </summary>
		public Dictionary<Type, Dictionary<Type, int>> handlers =
			new Dictionary<Type, Dictionary<Type, int>>();

		public HandlersPriorityManagerExtendedImpl()
		{
			Load();
		}

		public IEnumerable<PriorityRecord> GetAllPriorityes()
		{
			// Flattens the table into one record per handler/event pair; ToList makes the result a
			// snapshot that later edits do not affect.
			return handlers.SelectMany(entry => entry.Value, (entry, subEntry) => new PriorityRecord
			{
				typeWithHandler = entry.Key,
				typeOfEvent = subEntry.Key,
				priority = subEntry.Value
			}).ToList();
		}

		public int GetPriority(Type typeWithHandler, Type typeOfEvent)
		{
			Dictionary<Type, int> types;
			int priority;
			if (handlers.TryGetValue(typeWithHandler, out types) && types.TryGetValue(typeOfEvent, out priority))
			{
				return priority;
			}

			// A missing entry falls back to 0, the same value as an explicit priority of 0;
			// IsRegistered tells the two apart.
			Debug.LogWarning(string.Format("Priority for type [{0}] event [{1}] is undefined. Please setup in Input Editor",
				typeWithHandler.FullName, typeOfEvent.FullName));
			return 0;
		}

		public bool IsRegistered(Type typeWithHandler, Type typeOfEvent)
		{
			Dictionary<Type, int> types;
			int priority;
			if (handlers.TryGetValue(typeWithHandler, out types) && types.TryGetValue(typeOfEvent, out priority))
			{
				return true;
			}

			return false;
		}

		public void ReLoad()
		{
			Load();
		}

		public void RemovePriority(Type typeWithHandler, Type typeOfEvent)
		{
			Dictionary<Type, int> types;
			if (handlers.TryGetValue(typeWithHandler, out types) && types.Remove(typeOfEvent))
			{
				return;
			}
			Debug.LogWarning(string.Format("Priority entry not extis [{0}]:[{1}]", typeWithHandler.FullName, typeOfEvent.FullName));
		}

		public void Save()
		{
			var handlers = new Dictionary<string, Dictionary<string, int>>();

			// Types are stored by FullName, so Load must resolve names that carry no assembly
			// qualification.
			foreach (var handler in this.handlers)
			{
				var subDictionary = new Dictionary<string, int>();
				handlers[handler.Key.FullName] = subDictionary;
				foreach (var subHandler in handler.Value)
				{
					subDictionary[subHandler.Key.FullName] = subHandler.Value;
				}
			}

			JsonSerialization.SaveData(handlers, HandlersPriorityFileName);
		}

		public void SetPriority(Type typeWithHandler, Type typeOfEvent, int priority)
		{
			Dictionary<Type, int> types;
			if (!handlers.TryGetValue(typeWithHandler, out types))
			{
				types = new Dictionary<Type, int>();
				handlers[typeWithHandler] = types;
			}

			types[typeOfEvent] = priority;
		}

		private Type GetTypeByName(string typeName)
		{
			// Type.GetType with a bare name looks only in the calling assembly and mscorlib, so
			// every loaded assembly is searched next, and the first match wins.
			var type = Type.GetType(typeName);
			if(type != null)
			{
				return type;
			}

			foreach (var domainAsassembly in AppDomain.CurrentDomain.GetAssemblies())
			{
				type = domainAsassembly.GetType(typeName);
				if(type != null)
				{
					return type;
				}
			}

			return null;
		}

		private void Load()
		{
			var savedHandlers = JsonSerialization.LoadOrCreate<Dictionary<string, Dictionary<string, int>>>(HandlersPriorityFileName);

			// Clearing first means ReLoad discards edits that were not saved.
			handlers.Clear();

			foreach (var handler in savedHandlers)
			{
				var typeWithHandler = GetTypeByName(handler.Key);
				// Names that no longer resolve are skipped, so a Save after such a load drops them
				// from the file.
				if (typeWithHandler == null)
				{
					Debug.LogWarning(string.Format("Target type name [{0}] not found", handler.Key));
					continue;
				}

				Dictionary<Type, int> subHandlers;
				if (!handlers.TryGetValue(typeWithHandler, out subHandlers))
				{
					subHandlers = new Dictionary<Type, int>();
					handlers[typeWithHandler] = subHandlers;
				}

				foreach (var subHandler in handler.Value)
				{
					var typeOfEvent = GetTypeByName(subHandler.Key);
					if (typeOfEvent == null)
					{
						Debug.LogWarning(string.Format("Event type name [{0}] not found", subHandler.Key));
						continue;
					}
					subHandlers[typeOfEvent] = subHandler.Value;
				}
			}
		}
	}
}
