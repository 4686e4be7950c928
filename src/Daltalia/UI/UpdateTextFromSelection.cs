using System.Linq;
using UnityEngine;

namespace Daltalia.UI
{
    /// <summary>
    /// control for update text in this object. find text and update value from lists selections or comboboxs selections.
    /// </summary>
    public class UpdateTextFromSelection : UpdateTextFromObject
    {
        /// <summary>
        /// update text from current selection
        /// </summary>
        /// <param name="comboBox"></param>
        public void UpdateText(ComboBox comboBox)
        {
            if(comboBox == null)
            {
                base.UpdateText(null);
                return;
            }

            var item = comboBox.SelectedItem;
            UpdateText(item != null ? item.gameObject : null);
        }

        public void UpdateText(ListViewImpl selList)
        {
            if(selList.Selection != null)
            {
                var selection = selList.Selection.ToArray();
                while(selection.Length != 0)
                {
                    var component = selection[0] as Component;
                    if(component == null)
                    {
                        break;
                    }
                    UpdateText(component.gameObject);
                    return;
                }
            }
            base.UpdateText(null);
        }
    }
}
