/*
 * Front for per-device input: each Subscribe and Unsubscribe call goes to the axis, keyboard,
 * mouse, touch or virtual-button subsystem that the container hands to an [InjectMethod] method.
 * Each of those methods also registers its subsystem with the priority the subsystem reports.
 * After injection, Update is hooked into the update manager and every plugin is attached; each
 * update then calls Update on all registered subsystems in list order. UnsubscribeAll reaches
 * every registered subsystem, so one call drops a target everywhere.
 */
using System;
using System.Linq;

namespace Daltalia.Input
{
	using DependencyInjection;
	using FSM;
	using Misc;

	public class InputSystemImpl : InputSystem
	{
		/// <summary>
		/// Each subsystem is stored with the priority GetPriority returned at registration; later
		/// changes to that priority are not picked up.
		/// </summary>
		private readonly CustomSortedList<InputSubSystem, int> subSystems =
			new CustomSortedList<InputSubSystem, int>();
		
		/// <summary>
		/// Like the other subsystem fields, this stays null until the container calls the matching
		/// inject method, so forwarding calls made before then throw.
		/// </summary>
		private Axis.SubSystem axisSubSystem;
		[Inject]
		private readonly InputSystemPlugin[] plugins;
		[Inject]
		private readonly UpdateManager updateManager;

		private Keyboard.SubSystem keyboardSubSystem;
		private Mouse.SubSystem mouseSubSystem;
		private Touches.SubSystem touchesSubSystem;
		private VirtualButtons.SubSystem virtualButtonsSubSystem;
		
		public void Subscribe(Axis.EventTarget target, string axisName)
		{
			// The two-argument overload fixes the mode to EachFrame.
			axisSubSystem.Subscribe(target, axisName, Axis.SendMode.EachFrame);
		}

		public void Subscribe(Axis.EventTarget target, string axisName, Axis.SendMode sendMode)
		{
			axisSubSystem.Subscribe(target, axisName, sendMode);
		}

		public void Unsubscribe(Axis.EventTarget target, string axisName)
		{
			axisSubSystem.Unsubscribe(target, axisName);
		}

		public void Unsubscribe(Axis.EventTarget target)
		{
			axisSubSystem.Unsubscribe(target);
		}

		[InjectMethod]
		private void InitializeAxisSubSystem(Axis.SubSystem axisSubSystem)
		{
			this.axisSubSystem = axisSubSystem;
			RegisterSubSystem(axisSubSystem);
		}

		public System.Collections.Generic.IEnumerable<InputSubSystem> SubSystems
		{
			get { return subSystems; }
		}

		public void UnsubscribeAll(InputEventTarget target)
		{
			subSystems.ForEach(subSystem => subSystem.Unsubscribe(target));
		}

		protected void RegisterSubSystem(InputSubSystem subSystem)
		{
			// Null and duplicate registrations are logged as errors and ignored.
			if (subSystem == null)
			{
				UnityEngine.Debug.LogError("An attempt to register null subsystem");
				return;
			}

			if (subSystems.Contains(subSystem))
			{
				UnityEngine.Debug.LogError(string.Format("An attempt to register subsystem [{0}] twice",
					subSystem.GetType().FullName));
				return;
			}

			var priority = subSystem.GetPriority();
			subSystems.Add(subSystem, priority);
		}

		protected void UnregisterSubSystem(InputSubSystem subSystem)
		{
			// Unregistering a subsystem that is not registered only logs an error.
			if (!subSystems.RemoveItem(subSystem))
			{
				UnityEngine.Debug.LogError(string.Format("An attempt to unregister subsystem [{0}], that not registered", subSystem.GetType().FullName));
			}
		}

		[AfterInject]
		private void Inject()
		{
			updateManager.UpdateAdd(Update);
			foreach (var inputSystemPlugin in plugins)
			{
				inputSystemPlugin.Attach(this);
			}
		}

