/*
 * Feeds the base UpdateImageFromObject with whatever a ComboBox or ListViewImpl currently has
 * selected. The UpdateImage overloads pass the selected item's GameObject, optionally with a local
 * path, or null when nothing is selected. The UpdateImageFromItemSetup overloads use the item's
 * own sprite instead and prefer UnSelectedImage when it is assigned. For list views only the first
 * selected entry counts.
 */
using System.Linq;
using UnityEngine;

namespace Daltalia.UI
{
    /// <summary>
    /// component for update image, according to listview or combobox selections
    /// </summary>
    public class UpdateImageFromSelection : UpdateImageFromObject
    {
        public void UpdateImage(ComboBox comboBox)
        {
            if (comboBox == null)
            {
                // A null combo box clears the image through the base. The ListViewImpl overloads
                // instead leave the image unchanged when given null.
                base.UpdateImage(null);
                return;
            }

            var i = comboBox.SelectedItem;
            // Resolves to the GameObject overload of the base class.
            UpdateImage(i != null ? i.gameObject : null);
        }

        public void UpdateImage(ComboBox comboBox, string localPath)
        {
            if(comboBox == null)
            {
                base.UpdateImage(null);
                return;
            }

            var i = comboBox.SelectedItem;
            UpdateImage(i != null ? i.gameObject : null, localPath);
        }

        /// <summary>
        /// updated from <see cref="ListItemImpl.UnSelectedImage"/> sprite, or <see cref="ListItemImpl.SelectedImage"/> when it is not set
        /// </summary>
        /// <param name="comboBox"></param>
        public void UpdateImageFromItemSetup(ComboBox comboBox)
        {
            if(comboBox == null)
            {
                // Unlike UpdateImage(ComboBox), a null combo box leaves the current image as it
                // is.
                return;
            }

            var item = comboBox.SelectedItem;
            if (item != null)
            {
                var sprite = item.UnSelectedImage ?? item.SelectedImage;
                UpdateImageFromSprite(sprite);
            }
            else
            {
                UpdateImageFromSprite(null);
            }
        }

        public void UpdateImage(ListViewImpl selList)
        {
            if(selList == null)
            {
                return;
            }

            if(selList.Selection != null)
            {
                var selection = selList.Selection.ToArray();
                // The loop runs at most once and acts as a guarded if on the first entry. A first
                // entry that is not a Component breaks out and clears the image.
                while(selection.Length != 0)
                {
                    var component = selection[0] as Component;
                    if(component == null)
                    {
                        break;
                    }
                    UpdateImage(component.gameObject);
                    return;
                }
            }

            // Reached when the selection is null or empty, or when its first entry is not a
            // Component.
            base.UpdateImage(null);
        }
        

        /// <summary>
        /// updated from <see cref="ListItemImpl.UnSelectedImage"/> sprite, or <see cref="ListItemImpl.SelectedImage"/> when it is not set
        /// </summary>
        /// <param name="selList"></param>
        public void UpdateImageFromItemSetup(ListViewImpl selList)
        {
            if(selList == null)
            {
                return;
            }

            if(selList.Selection != null)
            {
                var selection = selList.Selection.ToArray();
                while(selection.Length != 0)
                {
                    // A first entry that is not a ListItemImpl falls through to
                    // UpdateImageFromSprite(null).
                    var listItemImpl = selection[0] as ListItemImpl;
                    if(listItemImpl == null)
                    {
                        break;
                    }
                    var sprite = listItemImpl.UnSelectedImage ?? listItemImpl.SelectedImage;
                    UpdateImageFromSprite(sprite);
                    return;
                }
            }

            UpdateImageFromSprite(null);
        }
    }
}
