using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System.Linq;

namespace Daltalia.UI
{
	/// <summary>
	/// Notes: Don't register events directly to public events, there are managed with internal event registration.
	/// </summary>
	public partial class TreeNodeBaseImpl : HorizontalOrVerticalLayoutGroup, TreeNodeInternalMechanicHandling, TreeNode, TreeNodeCore
	{
		private TreeNode parent;

		private TreeViewInternal treeView;

		private readonly List<TreeNode> childNodes = new List<TreeNode>();
		private bool lockChildChanges = false;

		private readonly Dictionary<TreeNode, RectTransform> childNodesTransform = new Dictionary<TreeNode, RectTransform>();

		private bool expanded = true;

		[SerializeField]
		protected float childsIdent = 24.0f;

		[Serializable]
		public class ExpandStateChangedEvent : UnityEvent<bool>
		{ }

		public ExpandStateChangedEvent OnExpandStateChanged = new ExpandStateChangedEvent();

		// Node Impl
		public string NodeName { get { return gameObject.name; } }

		public float ChildsIdent
		{
			get { return childsIdent; }
			set
			{
				if (Mathf.Approximately(childsIdent, value))
				{
					return;
				}

				childsIdent = value;

				SetDirty();
			}
		}

		public IEnumerable<TreeNode> ChildNodes
		{
			get
			{
				return childNodes;
			}

			set
			{
				if (childNodes.SequenceEqual(value))
				{
					return;
				}

				SetChilds(value);
			}
		}

		public virtual bool Selected { get { return false; } }
		public bool Expanded
		{
			get { return expanded; }
			set
			{
				if (expanded == value)
				{
					return;
				}

				expanded = value;

				foreach (var childNode in ChildNodes)
				{
					var childNodeCollapsable = childNode as TreeNodeInternalCollapsable;
					if (childNodeCollapsable != null)
					{
						// Collapsed state is inverted expand state
						childNodeCollapsable.SetCollapsed(!expanded);
					}
				}

				OnExpandStateChanged.Invoke(expanded);

				SetDirty();
			}
		}
		public TreeViewInternal TreeView { get { return treeView; } }

		/*
		 * Hierarchy scanner
		 */

		/// <summary>
		/// Set collection of childnodes clean. (replace to correct parent)
		/// </summary>
		private void SetChilds(IEnumerable<TreeNode> value)
		{
			lockChildChanges = true;

			try
			{
				// Parent set notify (changes our TreeViewHost, Hiearchy and Attached for childs)
				foreach (var childNode in childNodes.ToArray())
				{
					childNode.Parent = null;
				}

				foreach (var childNode in value)
				{
					childNode.Parent = this;

					// Initial Collapsed state
					var childNodeCollapsable = childNode as TreeNodeInternalCollapsable;
					if (childNodeCollapsable != null)
					{
						// Collapsed state is inverted expand state
						childNodeCollapsable.SetCollapsed(!expanded);
					}
				}
			}
			finally
			{
				lockChildChanges = false;
			}

			UpdateChildNodes();

			// Unity notify
			SetDirty();
		}

		private void UpdateChildNodes()
		{
			var nodes = new List<TreeNode>();

			foreach (Transform childTransform in transform)
			{
				var childNode = childTransform.gameObject.GetInterface<TreeNode>();
				if (null != childNode)
				{
					nodes.Add(childNode);
				}
			}

			foreach (var node in childNodes)
			{
				if (!nodes.Contains(node))
				{
					ChildNodeDeattached(node);
				}
			}

			foreach (var node in nodes)
			{
				if (!childNodes.Contains(node))
				{
					ChildNodeAttached(node);
				}
			}


			childNodes.Clear();
			childNodes.AddRange(nodes);
		}

		protected override void OnTransformChildrenChanged()
		{
			base.OnTransformChildrenChanged();

			if (lockChildChanges)
			{
				return;
			}

			UpdateChildNodes();
		}

		void TreeNodeInternalMechanicHandling.NodeDisabled(TreeNodeInternalMechanicHandling childNode)
		{
			var host = this as TreeViewInternal ?? treeView;
			if (host != null)
			{
				host.NodeDisabled(childNode as TreeNode);
			}
		}