		private void Update()
		{
			// Subsystems are updated in the order the list enumerates them.
			subSystems.ForEach(subSystem => subSystem.Update());
		}

		public void Subscribe(Keyboard.EventTarget target)
		{
			keyboardSubSystem.Subscribe(target);
		}

		public void Subscribe(Keyboard.EventTarget target, UnityEngine.KeyCode keyCode)
		{
			keyboardSubSystem.Subscribe(target, keyCode);
		}

		public void Unsubscribe(Keyboard.EventTarget target, UnityEngine.KeyCode keyCode)
		{
			keyboardSubSystem.Unsubscribe(target, keyCode);
		}

		public void Unsubscribe(Keyboard.EventTarget target)
		{
			keyboardSubSystem.Unsubscribe(target);
		}

		[InjectMethod]
		private void InitializeKeyboardSubSystem(Keyboard.SubSystem keyboardSubSystem)
		{
			this.keyboardSubSystem = keyboardSubSystem;
			RegisterSubSystem(keyboardSubSystem);
		}

		public void Subscribe(Mouse.EventTarget target)
		{
			mouseSubSystem.Subscribe(target);
		}

		public void Unsubscribe(Mouse.EventTarget target)
		{
			mouseSubSystem.Unsubscribe(target);
		}

		[InjectMethod]
		private void InitializeKeyboardSubSystem(Mouse.SubSystem mouseSubSystem)
		{
			this.mouseSubSystem = mouseSubSystem;
			RegisterSubSystem(mouseSubSystem);
		}

		public void Subscribe(Touches.EventTarget target)
		{
			touchesSubSystem.Subscribe(target);
		}

		public void Subscribe(Touches.EventTarget target, int fingerID)
		{
			touchesSubSystem.Subscribe(target, fingerID);
		}

		public void Unsubscribe(Touches.EventTarget target)
		{
			touchesSubSystem.Unsubscribe(target);
		}

		[InjectMethod]
		private void InitializeTouchesSubSystem(Touches.SubSystem touchesSubSystem)
		{
			this.touchesSubSystem = touchesSubSystem;
			RegisterSubSystem(touchesSubSystem);
		}

		public void Subscribe(VirtualButtons.EventTarget target, string virtualButtonName, VirtualButtons.ButtonState mask)
		{
			virtualButtonsSubSystem.Subscribe(target, virtualButtonName, mask);
		}
		
		public void Unsubscribe(VirtualButtons.EventTarget target, string virtualButtonName)
		{
			virtualButtonsSubSystem.Unsubscribe(target, virtualButtonName);
		}

		public void Unsubscribe(VirtualButtons.EventTarget target)
		{
			virtualButtonsSubSystem.Unsubscribe(target);
		}
		
		[InjectMethod]
		private void InitializeTouchesSubSystem(VirtualButtons.SubSystem virtualButtonsSubSystem)
		{
			this.virtualButtonsSubSystem = virtualButtonsSubSystem;
			RegisterSubSystem(virtualButtonsSubSystem);
		}
	}

	public static class Extensions
	{
		/// <summary>
		/// Calls the two-argument Subscribe once per axis name; on InputSystemImpl that means
		/// EachFrame mode.
		/// </summary>
		public static void Subscribe(this InputSystem inputSystem, Axis.EventTarget target,
			System.Collections.Generic.IEnumerable<string> axisNames)
		{
			foreach (var axisName in axisNames)
			{
				inputSystem.Subscribe(target, axisName);
			}
		}

		/// <summary>
		/// Calls Subscribe once for each key code in the sequence.
		/// </summary>
		public static void Subscribe(this InputSystem inputSystem, Keyboard.EventTarget target,
			System.Collections.Generic.IEnumerable<UnityEngine.KeyCode> axisNames)
		{
			foreach (var axisName in axisNames)
			{
				inputSystem.Subscribe(target, axisName);
			}
		}
	}
}
