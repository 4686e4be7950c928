/*
 * Tracks up to two finger IDs from touch events and keeps their latest positions for subclasses.
 * Once both slots are filled, handled becomes true and OnBeganPhase receives the start positions.
 * After that each event calls OnMovePhase with the current pair. An Ended event for either tracked
 * finger calls OnEndPhase if a gesture was running, then frees that slot and clears handled.
 */
using System;
using UnityEngine;
using Daltalia.ActionsSystem;
using Daltalia.DependencyInjection;
public class uScript_HandleMultiTouch : uScriptEventInject {

    private Vector2 pos0;
    private Vector2 pos1;

    private bool handled;

    private int fingerID0 = -1;
    private int fingerID1 = -1;

    private Daltalia.ActionsSystem.ActionsManager actionsManager;

    [InjectMethod]
    void Inject(Daltalia.ActionsSystem.ActionsManager _actionsManager) {
        this.actionsManager = _actionsManager;
    }

    void OnEnable() {
        fingerID0 = fingerID1 = -1;
        handled = false;
        actionsManager.Subscribe(this);
    }

    void OnDisable() {
        actionsManager.Unsubscribe(this);
    }

    protected virtual void OnEndPhase() { }
    protected virtual void OnBeganPhase(Vector2 startPos0, Vector2 startPos1) { }
    protected virtual void OnMovePhase(Vector2 pos0, Vector2 pos1) { }

    [ActionHandler]
    public void OnToucheEvent(Daltalia.Input.Touches.Touch touch) {
        // The Ended branches do not return; because handled is cleared first, the tail check then
        // skips OnMovePhase.
        if (touch.FingerId == fingerID0) {
            if (touch.Phase == Daltalia.Input.Touches.Phase.Ended) {
                if (handled)
                    OnEndPhase();

                fingerID0 = -1;
                handled = false;
            }
            else {
                pos0 = touch.Position;
            }
        }
        else if (touch.FingerId == fingerID1) {
            if (touch.Phase == Daltalia.Input.Touches.Phase.Ended) {
                if (handled)
                    OnEndPhase();

                fingerID1 = -1;
                handled = false;
            }
            else {
                pos1 = touch.Position;
            }
        }
        else if (!handled && touch.Phase == Daltalia.Input.Touches.Phase.Began) {
            if (fingerID0 == -1) {
                fingerID0 = touch.FingerId;
                pos0 = touch.Position;
            }
            else if (fingerID1 == -1) {
                fingerID1 = touch.FingerId;
                pos1 = touch.Position;
            }

            handled = fingerID0 != -1 && fingerID1 != -1;

            if (handled) {
                OnBeganPhase(pos0, pos1);
                return;
            }
        }

        // Reached by position updates and also by events from any untracked finger during a
        // gesture, which then call OnMovePhase with unchanged positions.
        if (handled) {
            OnMovePhase(pos0, pos1);
        }
    }

}
