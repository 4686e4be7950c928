/*
 * Builds the drag preview for a list view. It is a new GameObject named after this one, with a
 * top-left pivot, this container's current width and height, and its own ListViewImpl. When this
 * object carries a CustomGridLayoutGroup, the preview gets one too, copying its align behavior and
 * start axis.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Daltalia.UI
{
    [RequireComponent(typeof(ListViewImpl))]
    public class DraggableListViewContainer : DraggableContainer
    {
        public override GameObject CreatePreviewContainer()
        {
            var containerGo = new GameObject(name + "_DragPreview");
            var holderRect = containerGo.AddComponent<RectTransform>();
            holderRect.pivot = new Vector2(0, 1);
            var containerObj = (RectTransform)gameObject.transform;
            holderRect.sizeDelta = new Vector2(containerObj.rect.width, containerObj.rect.height);
            containerGo.AddComponent<ListViewImpl>();
            var specLayout = gameObject.GetComponent<CustomGridLayoutGroup>();
            if (specLayout != null)
            {
                var holderLayout = containerGo.AddComponent<CustomGridLayoutGroup>();
                holderLayout.AlignBehavior = specLayout.AlignBehavior;
                holderLayout.startAxis = specLayout.startAxis;
            }
            return containerGo;
        }
    }
}
