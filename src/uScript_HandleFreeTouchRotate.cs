/*
 * Turns two-finger gestures from the multi-touch base into rotation events. The angle of the line
 * from finger 0 to finger 1 is taken in radians and accumulated by the shortest signed step, so it
 * does not jump when crossing ±180°. Move events report, in degrees, the total turn since start
 * and the change since the last move, around a pivot point.
 */
using System;
using UnityEngine;
using Daltalia.ActionsSystem;
[NodePath("Events/Input System")]
[FriendlyName("Handle free touch Rotate")]
[ActionHandler]
public class uScript_HandleFreeTouchRotate : uScript_HandleMultiTouch {

    #region Events

    public event Action<object, TouchEventArgs> OnTouchBegin;
    public event Action<object, TouchEventArgs> OnTouchMove;
    public event Action<object, TouchEventArgs> OnTouchEnd;
    #endregion

    private float lastRotation;
    private float startRotation;

    private Vector2 lastPos0;
    private Vector2 lastPos1;

    protected override void OnEndPhase() {
        // The end event reports lastRotation, the absolute accumulated angle, rather than the
        // offset from start that move events carry, with delta 0.
        if (OnTouchEnd != null) OnTouchEnd(this, new TouchEventArgs((lastPos0 + lastPos1) * 0.5f, lastRotation, 0));
    }

    protected override void OnBeganPhase(Vector2 startPos0, Vector2 startPos1) {
        lastPos0 = startPos0;
        lastPos1 = startPos1;

        var startCenter = (startPos0 + startPos1) * 0.5f;
        startRotation = lastRotation = CalcAngle(startPos0, startPos1);
        if (OnTouchBegin != null) OnTouchBegin(this, new TouchEventArgs(startCenter, 0f, 0f));
    }

    protected override void OnMovePhase(Vector2 pos0, Vector2 pos1) {
        // Adds the shortest signed difference to the previous angle. For example, from 179° with a
        // new raw angle of -179°, DeltaAngle gives 2, so the rotation becomes 181° instead of
        // jumping.
        var currRotation = lastRotation + Mathf.DeltaAngle(lastRotation * Mathf.Rad2Deg, CalcAngle(pos0, pos1) * Mathf.Rad2Deg) * Mathf.Deg2Rad;

        // If finger 0 did not move since the last event it is the pivot; otherwise finger 1 if it
        // did not move; otherwise the midpoint.
        var center = pos0 == lastPos0
            ? pos0
            : pos1 == lastPos1 ? pos1 : (pos0 + pos1) * 0.5f;

        if (OnTouchMove != null) OnTouchMove(this, new TouchEventArgs(center, currRotation - startRotation, currRotation - lastRotation));

        lastPos0 = pos0;
        lastPos1 = pos1;
        lastRotation = currRotation;
    }

    private static float CalcAngle(Vector2 pos0, Vector2 pos1) {
        var diff = pos1 - pos0;
        // Coincident fingers give a zero difference, and Atan2(0, 0) yields 0.
        diff.Normalize();
        var angle = Mathf.Atan2(diff.y, diff.x);

        return angle;
    }

    public class TouchEventArgs : EventArgs {
        private readonly Vector2 point;
        private readonly float angle;
        private readonly float delta;

        public TouchEventArgs(Vector2 point, float angle, float delta) {
            this.point = point;
            // Stored values are converted from radians to degrees here, so both properties read in
            // degrees.
            this.angle = angle * Mathf.Rad2Deg;
            this.delta = delta * Mathf.Rad2Deg;
        }

        [FriendlyName("Point", "Point of rotation")]
        public Vector2 Point {
            get { return point; }
        }

        [FriendlyName("Angle", "Angle")]
        public float Angle {
            get { return angle; }
        }

        [FriendlyName("Delta", "Delta angle")]
        public float Delta {
            get { return delta; }
        }
    }

}
