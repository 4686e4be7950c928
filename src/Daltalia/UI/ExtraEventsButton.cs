/*
 * Tracks a press in one flag. OnPointerDown sets it only for the left button on an interactable
 * button, and Update raises OnHold every frame while it is set. OnPointerUp clears it and raises
 * OnUp, while disabling clears it without OnUp.
 */
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Daltalia.UI
{
    /// <summary>
    /// Button that also raises OnDown on press, OnHold each frame while pressed and OnUp on release.
    /// </summary>
    public class ExtraEventsButton : Button
    {
        public UnityEvent OnDown = new UnityEvent();
        public UnityEvent OnHold = new UnityEvent();
        public UnityEvent OnUp = new UnityEvent();

        private bool pressed;

        public override void OnPointerDown(PointerEventData eventData)
        {
            base.OnPointerDown(eventData);
            if (eventData.button != PointerEventData.InputButton.Left || !IsInteractable())
                return;
            pressed = true;
            OnDown.Invoke();
        }

        public override void OnPointerUp(PointerEventData eventData)
        {
            base.OnPointerUp(eventData);
            // Releases of presses that never raised OnDown, such as right clicks, are ignored, so
            // OnUp fires only after an OnDown.
            if (!pressed)
                return;
            pressed = false;
            OnUp.Invoke();
        }

        private void Update()
        {
            if (pressed)
                OnHold.Invoke();
        }

        protected override void OnDisable()
        {
            pressed = false;
            base.OnDisable();
        }
    }
}
