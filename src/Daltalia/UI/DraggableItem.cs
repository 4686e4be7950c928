/*
 * Forwards begin, drag and end pointer events to the nearest DraggableContainer on this object or
 * above it, and that container does the dragging. The container is looked up again on every event.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace Daltalia.UI
{
    //container proxy
    public class DraggableItem : UIBehaviour, 
        IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        public bool allowDrag = true;
        public bool acceptDrag = true;

        public DraggableContainer Container
        {
            get { return GetContainer(); }
        }

        protected virtual DraggableContainer GetContainer()
        {
            return gameObject.GetComponentInParent<DraggableContainer>();
        }

        #region Drag&Drop
        public void OnBeginDrag(PointerEventData eventData)
        {
            // allowDrag only blocks starting a drag. A drag already in progress still receives
            // Drag and End.
            if (!allowDrag)
                return;
            DraggableContainer container = Container;
            // Disabled or inactive items forward nothing.
            if (container == null || !enabled || !gameObject.activeInHierarchy)
                return;

            container.BeginDragHandler(this, eventData);
        }

        public void OnDrag(PointerEventData data)
        {
            DraggableContainer container = Container;
            if (container == null || !enabled || !gameObject.activeInHierarchy)
                return;

            container.DragHandler(this, data);
        }

        public void OnEndDrag(PointerEventData eventData)
        {
            DraggableContainer container = Container;
            if (container == null || !enabled || !gameObject.activeInHierarchy)
                return;

            container.EndDragHandler(this, eventData);
        }
        #endregion
    }
}
