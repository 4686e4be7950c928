using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Daltalia.UI
{
    /// <summary>
    /// First of all, config and check work without AutoAdjustSize and behavriors properties.
    /// 1. Default behavrior, check input state and element creation/moveing.
    /// Element alignment of grid: 2. Move element at end of every line. 3.Move element at end of every column.
    /// 4. For one/two axe, move element at Column/Row end
    /// AlignBehavior property internally do correct default layout states
    /// </summary>
    [AddComponentMenu("Layout/Custom Grid Layout Group", 144)]
    public class CustomGridLayoutGroup : GridLayoutGroup
    {
        /// <summary>
        /// Item align behavior
        /// </summary>
        public enum AlignType
        {
            /// <summary>
            /// Place fixed-size (cellSize) element at grid cell, starting from edge element which correspond to StartCorner
            /// </summary>
            GridFixedCellSizeAlign,
            /// <summary>
            /// Grid elements cell size just enlarge (like a panel) 
            /// to fit his childs size, not reducing cellSize less then minimum
            /// any changes on ClientSizeToFit called changes layout as alive
            /// </summary>
            GridFitElements,
            /// <summary>
            /// Arrange elements as on grid, except size grid elements will change individually
            /// to its rect size, and all grid will keep minimum at left,top angle (no PaddingLeft,PaddingTop)
            /// any changes on ClientSizeToFit called changes layout as alive
            /// </summary>
            SingleAxeFitElements,
            /// <summary>
            /// Arrange elements only on one axe. Axe def. 
            /// Or row alignment at right corner (when fitted in more then one line) if "X" is Start Axe, 
            /// Or column alignment at bottom corner if "Y" is Start Axe.
            /// </summary>
            SingleAxeOnlyFitElements,
        }
        [SerializeField]
        protected AlignType alignBehavior = AlignType.GridFixedCellSizeAlign;
        [SerializeField]
        private bool autoAdjustSize = false;
        [SerializeField]
        private bool allowAdjustCalculatedClientSize = true;
        [SerializeField]
        private bool allowPartialItemVisibility = false;

        /// <summary>
        /// For some AlignBehavior alignments, calculated size can be less(more depend on align) then initial client size.
        /// Setting - it should adjust size or not.
        /// </summary>
        public bool AllowAdjustCalculatedClientSize
        {
            get { return allowAdjustCalculatedClientSize; }
            set
            {
                if (allowAdjustCalculatedClientSize == value)
                    return;
                allowAdjustCalculatedClientSize = value;
                SetDirty();
            }
        }

        /// <summary>
        /// Controls automatic client size adjust. Changes only then some of child element is out of bounds
        /// </summary>
        public bool AutoAdjustSize
        {
            get { return autoAdjustSize; }
            set
            {
                if (autoAdjustSize == value)
                    return;
                autoAdjustSize = value;
            }
        }

        /// <summary>
        /// Allow/Disallow partial element visibility.
        /// If false - full child element should fit to get in new line. If true - also last partial element will be included at line.
        /// </summary>
        public bool AllowPartialItemVisibility
        {
            get { return allowPartialItemVisibility; }
            set
            {
                if (allowPartialItemVisibility == value)
                    return;
                allowPartialItemVisibility = value;
                SetDirty();
            }
        }

        /// <summary>
        /// Changes Element align behavior
        /// </summary>
        public AlignType AlignBehavior
        {
            get { return alignBehavior; }
            set { SetProperty(ref alignBehavior, value); }
        }

        public override void CalculateLayoutInputHorizontal()
        {
            base.CalculateLayoutInputHorizontal();

            if (this.enabled)
            {
                if (alignBehavior == AlignType.GridFixedCellSizeAlign)
                {
                    SetLayoutInputForAxis(padding.horizontal + cellSize.x, 0f, 1f, 0);
                }
                else
                {
                    Vector2 size = ProcessAlign(null);
                    SetLayoutInputForAxis(padding.horizontal + size.x, 0f, 1f, 0);
                }
            }
            itemsTracker.Clear();
        }

        public override void CalculateLayoutInputVertical()
        {
            if (this.enabled)
            {
                if (alignBehavior == AlignType.GridFixedCellSizeAlign)
                {
                    int cellCountX = Mathf.Max(1, Mathf.FloorToInt((rectTransform.rect.size.x - padding.horizontal + spacing.x + 0.001f) / (cellSize.x + spacing.x)));
                    int cellCountY = Mathf.CeilToInt(rectChildren.Count / (float)cellCountX);

                    float minSpace = padding.vertical + cellCountY * cellSize.y + (cellCountY - 1) * spacing.y;
                    SetLayoutInputForAxis(minSpace, 0f, 1f, 1);
                }
                else
                {
                    Vector2 size = ProcessAlign(null);
                    SetLayoutInputForAxis(padding.vertical + size.y, 0f, 1f, 1);
                }
            }
        }

        public override void SetLayoutHorizontal()
        {
            SetCellsAlongAxis(0);
        }

        public override void SetLayoutVertical()
        {
            SetCellsAlongAxis(1);
        }

        /// <summary>
        /// Window resized
        /// </summary>
        protected override void OnRectTransformDimensionsChange()
        {
            if (!alignProcessing)
            {
                base.OnRectTransformDimensionsChange();
            }
            else
            {
                // hack for UI reposioning after resize
                PendingLayoutManager.AddRequest(SetDirty);
            }
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            // Clear is needed to avoid an assert: `DrivenRectTransformTracker has objects already registered`
            itemsTracker.Clear();
        }

        // Default grid layout realization, place element along grid cells in cellsize. This mimics the details of GridLayoutGroup
        protected void SetCellsAlongAxisDefault(int axis)
        {
            // Normally a Layout Controller should only set horizontal values when invoked for the horizontal axis
            // and only vertical values when invoked for the vertical axis.
            // However, in this case we set both the horizontal and vertical position when invoked for the vertical axis.
            // Since we only set the horizontal position and not the size, it shouldn't affect children's layout,
            // and thus shouldn't break the rule that all horizontal layout must be calculated before all vertical layout.

            Rect controllerRect = ClientSizeToFit != null ? ClientSizeToFit.rect : rectTransform.rect;
            // Get Controller Size
            int cellCountX = Mathf.Max(1, Mathf.FloorToInt((controllerRect.size.x - padding.horizontal + spacing.x + 0.001f) / (cellSize.x + spacing.x)));
            int cellCountY = Mathf.CeilToInt(rectChildren.Count / (float)cellCountX);

            // Calculate new client size
            int cellCountLocalX = axis == 0 ? cellCountX : cellCountY; // horizontal or vertical
            int cellCountLocalY = startAxis != Axis.Horizontal ? cellCountY : cellCountX;

            int positionX = (int)startCorner % 2;
            int positionY = (int)startCorner / 2;

            int cellsPositionOnAxis = axis == 0 ? positionX : positionY;

            float controllerSize = cellCountLocalX * cellSize[axis] + (cellCountLocalX - 1) * spacing[axis]; 
            float requestedSize = GetStartOffset(axis, controllerSize);

            int itemsProcessed = 0;
            foreach (var rectChild in ChildsToAlign())
            {
                int cellPosition = axis != (int)startAxis ? itemsProcessed / cellCountLocalY : itemsProcessed % cellCountLocalY;

                if (cellsPositionOnAxis == 1)
                {
                    cellPosition = cellCountLocalX - 1 - cellPosition;
                }
                SetChildAlongAxis(rectChild, axis, requestedSize + (cellSize[axis] + spacing[axis]) * cellPosition, cellSize[axis]);
                itemsProcessed++;
            }
            // adjust client size
            if (itemsProcessed != 0)
            {
                ClientSizeCalculated(axis, controllerSize + (axis == 0 ? padding.horizontal : padding.vertical));
            }
        }

        // Override if you want manually adjust adjusted size
        protected virtual float AdjustClientSize(int axis, float newSize)
        {
            RectTransform parentTransform = transform.parent as RectTransform;
            if (parentTransform != null)
            {
                Vector2 size = GetLocalSize(parentTransform);
                // now end corner fixed to right,bottom
                if ((axis == 0) && (newSize < size[axis]) && ((int)startCorner % 2 == 1))
                {
                    newSize = size[axis];
                }
                if ((axis == 1) && (newSize < size[axis]) && ((int)startCorner / 2 == 0))
                {
                    newSize = size[axis];
                }
            }
            return newSize;
        }

        // Client size calculated
        protected void ClientSizeCalculated(int axis, float newSize)
        {
            if (!autoAdjustSize)
            {
                return;
            }
            // Can be changed by derived class
            if (allowAdjustCalculatedClientSize)
            {
                newSize = AdjustClientSize(axis, newSize);
            }
            if (Mathf.Approximately(rectTransform.sizeDelta[axis], newSize))
            {
                return;
            }
            Vector2 delta = rectTransform.sizeDelta;
            delta[axis] = newSize;
            rectTransform.sizeDelta = delta;

            ClientSizeChanged(axis);
        }

        protected virtual void ClientSizeChanged(int axis)
        {
        }

        #region Children methods
        // get element list
        // instead of overriding we can give some information about aligned children there
        // if chouse of children to align in partial implementated class may depend on some some settings
        protected virtual IEnumerable<RectTransform> ChildsToAlign()
        {
            return rectChildren;
        }

        // return child size. use in some particular real class
        protected virtual Vector2 GetChildSize(RectTransform child)
        {
            return GetLocalSize(child);
        }
        #endregion

        #region Child Align utilities
        // size of parent variable (if size to fit is null).Helper function
        private Vector2 GetLocalSize(RectTransform rt)
        {
            return new Vector2(rt.rect.width, rt.rect.height);
        }
        #endregion
        #region Aling process methods
        /// <summary>
        /// Align children according AlignBehavior
        /// </summary>
        /// <param name="itemFunc">each item fit function.</param>
        /// <returns>properly final sizeDelta</returns>
        protected Vector2 ProcessAlign(Action<RectTransform, Vector2> itemFunc)
        {
            // calculate size and iterate
            Vector2 sizeDelta = GetLocalSize(ClientSizeToFit != null ? ClientSizeToFit : rectTransform);
            Vector2 currentRequiredSize = Vector2.zero;

            int perpAxis = startAxis == Axis.Horizontal ? 0 : 1;
            int axis = 1 - perpAxis;

            Vector2 basePos = Vector2.zero;
            Vector2 curPos = basePos;

            foreach (var child in ChildsToAlign())
            {
                // Get element size    
                Vector2 childSize = GetChildSize(child);
                Vector2 includedCHildSize = childSize + spacing;
                if (alignBehavior != AlignType.SingleAxeFitElements
                    && alignBehavior != AlignType.SingleAxeOnlyFitElements
                    && (curPos[perpAxis] + (AllowPartialItemVisibility ? 0 : childSize[perpAxis])) > sizeDelta[perpAxis])
                {
                    // next line - optional size of partial item
                    curPos[perpAxis] = basePos[perpAxis];
                    curPos[axis] += includedCHildSize[axis];
                }
                // callback for every element
                if (itemFunc != null )
                {
                    itemFunc(child, curPos);
                }
                Vector2 at = curPos + includedCHildSize;
                if (currentRequiredSize.x < at.x)
                {
                    currentRequiredSize.x = at.x;
                }
                if (currentRequiredSize.y < at.y)
                {
                    currentRequiredSize.y = at.y;
                }
                curPos[perpAxis] += includedCHildSize[perpAxis];
            }
            return currentRequiredSize;
        }

        // Set one element position along axis
        protected void SetChildPosAlongAxis(RectTransform rect, int axis, float pos)
        {
            if (rect == null)
                return;

            // Child must be at top-left
            rect.anchorMin = Vector2.up;
            rect.anchorMax = Vector2.up;
            rect.pivot = Vector2.one * 0.5f;

            var anchoredPosition = rect.anchoredPosition;
            anchoredPosition[axis] = axis == 0 ? pos + rect.rect.size[axis] * rect.pivot[axis] : -(pos + rect.rect.size[axis] * (1 - rect.pivot[axis]));
            if (Mathf.Approximately(rect.anchoredPosition[axis], anchoredPosition[axis]))
                return;
            rect.anchoredPosition = anchoredPosition;
        }

        // align area
        protected Vector2 GetSizeForAlign(Vector2 clientSize)
        {
            // add additional to align padding. support for align example. outer container - top/left padding. inner no padding
            // size from which calculation started keeps align padding
            Vector2 alignSize = clientSize;
            // to make it align at right on first line, left at second 
            RectTransform parentTransform = transform.parent as RectTransform;
            if (parentTransform != null)
            {
                Vector2 size = GetLocalSize(parentTransform);
                if (alignSize.x < size.x)
                {
                    alignSize.x = size.x;
                }
            }
            return alignSize;
        }

        #endregion


        protected void SetCellsAlongAxisExtended(int axis)
        {
            // Process data
            Vector2 sizeDelta = ProcessAlign(null);

            Vector2 alignSize = GetSizeForAlign(sizeDelta);

            float startOffset = GetStartOffset(axis, sizeDelta[axis]);
            int itemsProcessed = 0;
            // In vertical - for example. for fit size use size + spacing on insert
            // On second Pass result AT is last calculated Top-Down position (exception last line if less then width).
            ProcessAlign((rectTransform, currentPos) => {
                if (((axis == 0) && ((int)startCorner % 2) != 0) || ((axis == 1) && ((int)startCorner / 2) != 0))
                {
                    float dimension = rectTransform.sizeDelta[axis] + (axis == 0? padding.horizontal : padding.bottom);
                    SetChildPosAlongAxis(rectTransform, axis, startOffset + (alignSize[axis] - currentPos[axis] - dimension));
                }
                else
                {
                    SetChildPosAlongAxis(rectTransform, axis, startOffset + currentPos[axis]);
                }

                itemsProcessed++;
            });
            if (itemsProcessed != 0)
            {
                ClientSizeCalculated(axis, sizeDelta[axis] + (axis == 0 ? padding.horizontal : padding.vertical));
            }
        }

        // set axe implementaion - koolectiv of align methods.
        protected virtual void SetCellsAlongAxisImpl(int axis)
        {
            switch (AlignBehavior)
            {
                case AlignType.GridFixedCellSizeAlign:
                    SetCellsAlongAxisDefault(axis);
                    break;
                case AlignType.GridFitElements:
                    SetCellsAlongAxisExtended(axis);
                    break;
                case AlignType.SingleAxeFitElements:
                    SetCellsAlongAxisExtended(axis);
                    break;
                case AlignType.SingleAxeOnlyFitElements:
                    if (axis != (int)startAxis)
                    {
                        break;
                    }
                    SetCellsAlongAxisExtended(axis);
                    break;
            }
        }

        // set axe. controll for reentered
        protected void SetCellsAlongAxis(int axis)
        {
            alignProcessing = true;
            try
            {
                SetCellsAlongAxisImpl(axis);
            }
            finally
            {
                alignProcessing = false;
            }
        }
        #region fields
        // UI resolution changed in time of align event? rare operation
        private bool alignProcessing = false;

        // tracker prevents unexpected changes to item's RectTransform (for example constant drag by the user)
        private DrivenRectTransformTracker itemsTracker;

        /// <summary>
        /// Set it. Used Transform of config component (layout group)
        /// </summary>
        public RectTransform ClientSizeToFit;
        #endregion
    }
}
