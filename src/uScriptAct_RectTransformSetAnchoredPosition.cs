/*
 * Sets a RectTransform's anchoredPosition from a value given in screen pixels. The value is
 * rescaled to the rect size of the nearest parent Canvas when one exists, and used unchanged
 * otherwise.
 */
using System;
using UnityEngine;
using Daltalia.UI;
[NodePath("Actions/RectTransform")]
[FriendlyName("Set Anchored Position")]
public class uScriptAct_RectTransformSetAnchoredPosition : uScriptLogic {

    public
    bool
    Out {
        get {
            return true;
        }
    }

    public
    void
    SetAnchoredPosition(
        GameObject target,
        Vector2 anchoredPosition
        ) {
        var script = target.GetComponent<RectTransform>();

        if (!script) {
            Debug.LogError(string.Format("Object {0} must have component RectTransform", target.GetPathInScene()));
            return;
        }

        var canvas = target.GetComponentInParent<Canvas>();

        if (canvas != null) {
            RectTransform rt = canvas.transform as RectTransform;
            // Screen pixels become fractions of the screen, then canvas units. For example, on a
            // 1920x1080 screen with a 960x540 canvas rect, (480, 270) becomes (0.25, 0.25) and
            // then (240, 135).
            anchoredPosition = new Vector2(anchoredPosition.x / Screen.width, anchoredPosition.y / Screen.height);
            anchoredPosition.x *= rt.rect.width;
            anchoredPosition.y *= rt.rect.height;
        }

        script.anchoredPosition = anchoredPosition;
    }
}
