/*
 * Drop-down selector built from a toggle, a popup window and a single-selection ListViewImpl. The
 * toggle's value shows or hides the window, and the window's popup-state event sets the toggle
 * back. The selection lives in selectedItem and is kept in step with the list both ways. Setting
 * SelectedItem writes the list's selection under lockSelectionChangedEvent so the list does not
 * echo it back. List changes, including user picks, which also close the drop-down, are read back
 * through UpdateSelectionFromList. The two selection events fire only when the item actually
 * changes.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Daltalia.UI
{
    public class ComboBox : MonoBehaviour
    {
        [Serializable]
        public class SelectionIndexChangedEvent : UnityEvent<int> { }

        /// <summary>
        /// constant for set/get <see cref="SelectedItemIndex"/> when nothing selected.
        /// </summary>
        public const int NothingSelected = -1;

        [Tooltip("button for opening drop down list")]
        public Toggle DropDownButton;

        [Tooltip("list of available items")]
        public ListViewImpl ListView;

        [Tooltip("popup window that enabled while drop down list opedned")]
        public Window Window;

        public UnityEvent SelectionChanged = new UnityEvent();
        public SelectionIndexChangedEvent SelectionIndexChanged = new SelectionIndexChangedEvent();

        public ListItemImpl SelectedItem
        {
            get { return selectedItem; }
            set
            {
                // Assigning the item that is already selected neither touches the list nor raises
                // events.
                if (selectedItem == value)
                {
                    return;
                }
                selectedItem = value;
                // The list is updated before the events fire, so listeners that read
                // ListView.Selection see the new selection.
                UpdateSelectionToList();
                SelectionChanged.Invoke();
                SelectionIndexChanged.Invoke(SelectedItemIndex);
            }
        }

        public GameObject SelectedItemObject
        {
            get { return selectedItem != null ? selectedItem.gameObject : null; }
        }

        /// <summary>
        /// allow set index from -1 to [items length] - 1
        /// </summary>
        public int SelectedItemIndex
        {
            get
            {
                // The index is the item's position in ListView.KnownItems. An item missing from
                // that list also yields -1, the same as NothingSelected.
                var items = ListView.KnownItems.ToArray();
                return selectedItem == null
                    ? NothingSelected
                    : System.Array.IndexOf(items, selectedItem);
            }
            set
            {
                // Any out-of-range index clears the selection instead of throwing. With 3 items, 2
                // selects the third item, while 3 or -5 select nothing.
                var items = ListView.KnownItems.ToArray();

                SelectedItem = value == NothingSelected 
                    ? null 
                    : (value < NothingSelected || value >= items.Length)
                        ? null
                        : (ListItemImpl)items[value];
            }
        }

        /// <summary>
        /// Serialized so an inspector value is applied by OnEnable. The setter applies only actual
        /// changes.
        /// </summary>
        [Tooltip("combobox will update dropdown button interactable state according to this value")]
        [SerializeField]
        private bool interactable = true;
        /// <summary>
        /// value for <see cref="Selectable.interactable"/>
        /// </summary>
        public bool Interactable
        {
            get { return interactable; }
            set
            {
                if (interactable == value)
                {
                    return;
                }
                interactable = value;
                UpdateInteractableState();
            }
        }

        [SerializeField]
        private ListItemImpl selectedItem;


        /// <summary>
        /// Virtual so subclasses can bring their extra controls into line with Interactable.
        /// </summary>
        protected virtual void UpdateInteractableState()
        {
            if (DropDownButton != null)
            {
                DropDownButton.interactable = Interactable;
            }
        }

        protected virtual void OnDisable()
        {
            // Hides the popup so it does not stay open while the combo box is disabled.
            if (Window != null)
            {
                Window.gameObject.SetActive(false);
            }
        }

        protected virtual void OnEnable()
        {
            UpdateInteractableState();
        }
        


        protected virtual void Awake()
        {
            // All three references are resolved before any listener is attached. Each block below
            // checks for null, so a missing part only skips its wiring.
            this.UpdateComponentReference(ref DropDownButton, "DropDownButton");
            this.UpdateComponentReference(ref Window, "PopUpWindow");
            this.UpdateComponentReference(ref ListView, "ListView");

            if (ListView != null)
            {
                // Single selection matches UpdateSelectionFromList, which treats more than one
                // selected item as an error.
                ListView.AllowMultyplySelection = false;
                ListView.OnSelectionSetByUser.AddListener(OnListViewSelectionSetByUser);
                ListView.OnSelectionChanged.AddListener(OnSelectionChanged);
                ListView.ReCollectItems();
            }

            if (DropDownButton != null)
            {
                DropDownButton.onValueChanged.AddListener(OnDropDownButtonValueChanged);
            }

            if (Window != null)
            {
                Window.OnChangePopupState.AddListener(OnChangePopupState);
            }
        }

        protected virtual void OnDestroy()
        {
            if (ListView != null)
            {
                ListView.OnSelectionSetByUser.RemoveListener(OnListViewSelectionSetByUser);
                ListView.OnSelectionChanged.RemoveListener(OnSelectionChanged);
            }

            if (DropDownButton != null)
            {
                DropDownButton.onValueChanged.RemoveListener(OnDropDownButtonValueChanged);
            }

            if (Window != null)
            {
                Window.OnChangePopupState.RemoveListener(OnChangePopupState);
            }
        }

        /// <summary>
        /// True only while UpdateSelectionToList writes the list's selection. OnSelectionChanged
        /// ignores list events during that time.
        /// </summary>
        private bool lockSelectionChangedEvent;
        /// <summary>
        /// A shared zero-length array used to clear the list's selection.
        /// </summary>
        private static readonly ListItem[] EmptyList = new ListItem[0];

        private void UpdateSelectionToList()
        {
            if (ListView == null)
            {
                return;
            }
            lockSelectionChangedEvent = true;
            try {
                // The finally block clears the lock even if the list's setter throws.
                ListView.Selection = selectedItem == null ? EmptyList : new[] {selectedItem};
            } finally {
                lockSelectionChangedEvent = false;
            }
        }

        private void UpdateSelectionFromList()
        {
            // Zero selected items clears the selection. Several clear it and log a warning.
            // Exactly one is cast to ListItemImpl, and the explicit cast throws if it is another
            // ListItem type. Each outcome goes through the SelectedItem setter, which writes the
            // result back to the list under the lock.
            var items = ListView.Selection.ToArray();
            if (items.Length == 0) {
                SelectedItem = null;
            } else if (items.Length != 1) {
                SelectedItem = null;
                Debug.LogWarning(string.Format("{0} : Should be one element selection. Scene Path [{1}]", GetType().Name, gameObject.GetPathInScene()));
            } else {
                SelectedItem = (ListItemImpl)items[0];
            }
        }

        private void OnDropDownButtonValueChanged(bool isOn)
        {
            if (Window != null)
            {
                Window.gameObject.SetActive(isOn);
            }
        }

        private void OnChangePopupState(bool isOn)
        {
            if (DropDownButton != null)
            {
                // Keeps the toggle in step when the popup opens or closes by some other route.
                DropDownButton.isOn = isOn;
            }
            if (isOn)
            {
                // On opening, pushing the selection to the list is queued with
                // PendingLayoutManager. On closing, it is applied at once.
                PendingLayoutManager.AddRequest(UpdateSelectionToList);
            } else {
                UpdateSelectionToList();
            }
        }

        private void OnSelectionChanged()
        {
            if (lockSelectionChangedEvent)
            {
                return;
            }
            UpdateSelectionFromList();
        }

        private void OnListViewSelectionSetByUser(bool selectionHasChanged)
        {
            // The flag is not used. The selection is re-read in every case, and unchecking the
            // toggle hides the window through OnDropDownButtonValueChanged.
            UpdateSelectionFromList();
            
            if (DropDownButton != null)
            {
                DropDownButton.isOn = false;
            }
        }

        #region Helpers
        /// <summary>
        /// clear drop down list
        /// </summary>
        public void Clear()
        {
            if (ListView != null)
            {
                ListView.Clear();
            }
            else
            {
                Debug.LogWarning(string.Format("can't clear items in combobox [{0}]. list view is null",
                    gameObject.GetPathInScene()));                
            }
        }

        /// <summary>
        /// add new item to drop down list
        /// </summary>
        /// <param name="listItem"></param>
        public void AddItem(ListItem listItem)
        {
            if(ListView != null)
            {
                ListView.AddItem(listItem);
            }
            else
            {
                Debug.LogWarning(string.Format("can't add item to combobox [{0}]. list view is null",
                    gameObject.GetPathInScene()));
            }
        }

        /// <summary>
        /// add new item to drop down list
        /// can't add null object. interface <see cref="ListItem"/> should be implemented on game object
        /// </summary>
        /// <param name="listItem"></param>
        public void AddItem(GameObject listItem)
        {
            var impl = listItem.GetInterface<ListItem>();
            if(impl != null)
            {
                AddItem(impl);
            }
            else
            {
                Debug.LogWarning(string.Format("Can't add list item [{0}] to [{1}], interface [ListItem] not found",
                    listItem, GetType().Name));
            }
        }

        public void SelectNextItem()
        {
            var items = ListView.KnownItems.ToArray();

            // With nothing selected this moves to the last item, not the first. With 3 items:
            // none→2, 2→0, 0→1. On an empty list, -1 goes through the setter and leaves nothing
            // selected.
            var selectIndex = SelectedItemIndex;
            if (selectIndex == NothingSelected) {
                selectIndex = items.Length - 1;
            } else if((selectIndex += 1) >= items.Length) {
                selectIndex = 0;
            }
            SelectedItemIndex = selectIndex;
        }

        public void SelectPreviousItem()
        {
            var items = ListView.KnownItems.ToArray();

            // With nothing selected this moves to the first item, and from the first it wraps to
            // the last. On an empty list, index 0 is out of range, so nothing is selected.
            var selectIndex = SelectedItemIndex;
            if(selectIndex == NothingSelected)
            {
                selectIndex = 0;
            }
            else if((selectIndex -= 1) < 0)
            {
                selectIndex = items.Length - 1;
            }

            SelectedItemIndex = selectIndex;
        }

        public void SelectFirst()
        {
            var items = ListView.KnownItems.ToArray();
            // An empty list leaves the current selection untouched.
            if (items.Length > 0) {
                SelectedItemIndex = 0;
            }
        }

        #endregion
    }
}