		void TreeNodeInternalMechanicHandling.NodeEnabled(TreeNodeInternalMechanicHandling childNode)
		{
			var host = this as TreeViewInternal ?? treeView;
			if (host != null)
			{
				host.NodeEnabled(childNode as TreeNode);
			}
		}

		/// <summary>
		/// Call when node enabled or attached to other node.
		/// </summary>
		/// <param name="node"></param>
		protected void ChildNodeAttached(TreeNode node)
		{
			// We set credentials to children
			var nodeComp = node as Component;
			if (nodeComp != null)
			{
				// All childs are Node childs, we require RectTransform
				var childRectTransform = nodeComp.gameObject.GetComponent<RectTransform>();
				if (childRectTransform != null && !childNodesTransform.ContainsKey(node))
				{
					childNodesTransform.Add(node, childRectTransform);
				}
			}
		}

		/// <summary>
		/// Call when node disabled or deattached from other node.
		/// </summary>
		/// <param name="node"></param>
		protected void ChildNodeDeattached(TreeNode node)
		{
			RectTransform childRectTransform;
			if (childNodesTransform.TryGetValue(node, out childRectTransform))
			{
				rectChildren.Remove(childRectTransform);
			}

			childNodesTransform.Remove(node);
		}

		public TreeNode Parent
		{
			get
			{
				return parent;
			}
			set
			{
				if (parent == value)
				{
					return;
				}

				SetParentNode(value);
			}
		}

		protected virtual void SetParentNode(TreeNode value)
		{
			parent = value;

			GameObject newParent = null;
			if (value != null && value is Component)
			{
				newParent = ((Component)value).gameObject;
			}

			transform.SetParent(newParent != null ? newParent.transform : null, false);
		}

		protected void UpdateHostTreeView()
		{
			// Optimize: For macro rebuilds we have always reassing treeview are unparented parents.
			if (parent != null)
			{
				var newTreeView = gameObject.GetInterfaceInParent<TreeViewInternal>();

				// Secret host to be called (and run notifies and credentials reset)
				SetTreeView(newTreeView);
			}
			else
			{
				// Force empty configuration
				SetTreeView(null);
			}
		}
		/*
		 * Layout Group implementation
		 */

		public override void CalculateLayoutInputHorizontal()
		{
			base.CalculateLayoutInputHorizontal();
			CalcAlongAxis(0, true);
		}
		public override void CalculateLayoutInputVertical()
		{
			CalcAlongAxis(1, true);
		}
		public override void SetLayoutHorizontal()
		{
			// We stack children in horizontal orientation left to right
			foreach (var rect in rectChildren)
			{
				// If rect is not our child node, we use margin
				var hasChildNode = childNodesTransform.ContainsValue(rect);

				var margin = padding.left + (hasChildNode ? childsIdent : 0.0f);

				var rect_sizeDeltaX = rectTransform.rect.size.x - margin - padding.right;

				// Convert center stack to left stacked
				SetChildAlongAxisCustom(rect, 0, margin, rect_sizeDeltaX);
			}
		}

		private float GetChildSize(RectTransform child, int axis)
		{
			return child.sizeDelta[axis];
		}

		protected void SetChildAlongAxisCustom(RectTransform rect, int axis, float pos)
		{
			if (rect == null)
				return;

			Vector2 vector = rect.anchoredPosition;

			vector[axis] = ((axis != 0) ? (float)(-(pos + (rect.rect.size[axis] * (1.0 - rect.pivot[axis])))) : (pos + (rect.rect.size[axis] * rect.pivot[axis])));

			if (!Mathf.Approximately(rect.anchoredPosition[axis], vector[axis]))
			{
				rect.anchoredPosition = vector;
			}
		}

