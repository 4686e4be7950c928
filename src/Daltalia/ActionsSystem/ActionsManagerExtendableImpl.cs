/*
 * An ActionsManager that forwards every call unchanged to a base implementation injected under the
 * name BaseImplementationName. The module registers ActionsManagerImpl under that name, declares
 * the ActionsManagerExtension type for the extensions array, and registers this class as the
 * unnamed singleton ActionsManager, so consumers resolving the plain interface go through it.
 */
using System.Collections.Generic;
using Daltalia.DependencyInjection;

namespace Daltalia.ActionsSystem
{
	public class ActionsManagerExtendableImpl: ActionsManager
	{
		[Inject(ActionsManagerExtendableModule.BaseImplementationName)]
		readonly ActionsManager actionsManagerImplementation;

		[Inject]
		readonly ActionsManagerExtension[] extensions;

		#region ActionsManager implementation

		public IEnumerable<DaltaliaAction> GetActionsForType(System.Type type)
		{
			return actionsManagerImplementation.GetActionsForType(type);
		}

		public IEnumerable<DaltaliaAction> GetAllActionsForType(System.Type type)
		{
			return actionsManagerImplementation.GetAllActionsForType(type);
		}

		public void Subscribe(object instance)
		{
			actionsManagerImplementation.Subscribe(instance);
		}

		public void Subscribe(object instance, string actionName)
		{
			actionsManagerImplementation.Subscribe(instance, actionName);
		}

		public void Unsubscribe(object instance)
		{
			actionsManagerImplementation.Unsubscribe(instance);
		}

		public void Unsubscribe(object instance, string actionName)
		{
			actionsManagerImplementation.Unsubscribe(instance, actionName);
		}

		#endregion

		public ActionsManagerExtendableImpl()
		{

		}
	}

	[ModuleDependency(typeof(ActionsSystemModule))]
	public class ActionsManagerExtendableModule: Module
	{
		public const string BaseImplementationName = "BaseImplementation";
		#region implemented abstract members of Module
		public override void RegisterTypes(Container container)
		{
			// ActionsManagerImpl's constructor needs a ReflectionCollector, which
			// ActionsSystemModule, this module's dependency, registers as a singleton.
			container.RegisterType<ActionsManager, ActionsManagerImpl>(BaseImplementationName);
			container.DeclareType<ActionsManagerExtension>();
			container.RegisterType<ActionsManager, ActionsManagerExtendableImpl>(new LifetimeSingleton());
		}
		#endregion
	}
}
