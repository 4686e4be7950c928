/*
 * Adapts ColorSelectControl to a plain Action<Color> callback. The control is injected under
 * "for_wrapper", and Init subscribes to it after injection. Colors written through SetColor are
 * not reported back, so ColorChanged sees only changes that come from the control itself.
 */
using UnityEngine;
using Daltalia.DependencyInjection;

namespace Daltalia.UI {
    public class ColorSelectControlWrapper : uGUIControlWrapper {
        public System.Action<Color> ColorChanged = color => { };

        [Inject("for_wrapper")]
        private readonly ColorSelectControl colorSelectControl;

        private bool callbackBlock;

        /// <summary>
        /// The finally block clears callbackBlock even if the control's setter throws.
        /// </summary>
        public void SetColor(Color color) {
            callbackBlock = true;
            try {
                colorSelectControl.CurrentColor = color;
            } finally {
                callbackBlock = false;
            }
        }

        private void OnColorChanged(Color color) {
            if(callbackBlock) {
                return;
            }
            ColorChanged(color);
        }

        [AfterInject]
        private void Init() {
            colorSelectControl.ColorChanged.AddListener(OnColorChanged);
        }
    }
}
