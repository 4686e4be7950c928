/*
 * Lets the user drag a UI element around. Drag start records the pointer's world point projected
 * onto the parent rect. Each drag event then moves the element by the world-space difference from
 * the previously recorded point and stores the new point. Movement is only applied once a start
 * point has been projected successfully.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace Daltalia.UI
{
	public class MoveElement: MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
	{
		Vector3 lastMousePos;
		bool canProcessMove;


		public void OnBeginDrag(PointerEventData eventData)
		{

			var rectTransform = GetComponent<RectTransform>();
			var parentForRectTransform = rectTransform.parent as RectTransform;
			if (RectTransformUtility.ScreenPointToWorldPointInRectangle(parentForRectTransform, eventData.position, eventData.pressEventCamera, out lastMousePos))
			{
				canProcessMove = true;
			}

		}

		public void OnDrag(PointerEventData eventData)
		{
			if (canProcessMove)
			{
				SetDraggedPosition(eventData);
			}
		}

		void SetDraggedPosition(PointerEventData eventData)
		{
			var rectTransform = GetComponent<RectTransform>();
			var parentForRectTransform = rectTransform.parent as RectTransform;
			Vector3 globalMousePos;
			if (RectTransformUtility.ScreenPointToWorldPointInRectangle(parentForRectTransform, eventData.position, eventData.pressEventCamera, out globalMousePos))
			{
				// Applying the delta step by step keeps the element's offset to the pointer rather
				// than snapping its pivot to it.
				rectTransform.position += globalMousePos - lastMousePos;
				lastMousePos = globalMousePos;
			}
		}

		public void OnEndDrag(PointerEventData eventData)
		{

		}

	}
}
