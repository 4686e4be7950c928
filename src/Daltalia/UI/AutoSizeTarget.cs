/*
 * Sizes a target RectTransform from this element's own rect. The own size plus padding is clamped
 * to minSize and maxSize. Optional vertical and horizontal scrollbars are then shown or hidden
 * depending on whether the own size exceeds that clamped size, and the space of a shown scrollbar
 * is added back. The size extent is added last, and the result is written to the target's
 * sizeDelta only when it differs. When a scrollbar toggle comes from a dimension change, it is
 * queued through PendingLayoutManager, and the queued call re-runs the whole sizing with
 * safeUpdate false.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace Daltalia.UI
{
	public class AutoSizeTarget : UIBehaviour
	{
		public RectTransform target;
		public RectTransform scrollView;
		public RectTransform verticalScrollbar;
		public RectTransform horizontalScrollbar;
		public RectOffset padding;
		public Vector2 minSize = Vector2.zero; 
		public Vector2 maxSize = new Vector2(1 << 14, 1 << 14); // 2^14
		public Vector2 sizeExtent = Vector2.zero; 
		public bool updateWidth = true;
		public bool updateHeight = true;

		/// <summary>
		/// Unity UI calls this when this rect's size changes; while the component is disabled the
		/// change is ignored.
		/// </summary>
		protected override void OnRectTransformDimensionsChange()
		{
			base.OnRectTransformDimensionsChange();
			if (enabled)
				UpdateTargetDemensions(safeUpdate: true);
		}

		/// <summary>
		/// Updates the demensions.
		/// </summary>
		/// <param name="safeUpdate">Prevent reenter call from scrollbar's size update. Should be true for all other cases.</param>
		void UpdateTargetDemensions(bool safeUpdate)
		{
			// Returns without doing anything when there is no target or when this object has no
			// RectTransform.
			if (target == null)
				return;

			var selfRectTransform = transform as RectTransform;
			if (selfRectTransform == null)
				return;

			// current self size
			var size = selfRectTransform.rect.size;

			// new target size from self size and padding/extent
			var newTargetSize = size;
			newTargetSize.x += padding.horizontal;
			newTargetSize.y += padding.vertical;
			if (newTargetSize.x < minSize.x)
				newTargetSize.x = minSize.x;
			if (newTargetSize.y < minSize.y)
				newTargetSize.y = minSize.y;
			if (newTargetSize.x > maxSize.x)
				newTargetSize.x = maxSize.x;
			if (newTargetSize.y > maxSize.y)
				newTargetSize.y = maxSize.y;

			// A scrollbar is needed only when clamping made the target smaller than this element,
			// e.g. an own height of 500 with maxSize.y 300 gives 500 > 300, so the vertical
			// scrollbar is shown.
			if (verticalScrollbar != null)
			{
				// test if scrollbar need
				var needScrollbar = size.y > newTargetSize.y;

				// if yes, update scroolbar and add space for it
				UpdateScrollbarActivity(verticalScrollbar, needScrollbar, 0, safeUpdate);
				// This reads activeInHierarchy rather than needScrollbar because with safeUpdate
				// the toggle is only queued, so the added width matches the scrollbar as it
				// currently is.
				if (verticalScrollbar.gameObject.activeInHierarchy)
					newTargetSize.x += verticalScrollbar.rect.width;
			}

			if (horizontalScrollbar != null)
			{
				// test if scrollbar need
				var needScrollbar = size.x > newTargetSize.x;

				// if yes, update scroolbar and add space for it
				UpdateScrollbarActivity(horizontalScrollbar, needScrollbar, 1, safeUpdate);
				if (horizontalScrollbar.gameObject.activeInHierarchy)
					newTargetSize.y += horizontalScrollbar.rect.height;
			}

			// add size extent
			newTargetSize += sizeExtent;

			// Axes whose update flag is off keep the target's current sizeDelta, and the write is
			// skipped when both axes are within float tolerance of the current value.
			var updatedSize = new Vector2(
				updateWidth ? newTargetSize.x : target.sizeDelta.x, 
				updateHeight ? newTargetSize.y : target.sizeDelta.y);
			if (!Mathf.Approximately(target.sizeDelta.x, updatedSize.x) || !Mathf.Approximately(target.sizeDelta.y, updatedSize.y))
				target.sizeDelta = updatedSize;
		}

		/// <summary>
		/// Returns false when the scrollbar already has the requested state. Otherwise it toggles
		/// the scrollbar and adjusts scrollView on the given axis. Axis 0 uses the scrollbar's
		/// width and axis 1 its height: showing subtracts that amount and hiding adds it back. For
		/// example, showing a vertical scrollbar 20 wide subtracts 20 from scrollView.sizeDelta.x.
		/// </summary>
		private bool UpdateScrollbarActivity(RectTransform scrollBar, bool isActive, int axis, bool safeUpdate)
		{
			if (scrollBar.gameObject.activeSelf == isActive)
				return false;

			if (safeUpdate)
			{
				// The queued action repeats the state check, so a bar already in the wanted state
				// is not resized twice. It then recomputes the dimensions without deferring.
				PendingLayoutManager.AddRequest(() => 
					{
						UpdateScrollbarActivity(scrollBar, isActive, axis, false);
						UpdateTargetDemensions(false);
					});
				return true;
			}
			else
				scrollBar.gameObject.SetActive(isActive);

			if (scrollView != null)
			{
				var updatedSize = scrollView.sizeDelta;
				updatedSize[axis] += (isActive ? -1 : +1) * (axis == 0 ? scrollBar.rect.width : scrollBar.rect.height);
				if (!Mathf.Approximately(scrollView.sizeDelta[axis], updatedSize[axis]))
					scrollView.sizeDelta = updatedSize;
			}
			return true;
		}
	}
}
