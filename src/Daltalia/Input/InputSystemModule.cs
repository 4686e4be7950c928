/*
 * Registers the input system's services and subsystems with the dependency-injection container,
 * pairing each interface with its implementation. HandlersPriorityManager and
 * HandlersPriorityManagerExtended are bound to one shared lifetime object. Priorities written by
 * InputHandlersRefresherImpl through the extended interface are therefore the ones the subsystems
 * read through the plain interface. InputSystem and TouchesManager each get their own
 * LifetimeSingleton. The five CustomSortedList locals at the end are created inside RegisterTypes
 * and are not passed to the container.
 */
using System;
using Daltalia.DependencyInjection;

namespace Daltalia.Input
{
public class InputSystemModule : Module
{
	public InputSystemModule()
	{
	}

    public override void RegisterTypes( Container container )
    {
		// One lifetime for both interfaces: one table, so the refresher's changes reach the subsystems.
		var priorityManagerLifetime = new LifetimeSingleton();
		container.RegisterType<HandlersPriorityManager,          HandlersPriorityManagerExtendedImpl>(priorityManagerLifetime);
		container.RegisterType<HandlersPriorityManagerExtended,  HandlersPriorityManagerExtendedImpl>(priorityManagerLifetime);
		// The refresher receives HandlersPriorityManagerExtended through [Inject], so it resolves
		// through the shared lifetime above.
		container.RegisterType<InputHandlersRefresher,           InputHandlersRefresherImpl>();
		container.RegisterType<Axis.SubSystem>();
		container.RegisterType<Keyboard.SubSystem>();
		container.RegisterType<Mouse.SubSystem>();
		container.DeclareType<Touches.TouchesSubManager>();
		// This lifetime is separate from the priority manager's, so the touches manager gets its
		// own instance.
		container.RegisterType<Touches.TouchesManager,Touches.TouchesManagerImpl>(new LifetimeSingleton());
		container.RegisterType<Touches.SubSystem>();
		container.RegisterType<VirtualButtons.SubSystem>();
		container.DeclareType<InputSystemPlugin>();
		// InputSystemImpl is registered after the subsystems and plugin type it sits in front of.
		container.RegisterType<InputSystem,InputSystemImpl>(new LifetimeSingleton());

		Misc.CustomSortedList< VirtualButtons.EventTarget,Int32 > virtualButtonsEventTargets = new Misc.CustomSortedList<VirtualButtons.EventTarget, Int32>();
		Misc.CustomSortedList< Axis.EventTarget,Int32 >			axisEventTargets = new Misc.CustomSortedList<Axis.EventTarget, Int32>();
		Misc.CustomSortedList< Mouse.EventTarget,Int32 >			mouseEventTargets = new Misc.CustomSortedList<Mouse.EventTarget, Int32>();
		Misc.CustomSortedList< Touches.EventTarget,Int32 >			touchesEventTargets = new Misc.CustomSortedList<Touches.EventTarget, Int32>();
		Misc.CustomSortedList< Keyboard.EventTarget,Int32 >		keyboardEventTargets = new Misc.CustomSortedList<Keyboard.EventTarget, Int32>();
    }
}
}
