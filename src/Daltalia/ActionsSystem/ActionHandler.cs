/*
 * Marks an action handler method, class or interface; a non-empty Name replaces the method or type
 * name as the action's name.
 */
using System;

namespace Daltalia.ActionsSystem
{
	/// <summary>
	/// Атрибут обработчика действия.
	/// </summary>
	[AttributeUsage(
		AttributeTargets.Class|AttributeTargets.Interface|
		AttributeTargets.Method,
		AllowMultiple = false, Inherited = false)
	]
	public class ActionHandler: Attribute
	{
		public readonly string Name;

		public ActionHandler()
		{
		}

		public ActionHandler(string name)
		{
			Name = name;
		}
	}
}
