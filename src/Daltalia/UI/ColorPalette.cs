/*
 * Awake hooks each swatch button's click so that it copies that button's target graphic colour
 * into the selection and raises ColorChanged with it. Setting SelectedColor directly changes the
 * selection but raises no event.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Daltalia.UI {
    /// <summary>
    /// Colour swatches: a click on a swatch selects the colour of its graphic.
    /// </summary>
    public class ColorPalette : MonoBehaviour {
        [Serializable]
        public class ColorChangedEvent : UnityEvent<Color> {}
        public ColorChangedEvent ColorChanged = new ColorChangedEvent();

        public Button[] Swatches = new Button[0];

        private Color selectedColor = Color.white;

        public Color SelectedColor {
            get { return selectedColor; }
            set { selectedColor = value; }
        }

        private void Awake() {
            foreach(var swatch in Swatches) {
                // The per-iteration copy gives each click listener its own button.
                var current = swatch;
                current.onClick.AddListener(() => OnSwatchClick(current));
            }
        }

        private void OnSwatchClick(Button swatch) {
            // A swatch with no target graphic is ignored: the selection stays and no event fires.
            if(swatch.targetGraphic == null) {
                return;
            }
            selectedColor = swatch.targetGraphic.color;
            ColorChanged.Invoke(selectedColor);
        }
    }
}
