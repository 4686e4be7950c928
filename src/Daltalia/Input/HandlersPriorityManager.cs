/*
 * Declares a lookup of the priority for each pair of a type holding a handler and an event type.
 * The extended interface adds listing, registration checks, removal, setting and a Save call.
 */
namespace Daltalia.Input
{
	using System;
	using System.Collections.Generic;

	public interface HandlersPriorityManager
	{
		int GetPriority(Type typeWithHandler, Type typeOfEvent);
	}

	public interface HandlersPriorityManagerExtended : HandlersPriorityManager
	{
		IEnumerable<PriorityRecord> GetAllPriorityes();

		bool IsRegistered(Type typeWithHandler, Type typeOfEvent);

		void RemovePriority(Type typeWithHandler, Type typeOfEvent);

		void SetPriority(Type typeWithHandler, Type typeOfEvent, int priority);

		void Save();
	}
}
