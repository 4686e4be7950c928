/*
 * Combines a color chosen on a palette with an alpha value from a scrollbar and republishes the
 * result through ColorChanged. The palette supplies only RGB, because palette changes keep the
 * current alpha, while the scrollbar replaces only alpha. Awake attaches four listeners to the two
 * widgets and OnDestroy removes the same four. Setting CurrentColor pushes the color into both
 * widgets and then raises ColorChanged. While the scrollbar is held, alpha events are held back
 * unless SendEventsWhileAlphaChanging is set.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

namespace Daltalia.UI {
    public class ColorSelectControl : MonoBehaviour {
        [Serializable]
        public class ColorChangedEvent : UnityEvent<Color> {}
        public ColorChangedEvent ColorChanged = new ColorChangedEvent();

        public Color CurrentColor {
            get { return currentColor; }
            // currentColor is assigned before UpdateColor. If the widgets echo the new value
            // through their change events, the handlers then find it equal and return. The setter
            // itself raises ColorChanged even when the value did not change.
            set {
                currentColor = value;
                UpdateColor(currentColor);
                ColorChanged.Invoke(currentColor);
            }
        }

        public ColorPalette ColorPalette;
        public ExtendedScrollbar AlphaScrollbar;
        public bool SendEventsWhileAlphaChanging;

        /// <summary>
        /// True between pointer-down and pointer-up on the alpha scrollbar.
        /// </summary>
        private bool changingAlpha;

        private Color currentColor = Color.white;

        private void UpdateColor(Color color) {
            AlphaScrollbar.value = color.a;
            this.ColorPalette.SelectedColor = color;
        }

        #region Unity Methods
        private void Awake() {
            ColorPalette.ColorChanged.AddListener(OnColorChanged);
            AlphaScrollbar.onValueChanged.AddListener(OnAlphaChanged);
            AlphaScrollbar.PointerUp.AddListener(OnAlphaPointerUp);
            AlphaScrollbar.PointerDown.AddListener(OnAlphaPointerDown);
        }

        private void OnDestroy() {
            ColorPalette.ColorChanged.RemoveListener(OnColorChanged);
            AlphaScrollbar.onValueChanged.RemoveListener(OnAlphaChanged);
            AlphaScrollbar.PointerUp.RemoveListener(OnAlphaPointerUp);
            AlphaScrollbar.PointerDown.RemoveListener(OnAlphaPointerDown);
        }
        #endregion

        #region Event Handling
        
        private void OnAlphaPointerDown() {
            changingAlpha = true;
        }

        /// <summary>
        /// When events were held back during the drag, release sends one event with the final
        /// alpha. When they were sent live, nothing more is sent here.
        /// </summary>
        private void OnAlphaPointerUp() {
            changingAlpha = false;
            currentColor.a = AlphaScrollbar.value;
            if(!SendEventsWhileAlphaChanging) {
                ColorChanged.Invoke(currentColor);
            }
        }

        private void OnAlphaChanged(float alpha) {
            // A scrollbar value equal to the stored alpha, such as one written by UpdateColor,
            // raises no event.
            if(Mathf.Approximately(currentColor.a, alpha)) {
                return;
            }

            currentColor.a = alpha;
            if(changingAlpha && !SendEventsWhileAlphaChanging) {
                return;
            }
            ColorChanged.Invoke(currentColor);
        }

        private void OnColorChanged(Color color) {
            // The palette's alpha is discarded. For example, current (1,0,0,0.5) and palette
            // (0,0,1,1) give (0,0,1,0.5).
            color.a = currentColor.a;

            if(currentColor == color) {
                return;
            }
            currentColor = color;
            ColorChanged.Invoke(currentColor);
        }
        #endregion
    }
}
