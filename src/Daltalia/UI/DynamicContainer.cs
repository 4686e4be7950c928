/*
 * ComboBox variant with next and previous buttons that step through the list's items and wrap at
 * the ends. Awake adds the button listeners after the base wiring, and OnDestroy removes them
 * before the base teardown. UpdateInteractableState extends the base so both buttons follow
 * Interactable as well.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Daltalia.UI
{
    /// <summary>
    /// drop down list that contain buttons for selecting previous and next items
    /// </summary>
    public class DynamicContainer : ComboBox
    {
        public Button SelectNextButton;
        public Button SelectPreviousButton;

        #region Unity Methods
        protected override void Awake()
        {
            base.Awake();

            if(SelectNextButton != null)
            {
                SelectNextButton.onClick.AddListener(OnSelectNextClick);
            }
            if(SelectPreviousButton != null)
            {
                SelectPreviousButton.onClick.AddListener(OnSelectPreviousClick);
            }
        }
        protected override void OnDestroy()
        {
            if(SelectNextButton != null)
            {
                SelectNextButton.onClick.RemoveListener(OnSelectNextClick);
            }
            if(SelectPreviousButton != null)
            {
                SelectPreviousButton.onClick.RemoveListener(OnSelectPreviousClick);
            }

            base.OnDestroy();
        }


        #endregion

        #region Event Handling
        private void OnSelectNextClick()
        {
            if(ListView != null)
            {
                // Unlike SelectNextItem, nothing selected moves to the first item here. With 3
                // items the last wraps to the first. An empty list yields null and clears the
                // selection.
                SelectedItem = (ListItemImpl)ListView.KnownItems.GetNextItem(SelectedItem, true);
            }
        }

        private void OnSelectPreviousClick()
        {
            if(ListView != null)
            {
                // Nothing selected also moves to the first item here. The first item wraps to the
                // last.
                SelectedItem = (ListItemImpl)ListView.KnownItems.GetPreviousItem(SelectedItem, true);
            }
        }

        protected override void UpdateInteractableState()
        {
            // The base call updates the drop-down toggle, and the lines below add the step
            // buttons.
            base.UpdateInteractableState();

            if(SelectNextButton != null)
            {
                SelectNextButton.interactable = Interactable;
            }
            if(SelectPreviousButton != null)
            {
                SelectPreviousButton.interactable = Interactable;
            }
        }

        #endregion
    }
}
