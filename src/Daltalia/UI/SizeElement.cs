/*
 * Resizes and moves a Target RectTransform while this object is dragged. Drag start records the
 * pointer in local coordinates, together with the target's anchoredPosition and sizeDelta. Each
 * drag event takes the pointer's offset from that start, scales it per axis by sizeAnchor and adds
 * it to sizeDelta, and scales it by moveAnchor and adds it to anchoredPosition. Both events are
 * marked as used.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace Daltalia.UI
{

	public class SizeElement : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
	{
		public RectTransform Target;
		bool canProcessMove;
		Vector2 startMousePos;
		Vector2 startAnchoredPosition;
		Vector2 startSizeDelta;
		/// <summary>
		/// Per-axis factors applied to the pointer movement; the default of zero leaves size and
		/// position unchanged.
		/// </summary>
		public Vector2 sizeAnchor = new Vector2(0, 0);
		public Vector2 moveAnchor = new Vector2(0, 0);
		public bool useParentTransformTranslation = true;

		public void OnBeginDrag(PointerEventData eventData)
		{
			if (ScreenPointToLocalPointInRectangle(eventData.position, eventData.pressEventCamera, out startMousePos))
			{
				canProcessMove = true;
				startAnchoredPosition = Target.anchoredPosition;
				startSizeDelta = Target.sizeDelta;
				eventData.Use();
			}
		}

		public void OnDrag(PointerEventData eventData)
		{
			if (canProcessMove)
			{
				SetDraggedPosition(eventData);
			}
		}

		bool ScreenPointToLocalPointInRectangle(Vector2 screenPos, Camera cam, out Vector2 localPos)
		{
			// By default the pointer is measured in the parent's space; with the flag off it is
			// measured in Target's own rect, which moves along with any position change.
			var parentForRectTransform = useParentTransformTranslation ? Target.parent as RectTransform : Target as RectTransform;
			return RectTransformUtility.ScreenPointToLocalPointInRectangle(parentForRectTransform, screenPos, cam, out localPos);
		}

		void SetDraggedPosition(PointerEventData eventData)
		{
			Vector2 localPos;
			if (ScreenPointToLocalPointInRectangle(eventData.position, eventData.pressEventCamera, out localPos))
			{
				// The offset is start minus current, so subtracting it adds the pointer movement.
				// Example: the pointer goes from (0,0) to (10,-5), so screenDelta is (-10,5); with
				// sizeAnchor (1,-1), width grows by 10 and height by 5.
				var screenDelta = startMousePos - localPos;

				var newSizeDelta = new Vector2(startSizeDelta.x, startSizeDelta.y);
				var newAnchoredPosition = new Vector2(startAnchoredPosition.x, startAnchoredPosition.y);

				newAnchoredPosition.x -= screenDelta.x * moveAnchor.x;
				newAnchoredPosition.y -= screenDelta.y * moveAnchor.y;

				newSizeDelta.x -= screenDelta.x * sizeAnchor.x;
				newSizeDelta.y -= screenDelta.y * sizeAnchor.y;

				Target.sizeDelta = newSizeDelta;
				Target.anchoredPosition = newAnchoredPosition;
				eventData.Use();
			}
		}

		public void OnEndDrag(PointerEventData eventData)
		{

		}

	}
}
