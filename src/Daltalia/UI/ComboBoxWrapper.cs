/*
 * Exposes a ComboBox's selection as an Action<int> that receives the new SelectedItemIndex.
 * SetSelectedItemIndex raises callbackBlock during its write, so changes made through the wrapper
 * are not reported. Init hooks SelectionChanged after injection.
 */
using UnityEngine;
using Daltalia.DependencyInjection;

namespace Daltalia.UI {
    public class ComboBoxWrapper : uGUIControlWrapper {
        public System.Action<int> SelectedItemIndexChanged = a => { };

        [Inject("for_wrapper")]
        private readonly ComboBox comboBox;

        private bool callbackBlock;

        public void SetSelectedItemIndex(int index) {
            callbackBlock = true;
            try {
                comboBox.SelectedItemIndex = index;
            } finally {
                callbackBlock = false;
            }
        }

        private void OnSelectionChanged() {
            if(callbackBlock) {
                return;
            }
            // The index is read after the change and is -1 once the selection is cleared.
            SelectedItemIndexChanged(comboBox.SelectedItemIndex);
        }

        [AfterInject]
        private void Init() {
            comboBox.SelectionChanged.AddListener(OnSelectionChanged);
        }
    }
}
