/*
 * Turns two-finger gestures from the multi-touch base into zoom events. The zoom is the current
 * finger distance divided by the distance at start, always reported around the midpoint fixed at
 * start. Begin reports zoom 0, moves report the zoom and its change since the previous move, and
 * end reports the last zoom with delta 0.
 */
using System;
using UnityEngine;
using Daltalia.ActionsSystem;
[NodePath("Events/Input System")]
[FriendlyName("Handle free touch Zoom")]
[ActionHandler]
public class uScript_HandleFreeTouchZoom : uScript_HandleMultiTouch {

    #region Events

    public event Action<object, TouchEventArgs> OnTouchBegin;
    public event Action<object, TouchEventArgs> OnTouchMove;
    public event Action<object, TouchEventArgs> OnTouchEnd;
    #endregion

    private Vector2 center;

    private float lastZoom;
    private float startDelta;

    protected override void OnEndPhase() {
        if (OnTouchEnd != null) OnTouchEnd(this, new TouchEventArgs(center, lastZoom, 0));
    }

    protected override void OnBeganPhase(Vector2 startPos0, Vector2 startPos1) {
        center = (startPos0 + startPos1) * 0.5f;
        startDelta = Vector2.Distance(startPos0, startPos1);
        lastZoom = 1.0f;

        if (OnTouchBegin != null) OnTouchBegin(this, new TouchEventArgs(center, 0, 0));
    }

    protected override void OnMovePhase(Vector2 pos0, Vector2 pos1) {
        var delta = Vector2.Distance(pos0, pos1);
        // For example, a start distance of 200 and a current distance of 300 give zoom 1.5, and
        // after a previous 1.2 the delta is 0.3. If both fingers began at one point, startDelta is
        // 0 and the float division gives Infinity or NaN.
        var zoom = delta / startDelta;

        if (OnTouchMove != null) OnTouchMove(this, new TouchEventArgs(center, zoom, zoom - lastZoom));

        lastZoom = zoom;
    }

    public class TouchEventArgs : EventArgs {
        private readonly Vector2 position;
        private readonly float zoom;
        private readonly float delta;

        public TouchEventArgs(Vector2 position, float zoom, float delta) {
            this.position = position;
            this.zoom = zoom;
            this.delta = delta;
        }

        [FriendlyName("Position", "Position of zoom")]
        public Vector2 Position {
            get { return position; }
        }

        [FriendlyName("Zoom", "Zoom")]
        public float Zoom {
            get { return zoom; }
        }

        [FriendlyName("Delta", "Delta zoom")]
        public float Delta {
            get { return delta; }
        }
    }

}
