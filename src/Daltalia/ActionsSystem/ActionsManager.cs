/*
 * The actions of each type, and the subscription of instances to them.
 */
using System;
using System.Collections.Generic;

namespace Daltalia.ActionsSystem
{
	public interface ActionsManager
	{
		IEnumerable<DaltaliaAction> GetActionsForType(Type type);
		IEnumerable<DaltaliaAction> GetAllActionsForType(Type type);
		void Subscribe(object instance);
		void Subscribe(object instance, string actionName);
		void Unsubscribe(object instance);
		void Unsubscribe(object instance, string actionName);
	}

	/// <summary>
	/// A part registered under this type is created together with ActionsManagerExtendableImpl.
	/// </summary>
	public interface ActionsManagerExtension
	{
	}
}
