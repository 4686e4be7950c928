/*
 * Runs drag and drop for DraggableItems, which forward their pointer events here. BeginDragHandler
 * collects the selection and lets every DragStartCheck subscriber veto. It then clones the items
 * into a preview under the canvas's DragPreview object and starts tracking. DragHandler moves the
 * preview onto the rect under the pointer and remembers that rect as the drop target.
 * EndDragHandler resolves the target to a container and item, frees the preview, and raises
 * DragAccept if every DragAcceptCheck subscriber agrees. AbortDragging, or disabling the
 * container, ends a drag without a drop.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Daltalia.UI
{
    public class DraggableContainer : UIBehaviour
    {
        /// <summary>
        /// Every subscriber must return true for the drop to be accepted. The index this class
        /// passes is always -1.
        /// </summary>
        public delegate bool DragAcceptCheckDelegate(DraggableContainer sender, IEnumerable<DraggableItem> draggedItems, DraggableContainer targetContainer, DraggableItem targetItem, int insertIndex);
        public delegate void DragAcceptDelegate(DraggableContainer sender, IEnumerable<DraggableItem> draggedItems, DraggableContainer targetContainer, DraggableItem targetItem, int insertIndex);

        private GameObject dragObjectPreview;
        private RectTransform draggingTarget;

        public bool allowDragItems = true;
        /// <summary>
        /// Items of the current or last drag. The list is reused and is still filled when
        /// DragAccept runs.
        /// </summary>
        private readonly List<DraggableItem> draggingItems = new List<DraggableItem>();

        public event Func<DraggableContainer, List<DraggableItem>, DraggableItem, bool> DragStartCheck;
        public event DragAcceptCheckDelegate DragAcceptCheck;
        public event DragAcceptDelegate DragAccept;

        /// <summary>
        /// By default only the item under the pointer is dragged. An override can return a
        /// multi-item selection, and an empty one cancels the drag.
        /// </summary>
        protected virtual IEnumerable<DraggableItem> GetSelectionForDrag(DraggableItem item)
        {
            return new[] { item };
        }

        /// <summary>
        /// Must return an object with a RectTransform, since SetDraggedPosition reads that
        /// component to place the preview. Returning null cancels the drag.
        /// </summary>
        public virtual GameObject CreatePreviewContainer()
        {
            var obj = new GameObject();
            obj.AddComponent<RectTransform>();
            return obj;
        }

        public bool DraggingInProgress { get; private set; }

        #region Drag&Drop
        public void BeginDragHandler(DraggableItem item, PointerEventData eventData)
        {
            if (!allowDragItems)
                return;

            IEnumerable<DraggableItem> selection = GetSelectionForDrag(item);

            // A drag that never ended is dropped first, so its preview doesn't linger.
            if (DraggingInProgress)
            {
                DraggingInProgress = false;
                ReleaseDragPreview();
            }

            draggingItems.Clear();
            draggingItems.AddRange(selection);

            if (draggingItems.Count == 0)
                return;

            if (DragStartCheck != null)
            {
                // Subscribers get this container's own list, so any changes they make to it carry
                // into the drag.
                object[] parameter = { this, draggingItems, item };
                //evaluate result
                foreach (Func<DraggableContainer, List<DraggableItem>, DraggableItem, bool> d in
                    DragStartCheck.GetInvocationList())
                {
                    // Each subscriber is called on its own because a multicast call would return
                    // only the last result. Any false stops the drag before a preview is made.
                    if (!(bool)d.Method.Invoke(d.Target, parameter))
                        return;
                }
            }

            // Without a parent Canvas there is nowhere to draw the preview, so the drag doesn't
            // start and later Drag and End calls are ignored.
            Canvas canvas = gameObject.GetComponentInParent<Canvas>();
            if (canvas == null)
                return;

            GameObject previewParentObject = null;
            // One shared DragPreview child per canvas holds the previews. It is created on first
            // use, stretched over the canvas by its 0-1 anchors and placed last so it draws above
            // the other children.
            Transform previewTransform = canvas.transform.Find("DragPreview");
            if (previewTransform != null)
            {
                previewParentObject = previewTransform.gameObject;
            }
            else
            {
                previewParentObject = new GameObject("DragPreview");
                previewParentObject.transform.SetParent(canvas.transform, false);
                var previewTransformRect = previewParentObject.AddComponent<RectTransform>();
                previewTransformRect.anchorMin = new Vector2(0, 0);
                previewTransformRect.anchorMax = new Vector2(1, 1);

                previewTransformRect.transform.SetAsLastSibling();
            }

            dragObjectPreview = CreatePreviewContainer();
            if (dragObjectPreview == null)
                return;

            dragObjectPreview.transform.SetParent(previewParentObject.transform, false);
            dragObjectPreview.transform.SetAsLastSibling();

            // Each dragged item is cloned under the preview, while the originals stay where they
            // are.
            foreach (DraggableItem it in draggingItems)
            {
                var copy = it as Component;
                if (copy == null)
                    continue;

                var newItemCopy = Instantiate(copy.gameObject);
                newItemCopy.AddComponent<IgnoreRaycast>();
                newItemCopy.transform.SetParent(dragObjectPreview.transform, false);
            }

            // The flag is set before positioning because SetDraggedPosition does nothing while it
            // is false.
            DraggingInProgress = true;
            SetDraggedPosition(eventData);
        }

        public void DragHandler(DraggableItem item, PointerEventData eventData)
        {
            if (!DraggingInProgress)
                return;

            SetDraggedPosition(eventData);
        }

        public void EndDragHandler(DraggableItem item, PointerEventData eventData)
        {
            if (!DraggingInProgress)
                return;

            // The last pointer position is applied while the flag is still true, so the drop
            // target reflects where the pointer was released.
            SetDraggedPosition(eventData);
            DraggingInProgress = false;
            ReleaseDragPreview();

            int index;
            DraggableItem ti;
            DraggableContainer tp = GetDragTarget(out ti, out index, eventData);

            // DragAccept runs only if every DragAcceptCheck subscriber approves. With no check
            // subscribed, any target is accepted, even a null one.
            if (IsCanAcceptDrag(tp, ti, index) && DragAccept != null)
                DragAccept(this, draggingItems, tp, ti, index);
        }

        private bool IsCanAcceptDrag(DraggableContainer targetParent, DraggableItem targetItem, int targetIndex)
        {
            if (DragAcceptCheck == null)
                return true;

            object[] parameters = { this, draggingItems, targetParent, targetItem, targetIndex };
            foreach (DragAcceptCheckDelegate d in DragAcceptCheck.GetInvocationList())
            {
                if (!(bool)d.Method.Invoke(d.Target, parameters))
                    return false;
            }

            return true;
        }

        /// <summary>
        /// The target is the container of a DraggableItem on the hovered rect, or else a
        /// DraggableContainer on that rect itself. It is null if neither exists or nothing was
        /// hovered.
        /// </summary>
        private DraggableContainer GetDragTarget(out DraggableItem targetItem, out int targetIndex, PointerEventData eventData)
        {
            if (draggingTarget == null)
            {
                targetItem = null;
                targetIndex = -1;
                return null;
            }

            targetItem = draggingTarget.gameObject.GetComponent<DraggableItem>();
            targetIndex = -1;
            DraggableContainer targetParent = null;
            if (targetItem != null)
            {
                targetParent = targetItem.Container;
            }

            if (targetParent == null)
            {
                targetParent = draggingTarget.gameObject.GetComponent<DraggableContainer>();
            }

            return targetParent;
        }

        private void SetDraggedPosition(PointerEventData data)
        {
            if (!DraggingInProgress || dragObjectPreview == null)
                return;

            // The object the pointer entered becomes the drop target. Anything inside a
            // TreeNodeImpl is lifted to that node's transform, so the whole node becomes the
            // target.
            if (data.pointerEnter != null && data.pointerEnter.transform as RectTransform != null)
            {
                draggingTarget = data.pointerEnter.transform as RectTransform;
                if (draggingTarget != null)
                {
                    //if target object is children of other drag n drop object -> take them
                    TreeNodeImpl nti = draggingTarget.gameObject.GetComponentInParent<TreeNodeImpl>();
                    if (nti != null)
                    {
                        draggingTarget = nti.transform as RectTransform;
                    }
                }
            }
            else
            {
                // When the pointer is over nothing, the target is cleared and the preview stays
                // where it was last placed.
                draggingTarget = null;
            }

            RectTransform t = dragObjectPreview.GetComponent<RectTransform>();
            Vector3 worldpos;
            // The screen point is projected onto the target rect's plane with the press camera,
            // and the preview takes the target's rotation. If the projection fails, the preview
            // isn't moved.
            if (draggingTarget != null && RectTransformUtility.ScreenPointToWorldPointInRectangle(
                draggingTarget, data.position, data.pressEventCamera, out worldpos))
            {
                t.position = worldpos;
                t.rotation = draggingTarget.rotation;
            }
        }

        private void ReleaseDragPreview()
        {
            if (dragObjectPreview == null)
                return;

            Destroy(dragObjectPreview);

            // Clearing the reference makes later calls no-ops.
            dragObjectPreview = null;
        }

        public void AbortDragging()
        {
            DraggingInProgress = false;
            draggingTarget = null;
            ReleaseDragPreview();
        }
        #endregion

        /// <summary>
        /// The preview lives under the canvas, not under this container. A running drag is
        /// therefore aborted here, or its preview would stay on screen.
        /// </summary>
        protected override void OnDisable()
        {
            if(DraggingInProgress)
                AbortDragging();

            base.OnDisable();
        }
    }
}
