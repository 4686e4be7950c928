/*
 * Selectable list entry that finds the ListViewInternal on its parent GameObject, registers with
 * it, and reports enable and disable transitions and pointer clicks to it. Awake and parent
 * changes re-resolve the owner through the AttachedTo setter, which detaches from the previous
 * list before attaching to the new one. Selection is set only through the ListItemInternal
 * interface and drives the sprite swap and OnSelectedChanged. OnDestroy records the name before
 * detaching, so later lookups stay detached.
 */
using System;
using Daltalia.UI;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Daltalia.UI
{
    /// <summary>
    /// List element. 
    /// Was started as selectable object of not only list
    /// </summary>
    [AddComponentMenu("UI/SelectionListItem", 30)]
    public class ListItemImpl : Selectable, IPointerClickHandler, ListItemInternal
    {
        [Serializable]
        public class SelectedChangedEvent : UnityEvent<bool> { }
        [Serializable]
        public class ClickEvent : UnityEvent { }

        public Sprite SelectedImage;
        public Sprite UnSelectedImage;

        public SelectedChangedEvent OnSelectedChanged = new SelectedChangedEvent();
        public ClickEvent OnClick = new ClickEvent();

        private ListViewInternal attachedTo;

        [SerializeField]
        private bool selected;

        /// <summary>
        /// Non-null only after OnDestroy. It holds the captured name and marks the item as dead for
        /// Name, ToString and parent lookup.
        /// </summary>
        private string containsNameIfDead;
        private enum NotificationEnableChangeState
        {
            NotNotified,
            Enabled,
            Disabled,
        }

        /// <summary>
        /// Remembers the last notification sent, so a list hears one EnableItem or DisableItem per
        /// transition; it starts as NotNotified.
        /// </summary>
        private NotificationEnableChangeState enableChangeState;
        private void SetEnableChangeState(NotificationEnableChangeState enableChangeState)
        {
            if (this.enableChangeState == enableChangeState)
                return;
            // Without an owner the state is not recorded, so the next attach still sends a fresh
            // notification.
            if (AttachedTo == null)
            {
                return;
            }
            this.enableChangeState = enableChangeState;
            switch (enableChangeState)
            {
                case NotificationEnableChangeState.Disabled:
                    AttachedTo.DisableItem(this);
                    break;
                case NotificationEnableChangeState.Enabled:
                    AttachedTo.EnableItem(this);
                    break;
            }
        }

        public string Name
        {
            // A destroyed item reports an empty name.
            get { return containsNameIfDead == null ? gameObject.name : string.Empty; }
        }

        public bool Selected
        {
            get
            {
                return selected;
            }
        }

        void ListItemInternal.SetSelected(bool selected)
        {
            // Repeated calls with the same value raise no event.
            if (this.selected == selected)
                return;

            this.selected = selected;
            UpdateSelectionImage();
            OnSelectedChanged.Invoke(Selected);
        }

        private ListViewInternal AttachedTo
        {
            get { return attachedTo; }
            set
            {
                if (attachedTo == value)
                    return;

                // The old list is told Disabled before DeattachItem, while the item is still
                // registered with it.
                if (attachedTo != null)
                {
                    SetEnableChangeState(NotificationEnableChangeState.Disabled);
                    attachedTo.DeattachItem(this);
                }
                attachedTo = value;
                if (attachedTo != null)
                {
                    attachedTo.AttachItem(this);
                    // If the item is inactive and the state is already Disabled, no second
                    // notification goes out.
                    SetEnableChangeState(gameObject.activeInHierarchy ?
                        NotificationEnableChangeState.Enabled : NotificationEnableChangeState.Disabled);
                }
            }
        }

        public override string ToString()
        {
            if (containsNameIfDead != null)
                return string.Format("DEAD {0}-{1}", base.ToString(), containsNameIfDead);
            return string.Format("{0}-{1}", base.ToString(), gameObject.name);
        }


        public virtual void OnPointerClick(PointerEventData eventData)
        {
            // Clicks on an inactive or non-interactable item are ignored entirely. An unattached
            // item still fires OnClick after logging the error.
            if (!IsActive() || !IsInteractable())
            {
                return;
            }

            if (AttachedTo != null)
            {
                AttachedTo.AcceptListItemClick(eventData, this);
            }
            else
            {
                Debug.LogError(string.Format("Can't handle Click. ListItem not attached to ListView [{0}]",
                    gameObject.GetPathInScene()));
            }

            // invoke custom
            OnClick.Invoke();
        }

        #region MonoBehaviour
        protected override void OnTransformParentChanged()
        {
            base.OnTransformParentChanged();
            UpdateParentListReference();
        }

        /// <summary>Awake</summary>
        protected override void Awake()
        {
            base.Awake();
            UpdateParentListReference();
        }

        /// <summary>OnDestroy</summary>
        protected override void OnDestroy()
        {
            // Set before clearing the owner, so a parent-change callback during teardown keeps the
            // item detached.
            containsNameIfDead = gameObject.name;
            AttachedTo = null;

            base.OnDestroy();
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            // Enabling notifies the owner and re-applies the sprite for the current selection.
            SetEnableChangeState(NotificationEnableChangeState.Enabled);
            UpdateSelectionImage();
        }

        /// <summary>OnDisable</summary>
        protected override void OnDisable()
        {
            SetEnableChangeState(NotificationEnableChangeState.Disabled);
            base.OnDisable();
        }

        #endregion

        #region Private methods
        // change item image
        private void UpdateSelectionImage()
        {
            // The sprite is swapped only when an image and both sprites are assigned.
            if (image != null && SelectedImage != null && UnSelectedImage != null)
            {
                image.sprite = selected ? SelectedImage : UnSelectedImage;
            }
        }

        // way 1. do search on every updateParent.
        private void UpdateParentListReference()
        {
            if (containsNameIfDead != null || transform.parent == null)
            {
                AttachedTo = null;
                return;
            }

            var newParent = transform.parent.gameObject.GetInterface<ListViewInternal>(true);

            AttachedTo = newParent;

            // The missing owner is reported only when the item is active in the hierarchy.
            if (AttachedTo == null && gameObject.activeInHierarchy)
            {
                UnityEngine.Debug.LogError(string.Format("Attempt to activate {0} outside of list. can't find [SelectionListInternal] in parent. Scene Path [{1}]",
                    GetType().Name, gameObject.GetPathInScene()));
            }

        }
        #endregion
    }
}
