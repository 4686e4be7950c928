/*
 * Registers three ways to create states through the container, with create-if-possible serving as
 * both the default and the "possible_resolve" registration.
 */
using UnityEngine;
using Daltalia.DependencyInjection;

namespace Daltalia.FSM
{
	public class StateMachineModule : Module
	{
		public override void RegisterTypes(Container container)
		{
			container.RegisterType<CreateStateStrategy, CreateStateStrategyDICreateIfPossible>();
			container.RegisterType<CreateStateStrategy, CreateStateStrategyDIInject>("inject");
			container.RegisterType<CreateStateStrategy, CreateStateStrategyDIResolve>("resolve");
            container.RegisterType<CreateStateStrategy, CreateStateStrategyDICreateIfPossible>("possible_resolve");
		}
	}

	public class CreateStateStrategyDIInject : CreateStateStrategy
	{
		[Inject]
		private readonly Container container;

		public State CreateState(System.Type type)
		{
			// Activator.CreateInstance needs a public parameterless constructor; the container
			// then injects the new instance.
			var state = (State)System.Activator.CreateInstance(type);
			return container.Inject(state);
		}
	}

	public class CreateStateStrategyDIResolve : CreateStateStrategy
	{
		[Inject]
		private readonly Container container;

		public State CreateState(System.Type type)
		{
			return (State)container.Resolve(type);
		}
	}

	public class CreateStateStrategyDICreateIfPossible : CreateStateStrategy
    {
		[Inject]
		private readonly Container container;

		public State CreateState(System.Type type)
		{
			var resolve = (State)container.Resolve(type);
			// When the container returns null for the type, the state is built with its
			// parameterless constructor and injected in place; the return value of Inject is not
			// used here.
			if(resolve == null)
			{
				resolve = (State)System.Activator.CreateInstance(type);
				container.Inject(resolve);
			}

			return resolve;
		}
	}
}
