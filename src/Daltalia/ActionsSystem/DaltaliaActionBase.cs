/*
 * Shared base for action objects. It holds the handler method, the plain action name that name
 * lookups compare, a full name of the form Type:Name, and the owner type that ActionsManagerImpl
 * passes as the type whose table the action is built for. Subclasses supply invocation, instance
 * subscription and BaseAction.
 */
using System;
using System.Reflection;

namespace Daltalia.ActionsSystem
{
	public abstract class DaltaliaActionBase: DaltaliaAction
	{
		readonly MethodInfo methodInfo;
		readonly string name;
		readonly string fullName;
		readonly Type ownerType;

		public abstract DaltaliaAction BaseAction { get; }

		protected DaltaliaActionBase(MethodInfo methodInfo, string name, string fullName, Type ownerType)
		{
			this.methodInfo = methodInfo;
			this.name = name;
			this.fullName = fullName;
			this.ownerType = ownerType;
		}

		public ParameterInfo[] InvokeParameters { get { return methodInfo.GetParameters(); } }
		public MethodInfo MethodInfo { get { return methodInfo; } }
		public string Name { get { return name; } }
		public Type OwnerType { get { return ownerType; } }
		public abstract void Invoke(params object[] args);
		public abstract void SubscribeInstance(object instance);
		public abstract void UnsubscribeInstance(object instance);

		public override string ToString()
		{
			// Example: an action with full name Player:Jump prints as Player:Jump followed by its
			// concrete class name in brackets.
			return string.Format("{0} [{1}]", fullName, GetType());
		}
	}
}
