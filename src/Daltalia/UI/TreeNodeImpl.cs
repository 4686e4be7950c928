/*
 * Adds selection, collapsing, search hiding and pointer and drag input to a tree node. The
 * GameObject is active only while the node is neither collapsed by its parent's Expanded state nor
 * hidden by incremental search. Each change re-applies that rule and marks the parent's layout
 * dirty, so the parent's vertical stacking skips inactive children. Pointer and drag events are
 * passed to the owning tree view, which does the selection and drag work.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Daltalia.UI
{
	public class TreeNodeImpl : TreeNodeBaseImpl, TreeNodeInternalSelectionHandling, TreeNodeInternalIncrementalSearch, TreeNodeInternalCollapsable, IPointerDownHandler, IPointerUpHandler, IBeginDragHandler, IDragHandler, IEndDragHandler
	{
		private bool selected;
		private bool collapsed;
		private bool hiddenByIncrementalSearch;

		[Serializable]
		public class SelectedChangedEvent : UnityEvent<bool>
		{ }

		public SelectedChangedEvent OnSelectedChanged = new SelectedChangedEvent();

		public override bool Selected { get { return selected; } }
		/// <summary>
		/// Raises OnSelectedChanged only when the value actually flips.
		/// </summary>
		void TreeNodeInternalSelectionHandling.SetSelected(bool selected)
		{
			if (this.selected == selected)
			{
				return;
			}

			this.selected = selected;


			OnSelectedChanged.Invoke(Selected);
		}

		void TreeNodeInternalCollapsable.SetCollapsed(bool collapsed)
		{
			if (this.collapsed == collapsed)
			{
				return;
			}

			this.collapsed = collapsed;

			UpdateGameObjectActivity();
		}


		void TreeNodeInternalIncrementalSearch.SetHiddenByIncrementalSearch(bool hiddenByIncrementalSearch)
		{
			if (this.hiddenByIncrementalSearch == hiddenByIncrementalSearch)
			{
				return;
			}

			this.hiddenByIncrementalSearch = hiddenByIncrementalSearch;

			UpdateGameObjectActivity();
		}

		protected virtual void UpdateGameObjectActivity()
		{
			// Example: collapsed false but hidden true leaves the object inactive; both flags must
			// be false to show it.
			gameObject.SetActive(!collapsed && !hiddenByIncrementalSearch);

			if (Parent != null)
			{
				// We need update our parent (we sure have parent and parent must to be layout node)
				var parentOwner = Parent as TreeNodeInternalMechanicHandling;
				// The parent's SetLayoutVertical skips inactive children, so it must run again
				// after the activity change to close or open the gap.
				if (parentOwner != null)
				{
					// After enable/disabled we need update layout again (notify parent child is disabled)
					parentOwner.SetDirty();
				}
			}
		}

		// Central Implementation of Selection
		public virtual void OnPointerDown(PointerEventData eventData)
		{
			if (IsActive() && TreeView != null)
			{
				TreeView.AcceptItemDown(eventData, this);
			}
		}

		public virtual void OnPointerUp(PointerEventData eventData)
		{
			if (IsActive() && TreeView != null)
			{
				TreeView.AcceptItemUp(eventData, this);
			}
		}
		public void OnBeginDrag(PointerEventData eventData)
		{
			// Drag events are dropped unless the node is enabled, in an active hierarchy and
			// attached to a tree view.
			if (TreeView == null || !enabled || !gameObject.activeInHierarchy)
			{
				return;
			}

			TreeView.BeginDragHandler(this, eventData);
		}

		public void OnDrag(PointerEventData data)
		{
			if (TreeView == null || !enabled || !gameObject.activeInHierarchy)
			{
				return;
			}
			TreeView.DragHandler(this, data);
		}

		public void OnEndDrag(PointerEventData eventData)
		{
			if (TreeView == null || !enabled || !gameObject.activeInHierarchy)
			{
				return;
			}

			TreeView.EndDragHandler(this, eventData);
		}
	}
}
