/*
 * Mirrors the selection of the ComboBox on the same GameObject into a target Image and Text. It
 * subscribes in OnEnable and refreshes at once, and it unsubscribes in OnDisable. For each target
 * that is set, it finds a component under the selected item at the configured local path and
 * copies its sprite or text. With no selection or no matching component, it falls back to
 * NoSelectionImage or an empty string.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Daltalia.UI
{
    /// <summary>
    /// component for react on combobox selection changing, and update image and text according to selected item
    /// </summary>
    public class ComboBoxUpdateContentFromSelection : MonoBehaviour
    {
        private ComboBox comboBox;
        public Image TargetImage;
        public string ImageLocalPath;
        public Sprite NoSelectionImage;
        public Text TargetText;
        public string TextLocalPath;

        #region Unity Methods

        private void OnEnable()
        {
            // The ComboBox is fetched on every enable. Without one on this GameObject, the next
            // line throws NullReferenceException.
            comboBox = GetComponent<ComboBox>();
            comboBox.SelectionChanged.AddListener(OnSelectionChanged);
            UpdateContentFromSelection();
        }

        private void OnDisable()
        {
            comboBox.SelectionChanged.RemoveListener(OnSelectionChanged);
        }
        #endregion

        private void OnSelectionChanged()
        {
            UpdateContentFromSelection();
        }

        private void UpdateContentFromSelection()
        {
            // Targets left unassigned are skipped independently of each other.
            var selectedItem = comboBox.SelectedItem;
            if (TargetImage != null) {
                var sourceImage = selectedItem != null ? selectedItem.gameObject.GetComponent<Image>(true, ImageLocalPath, true) : null;
                TargetImage.sprite = sourceImage != null ? sourceImage.sprite : NoSelectionImage;
            }

            if(TargetText != null)
            {
                var sourceText = selectedItem != null ? selectedItem.gameObject.GetComponent<Text>(true, TextLocalPath, true) : null;
                TargetText.text = sourceText != null ? sourceText.text : string.Empty;
            }
        }
    }
}
