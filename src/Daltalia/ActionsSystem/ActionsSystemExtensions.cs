/*
 * Helpers over ActionsManager: name lookup in a type's actions, a flag-driven subscribe or
 * unsubscribe, and the rule for deriving an action's name.
 */
using System;
using System.Linq;
using System.Reflection;

namespace Daltalia.ActionsSystem
{
	public static class ActionsSystemExtensions
	{
		/// <summary>
		/// Searches the actions declared on the type itself, while FindActiveAction searches the
		/// per-name effective set instead. Both return the first action with that Name, or null.
		/// </summary>
		public static DaltaliaAction FindAction(this ActionsManager actionsManager, Type type, string name)
		{
			var actions = actionsManager.GetAllActionsForType(type);
			if(actions == null) return null;
			return actions.FirstOrDefault((action) => action.Name == name);
		}

		public static DaltaliaAction FindActiveAction(this ActionsManager actionsManager, Type type, string name)
		{
			var actions = actionsManager.GetActionsForType(type);
			if(actions == null) return null;
			return actions.FirstOrDefault((action) => action.Name == name);
		}

		public static void Subscribe(this ActionsManager actionsManager, bool subscribeUnsubscribe, object instance)
		{
			if(subscribeUnsubscribe)
				actionsManager.Subscribe(instance);
			else
				actionsManager.Unsubscribe(instance);
		}

		public static void Subscribe(this ActionsManager actionsManager, bool subscribeUnsubscribe, params object[] instances)
		{
			foreach(var instance in instances)
				Subscribe(actionsManager, subscribeUnsubscribe, instance);
		}

		/// <summary>
		/// The attribute's non-empty Name wins, otherwise the method name is used:
		/// [ActionHandler("Jump")] on DoJump gives Jump, and [ActionHandler] on DoJump gives
		/// DoJump.
		/// </summary>
		public static string GetActionName(ActionHandler attribute, MethodInfo methodInfo)
		{
			return (attribute == null || string.IsNullOrEmpty(attribute.Name))?
				methodInfo.Name: attribute.Name;
		}

		public static string GetName(this ActionInfo actionInfo)
		{
			return GetActionName(actionInfo.Attribute, actionInfo.MethodInfo);
		}
	}
}
