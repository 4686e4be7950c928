/*
 * Looks up a target's priority for an event type by the target's runtime type; a null manager
 * yields 0.
 */
namespace Daltalia.Input
{
	public static class HandlersPriorityManagerExtensions
	{
		public static int GetHandlerPriority<TargetEventType>(this HandlersPriorityManager priorityManager, InputEventTarget target) where TargetEventType : InputEventBase
		{
			if (priorityManager == null)
			{
				return 0;
			}
			return priorityManager.GetPriority(target.GetType(), typeof(TargetEventType));
		}
	}
}
