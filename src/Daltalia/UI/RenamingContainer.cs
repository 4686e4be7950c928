/*
 * Abstract base that runs an in-place rename on a RenamingItem chosen by the subclass, started by
 * the F2 key through the injected input system. At most one item is renamed at a time: BeginRename
 * aborts any current rename, and the item later reports back through HandleEndEdit or
 * HandleItemDelete, both of which clear renamingItem. Name lookup, permission and commit are
 * delegated to event handlers. Each handler is invoked separately so the results can be combined:
 * the first non-null name wins, every handler must allow the rename, and the first true commits
 * it.
 */
using System;

using UnityEngine;
using UnityEngine.EventSystems;

using Daltalia.Input;
using static Daltalia.Input.Keyboard;
using Daltalia.DependencyInjection;

using HelpersExtensions = Daltalia.ScriptingLan.HelpersExtensions;

using KeyCode = UnityEngine.KeyCode;

namespace Daltalia.UI
{
	public abstract class RenamingContainer : UIBehaviourInject,
		Input.Keyboard.EventTarget,
		InputEventTarget
	{
		#region private members

		private RenamingItem renamingItem;

		[Inject]
		private Input.InputSystem inputSystem;

		private const KeyCode RenameHotKey = KeyCode.F2;

		#endregion

		#region callbacks
		
		public event Func<RenamingItem, string> OnGetItemName;
		public event Func<RenamingItem, string, bool> OnSetItemName;
		public event Func<RenamingItem, bool> OnCanStartRename;
		
		#endregion
		
		#region interface - Input.Keyboard.EventTarget
		/// <summary>
		/// Keys are ignored while the selected UI object lies outside this container's hierarchy;
		/// with nothing selected, the key is accepted. The event is marked handled only for a
		/// KeyDown with no rename active and a successful BeginRename.
		/// </summary>
		public void HandleEvent(Daltalia.Input.Keyboard.Event ev)
		{
			var eventSystem = EventSystem.current;

			var currentSelection = eventSystem.currentSelectedGameObject;

			if (currentSelection != null)
			{
				if (!HelpersExtensions.IsHasParent(currentSelection, gameObject))
				{
					return;
				}
			}

			if (ev.EventType == Input.Keyboard.EventType.KeyDown && renamingItem == null && BeginRename())
			{
				ev.MarkHandled();
			}
		}

		#endregion

		#region RenameHandler

		public bool BeginRename()
		{
			var selected = GetSelectedItem();

			if (selected == null)
			{
				return false;
			}

			return BeginRename(selected);
		}

		/// <summary>
		/// A rename in progress is aborted before the checks run, so even a refused request ends
		/// the previous rename.
		/// </summary>
		public bool BeginRename(RenamingItem selected)
		{

			if (selected == null)
			{
				return false;
			}

			if (renamingItem != null)
			{
				AbortRename();
			}

			if (!IsCanRename(selected))
			{
				return false;
			}

			var name = GetItemName(selected);

			// The item can refuse, for example when it has no InputField. renamingItem is set only
			// after success.
			if (!selected.BeginRename(name))
			{
				return false;
			}

			renamingItem = selected;
			return true;
		}

		public void AbortRename()
		{
			if (renamingItem != null)
			{
				renamingItem.AbortRename();
				
				renamingItem = null;
			}
		}

		public bool HandleEndEdit(RenamingItem item, string newName)
		{
			// An edit end from an item that is not the one being renamed is refused, so that item
			// reverts.
			if (item != renamingItem)
			{
				Debug.LogWarning("incorrect state");
				return false;
			}

			bool result = SetItemName(item, newName);

			// This is cleared whether or not the name was accepted.
			renamingItem = null;

			return result;
		}

		public void HandleItemDelete(RenamingItem item)
		{
			if (renamingItem == item)
			{
				AbortRename();
			}
		}
		#endregion

		#region RenameHandlerAbstractAPI
		
		protected abstract RenamingItem GetSelectedItem();
		
		#endregion
		
		#region RenameHandlerVirtualAPI

		/// <summary>
		/// Handlers are asked in order and the first non-null answer wins; an empty string counts
		/// as an answer. With no handlers, or only null answers, the name is empty.
		/// </summary>
		protected virtual string GetItemName(RenamingItem item)
		{
			if (OnGetItemName == null)
			{
				return string.Empty;
			}

			var callArgs = new object[] { item };

			var result = string.Empty;

			foreach (var target in OnGetItemName.GetInvocationList())
			{
				result = (string)target.Method.Invoke(target.Target, callArgs);

				if (result != null)
				{
					return result;
				}
			}

			return string.Empty;
		}
		
		/// <summary>
		/// Every handler must return true. With no handlers, the rename is allowed.
		/// </summary>
		protected virtual bool IsCanRename(RenamingItem item)
		{
			if (OnCanStartRename == null)
			{
				return true;
			}

			var callArgs = new object[] { item };

			foreach (var target in OnCanStartRename.GetInvocationList())
			{
				if (!(bool)target.Method.Invoke(target.Target, callArgs))
				{
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// The first handler returning true accepts the name. With no handlers the rename is
		/// rejected, and the item reverts.
		/// </summary>
		protected virtual bool SetItemName(RenamingItem item, string newName)
		{
			if (OnSetItemName == null)
			{
				return false;
			}

			var callArgs = new object[] { item, newName };

			foreach (var target in OnSetItemName.GetInvocationList())
			{
				if ((bool) target.Method.Invoke(target.Target, callArgs))
				{
					return true;
				}
			}

			return false;
		}

		#endregion RenameHandlerVirtualAPI

		#region events hackingEvents

		protected override void OnEnable()
		{
			// The hotkey subscription lasts only while this component is enabled.
			inputSystem.Subscribe(this, RenameHotKey);

			base.OnEnable();
		}

		protected override void OnDisable()
		{
			inputSystem.Unsubscribe(this);

			base.OnDisable();
		}
		
		#endregion
	}
}
