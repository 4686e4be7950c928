/*
 * Turns mouse clicks and finger taps into ClickAction calls on the RayCastable under the pointer.
 * OnEnable subscribes to either mouse or touch events, and OnDisable undoes the same choice: touch
 * is used when the device supports it and the app is not running on WebGL. A press raycasts
 * through the active camera. When an action is running and the direct hit does not match it,
 * nearby points are probed, so a slightly missed tap still reaches the expected part or arrow. A
 * mouse press clicks at once, while a touch clicks on release only if it passes the finger, match,
 * time and distance checks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Daltalia.Cameras;
using Daltalia.DependencyInjection;
using Daltalia.Input;
using static Daltalia.Input.Mouse;
using static Daltalia.Input.Touches;
using Daltalia.UI;
using UnityEngine;
using Talrevan.StateSystem;
using Talrevan.StateSystem.UI;

public class RayCastController : MonoBehaviourInject, Daltalia.Input.Mouse.EventTarget, Daltalia.Input.Touches.EventTarget
{
    [Inject] readonly InputSystem inputSystem;
    [Inject] readonly CameraManager cameraManager;

    bool debugDraw;
    Vector2 mousePos;
    Vector2 pressPosition;
    float pressTime;
    /// <summary>
    /// Converts centimetres to inches, and multiplying by Screen.dpi then gives pixels: 0.15 cm at
    /// 320 dpi is 0.15 × 320 × 0.393701 ≈ 18.9 px.
    /// </summary>
    const float CmToInchConversionMult = 0.393701f;
    float traceHintSizeCm = 0.15f;
    /// <summary>
    /// Seconds allowed between touch down and touch up, measured with realtimeSinceStartup so that
    /// Time.timeScale does not stretch it.
    /// </summary>
    public float maxTimeForAccept = 0.7f; // 0 to disable
    /// <summary>
    /// Finger travel allowed between down and up, converted to pixels at release: 1 cm at 320 dpi
    /// is about 126 px.
    /// </summary>
    public float maxFingerMoveForAcceptCm = 1f; // 0 to disable

    string downDebugTraceText = string.Empty;
    string upDebugTraceText = string.Empty;

    /// <summary>
    /// Hit found when the tracked touch began; at release, a hit that matches this one is accepted
    /// even when no action is running.
    /// </summary>
    RayCastable raycastableForDownEvent;

    class TouchData
    {
        public Vector2 downPos;
        public int fingerId;
        public Vector2 upPos;
        public bool gotUpPos;
    }
    /// <summary>
    /// Filled only while debugDraw is on, and every new press clears it, so it holds just the
    /// latest touch for the overlay.
    /// </summary>
    List<TouchData> touchesHistory = new List<TouchData>();

    /// <summary>
    /// FingerId of the touch that began most recently, and only that finger's release can trigger a
    /// click; -1 until the first touch.
    /// </summary>
    int nFingerId = -1;

    bool IsTouchMode() { return Input.touchSupported && Application.platform != RuntimePlatform.WebGLPlayer; }

    void OnEnable()
    {
        if (!IsTouchMode())
        {
            inputSystem.Subscribe((Daltalia.Input.Mouse.EventTarget)this);
        }
        else
        {
            inputSystem.Subscribe((Daltalia.Input.Touches.EventTarget)this);
        }
    }

    void OnDisable()
    {
        if (!IsTouchMode())
        {
            inputSystem.Unsubscribe((Daltalia.Input.Mouse.EventTarget)this);
        }
        else
        {
            inputSystem.Unsubscribe((Daltalia.Input.Touches.EventTarget)this);
        }
    }

    void Update()
    {

    }

    RayCastable FindRaycastableAtPositionImpl( Vector2 pos, Camera cameraComponent )
    {
        var ray = cameraComponent.ScreenPointToRay(pos);
        // RaycastAll returns hits in no set order, so they are sorted nearest first before the
        // first visible one is picked.
        var hits = Physics.RaycastAll(ray).OrderBy(h => h.distance).ToList();
        foreach (var h in hits)
        {
            var rend = h.transform.GetComponent<Renderer>();
            // Colliders whose renderer is disabled, such as hidden parts, are skipped; objects
            // without a Renderer count as visible.
            if (rend != null && !rend.enabled)
            {
                continue;
            }

            var raycastableComponent = h.transform.GetComponent<RayCastable>();
            // Returns the RayCastable of the first visible hit even when it is null, so a visible
            // collider without one blocks anything behind it.
            return raycastableComponent;
        }

        return null;
    }

    string GetTraceResultDebugText( Vector2 pos )
    {
        var cameraComponent = GetActiveCameraComponent();
        if (cameraComponent != null)
        {
            var ray = cameraComponent.ScreenPointToRay(pos);
            var hits = Physics.RaycastAll(ray).OrderBy(h => h.distance).ToList();

            var debugText = string.Format(" count {0}, at pos {1}:{2}, camera [{3}]\r\n", hits.Count, pos.x, pos.y, cameraComponent.gameObject.GetPathInScene());
            foreach (var h in hits)
            {
                debugText += string.Format("{0} {1}\r\n", h.distance, h.transform.gameObject.GetPathInScene() );
            }

            return debugText;
        }
        else
        {
            Debug.LogError("Current camera component is null");
            return string.Empty;
        }
    }

    void OnGUI()
    {
        if (!debugDraw) return;

        // Marker half-length in pixels, computed the same way as the probe radius in
        // FindRaycastableAtPosition.
        float sz = traceHintSizeCm * Screen.dpi * CmToInchConversionMult;

        foreach (var touch in touchesHistory)
        {
            GUI.backgroundColor = Color.red;
            // GUI y runs downward, so Screen.height - y flips the screen point; a red bar 1 px
            // wide and 2*sz tall marks where the press began.
            GUI.Box(new Rect(new Vector2(touch.downPos.x, Screen.height - touch.downPos.y - sz), new Vector2(1, sz * 2)), string.Empty); // |

            if (touch.gotUpPos)
            {
                GUI.backgroundColor = Color.green;
                GUI.Box(new Rect(new Vector2(touch.upPos.x - sz, Screen.height - touch.upPos.y), new Vector2(sz * 2, 1)), string.Empty); // -
            }
        }

        var str = string.Format("current:{0}, down:{1}\r\n\r\nup:{2}",
            GetTraceResultDebugText(mousePos),
            downDebugTraceText, upDebugTraceText);

        GUI.Box(new Rect(5, 5, 800, 200), str);
    }

    /// <summary>
    /// True when rc is the action itself or one of its forward or backward arrows; a null on either
    /// side gives false.
    /// </summary>
    static bool ValidateHit(BasicAction act, RayCastable rc)
    {
        if (act == null || rc == null)
        {
            return false;
        }

        if (act == rc)
        {
            return true;
        }

        var arrow = rc as Arrow;
        if (arrow != null)
        {
            if( act.ForwardArrow.Contains(arrow) || act.BackwardArrow.Contains(arrow) ) 
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Symmetric form: if either argument is a BasicAction, the other is checked against it;
    /// otherwise only identity counts.
    /// </summary>
    static bool ValidateHit( RayCastable a, RayCastable b )
    {
        // check if a or b matches

        if (a == null || b == null)
        {
            return false;
        }

        if (a == b)
        {
            return true;
        }

        var act = a as BasicAction;
        if (act != null)
        {
            return ValidateHit(act, b);
        }
        else
        {
            act = b as BasicAction;
            if(act != null)
            {
                return ValidateHit(act, a);
            }
        }

        return false;
    }

    Camera GetActiveCameraComponent()
    {
        // Priority is the UIHelper MovementCamera when it is enabled and active, then Camera.main,
        // then the Camera found on the camera manager's active camera.
        var cameraComponent = Camera.main;

         var uiHelper = UIHelper.Instance;
         if (uiHelper != null && uiHelper.MovementCamera != null && uiHelper.MovementCamera.enabled && uiHelper.MovementCamera.gameObject.activeInHierarchy)
            return uiHelper.MovementCamera;

        if (cameraComponent == null)
        {
            var curCamera = cameraManager.ActiveCamera;
            if (curCamera != null)
            {
                cameraComponent = curCamera.FindComponent<Camera>();
			}
        }
        return cameraComponent;
    }

    RayCastable FindRaycastableAtPosition(Vector2 pos)
    {
        var cameraComponent = GetActiveCameraComponent();
        if (cameraComponent == null)
        {
            Debug.LogError("null camera component");
            return null;
        }

        var ast = ActionStarter.Instance;
        var currentAction =  ( ast != null ) ? ast.CurrentAction : null;

        // Probe radius in pixels, e.g. about 18.9 px for 0.15 cm at 320 dpi.
        float traceHintSizeInch = traceHintSizeCm * Screen.dpi * CmToInchConversionMult;

        var result = FindRaycastableAtPositionImpl(pos, cameraComponent);

        // With no action running, the direct hit is final, even when it is null.
        if (currentAction == null)
        {
            return result;
        }

        if (ValidateHit(currentAction, result))
        {
            return result;
        }

        // Vertical sweep in 1 px steps from y-h up to just under y+h, e.g. h = 18.9 gives 38 rays
        // from y-18.9 to y+18.1; the first hit that matches the current action wins.
        for (int cur = 0; cur < traceHintSizeInch * 2; cur++)
        {
            var tresult = FindRaycastableAtPositionImpl(new Vector2(pos.x, pos.y + cur - traceHintSizeInch), cameraComponent);
            if (ValidateHit(currentAction, tresult))
            {
                return tresult;
            }
        }

        // Horizontal sweep along x, reached only when the vertical sweep found nothing that
        // matches.
        for (int cur = 0; cur < traceHintSizeInch * 2; cur++)
        {
            var tresult = FindRaycastableAtPositionImpl(new Vector2(pos.x + cur - traceHintSizeInch, pos.y), cameraComponent);
            if (ValidateHit(currentAction, tresult))
            {
                return tresult;
            }
        }

        // No probe matched, so fall back to the direct hit, which may be a part unrelated to the
        // current action.
        if (result != null)
        {
            return result;
        }

        return null;
    }

    public void HandleEvent(Daltalia.Input.Mouse.Event ev)
    {
        // Kept so the debug overlay can trace what is under the cursor right now.
        mousePos = ev.Position;

        if (ev.EventType == Daltalia.Input.Mouse.EventType.MouseButtonDown)
        {
            if (debugDraw)
            {
                while (touchesHistory.Count > 0)
                {
                    touchesHistory.RemoveAt(0);
                }
                touchesHistory.Add(new TouchData() { downPos = ev.Position });
            }

            if (debugDraw)
            {
                downDebugTraceText = GetTraceResultDebugText(ev.Position);
            }

            // Only the left button clicks, and it clicks on press with no time or distance check;
            // the event is marked handled only when something was hit.
            if (ev.EventFromButton == Button.Left)
            {
                var raycastableComponent = FindRaycastableAtPosition(ev.Position);
                if (raycastableComponent != null)
                {
                    raycastableComponent.ClickAction();
                    ev.MarkHandled();
                }
            }
        }
        else if (ev.EventType == Daltalia.Input.Mouse.EventType.MouseButtonUp)
        {
            if (debugDraw)
            {
                upDebugTraceText = GetTraceResultDebugText(ev.Position);
            }
        }
    }


    public void HandleEvent(Daltalia.Input.Touches.Event ev)
    {
        mousePos = ev.Touch.Position;
                
        if (ev.Touch.Phase == Phase.Began)
        {
            if (debugDraw)
            {
                downDebugTraceText = GetTraceResultDebugText(ev.Touch.Position);

                while (touchesHistory.Count > 0)
                {
                    touchesHistory.RemoveAt(0);
                }
                touchesHistory.Add(new TouchData() { downPos = ev.Touch.Position, fingerId = ev.Touch.FingerId });
            }

            // Press state read later by the release checks for finger, time and distance.
            pressPosition = ev.Touch.Position;
            pressTime = Time.realtimeSinceStartup;
            nFingerId = ev.Touch.FingerId;

            raycastableForDownEvent = FindRaycastableAtPosition( ev.Touch.Position );
            // A touch that begins never clicks; returning here keeps the release logic below from
            // running.
            return;
        }

        if (ev.Touch.Phase == Phase.Ended)
        {
            if (debugDraw)
            {
                upDebugTraceText = GetTraceResultDebugText(ev.Touch.Position);
            }
                        
            if (debugDraw)
            {
                foreach (var touch in touchesHistory)
                {
                    if (touch.fingerId == ev.Touch.FingerId)
                    {
                        touch.upPos = ev.Touch.Position;
                        touch.gotUpPos = true;
                        break;
                    }
                }
            }

            // When a different finger ends, the tracked press stays in place for its own finger.
            if (nFingerId != ev.Touch.FingerId)
            {
                return;
            }

            var raycastableComponent = this.FindRaycastableAtPosition(ev.Touch.Position);
            if (raycastableComponent == null)
            {
                return;
            }

            var ast = ActionStarter.Instance;
            var currentAction = (ast != null) ? ast.CurrentAction : null;

            // Any one of three tests lets the tap through: the release hit matches the current
            // action, the press hit matches the current action, or the release hit matches the
            // press hit. With no action running, a tap must therefore end on the part it started on.
            if ( !ValidateHit(currentAction, raycastableComponent) && !ValidateHit(currentAction, raycastableForDownEvent) && !ValidateHit(raycastableComponent, raycastableForDownEvent) )
            {
                return;
            }

            //  if max time exceeded, do nothing
            if (maxTimeForAccept > 0 && (Time.realtimeSinceStartup - pressTime) > maxTimeForAccept)
            {
                return;
            }

            //  if max screen distance moved, do nothing
            if (maxFingerMoveForAcceptCm > 0 && Vector2.Distance(pressPosition, ev.Touch.Position) > maxFingerMoveForAcceptCm * Screen.dpi * CmToInchConversionMult)
            {
                return;
            }

            // The click happens only on release, after every check has passed.
            raycastableComponent.ClickAction();
            return;
        }
    }
}
