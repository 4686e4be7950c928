/*
 * DaltaliaActionImpl keeps the instances subscribed to a handler method and invokes the method on
 * each of them. DaltaliaOverriddenActionImpl is an inherited action listed under the derived type's
 * name: it hands everything to the action of the type that declares the method, so that action
 * reaches the derived instances too.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Daltalia.ActionsSystem
{
	public class DaltaliaActionImpl: DaltaliaActionBase
	{
		readonly List<object> instances = new List<object>();

		public DaltaliaActionImpl(MethodInfo methodInfo, string name, string fullName, Type ownerType)
			: base(methodInfo, name, fullName, ownerType)
		{
		}

		public override DaltaliaAction BaseAction { get { return null; } }

		public override void Invoke(params object[] args)
		{
			// A copy, so a handler may subscribe or unsubscribe while the action runs.
			foreach(var instance in instances.ToArray())
				MethodInfo.Invoke(instance, args);
		}

		public override void SubscribeInstance(object instance)
		{
			if(!instances.Contains(instance))
				instances.Add(instance);
		}

		public override void UnsubscribeInstance(object instance)
		{
			instances.Remove(instance);
		}
	}

	public class DaltaliaOverriddenActionImpl: DaltaliaActionBase
	{
		readonly DaltaliaActionBase parent;

		public DaltaliaOverriddenActionImpl(DaltaliaActionBase parent, string fullName, Type ownerType)
			: base(parent.MethodInfo, parent.Name, fullName, ownerType)
		{
			this.parent = parent;
		}

		public override DaltaliaAction BaseAction { get { return parent; } }

		public override void Invoke(params object[] args)
		{
			parent.Invoke(args);
		}

		public override void SubscribeInstance(object instance)
		{
			parent.SubscribeInstance(instance);
		}

		public override void UnsubscribeInstance(object instance)
		{
			parent.UnsubscribeInstance(instance);
		}
	}
}
