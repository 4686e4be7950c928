/*
 * Shows a paged set of help sprites for each language on the first Image found on this object or
 * its children. Pages wrap around in both directions. The language entry is picked by matching
 * Localization.CurrentLanguage.name when the language changes. Each redraw checks both indexes
 * against the arrays and logs a warning instead of drawing when either is out of range.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Daltalia.UI
{
    public class ChangeHelpImage : uGUILocalizationBehavior
    {
        [System.Serializable]
        public class ImageLocalization
        {
            /// <summary>
            /// Matched exactly against Localization.CurrentLanguage.name when the language changes.
            /// </summary>
            public string Language;
            public Sprite[] Images;
        }

        public ImageLocalization[] Images;

        /// <summary>
        /// Index of the shown sprite within the selected language's Images. It is kept when the
        /// language changes.
        /// </summary>
        int current = 0;
        /// <summary>
        /// Index into Images. It stays 0, the first entry, until a language change finds a matching
        /// name.
        /// </summary>
        int currentLanguage = 0;

        Image image;

        /// <summary>
        /// Switches to the next or previous image
        /// </summary>
        /// <param name="forward"></param>
        public void UpdateBackground(bool forward)
        {
            UpdateBackgroundImage(forward, image);
        }

        /// <summary>
        /// For reloading and initializing help panel
        /// </summary>
        public void UpdateBackgroundReset()
        {
            // Going back to the first page before redrawing makes a reopened panel start at page
            // one.
            current = 0;

            UpdateBackground();
        }

        public void UpdateBackground()
        {
            // An out-of-range index, including one into an empty Images array, logs a warning and
            // leaves the current sprite as it was.
            if (currentLanguage < 0 || currentLanguage >= Images.Length)
            {
                Debug.LogWarning("Invalid language index");
                return;
            }

            var langImage = Images[currentLanguage];
            if (current < 0 || current >= langImage.Images.Length)
            {
                Debug.LogWarning("Invalid image index");
                return;
            }

            if (image != null)
            {
                image.sprite = Images[currentLanguage].Images[current];
            }
        }

        /// <param name="forward"></param>
        /// <param name="image"></param>
        public void UpdateBackgroundImage(bool forward, Image image)
        {
            if (forward)
            {
                current++;
            }
            else
            {
                current--;
            }

            // Wraps both ways. With 3 sprites, forward from 2 gives 3 and then 0; backward from 0
            // gives -1 and then 2.
            if (current > Images[currentLanguage].Images.Length - 1)
            {
                current = 0;
            }

            if (current < 0)
            {
                current = Images[currentLanguage].Images.Length - 1;
            }

            UpdateBackground();
        }

        protected override void Awake()
        {
            // Searches this object and its children, inactive ones included, and keeps the first
            // Image. The lookup runs before base.Awake, so the image is already set if the base
            // setup leads to a redraw.
            var images = GetComponentsInChildren<Image>(true);
            image = images.Length > 0 ? images[0] : null;

            base.Awake();
        }

        protected override void OnLanguageChanged()
        {
            //Pick the image set for the current language
            string langName = Localization.CurrentLanguage.name;
            // The first entry whose name matches wins. With no match, the previous language index
            // stays in use.
            for (int i = 0; i < Images.Length; i++)
            {
                if (Images[i].Language != langName)
                    continue;
                currentLanguage = i;
                break;
            }

            UpdateBackground();
        }
    }
}
