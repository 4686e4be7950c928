/*
 * Follows a single finger through touch events delivered by the injected ActionsManager. The first
 * Began touch while idle becomes the tracked finger and raises OnTouchBegin with a zero delta.
 * Later events from that finger raise OnTouchEnd on Ended and OnTouchMove otherwise, each with the
 * movement since the last reported position. Touches from any other finger are ignored. Handling
 * is subscribed on enable and unsubscribed on disable.
 */
using System;
using UnityEngine;
using Daltalia.ActionsSystem;
using Daltalia.DependencyInjection;
[NodePath("Events/Input System")]
[FriendlyName("Handle free touch")]
[ActionHandler]
public class uScript_HandleFreeTouch : uScriptEventInject {

    #region Events

    public event Action<object, TouchEventArgs> OnTouchBegin;
    public event Action<object, TouchEventArgs> OnTouchMove;
    public event Action<object, TouchEventArgs> OnTouchEnd;
    #endregion

    private Vector2 lastPos;
    /// <summary>
    /// -1 means no finger is tracked; any other value is the FingerId being followed.
    /// </summary>
    private int fingerID = -1;

    private static Transform uGUIRoot;

    /// <summary>
    /// The reset lets a new touch start cleanly after re-enabling. Subscribe uses actionsManager
    /// without a check, so Inject must run before this.
    /// </summary>
    void OnEnable() {
        fingerID = -1;
        actionsManager.Subscribe(this);
    }

    void OnDisable() {
        if (actionsManager != null) {
            actionsManager.Unsubscribe(this);
        }
    }

    private Daltalia.ActionsSystem.ActionsManager actionsManager;

    [InjectMethod]
    void Inject(Daltalia.ActionsSystem.ActionsManager _actionsManager) {
        this.actionsManager = _actionsManager;

        // The root is static, so the name lookup, GUI_Mobile first and then GUI_Touch, runs only
        // while no instance has set it.
        if (uGUIRoot == null) {

            var uGUIGO = GameObject.Find("GUI_Mobile");
            if (uGUIGO == null)
                uGUIGO = GameObject.Find("GUI_Touch");

            if (uGUIGO) {
                uGUIRoot = uGUIGO.transform;
            }
        }
    }

    /// <summary>
    /// Destroying any instance clears the shared root, so the next injection looks it up again.
    /// </summary>
    void OnDestroy() {
        uGUIRoot = null;
    }

    [ActionHandler]
    public void OnToucheEvent(Daltalia.Input.Touches.Touch touch) {
        // Only a Began touch starts tracking; moves from an untracked finger are dropped.
        if (fingerID == -1) {
            if (touch.Phase == Daltalia.Input.Touches.Phase.Began) {
                fingerID = touch.FingerId;
                lastPos = touch.Position;
                if (OnTouchBegin != null)
                    OnTouchBegin(this, new TouchEventArgs(touch.Position, Vector2.zero));
            }
        }
        else {
            if (touch.FingerId == fingerID) {
                if (touch.Phase == Daltalia.Input.Touches.Phase.Ended) {
                    if (OnTouchEnd != null)
                        OnTouchEnd(this, new TouchEventArgs(touch.Position, touch.Position - lastPos));
                    fingerID = -1;
                }
                else {
                    if (OnTouchMove != null)
                        OnTouchMove(this, new TouchEventArgs(touch.Position, touch.Position - lastPos));
                    lastPos = touch.Position;
                }
            }
        }
    }

    public class TouchEventArgs : EventArgs {
        private readonly Vector2 position;
        private readonly Vector2 delta;

        public TouchEventArgs(Vector2 position, Vector2 delta) {
            this.position = position;
            this.delta = delta;
        }

        [FriendlyName("Position", "Position of touch")]
        public Vector2 Position {
            get { return position; }
        }

        [FriendlyName("Delta", "Delta move of touch")]
        public Vector2 Delta {
            get { return delta; }
        }
    }

}
