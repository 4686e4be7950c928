/*
 * Copies the label of the selected ComboBox item into an InputField on this GameObject. The field
 * is looked up on first use and cached in TextField. The text comes from the first Text component
 * under the selected item, inactive ones included. It is empty when nothing is selected or no Text
 * is found.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Daltalia.UI
{
    /// <summary>
    /// control for update text field in this object. 
    /// find text and update text value from lists selections or comboboxs selections.
    /// </summary>
    public class UpdateInputFieldFromSelection : MonoBehaviour
    {
        private UnityEngine.UI.InputField TextField;

        /// <summary>
        /// Returns the field so the caller can cache it. If no InputField exists it returns null,
        /// and the next call searches again. A non-null sourceText is used directly and skips the
        /// child search.
        /// </summary>
        private static UnityEngine.UI.InputField UpdateText(UnityEngine.UI.InputField targetText, GameObject targetObject, string sourceText, GameObject sourceObject)
        {
            if (targetText == null)
            {
                targetText = targetObject.GetComponent<UnityEngine.UI.InputField>();
            }

            if(targetText != null)
            {
                if(sourceText == null)
                {
                    var texts = sourceObject == null ? null : sourceObject.GetComponentsInChildren<Text>(true);
                    if(texts != null && texts.Length > 0)
                    {
                        sourceText = texts[0].text;
                    }
                }
                targetText.text = sourceText ?? string.Empty;
            }


            return targetText;
        }

        private void UpdateText(GameObject source)
        {
            TextField = UpdateText(TextField, gameObject, null, source);
        }


        /// <summary>
        /// update text from current selection
        /// </summary>
        /// <param name="comboBox"></param>
        public void UpdateText(ComboBox comboBox)
        {
            if(comboBox == null)
            {
                // A null combo box leaves the field unchanged, while an empty selection clears it.
                return;
            }

            var item = comboBox.SelectedItem;
            UpdateText(item != null ? item.gameObject : null);
        }
    }
}
