/*
 * Delivers Unity axis values to subscribed targets. For each axis name, SubSystem keeps a
 * subscriber collection registered with priorities from the priority manager, plus one send mode
 * per target. Each Update polls UnityEngine.Input.GetAxis for every subscribed axis, remembers the
 * value, and offers one shared event to the subscribers in turn until one of them marks it
 * handled.
 */
using Daltalia.DependencyInjection;

namespace Daltalia.Input
{
	using Misc;
	using System.Collections.Generic;
	using UnityEngine;

	public static class Axis
	{
		public class Event : InputEventBase
		{
			private readonly string axisName;
			private readonly float value;
			
			public Event(string axisName, float value)
			{
				this.axisName = axisName;
				this.value = value;
			}

			public string AxisName
			{
				get { return axisName; }
			}

			public float Value
			{
				get { return value; }
			}
		}

		public interface EventTarget : InputEventTarget
		{
			void HandleEvent(Axis.Event ev);
		}

		public enum SendMode
		{
			EachFrame,
			WhenChanged
		}

		public class SubSystem : InputSubSystem
		{
			[Inject]
			private readonly HandlersPriorityManager priorityManager;
			
			private readonly Dictionary<string, float> axisValues = new Dictionary<string, float>();
			/// <summary>
			/// Send mode is stored per target, not per axis: subscribing a target to a second axis
			/// with another mode replaces the mode for all of its axes.
			/// </summary>
			private readonly Dictionary<EventTarget, SendMode> handlersSendMode = new Dictionary<EventTarget, SendMode>();
			private readonly InputEventHandlersDictionary<string, EventTarget> subscribedAxis = new InputEventHandlersDictionary<string, EventTarget>();	
		
			public void Subscribe(EventTarget target, string axisName)
			{
				Subscribe(target, axisName, SendMode.EachFrame);
			}
		
			public void Subscribe(EventTarget target, string axisName, SendMode sendMode)
			{
				var priority = priorityManager.GetHandlerPriority<Axis.Event>(target);

				handlersSendMode[target] = sendMode;
				subscribedAxis.Subscribe(target, axisName, priority);
			}

			public void Unsubscribe(EventTarget target, string axisName)
			{
				subscribedAxis.Unsubscribe(target, axisName);
				// The mode entry is kept while the target still listens to some other axis.
				if (!IsSubscribedToAnyAxis(target))
				{
					handlersSendMode.Remove(target);
				}
			}

			private bool IsSubscribedToAnyAxis(EventTarget target)
			{
				foreach (var axis in subscribedAxis)
				{
					foreach (var subscriber in axis.Value)
					{
						if (subscriber == target)
						{
							return true;
						}
					}
				}
				return false;
			}

			public void Unsubscribe(EventTarget target)
			{
				subscribedAxis.Unsubscribe(target);
				handlersSendMode.Remove(target);
			}

			void InputSubSystem.Unsubscribe(InputEventTarget target)
			{
				var t = target as EventTarget;
				if (t != null)
				{
					Unsubscribe(t);
				}
			}

			void InputSubSystem.Update()
			{
				subscribedAxis.BeginEventProcessing();
				try
				{
					foreach (var axis in subscribedAxis)
					{
						var axisName = axis.Key;
						var currentValue = UnityEngine.Input.GetAxis(axisName);
						float oldValue;
						// On an axis's first poll oldValue stays 0, so a WhenChanged target
						// receives nothing while the axis rests at 0.
						axisValues.TryGetValue(axisName, out oldValue);
						axisValues[axisName] = currentValue;

						var ev = new Axis.Event(axisName, currentValue);

						foreach (var subscriber in axis.Value)
						{
							SendMode sendMode;
							// A subscriber without a mode entry receives every event unfiltered.
							if (handlersSendMode.TryGetValue(subscriber, out sendMode))
							{
								switch (sendMode)
								{
									case SendMode.WhenChanged:
										// Exact comparison with the previous poll; for example,
										// 0.5 held for three frames is delivered on the first
										// frame only.
										if (oldValue == currentValue)
										{
											continue;
										}
										break;
									case SendMode.EachFrame:
										// EachFrame still skips values within Mathf.Epsilon of
										// zero, so an idle axis sends nothing.
										if (Mathf.Abs(currentValue) <= Mathf.Epsilon)
										{
											continue;
										}
										break;
								}
							}

							subscriber.HandleEvent(ev);
							// Once a handler marks the event handled, later subscribers on this
							// axis do not receive it.
							if (ev.IsHandled)
							{
								break;
							}
						}
					}
				}
				finally
				{
					// Runs even if a handler throws, pairing with BeginEventProcessing.
					subscribedAxis.EndEventsProcessing();
				}
			}
		}
	}
}