		protected void SetChildAlongAxisCustom(RectTransform rect, int axis, float pos, float size)
		{
			if (rect == null)
				return;

			// We step updates
			if (!Mathf.Approximately(rect.sizeDelta[axis], size))
			{
				Vector2 rectSizeDelta = rect.sizeDelta;
				rectSizeDelta[axis] = size;
				rect.sizeDelta = rectSizeDelta;
			}

			Vector2 anchoredPosition = rect.anchoredPosition;
			anchoredPosition[axis] = ((axis != 0) ? (float)(-(pos + (rect.rect.size[axis] * (1.0 - rect.pivot[axis])))) : (pos + (rect.rect.size[axis] * rect.pivot[axis])));

			if (!Mathf.Approximately(rect.anchoredPosition[axis], anchoredPosition[axis]))
			{
				rect.anchoredPosition = anchoredPosition;
			}
		}

		public override void SetLayoutVertical()
		{
			float y = padding.top;

			// Base children
			foreach (var rect in rectChildren)
			{
				if (childNodesTransform.ContainsValue(rect))
				{
					continue;
				}

				if(!rect.gameObject.activeInHierarchy)
				{
					continue;
				}

				var sizeY = GetChildSize(rect, 1);

				SetChildAlongAxisCustom(rect, 1, y, sizeY);

				y += sizeY + spacing;
			}

			// Node children
			foreach (var node in childNodes)
			{
				RectTransform rect;

				if (!childNodesTransform.TryGetValue(node, out rect))
				{
					continue;
				}

				if (!rect.gameObject.activeInHierarchy)
				{
					continue;
				}

				var sizeY = GetChildSize(rect, 1);

				SetChildAlongAxisCustom(rect, 1, y, sizeY);

				y += sizeY + spacing;
			}

			// Notify to change this rect values (this triggeres new layout run here)
			var value = y;

			// Update Self Sizes (do it only when changed - cause Rebuild every time)
			if (!Mathf.Approximately(rectTransform.sizeDelta.y, value))
			{
				var sizeDelta = rectTransform.sizeDelta;
				sizeDelta.y = value;
				rectTransform.sizeDelta = sizeDelta;

				// We notify all out items, we need layout again (only when our rect changes size)
				ContentSizeChanged();
			}
		}


		protected void UpdateParentNode()
		{
			// This cover force paren changes for TreeViewItemImpl, work also for TreeNodeImpl
			if (transform.parent != null)
			{
				var parentNode = transform.parent.gameObject.GetInterface<TreeNode>(true);

				Parent = parentNode;

				// With fast hierarchy changes, the parentNode is recalculated DIRTY (cix we don't have reference to UpdateLayout)
				var tryLayoutNode = parentNode as TreeNodeBaseImpl;
				if (tryLayoutNode != null)
				{
					tryLayoutNode.SetDirty();
				}
			}
		}

		private void UpdateAttachPoint()
		{
			UpdateParentNode();

			if (Parent != null)
			{
				((TreeNodeInternalMechanicHandling)Parent).NodeEnabled(this);
			}
		}

		/// <summary>
		/// Raises the enable event.
		/// </summary>
		protected override void OnEnable()
		{
			// Parent code
			base.OnEnable();

			// We update parent node (before TreeView update)
			UpdateAttachPoint();
		}

		/// <summary>
		/// Raises the disable event.
		/// </summary>
		protected override void OnDisable()
		{
			if (Parent != null)
			{
				((TreeNodeInternalMechanicHandling)Parent).NodeDisabled(this);
			}

			base.OnDisable();
		}

		protected override void OnDestroy()
		{
			// Before parent cleanup
			transform.SetParent(null, false);

			base.OnDestroy();
		}

		protected override void OnTransformParentChanged()
		{
			// Before parent is setup
			base.OnTransformParentChanged();

			// We check for enabled state
			if (enabled && gameObject.activeInHierarchy)
			{
				UpdateParentNode();
			}

			UpdateHostTreeView();
		}

		void TreeNodeInternalMechanicHandling.SetDirty()
		{
			SetDirty();
		}

		private void SetTreeView(TreeViewInternal newTreeView)
		{
			if (treeView == newTreeView)
			{
				return;
			}

			if (treeView != null)
			{
				treeView.NodeDeattached(this);
			}

			treeView = newTreeView;

			if (treeView != null)
			{
				treeView.NodeAttached(this);
			}
		}
	}
}
