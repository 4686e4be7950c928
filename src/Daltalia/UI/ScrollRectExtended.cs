/*
 * Moves a content RectTransform inside this view in response to pointer drags, then springs it
 * back or lets it coast each frame. The drag handlers record where the pointer and the content
 * started. OnDrag places the content relative to those start points, using CalculateOffset to
 * measure how far the content edges fall short of the view edges and RubberDelta to damp
 * overshoot. After release, LateUpdate applies SmoothDamp spring-back, inertial decay or clamping,
 * then refreshes bounds and scrollbars. Scrollbars are linked both ways: their onValueChanged
 * calls the Set*NormalizedPosition methods, and UpdateScrollbars writes size and value back. The
 * cached m_ContentBounds and m_ViewBounds are in view-local space and shared by every method, so
 * UpdateBounds runs before they are read.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Daltalia.UI
{
	/// <summary>
	/// ExecuteInEditMode makes OnEnable, LateUpdate and the canvas rebuild run in the editor as
	/// well as in play mode.
	/// </summary>
	[AddComponentMenu("UI/Scroll Rect Extended", 33)]
	[RequireComponent(typeof(RectTransform))]
	[ExecuteInEditMode]
	[SelectionBase]
	public class ScrollRectExtended :
		UIBehaviour,
		IBeginDragHandler,
		IDragHandler,
		ICanvasElement,
		IEndDragHandler,
		IEventSystemHandler
	{
		public ScrollRectExtended()
		{
		}

		public RectTransform content
		{
			get
			{
				return this.m_Content;
			}

			set
			{
				this.m_Content = value;
			}
		}

		public bool horizontal
		{
			get
			{
				return this.m_Horizontal;
			}

			set
			{
				this.m_Horizontal = value;
			}
		}

		public bool vertical
		{
			get
			{
				return this.m_Vertical;
			}

			set
			{
				this.m_Vertical = value;
			}
		}

		public ScrollRectExtended.MovementType movementType
		{
			get
			{
				return this.m_MovementType;
			}

			set
			{
				this.m_MovementType = value;
			}
		}

		public float elasticity
		{
			get
			{
				return this.m_Elasticity;
			}

			set
			{
				this.m_Elasticity = value;
			}
		}

		public bool intertia
		{
			get
			{
				return this.m_Inertia;
			}

			set
			{
				this.m_Inertia = value;
			}
		}

		public float decelerationRate
		{
			get
			{
				return this.m_DecelerationRate;
			}

			set
			{
				this.m_DecelerationRate = value;
			}
		}

		public Scrollbar horizontalScrollbar
		{
			get
			{
				return this.m_HorizontalScrollbar;
			}

			// The listener is removed from the old scrollbar before the swap, so the old bar no
			// longer moves the content; RemoveListener with a fresh delegate still matches,
			// because delegates to the same method and target compare equal.
			set
			{
				if (this.m_HorizontalScrollbar)
				{
					this.m_HorizontalScrollbar.onValueChanged.RemoveListener(new UnityAction<float>(this.SetHorizontalNormalizedPosition));
				}

				this.m_HorizontalScrollbar = value;
				if (this.m_HorizontalScrollbar)
				{
					this.m_HorizontalScrollbar.onValueChanged.AddListener(new UnityAction<float>(this.SetHorizontalNormalizedPosition));
				}
			}
		}

		public Scrollbar verticalScrollbar
		{
			get
			{
				return this.m_VerticalScrollbar;
			}

			set
			{
				if (this.m_VerticalScrollbar)
				{
					this.m_VerticalScrollbar.onValueChanged.RemoveListener(new UnityAction<float>(this.SetVerticalNormalizedPosition));
				}

				this.m_VerticalScrollbar = value;
				if (this.m_VerticalScrollbar)
				{
					this.m_VerticalScrollbar.onValueChanged.AddListener(new UnityAction<float>(this.SetVerticalNormalizedPosition));
				}
			}
		}

		public Vector2 normalizedPosition
		{
			get
			{
				return new Vector2(this.horizontalNormalizedPosition, this.verticalNormalizedPosition);
			}

			set
			{
				this.SetHorizontalNormalizedPosition(value.x);
				this.SetVerticalNormalizedPosition(value.y);
			}
		}

		public float horizontalNormalizedPosition
		{
			get
			{
				// With no scroll range the divisor below would be zero or negative, so 0 is
				// returned; otherwise 0 means content left edge at view left and 1 means right
				// edges aligned, e.g. view min 0, content min -300, widths 800 and 500 give
				// 300/300 = 1.
				if ((double)this.m_ContentBounds.size.x <= (double)this.m_ViewBounds.size.x)
				{
					return 0.0f;
				}

				return Mathf.Clamp01((float)(((double)this.m_ViewBounds.min.x - (double)this.m_ContentBounds.min.x) / ((double)this.m_ContentBounds.size.x - (double)this.m_ViewBounds.size.x)));
			}

			set
			{
				this.SetHorizontalNormalizedPosition(value);
			}
		}

		public float verticalNormalizedPosition
		{
			get
			{
				// Same mapping on y: 0 when content bottom meets view bottom, 1 when the tops
				// meet.
				if ((double)this.m_ContentBounds.size.y <= (double)this.m_ViewBounds.size.y)
				{
					return 0.0f;
				}

				return Mathf.Clamp01((float)(((double)this.m_ViewBounds.min.y - (double)this.m_ContentBounds.min.y) / ((double)this.m_ContentBounds.size.y - (double)this.m_ViewBounds.size.y)));
			}

			set
			{
				this.SetVerticalNormalizedPosition(value);
			}
		}

		public void GraphicUpdateComplete()
		{
		}

		public void LayoutComplete()
		{
		}

		public virtual void Rebuild(CanvasUpdate executing)
		{
			// Only the PostLayout pass is used, after layout has sized the content, so the bounds
			// and scrollbars read final sizes; a zero offset means the bars show no overstretch.
			if (executing != CanvasUpdate.PostLayout)
			{
				return;
			}

			this.UpdateBounds();
			this.UpdateScrollbars(Vector2.zero);
		}

		public override bool IsActive()
		{
			if (base.IsActive())
			{
				// Requiring content makes both drag handlers do nothing while m_Content is unset.
				return this.m_Content != null;
			}

			return false;
		}

		public void StopMovement()
		{
			this.m_Velocity = Vector2.zero;
		}

		public void OnBeginDrag(PointerEventData data)
		{
			if (!this.IsActive())
			{
				return;
			}

			this.m_PointerStartLocalCursor = Vector2.zero;
			// The pointer start is kept in view-local coordinates, the same space OnDrag uses for
			// the current pointer.
			RectTransformUtility.ScreenPointToLocalPointInRectangle(this.m_ViewRect, data.position, data.pressEventCamera, out this.m_PointerStartLocalCursor);
			// OnDrag positions from this start point rather than summing per-event deltas.
			this.m_ContentStartDragPosition = this.m_Content.anchoredPosition;
			this.m_Velocity = Vector2.zero;
			// While m_Dragging is true, LateUpdate samples velocity and holds off spring-back and
			// inertia.
			this.m_Dragging = true;
			this.UpdateBounds();
		}

		public void OnEndDrag(PointerEventData data)
		{
			this.m_Dragging = false;
		}

		public void OnDrag(PointerEventData data)
		{
			Vector2 local;
			if (!this.IsActive() || !RectTransformUtility.ScreenPointToLocalPointInRectangle(this.m_ViewRect, data.position, data.pressEventCamera, out local))
			{
				return;
			}

			this.UpdateBounds();
			// Where the content would sit if it followed the pointer exactly, e.g. start (0,0)
			// with the pointer moved from (10,10) to (10,-40) gives (0,-50).
			Vector2 relativePosition = this.m_ContentStartDragPosition + local - this.m_PointerStartLocalCursor;
			// The delta is taken from the current anchoredPosition because m_ContentBounds
			// describes the content where it is now; the result is the shift that would bring its
			// edges back to the view edges.
			Vector2 offset = (Vector2)this.CalculateOffset(relativePosition - this.m_Content.anchoredPosition);
			Vector2 newPosition = relativePosition + offset;
			// Elastic starts from the in-bounds position and backs off by RubberDelta, so the
			// content trails the pointer past the edge: an offset of 100 in a 500 view gives
			// 1-1/1.11 ≈ 0.099, times 500 ≈ 49.5 of overshoot; Clamped keeps the full offset and
			// stays at the edge.
			if (this.m_MovementType == ScrollRectExtended.MovementType.Elastic)
			{
				if ((double)offset.x != 0.0)
				{
					newPosition.x = newPosition.x - ScrollRectExtended.RubberDelta(offset.x, this.m_ViewBounds.size.x);
				}

				if ((double)offset.y != 0.0)
				{
					newPosition.y = newPosition.y - ScrollRectExtended.RubberDelta(offset.y, this.m_ViewBounds.size.y);
				}
			}

			// An axis that is switched off or has no scroll range keeps its current coordinate.
			if (!this.m_Horizontal || !this.m_AllowHorizontal)
			{
				newPosition.x = this.m_Content.anchoredPosition.x;
			}

			if (!this.m_Vertical || !this.m_AllowVertical)
			{
				newPosition.y = this.m_Content.anchoredPosition.y;
			}

			this.m_Content.anchoredPosition = newPosition;
		}

		protected virtual void LateUpdate()
		{
			if (!this.m_Content)
			{
				return;
			}

			// Unscaled time keeps scrolling working when Time.timeScale is zero.
			float deltaTime = Time.unscaledDeltaTime;
			if (this.m_Dragging && this.m_Inertia)
			{
				// Velocity is smoothed rather than taken raw: it is lerped toward the per-frame
				// speed by deltaTime*10, about 0.17 at 60 fps; m_LastPosition still holds last
				// frame's position here.
				this.m_Velocity = (Vector2)Vector3.Lerp(this.m_Velocity, (this.m_Content.anchoredPosition - this.m_LastPosition) / deltaTime, deltaTime * 10f);
			}

			this.m_LastPosition = this.m_Content.anchoredPosition;
			// The offset for the current position decides whether spring-back is needed and is
			// passed on to the scrollbars.
			Vector2 offset = (Vector2)this.CalculateOffset(Vector2.zero);
			if (!this.m_Dragging && (offset != Vector2.zero || this.m_Velocity != Vector2.zero))
			{
				Vector2 position = this.m_Content.anchoredPosition;
				for (int index = 0; index < 2; ++index)
				{
					// An out-of-bounds Elastic axis eases toward the in-bounds target, with
					// m_Elasticity as the SmoothDamp smooth time; the damp velocity is stored back
					// so the motion carries over frames.
					if (this.m_MovementType == ScrollRectExtended.MovementType.Elastic && offset[index] != 0.0)
					{
						float currentVelocity = this.m_Velocity[index];
						position[index] = Mathf.SmoothDamp(this.m_Content.anchoredPosition[index], this.m_Content.anchoredPosition[index] + offset[index], ref currentVelocity, this.m_Elasticity, Mathf.Infinity, deltaTime);
						this.m_Velocity[index] = currentVelocity;
					}
					else if (this.m_Inertia)
					{
						// Velocity decays by decelerationRate per second, so the default 0.135
						// leaves 13.5% after one second; the position then advances by velocity
						// times deltaTime.
						this.m_Velocity[index] *= Mathf.Pow(this.m_DecelerationRate, deltaTime);
						position[index] += this.m_Velocity[index] * deltaTime;
					}
					else
					{
						// With neither spring nor inertia the axis stops at once.
						this.m_Velocity[index] = 0.0f;
					}
				}

				if (this.m_Velocity != Vector2.zero)
				{
					// Clamped recomputes the offset for the proposed position and adds it, so
					// coasting halts exactly at the edge.
					if (this.m_MovementType == ScrollRectExtended.MovementType.Clamped)
					{
						offset = (Vector2)this.CalculateOffset(position - this.m_Content.anchoredPosition);
						position += offset;
					}

					if (!this.m_Horizontal || !this.m_AllowHorizontal)
					{
						var anchoredPosition = this.m_Content.anchoredPosition;
						position.x = anchoredPosition.x;
					}

					if (!this.m_Vertical || !this.m_AllowVertical)
					{
						var anchoredPosition = this.m_Content.anchoredPosition;
						position.y = anchoredPosition.y;
					}

					// The content is written only when the position actually changed.
					if (position != this.m_Content.anchoredPosition)
					{
						this.m_Content.anchoredPosition = position;
					}
				}
			}

			this.UpdateBounds();
			// Bounds are refreshed after the move, and the offset makes the scrollbar handle
			// shrink while the content is overstretched.
			this.UpdateScrollbars(offset);
		}

		protected override void OnEnable()
		{
			base.OnEnable();
			// This start position is what UpdateBounds restores an axis to when its scroll range
			// appears or disappears.
			if (this.m_Content)
			{
				this.m_ContentStartPosition = this.m_Content.anchoredPosition;
			}
			this.m_ViewRect = this.transform as RectTransform;
			if (this.m_HorizontalScrollbar)
			{
				this.m_HorizontalScrollbar.onValueChanged.AddListener(new UnityAction<float>(this.SetHorizontalNormalizedPosition));
			}

			if (this.m_VerticalScrollbar)
			{
				this.m_VerticalScrollbar.onValueChanged.AddListener(new UnityAction<float>(this.SetVerticalNormalizedPosition));
			}

			// Canvases are brought up to date and this object is queued for a layout rebuild,
			// which reaches Rebuild at PostLayout.
			Canvas.ForceUpdateCanvases();
			CanvasUpdateRegistry.RegisterCanvasElementForLayoutRebuild(this);
		}

		protected override void OnDisable()
		{
			base.OnDisable();
			if (this.m_HorizontalScrollbar)
			{
				this.m_HorizontalScrollbar.onValueChanged.RemoveListener(new UnityAction<float>(this.SetHorizontalNormalizedPosition));
			}

			if (!this.m_VerticalScrollbar)
			{
				return;
			}

			this.m_VerticalScrollbar.onValueChanged.RemoveListener(new UnityAction<float>(this.SetVerticalNormalizedPosition));
			this.m_Content.anchoredPosition = this.m_ContentStartPosition;
		}

		private static float RubberDelta(float overStretching, float viewSize)
		{
			// Overshoot mapped as (1 - 1/(|o|*0.55/view + 1)) * view, keeping the sign of o: it
			// grows with the stretch but stays below the view size.
			return (float)(1.0 - 1.0 / ((double)Mathf.Abs(overStretching) * 0.550000011920929 / (double)viewSize + 1.0)) * viewSize * Mathf.Sign(overStretching);
		}

		private void UpdateScrollbars(Vector2 offset)
		{
			if (this.m_HorizontalScrollbar)
			{
				// The handle size is the visible fraction of the content, e.g. a 500 view over
				// 1000 of content gives 0.5, reduced further by any overstretch.
				this.m_HorizontalScrollbar.size = Mathf.Clamp01((this.m_ViewBounds.size.x - Mathf.Abs(offset.x)) / this.m_ContentBounds.size.x);
				this.m_HorizontalScrollbar.value = this.horizontalNormalizedPosition;
			}

			if (!this.m_VerticalScrollbar)
			{
				return;
			}

			this.m_VerticalScrollbar.size = Mathf.Clamp01((this.m_ViewBounds.size.y - Mathf.Abs(offset.y)) / this.m_ContentBounds.size.y);
			this.m_VerticalScrollbar.value = this.verticalNormalizedPosition;
		}

		private void SetHorizontalNormalizedPosition(float value)
		{
			this.UpdateBounds();
			// a is the content min x that puts the view at the given fraction; the content moves
			// by the gap from its current min, e.g. view min 0, range 300, value 0.5 gives a =
			// -150, so a content min of -300 shifts by +150.
			float a = this.m_ViewBounds.min.x - value * (this.m_ContentBounds.size.x - this.m_ViewBounds.size.x);
			Vector2 anchoredPosition = this.m_Content.anchoredPosition;
			anchoredPosition.x = anchoredPosition.x + (a - this.m_ContentBounds.min.x);
			this.m_Content.anchoredPosition = anchoredPosition;
		}

		private void SetVerticalNormalizedPosition(float value)
		{
			this.UpdateBounds();
			// Same computation on y, with 0 aligning the bottoms.
			float a = this.m_ViewBounds.min.y - value * (this.m_ContentBounds.size.y - this.m_ViewBounds.size.y);
			Vector2 anchoredPosition = this.m_Content.anchoredPosition;
			anchoredPosition.y = anchoredPosition.y + (a - this.m_ContentBounds.min.y);
			this.m_Content.anchoredPosition = anchoredPosition;
		}

		private void UpdateBounds()
		{
			// The previous content bounds are kept for comparison with the new ones.
			Bounds contentBounds = this.m_ContentBounds;
			this.m_ContentBounds = this.GetBounds();
			if (!Mathf.Approximately(contentBounds.size.x, this.m_ContentBounds.size.x) || !Mathf.Approximately(contentBounds.size.y, this.m_ContentBounds.size.y))
			{
				this.ContentBoundsChanged();
			}

			// The view bounds come from the view's own rect, in the same local space that
			// GetBounds converts the content corners into.
			this.m_ViewBounds = new Bounds(this.m_ViewRect.rect.center, this.m_ViewRect.rect.size);
			bool allowHorizontal = this.m_AllowHorizontal;
			// An axis is scrollable when movement is unrestricted or the content is larger than
			// the view; when that flips, the axis snaps back to its start position.
			this.m_AllowHorizontal = this.m_MovementType == ScrollRectExtended.MovementType.Unrestricted || (double)this.m_ContentBounds.size.x > (double)this.m_ViewBounds.size.x;
			if (allowHorizontal != this.m_AllowHorizontal)
			{
				this.m_Content.anchoredPosition = new Vector2(this.m_ContentStartPosition.x, this.m_Content.anchoredPosition.y);
			}

			bool allowVertical = this.m_AllowVertical;
			this.m_AllowVertical = this.m_MovementType == ScrollRectExtended.MovementType.Unrestricted || (double)this.m_ContentBounds.size.y > (double)this.m_ViewBounds.size.y;
			if (allowVertical == this.m_AllowVertical)
			{
				return;
			}

			this.m_Content.anchoredPosition = new Vector2(this.m_Content.anchoredPosition.x, this.m_ContentStartPosition.y);
		}

		/// <summary>
		/// Empty hook that UpdateBounds calls; subclasses can override it.
		/// </summary>
		protected virtual void ContentBoundsChanged()
		{
		}

		/// <summary>
		/// Builds an axis-aligned box around the content's four world corners, converted into the
		/// view's local space, so rotated or scaled content still gives a box; without content the
		/// bounds are empty at the origin.
		/// </summary>
		private Bounds GetBounds()
		{
			if (this.m_Content == null)
			{
				return new Bounds();
			}

			Vector3 lhs = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
			Vector3 vector3 = new Vector3(float.MinValue, float.MinValue, float.MinValue);
			Matrix4x4 worldToLocalMatrix = this.m_ViewRect.transform.worldToLocalMatrix;
			this.m_Content.GetWorldCorners(this.m_Corners);
			for (int index = 0; index < 4; ++index)
			{
				Vector3 point = worldToLocalMatrix.MultiplyPoint3x4(this.m_Corners[index]);
				lhs = Vector3.Min(point, lhs);
				vector3 = Vector3.Max(point, vector3);
			}

			Bounds bounds = new Bounds(lhs, Vector3.zero);
			bounds.Encapsulate(vector3);
			return bounds;
		}

		/// <summary>
		/// Content edges are shifted by delta and compared with the view: on x a gap at the left
		/// edge wins over one at the right, on y the top wins over the bottom, e.g. view 0..500
		/// with content 50..850 returns -50; Unrestricted always returns zero.
		/// </summary>
		private Vector3 CalculateOffset(Vector2 delta)
		{
			Vector3 a = Vector3.zero;
			if (this.m_MovementType == ScrollRectExtended.MovementType.Unrestricted)
			{
				return a;
			}

			Vector2 min = (Vector2)this.m_ContentBounds.min;
			Vector2 max = (Vector2)this.m_ContentBounds.max;
			if (this.m_Horizontal)
			{
				min.x += delta.x;
				max.x += delta.x;
				if (!this.m_AllowHorizontal || (double)min.x > (double)this.m_ViewBounds.min.x)
				{
					a.x = this.m_ViewBounds.min.x - min.x;
				}
				else if ((double)max.x < (double)this.m_ViewBounds.max.x)
				{
					a.x = this.m_ViewBounds.max.x - max.x;
				}
			}

			if (this.m_Vertical)
			{
				min.y += delta.y;
				max.y += delta.y;
				if (!this.m_AllowVertical || (double)max.y < (double)this.m_ViewBounds.max.y)
				{
					a.y = this.m_ViewBounds.max.y - max.y;
				}
				else if ((double)min.y > (double)this.m_ViewBounds.min.y)
				{
					a.y = this.m_ViewBounds.min.y - min.y;
				}
			}

			return a;
		}

		[SerializeField]
		private RectTransform m_Content;
		[SerializeField]
		private bool m_Horizontal = true;
		[SerializeField]
		private bool m_Vertical = true;
		[SerializeField]
		private ScrollRectExtended.MovementType m_MovementType = ScrollRectExtended.MovementType.Elastic;
		/// <summary>
		/// Smooth time in seconds for the Elastic spring-back.
		/// </summary>
		[SerializeField]
		private float m_Elasticity = 0.1f;
		[SerializeField]
		private bool m_Inertia = true;
		/// <summary>
		/// Fraction of the inertial velocity kept after one second.
		/// </summary>
		[SerializeField]
		private float m_DecelerationRate = 0.135f;
		[SerializeField]
		private Scrollbar m_HorizontalScrollbar;
		[SerializeField]
		private Scrollbar m_VerticalScrollbar;
		/// <summary>
		/// This object's own RectTransform, assigned in OnEnable.
		/// </summary>
		private RectTransform m_ViewRect;
		private Bounds m_ContentBounds;
		private Bounds m_ViewBounds;
		/// <summary>
		/// Set by UpdateBounds: whether content on that axis may scroll.
		/// </summary>
		private bool m_AllowHorizontal;
		private bool m_AllowVertical;
		/// <summary>
		/// Velocity in anchored units per second, per axis.
		/// </summary>
		private Vector2 m_Velocity;
		private bool m_Dragging;
		private Vector2 m_PointerStartLocalCursor = Vector2.zero;
		private Vector2 m_ContentStartDragPosition = Vector2.zero;
		private Vector2 m_LastPosition = Vector2.zero;
		private readonly Vector3[] m_Corners = new Vector3[4];
		private Vector2 m_ContentStartPosition = Vector2.zero;

		/// <summary>
		/// Unrestricted never limits, Elastic lets the content overshoot and springs it back,
		/// Clamped stops it at the edges.
		/// </summary>
		public enum MovementType
		{
			Unrestricted,
			Elastic,
			Clamped,
		}
	}
}
