/*
 * Root of a tree view that tracks its nodes, the selection, drag-and-drop and incremental search.
 * Nodes report attach and detach into knownNodes, and enable and disable into nodes. Selection
 * changes from code, clicks and node enabling all pass through the SelectedNodes setter, which
 * filters them against those sets; SetSelection then updates node states and raises the events.
 * Dragging clones the dragged nodes into a preview under the parent canvas and moves it with the
 * pointer. On release, the registered accept checks and then the accept actions are called with
 * the node under the pointer. A search mask hides nodes whose names lack it while keeping their
 * ancestors visible.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using UnityEngine;

namespace Daltalia.UI
{
    public class TreeViewImpl : TreeNodeBaseImpl, TreeViewInternal, TreeView, TreeNodeCore
    {
        [Serializable]
        public class SelectionChangedEvent : UnityEngine.Events.UnityEvent {}

        [SerializeField] public bool allowDragAndDrop = false;
		/// <summary>
		/// While this is false, a click selects on pointer up instead of pointer down.
		/// </summary>
		bool handleChangeSelectionOnMouseDown = false;
		Vector2 pointerItemDownPos = Vector2.zero;
		public static readonly IEnumerable<TreeNode> EmptySelection = new TreeNode[0];

        [SerializeField] bool keepDisabledItemsInSelection = true;
        [SerializeField] bool allowEmptySelection = true;
        [SerializeField] bool allowMultyselect = true;

        /// <summary>
        /// Starts with an empty handler so it can be invoked without a null check.
        /// </summary>
        public event Action<TreeView> SelectionChanged = a => {};

        /// <summary>
        /// Every start check must return true for a drag to begin; every accept check must pass
        /// before all accept actions run on drop.
        /// </summary>
        List<System.Func<TreeView, List<TreeNode>, TreeNode, bool>> dragStartCheckFunctions = new List<Func<TreeView, List<TreeNode>, TreeNode, bool>>();
        List<System.Func<TreeView, IEnumerable<TreeNode>, TreeNode, int, bool>> dragAcceptCheckFunctions = new List<Func<TreeView, IEnumerable<TreeNode>, TreeNode, int, bool>>();
        List<System.Action<TreeView, IEnumerable<TreeNode>, TreeNode, int>> dragAcceptActions = new List<Action<TreeView, IEnumerable<TreeNode>, TreeNode, int>>();

        public SelectionChangedEvent OnSelectionChanged = new SelectionChangedEvent();
        public SelectionChangedEvent OnSelectionChangedByUser = new SelectionChangedEvent();

        private List<TreeNode> selectedNodes = new List<TreeNode>();
        private HashSet<TreeNode> nodes = new HashSet<TreeNode>();
        private HashSet<TreeNode> knownNodes = new HashSet<TreeNode>();

		List<TreeNode> draggingNodes = new List<TreeNode>();

		private string incrementalSearchMask = string.Empty;

        protected TreeViewImpl()
        {
            childsIdent = 0;
        }

        /// <summary>
        /// Перечень выбранных узлов в иерархии.
        /// </summary>
        public IEnumerable<TreeNode> SelectedNodes
        {
            get { return selectedNodes; }
            // Filters value through ValidateSelection. If the result is empty and empty selection
            // is not allowed, it falls back to the first element of the enabled-node set, in
            // HashSet order. Any difference in order or content from the current list, checked
            // with SequenceEqual, is applied and raises the events.
            set
            {
                var newSelection = ValidateSelection(value);
                if (newSelection.Count == 0 && !allowEmptySelection && nodes.Any())
                {
                    newSelection = ValidateSelection(new[] {nodes.First()});
                }
                if (newSelection.SequenceEqual(selectedNodes))
                {
                    return;
                }
                SetSelection(newSelection);
            }
        }

        public string IncrementalSearchMask
        {
            get { return incrementalSearchMask; }
            set { SetIncrementalSearchMask(value); }
        }

        /// <summary>
        /// The visibility pass runs only when the mask changes; null and empty strings compare
        /// unequal here, but both make every node visible.
        /// </summary>
        public void SetIncrementalSearchMask(string incrementalSearchMask)
        {
            if (this.incrementalSearchMask == incrementalSearchMask)
            {
                return;
            }
            this.incrementalSearchMask = incrementalSearchMask;
            UpdateIncrementalSearchNodesState();
        }

        #region Сохранение списка всех известных (в том числе отключенных) узлов
        /// <summary>
        /// Событие, ловим когда в иерархию добавился новый узел.
        /// </summary>
        /// <param name="node">Новый узел.</param>
        public virtual void NodeAttached(TreeNode node)
        {
            // knownNodes includes disabled nodes and is the selection filter while
            // keepDisabledItemsInSelection is true.
            knownNodes.Add(node);
        }

        /// <summary>
        /// Событие, ловим когда из иерархии убрали узел.
        /// </summary>
        /// <param name="node">Удаленный узел.</param>
        public virtual void NodeDeattached(TreeNode node)
        {
            knownNodes.Remove(node);
        } 
        #endregion

        #region Сохранение списка активных узлов
        /// <summary>
        /// В иерархии включили/добавили узел.
        /// </summary>
        /// <param name="node">Новый узел.</param>
        void TreeViewInternal.NodeEnabled(TreeNode node)
        {
            // When empty selection is forbidden and nothing is selected, the first node that
            // becomes enabled is selected through the validating setter.
            nodes.Add(node);
            if (!allowEmptySelection && selectedNodes.Count == 0)
            {
                SelectedNodes = new[] { node };
            }
        }

        /// <summary>
        /// В иерархии выключили узел.
        /// </summary>
        /// <param name="node">Отключенный узел.</param>
        void TreeViewInternal.NodeDisabled(TreeNode node)
        {
            // The node stays selected; with keepDisabledItemsInSelection false it is dropped the
            // next time a selection is validated.
            nodes.Remove(node);
        } 
        #endregion

        #region Сохранение списка выбранных узлов
		void TreeViewInternal.AcceptItemDown(PointerEventData eventData, TreeNode item)
		{
			// The press position is always stored so AcceptItemUp can tell a click from a drag.
			pointerItemDownPos = eventData.position;
			if (handleChangeSelectionOnMouseDown) {
				AcceptItemChlick(eventData, item);
			}
		}

		void TreeViewInternal.AcceptItemUp(PointerEventData eventData, TreeNode item)
		{
			// A release counts as a click only within 4 units of the press on both axes: down at
			// (100,200) and up at (103,196) selects, but up at (105,200) does not.
			if (Mathf.Abs (eventData.position.x - pointerItemDownPos.x) <= 4f) {
				if (Mathf.Abs (eventData.position.y - pointerItemDownPos.y) <= 4f) {
					if (!handleChangeSelectionOnMouseDown) {
						AcceptItemChlick(eventData, item);	
					}
				}
			}
		}

		/// <summary>
		/// Without multi-select a click selects just the item. Control toggles the item in a copy
		/// of the current selection. Shift selects a range from the first selected node to the
		/// item. A plain click selects only the item. Control assigns once early, so the final
		/// assignment of the same list is ignored as unchanged. OnSelectionChangedByUser is raised
		/// even when the setter changed nothing.
		/// </summary>
		private void AcceptItemChlick(PointerEventData eventData, TreeNode item) {
			
			var newSelection = new List<TreeNode>();
			if (!allowMultyselect) {
				newSelection.Add(item);
			} else {
				if ((UnityEngine.Input.GetKey(KeyCode.LeftControl)| UnityEngine.Input.GetKey(KeyCode.RightControl))) {
					//mult select
					newSelection = new List<TreeNode>(selectedNodes);
					if (newSelection.Contains(item)) {
						newSelection.Remove(item);
					} else {
						newSelection.Add(item);
					}
					SelectedNodes = newSelection;
				} else if (UnityEngine.Input.GetKey(KeyCode.LeftShift)| UnityEngine.Input.GetKey(KeyCode.RightShift)) {
					//range select
					if (selectedNodes.Count == 0) {
						// select last as single select
						newSelection.Add(item);
					} else {
						// get all nodes in to tree
						List<TreeNode> allNodesList = new List<TreeNode> ();
						// Flattens the tree depth-first in pre-order, starting with this root.
						AddNodesRecursive (this, allNodesList);

						int newSelectedIndex = allNodesList.IndexOf (item);
						// The anchor is the first selected node. With the anchor at index 2 and a
						// click at index 5, GetRange(2,4) takes 2..5; a click at 0 takes 0..2. The
						// anchor is then moved to the front so it stays the anchor for the next
						// shift-click.
						int oldSelectedIndex = allNodesList.IndexOf (selectedNodes [0]);
						newSelection.AddRange (newSelectedIndex > oldSelectedIndex ? 
							allNodesList.GetRange (oldSelectedIndex, newSelectedIndex - oldSelectedIndex + 1) : 
							allNodesList.GetRange (newSelectedIndex, oldSelectedIndex - newSelectedIndex + 1));
						newSelection.Remove (selectedNodes [0]);
						newSelection.Insert (0, selectedNodes [0]);
					}
				} else {
					//single select
					newSelection.Add(item);
				}
			}
			SelectedNodes = newSelection;
			OnSelectionChangedByUser.Invoke ();
		}

		private static void AddNodesRecursive(TreeNode node, List<TreeNode> allNodesList) {
			allNodesList.Add(node);
			foreach (var child in node.ChildNodes) {
				AddNodesRecursive (child, allNodesList);
			}
		}
		#endregion

        #region Методы регистрации/отписки checker'а нужно ли начинать перетаскивание узла.
        public void AddDragStartCheck(Func<TreeView, List<TreeNode>, TreeNode, bool> dragStartCheckFunc)
        {
            dragStartCheckFunctions.Add(dragStartCheckFunc);
        }

        public void RemoveDragStartCheck(Func<TreeView, List<TreeNode>, TreeNode, bool> dragStartCheckFunc)
        {
            dragStartCheckFunctions.Remove(dragStartCheckFunc);
        } 
        #endregion

        #region Методы регистрации/отписки listner'а для обнаружения попыток перетаскивания узла в новую позицию.
        public void AddDragAcceptCheck(Func<TreeView, IEnumerable<TreeNode>, TreeNode, int, bool> dragAcceptCheckFunc)
        {
            dragAcceptCheckFunctions.Add(dragAcceptCheckFunc);
        }

        public void RemoveDragAcceptCheck(Func<TreeView, IEnumerable<TreeNode>, TreeNode, int, bool> dragAcceptCheckFunc)
        {
            dragAcceptCheckFunctions.Remove(dragAcceptCheckFunc);
        }

        public void AddDragAccept(Action<TreeView, IEnumerable<TreeNode>, TreeNode, int> dragAcceptAction)
        {
            dragAcceptActions.Add(dragAcceptAction);
        }

        public void RemoveDragAccept(Action<TreeView, IEnumerable<TreeNode>, TreeNode, int> dragAcceptAction)
        {
            dragAcceptActions.Remove(dragAcceptAction);
        } 
        #endregion

        #region Собственно Selection Management Code
        /// <summary>
        /// Only nodes implementing TreeNodeInternalSelectionHandling are notified. Nodes leaving
        /// the selection get false, nodes entering get true, and nodes in both are left alone. The
        /// list is then replaced, keeping value's order, and both events fire. value is enumerated
        /// several times; its only caller passes a List.
        /// </summary>
        void SetSelection(IEnumerable<TreeNode> value)
        {
            foreach(var selNode in selectedNodes)
            {
                if (value.Contains(selNode))
                {
                    continue;
                }

                var selHandling = selNode as TreeNodeInternalSelectionHandling;
                if (selHandling != null)
                {
                    selHandling.SetSelected(false);
                }
            }
            foreach(var newSelNode in value)
            {
                if (selectedNodes.Contains(newSelNode))
                {
                    continue;
                }

                var selHandling = newSelNode as TreeNodeInternalSelectionHandling;
                if (selHandling != null)
                {
                    selHandling.SetSelected(true);
                }
            }

            selectedNodes.Clear();
            selectedNodes.AddRange(value);

            SelectionChanged(this);
            OnSelectionChanged.Invoke();
        }

        /// <summary>
        /// Drops this root itself and any node not in knownNodes, or not in nodes when disabled
        /// items are not kept. Input order and duplicates are preserved.
        /// </summary>
        List<TreeNode> ValidateSelection(IEnumerable<TreeNode> value)
        {
            var newSelection = new List<TreeNode>();
            foreach (var node in value)
            {
                if (ReferenceEquals(node, this))
                {
                    continue;
                }
				if (keepDisabledItemsInSelection) {
					if (!knownNodes.Contains(node)) {
                        continue;
					}
				} else {
					if (!nodes.Contains(node)) {
	                    continue;
	                }
				}
                newSelection.Add(node);
            }
            return newSelection;
        } 
        #endregion


        /// <summary>
        /// Признак того, что перетаскивание находится в фазе исполнения.
        /// Используется каждым отдельным узлом, чтобы он мог что-то решить с тем, как он себя рисует в данный момент.
        /// </summary>
        public bool DraggingInProgress { get { return draggingInProgress; } }

        bool draggingInProgress = false;

        GameObject dragObjectPreviewRoot;
        /// <summary>
        /// The last hovered RectTransform, raised to its enclosing TreeNodeImpl. It keeps its old
        /// value when the pointer is over nothing, so a drop uses the last hovered node.
        /// </summary>
        RectTransform draggingTarget;

        #region Подготовка визуального представления начала перетаскивания - копирование частей узла в специальный корень копий
        private void ReleaseDragPreview()
        {
            if (dragObjectPreviewRoot == null)
                return;
            DestroyObject(dragObjectPreviewRoot);
            dragObjectPreviewRoot = null;
        }

        /// <summary>
        /// Only left-button drags start, and only with drag-and-drop enabled; an unfinished drag is
        /// cancelled first. The dragged set is the current selection if it contains the node,
        /// otherwise the node alone. Any start check returning false stops before a preview is
        /// built.
        /// </summary>
        public void BeginDragHandler(TreeNode node, PointerEventData eventData)
        {
            if (!allowDragAndDrop)
                return;
            if (eventData.button != PointerEventData.InputButton.Left)
                return;

            if (draggingInProgress)
            {
                draggingInProgress = false;
                ReleaseDragPreview();
            }

			draggingNodes = new List<TreeNode>(selectedNodes);
			if (!draggingNodes.Contains(node)) {
				draggingNodes.Clear();
				draggingNodes.Add (node);
			}

			foreach (var dragStartCheckFunction in dragStartCheckFunctions)
            {
				if (!dragStartCheckFunction(this, draggingNodes, node))
                    return;
            }

            // Without a parent canvas no preview is made and the drag does not start.
            var parentCanvas = gameObject.GetComponentInParent<Canvas>();
            if (parentCanvas == null)
                return;
            // The preview root becomes the last sibling under the canvas, with a top-left pivot
            // and this tree view's size, and carries its own TreeViewImpl.
            dragObjectPreviewRoot = new GameObject(gameObject.name + "_DragPreview");
            var newRootTransform = dragObjectPreviewRoot.AddComponent<RectTransform>();
            newRootTransform.pivot = new Vector2(0,1);
            dragObjectPreviewRoot.transform.SetParent(parentCanvas.transform, false);
            dragObjectPreviewRoot.transform.SetAsLastSibling();
            newRootTransform.sizeDelta = new Vector2(rectTransform.rect.width, rectTransform.rect.height);
            var dragPreviewTreeView = dragObjectPreviewRoot.AddComponent<TreeViewImpl>();

			foreach (var draggingNode in draggingNodes)
			{
				var sourceNodeComponent = draggingNode as Component;
	            if (sourceNodeComponent == null)
	                continue;
	            // Child objects that carry a TreeNode are destroyed, so each clone shows only the
	            // node itself and not its subtree.
	            var clone = (GameObject)GameObject.Instantiate(sourceNodeComponent.gameObject);
                clone.AddComponent<IgnoreRaycast>();
                foreach (Transform child in clone.transform)
	            {
	                if (child.gameObject.GetInterface<TreeNode>() != null)
	                {
	                    DestroyObject(child.gameObject);
	                }
	            }
				clone.transform.SetParent(dragObjectPreviewRoot.transform, false);
			}
            // The flag must be set first because SetDraggedPosition returns early while it is
            // false.
            draggingInProgress = true;
            SetDraggedPosition(eventData);
        }

		/// <summary>
		/// Moves the preview's pivot, its top-left corner, to the pointer's world point on the
		/// hovered target's plane and copies the target's rotation.
		/// </summary>
		private void SetDraggedPosition(PointerEventData data)
		{
			if (!draggingInProgress || dragObjectPreviewRoot == null)
			{
				return;
			}

			if (data.pointerEnter != null && data.pointerEnter.transform as RectTransform != null)
			{
				draggingTarget = data.pointerEnter.transform as RectTransform;
				if (draggingTarget != null)
				{
					var selectableNode = draggingTarget.gameObject.GetComponentInParent<TreeNodeImpl>();
					if (selectableNode != null)
					{
						draggingTarget = selectableNode.transform as RectTransform;
					}
				}
            }

		    if (draggingTarget == null)
		        return;

            var rectTransform = dragObjectPreviewRoot.GetComponent<RectTransform>();
            Vector3 globalMousePos;
            if (RectTransformUtility.ScreenPointToWorldPointInRectangle(draggingTarget, data.position, data.pressEventCamera, out globalMousePos))
            {
                rectTransform.position = globalMousePos;
                rectTransform.rotation = draggingTarget.rotation;
            }
        }
        #endregion

        #region Отслеживание положения "оригинала" указателя позиции ноды при перетаскивании
        public void DragHandler(TreeNode node, PointerEventData eventData)
        {
            if (!draggingInProgress)
                return;
            SetDraggedPosition(eventData);
        }

        #endregion

        /// <summary>
        /// With no registered checks every drop is accepted.
        /// </summary>
        private bool IsCanAcceptDrag(TreeNode newParent, int newIndex)
        {
			foreach (var check in dragAcceptCheckFunctions) {
			    if (!check(this, draggingNodes, newParent, newIndex))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// The drop parent is the TreeNode on the last hovered object, or null; the index is always
        /// -1 and is passed on unchanged.
        /// </summary>
        private TreeNode GetDragTarget(out int newIndex, PointerEventData eventData)
        {
	        var newParent = draggingTarget == null ? null : draggingTarget.gameObject.GetInterface<TreeNode>();
            newIndex = -1;
			return newParent;
        }

        /// <summary>
        /// A final position update refreshes draggingTarget from the release event. The preview is
        /// destroyed before the actions run, and the actions receive the node list captured at drag
        /// start.
        /// </summary>
        public void EndDragHandler(TreeNode node, PointerEventData eventData)
        {
            if (!draggingInProgress)
                return;

            SetDraggedPosition(eventData);

            draggingInProgress = false;
            ReleaseDragPreview();

            int newIndex;
            var newParent = GetDragTarget(out newIndex, eventData);

            if (IsCanAcceptDrag(newParent, newIndex))
            {
                foreach (var dragAcceptAction in dragAcceptActions)
                {
					dragAcceptAction(this, draggingNodes, newParent, newIndex);
                }
            }
        }


		#region Incremental Search
		private static void BuildNodesRecursive(TreeNode node, List<TreeNode> allNodes)
		{
			allNodes.Add(node);
			foreach (var child in node.ChildNodes)
			{
				BuildNodesRecursive(child, allNodes);
			}
		}

		/// <summary>
		/// Adds the node and each ancestor found by following Parent links until null.
		/// </summary>
		private static void MarkVisibleUpToRoot(TreeNode node, HashSet<TreeNode> visibleNodes)
		{
			while (node != null)
			{
				if (!visibleNodes.Contains(node))
				{
					visibleNodes.Add(node);
				}
				node = node.Parent;
			}
		}

		/// <summary>
		/// Three passes run in order: name matches, ancestors of matches, then flags. For example,
		/// mask "ab" with node "Cab" under "Root" keeps both visible and hides a sibling "X".
		/// Matching is case-insensitive through ToLower, and this root is included. Only nodes
		/// implementing TreeNodeInternalIncrementalSearch receive the hidden flag.
		/// </summary>
		private void UpdateIncrementalSearchNodesState()
		{
			var visibleNodes = new HashSet<TreeNode>();
			var allNodes = new List<TreeNode>();
			BuildNodesRecursive(this, allNodes);

			var lowerMask = string.IsNullOrEmpty(incrementalSearchMask) ? string.Empty : incrementalSearchMask.ToLower();
			foreach (var node in allNodes)
			{
				if (string.IsNullOrEmpty(incrementalSearchMask) || node.NodeName.ToLower().Contains(lowerMask))
				{
					visibleNodes.Add(node);
				}
			}
			// Iterates over a snapshot because MarkVisibleUpToRoot adds to visibleNodes during the
			// loop.
			foreach (var visibleNode in visibleNodes.ToArray())
			{
				var parentNode = visibleNode.Parent;
				if (parentNode != null)
				{
					MarkVisibleUpToRoot(parentNode, visibleNodes);
				}
			}
			foreach (var node in allNodes)
			{
				var incrementalSearchNode = node as TreeNodeInternalIncrementalSearch;
				if (incrementalSearchNode != null)
				{
					incrementalSearchNode.SetHiddenByIncrementalSearch(!visibleNodes.Contains(node));
				}
			}
		}
		#endregion
    }
}
