/*
 * Selection list component that tracks its items in two lists: knownItems holds every attached
 * item, enabled or not, and items holds the enabled ones; a third list holds the selection. Every
 * selection change passes through MakeValidSelection, which drops entries not in the relevant
 * list, and then SetSelection, which toggles SetSelected on ListItemInternal items. Resorting is
 * lazy: changes set needResortItems or needResortKnownItems, and the Items and KnownItems getters
 * then reorder by sibling order or through an attached RectTransformsSortProvider before
 * returning. User clicks pass through the OnSelectionChangeRequestByUser veto before the selection
 * is applied.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using Daltalia;


namespace Daltalia.UI
{
	[AddComponentMenu("UI/SelectionList", 30)]
	public class ListViewImpl : UIBehaviour, ListViewInternal, CustomizationTarget, ListView
	{
		#region public members

		#region Selection

		public UnityEvent OnSelectionChanged = new UnityEvent();

		
		[System.Serializable]
		public class SelectedSetByUserEvent : UnityEvent<bool> {}

		public SelectedSetByUserEvent OnSelectionSetByUser = new SelectedSetByUserEvent();
		
		#endregion

		#region Selection

		/// <summary>
		/// The setter filters the request and does nothing when the filtered result equals the
		/// current selection in the same order, so only a real change fires OnSelectionChanged. The
		/// getter hands out the live list.
		/// </summary>
		public IEnumerable<ListItem> Selection     
		{
			get
			{
				return selection;
			}
			set
			{
				var validSelection = MakeValidSelection(value);

				if (selection.SequenceEqual(validSelection))
				{
					return;
				}

				SetSelection(validSelection);

				OnSelectionChanged.Invoke();
			}
		}

		private readonly List<ListItem> selection = new List<ListItem>();

		public void AcceptListItemClick(PointerEventData eventData, ListItem listItem)
		{
			// A click that lands while this container is being dragged is ignored.
			var drag = GetComponent<DraggableContainer>();

			if (drag != null && drag.DraggingInProgress)
			{
				return;
			}

			// A click always requests a one-item selection. This local variable shadows the
			// selection field.
			var selection = new List<ListItem> { listItem };
			
			if (OnSelectionChangeRequestByUser != null)
			{
				object[] callArgs = { selection };

				// Each handler is invoked separately so that every return value is seen; invoking
				// the combined delegate would keep only the last one. Select is lazy and Any stops
				// at the first false, so handlers after a veto are not called.
				var results = OnSelectionChangeRequestByUser
					.GetInvocationList()
					.Select(target => (bool)target.Method.Invoke(target.Target, callArgs));

				if (results.Any(res => !res))
				{
					return;
				}
			}
			
			SetSelectionByUser(selection);
		}

		public void SetSelectionByUser(IEnumerable<ListItem> newSelection)
		{
			// This is copied first because Selection returns the live list, which the setter
			// clears.
			var oldSelection = Selection.ToArray();

			Selection = newSelection;
			var notEqual = !oldSelection.SequenceEqual(Selection);
			
			// The flag is true only when the stored selection really changed. For example,
			// clicking the item that is already selected passes false.
			OnSelectionSetByUser.Invoke(notEqual);
		}

		// return false if selection not changed
		public event Func<List<ListItem>, bool> OnSelectionChangeRequestByUser;

		#endregion Selection

		#region Items

		/// <summary>
		/// Changing the order marks both lists for a lazy resort on their next read.
		/// </summary>
		public Order ItemsOrder
		{
			get
			{
				return itemsOrder;
			}
			set
			{
				if (itemsOrder == value)
				{
					return;
				}

				itemsOrder = value;

				needResortItems = true;
				needResortKnownItems = true;
			}
		}

		// allow multiply selection
		public bool AllowMultyplySelection
		{
			get
			{
				return allowMultyplySelection;
			}
			set
			{				
				if (allowMultyplySelection == value)
				{
					return;
				}

				allowMultyplySelection = value;
			}
		}

		public IEnumerable<ListItem> Items
		{
			get
			{
				// Reading Items can reorder the list in place.
				if (needResortItems)
				{
					ResortItems(items);
					needResortItems = false;
				}

				return items;
			}
			set
			{
				// Assigning Items only reparents transforms through SetItems. The items list
				// itself is not modified here.
				if (items.SequenceEqual(value))
				{
					return;
				}

				SetItems(value);
			}
		}

		public IEnumerable<ListItem> KnownItems 
		{
			get
			{
				if (needResortKnownItems)
				{
					ResortItems(knownItems);
					needResortKnownItems = false;
				}

				return knownItems;
			}
		}

		/// <summary>
		/// Duplicate attaches are ignored. Only items that are Components with a RectTransform get
		/// a knownItemsTransforms entry, but any other item is still kept in knownItems.
		/// </summary>
		public void AttachItem(ListItem item)
		{
			if (knownItems.Contains(item))
			{
				return;
			}
			
			knownItems.Add(item);

			if (ItemsOrder != Order.Uncontrolled)
			{
				needResortKnownItems = true;
			}
			
			var component = item as Component;

			if (component == null)
			{
				return;
			}

			var rect = component.transform as RectTransform;

			if (rect != null)
			{
				knownItemsTransforms.Add(item, rect);
			}
		}

		/// <summary>
		/// The item is deselected through DeselectItem before it is removed from knownItems and the
		/// transform map.
		/// </summary>
		public void DeattachItem(ListItem item)
		{
			if (selection.Contains(item))
			{
				this.DeselectItem(item);
			}
			
			knownItems.Remove(item);
			knownItemsTransforms.Remove(item);
		}

		/// <summary>
		/// The enabled list is marked for resort unless the order is Uncontrolled.
		/// </summary>
		public void EnableItem(ListItem item)
		{
			items.Add(item);

			if (ItemsOrder != Order.Uncontrolled)
			{
				needResortItems = true;
			}
		}

		public void DisableItem(ListItem item)
		{
			items.Remove(item);

			// When keepDisabledItemsInSelection is set, a disabled item stays selected; otherwise
			// it is deselected.
			if (!keepDisabledItemsInSelection && selection.Contains(item))
			{
				this.DeselectItem(item);
			}
		}

		/// <summary>
		/// Rebuilds knownItems from the direct children of this transform. ToArray takes a snapshot
		/// because DeattachItem mutates knownItems. The items list is not touched here.
		/// </summary>
		public void ReCollectItems()
		{
			foreach (var item in knownItems.ToArray())
			{
				DeattachItem(item);
			}

			foreach (Transform child in transform)
			{
				var item = child.gameObject.GetInterface<ListItem>();

				AttachItem(item);
			}
		}
		
		#endregion

		#endregion

		#region Container Implementation

		/// <summary>
		/// The flag is cleared on the old selection before it is set on the new one, so an item
		/// present in both ends up selected.
		/// </summary>
		protected void SetSelection(IEnumerable<ListItem> value)
		{
			foreach (var item in selection)
			{
				var internalItem = item as ListItemInternal;

				if (internalItem != null)
				{
					internalItem.SetSelected(false);
				}
			}

			selection.Clear();

			selection.AddRange(value);

			foreach (var item in selection)
			{
				var internalItem = item as ListItemInternal;

				if (internalItem != null)
				{
					internalItem.SetSelected(true);
				}
			}
		}

		
		/// <summary>
		/// Old items are moved to the scene root. New items are parented with worldPositionStays
		/// false, so they keep their local layout values.
		/// </summary>
		protected void SetItems(IEnumerable<ListItem> value)
		{
			foreach (var item in items.ToArray())
			{
				var component = item as Component;

				if (component != null)
				{
					component.transform.SetParent(null);
				}
			}

			foreach (var item in value)
			{
				var component = item as Component;

				if (component != null)
				{
					component.transform.SetParent(transform, false);
				}
			}
		}

		/// <summary>
		/// Validity is checked against knownItems when disabled items may stay selected, and
		/// against enabled items otherwise. The input order is kept and duplicates are not removed.
		/// </summary>
		private List<ListItem> MakeValidSelection(IEnumerable<ListItem> value)
		{
			var result = new List<ListItem>();

			foreach (var item in value)
			{
				if (keepDisabledItemsInSelection)
				{
					if (!knownItems.Contains(item))
					{
						continue;
					}
				}
				else
				{
					if (!items.Contains(item))
					{
						continue;
					}
				}

				result.Add(item);
			}

			return result;
		}

		#endregion

		#region context structure

		[SerializeField]
		private bool keepDisabledItemsInSelection = true;

		private bool needResortItems = false;
		private bool needResortKnownItems = false;

		[SerializeField]
		private bool allowMultyplySelection = false;

		private RectTransformsSortProvider rectTransformsSortProvider;

		[SerializeField]
		private Order itemsOrder = Order.Transform;

		public enum Order
		{
			Uncontrolled,
			CustomSort,
			Transform
		}

		private readonly List<ListItem> items = new List<ListItem>();
		private readonly List<ListItem> knownItems = new List<ListItem>();

		private readonly Dictionary<ListItem, RectTransform> knownItemsTransforms = new Dictionary<ListItem, RectTransform>();

		/// <summary>
		/// In Transform mode the list is rebuilt from this transform's children in sibling order,
		/// keeping only items already in the list; items that are not direct children are dropped.
		/// In CustomSort mode with no provider, the order is left unchanged.
		/// </summary>
		private void ResortItems(List<ListItem> itemsList)
		{
			if (ItemsOrder == Order.Uncontrolled)
			{
				return;
			}

			if (ItemsOrder == Order.Transform)
			{
				var save = itemsList.ToArray();

				itemsList.Clear();

				foreach (Transform childTransform in transform)
				{
					var item = childTransform.gameObject.GetInterface<ListItem>();
					
					if (item == null)
					{
						continue;
					}

					if (!save.Contains(item))
					{
						continue;
					}

					itemsList.Add(item);
				}
			}
			else if (ItemsOrder == Order.CustomSort)
			{
				if (rectTransformsSortProvider == null)
				{
					return;
				}

				var items = Helpers.CastToRectTransforms(itemsList);
				var sorted = rectTransformsSortProvider.SortTransforms(items).ToList();

				itemsList.Clear();
				itemsList.AddRange(Helpers.CastToItemInterface<ListItem>(sorted));
			}
		}

		#endregion

		#region Customization Implementation

		protected override void OnTransformParentChanged()
		{
			base.OnTransformParentChanged();
			
			UpdateCustomizationInterfaces();
		}

		protected override void OnEnable()
		{
			base.OnEnable();

			UpdateCustomizationInterfaces();
		}

		/// <summary>
		/// Re-reads the sort provider on this GameObject. On a change, this target is detached from
		/// the old provider and attached to the new one. Under CustomSort, both lists are then
		/// marked for resort.
		/// </summary>
		private void UpdateCustomizationInterfaces()
		{
			var currentSortProvider = gameObject.GetInterface<RectTransformsSortProvider>();

			if (rectTransformsSortProvider == currentSortProvider)
			{
				return;
			}
			
			if (rectTransformsSortProvider != null)
			{
				rectTransformsSortProvider.DeattachTarget(this);
			}

			rectTransformsSortProvider = currentSortProvider;
			
			if (rectTransformsSortProvider != null)
			{
				rectTransformsSortProvider.AttachTarget(this);
			}

			if (ItemsOrder == Order.CustomSort)
			{
				needResortItems = true;
				needResortKnownItems = true;
			}
		}

		void CustomizationTarget.ProviderOnDestroy(CustomizationProvider provider)
		{
			UpdateCustomizationInterfaces();
		}

		void CustomizationTarget.ProviderOnChangeActivity(CustomizationProvider provider, bool isActive)
		{
			UpdateCustomizationInterfaces();
		}

		#endregion

		#region interface - Daltalia

		public GameObject ContainerGameObject
		{
			get
			{
				return gameObject;
			}
		}

		#endregion
	}
}
