/*
 * Makes a UI image act as a press-and-hold button for mouse and touch input delivered by the
 * injected InputSystem. A press inside the RectTransform swaps in highlightedSprite and fires
 * OnDown. Later events from the same finger or left button fire OnHold, and the release restores
 * normalSprite and fires OnUp. Touch tracks one finger at a time through fingerID, and a second
 * subscription through LowLevelTouchHook also forwards that finger's release.
 */
using UnityEngine;
using UnityEngine.Events;
using Daltalia.Input;
using static Daltalia.Input.Mouse;
using static Daltalia.Input.Touches;
using Daltalia.DependencyInjection;

namespace Daltalia.UI
{
    public class TouchButton : MonoBehaviourInject, Input.Mouse.EventTarget, Input.Touches.EventTarget
    {
        [Inject]
        Input.InputSystem inputSystem;

        bool buttonHold = false;
        UnityEngine.UI.Image image;
        public Sprite normalSprite;
        public Sprite highlightedSprite;
        /// <summary>
        /// Set by SetOnDown and cleared by SetOnUp whichever input pressed the button, so it gates
        /// the mouse hold and up cases.
        /// </summary>
        bool onMouseDown = false;
        bool onTouchBegin = false;
        /// <summary>
        /// -1 means no finger owns the button; otherwise only that finger's events are handled.
        /// </summary>
        int fingerID = -1;

        public UnityEvent OnDown = new UnityEvent();
        public UnityEvent OnUp = new UnityEvent();
        public UnityEvent OnHold = new UnityEvent();

        LowLevelTouchHook lowLevelTouchHook = new LowLevelTouchHook();

        protected override void Awake()
        {
            base.Awake();
            image = GetComponent<UnityEngine.UI.Image>();
        }

        void OnEnable()
        {
            // Clears press state on every enable so a press interrupted by disabling does not
            // carry over.
            fingerID = -1;
            onTouchBegin = false;
            onMouseDown = false;
            inputSystem.Subscribe(this as Input.Mouse.EventTarget);
            inputSystem.Subscribe(this as Input.Touches.EventTarget);

            lowLevelTouchHook.OnTouchEvent += OnlowLevelTouchHook;
            inputSystem.Subscribe(lowLevelTouchHook);
        }

        void OnDisable()
        {
            inputSystem.Unsubscribe(this as Input.Mouse.EventTarget);
            inputSystem.Unsubscribe(this as Input.Touches.EventTarget);

            lowLevelTouchHook.OnTouchEvent -= OnlowLevelTouchHook;
            inputSystem.Unsubscribe(lowLevelTouchHook);
        }

        void OnlowLevelTouchHook(Input.Touches.Event ev)
        {
            // Only the owned finger's release is passed on; if the regular path already handled
            // it, fingerID is -1 and HandleEvent returns because the phase is not Began.
            if (ev.Touch.Phase == Phase.Ended && fingerID == ev.Touch.FingerId)
            {
                Input.Touches.Event ev2 = new Input.Touches.Event(ev.Touch);
                HandleEvent(ev2);
            }
        }

        public void HandleEvent(Input.Touches.Event ev)
        {
            if (onMouseDown && ev.Touch.Phase == Phase.Began)
            {
                Debug.LogWarning("Mouse down already!");
            }

            // Only a Began touch inside the rectangle takes ownership, so a finger that slides
            // onto the button never presses it.
            if (fingerID == -1)
            {
                if (ev.Touch.Phase != Phase.Began)
                    return;

                if (!IsIntersect(ev.Touch.Position)) // этот фингер не попал в эту кнопку
                    return;

                fingerID = ev.Touch.FingerId;
                SetOnDown();
                onTouchBegin = true;
            }
            else if (ev.Touch.FingerId == fingerID)
            {
                // Any non-Ended phase of the owning finger counts as holding, so OnHold fires for
                // each such event.
                if (ev.Touch.Phase == Phase.Ended)
                {
                    SetOnUp();
                    fingerID = -1;
                    onTouchBegin = false;
                    ev.MarkHandled();
                }
                else
                {
                    SetOnHold();
                }
            }

            // Runs after the branches, so it covers the Began that just claimed the finger and
            // every hold event; after a release fingerID is already -1, which is why the release
            // branch marks the event itself.
            if (ev.Touch.FingerId == fingerID)
            {
                // Помечаем все запросы этого touch события как обработанные. Это исключит вызовы этого эвента на компонентах, аттачнутых к тому же объекту.
                ev.MarkHandled();
            }
        }

        /// <summary>
        /// No camera is passed, which RectTransformUtility treats as a screen-space overlay canvas.
        /// </summary>
        bool IsIntersect(Vector2 mousePos)
        {
            return RectTransformUtility.RectangleContainsScreenPoint(GetComponent<UnityEngine.RectTransform>(), mousePos);
        }

        public void HandleEvent(Input.Mouse.Event ev)
        {
            if (onTouchBegin)
                return;

            switch (ev.EventType)
            {
                case Input.Mouse.EventType.MouseButtonDown:
                    // Only the left button presses, and only inside the rectangle; hold and
                    // release do no hit test, so releasing outside still fires OnUp.
                    if (!onMouseDown)
                    {
                        if ((ev.EventFromButton & Button.Left) != 0)
                        {
                            if(IsIntersect(ev.Position))
                            {
                                Debug.Log("Mouse SetOnDown");
                                SetOnDown();
                            }                              
                        }
                    }                    
                    break;

                case Input.Mouse.EventType.MouseButtonHold:
                    if (onMouseDown)
                    {
                        if ((ev.EventFromButton & Button.Left) != 0)
                        {
                            Debug.Log("Mouse SetOnHold");
                            SetOnHold();
                        }
                    }                    
                    break;

                case Input.Mouse.EventType.MouseButtonUp:
                    if (onMouseDown) {
                        if ((ev.EventFromButton & Button.Left) != 0)
                        {
                            Debug.Log("Mouse SetOnUp");
                            SetOnUp();
                        }
                    }                   
                    break;
            }
        }

        void SetOnDown()
        {
            onMouseDown = true;
            image.sprite = highlightedSprite;
            OnDown.Invoke();
        }

        void SetOnUp()
        {
            onMouseDown = false;
            image.sprite = normalSprite;
            OnUp.Invoke();
        }

        void SetOnHold()
        {
            OnHold.Invoke();
        }
    }
}
