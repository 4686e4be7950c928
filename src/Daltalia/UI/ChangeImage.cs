/*
 * Swaps the sprite of the first Image on this object or its children between a selected and an
 * unselected sprite. Awake finds that Image and starts it in the unselected state.
 */
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Daltalia.UI
{
    //Simple script for buttons image switching present status on selected/non
    public class ChangeImage : UIBehaviour
    {
        public UnityEngine.Sprite SelectedBackground;
        public UnityEngine.Sprite UnselectedBackground;
        
        private UnityEngine.UI.Image image;

        /// <summary>
        /// Updates the image for the selected state
        /// </summary>
        /// <param name="selected"></param>
        public void UpdateBackground(bool selected)
        {
            // Expects Awake to have found an Image, because the field is passed through as the
            // target.
            UpdateBackgroundImage(selected, image);
        }

        public void UpdateBackgroundImage(bool selected, UnityEngine.UI.Image image)
        {
            UnityEngine.Sprite currentImage = selected ? SelectedBackground : UnselectedBackground;

            // Assigning only when the sprite differs leaves an Image that already matches
            // untouched.
            if (image.sprite != currentImage)
            {
                image.sprite = currentImage;
            }
        }

        protected override void Awake()
        {
            base.Awake();

            var images = GetComponentsInChildren<Image>(true);
            image = images.Length > 0 ? images[0] : null;

            if (image != null)
            {
                UpdateBackground(false);
            }
        }
    }
}
