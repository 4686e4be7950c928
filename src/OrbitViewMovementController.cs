/*
 * Drives an orbit camera from touch gestures and action-system calls, and has a handler for
 * middle-button mouse moves. Each touch event goes through HandleEvent. ProcessData updates the
 * per-finger records in touches. Once the delay since the last mode change has passed,
 * AutodetectAction picks a control mode from the finger count and dead zones. ProcessActions then
 * applies the current mode to the touches listed in usedTouches. Setting ControlMode clears
 * usedTouches, rebases their start positions and captures the baselines that move and zoom later
 * measure against, so SetControlMode must set the mode before it fills usedTouches.
 */
using System.Collections.Generic;
using System.Linq;
using Daltalia;
using Daltalia.ActionsSystem;
using Daltalia.Cameras;
using Daltalia.DependencyInjection;
using Daltalia.Input;
using static Daltalia.Input.Mouse;
using static Daltalia.Input.Touches;
using UnityEngine;
using Event = Daltalia.Input.Mouse.Event;
using Daltalia.UI;
using Screen = UnityEngine.Screen;

[ActionHandler]
public class OrbitViewMovementController : MonoBehaviourInject, Mouse.EventTarget, Touches.EventTarget
{
    /// <summary>
    /// Idle means no gesture. MoveAndZoom is used when separateMoveAndZoom is off, and applies pan
    /// and pinch together from the same two fingers.
    /// </summary>
    private enum CameraControlMode
    {
        Idle,
        Move,
        Zoom,
        Rotate,
        MoveAndZoom,
    }

    /// <summary>
    /// Scales MoveHandle's offset, on top of the fixed factor of 7 and the frame time.
    /// </summary>
    public float KeyboardSensivity = 1f;

    /// <summary>
    /// Rotation action value per centimetre of finger travel; ProcessRotate multiplies the
    /// converted travel by it.
    /// </summary>
    public float rotationSpeedPerCm = 12.5f;
    /// <summary>
    /// Scales both two-finger pan in ProcessMoveImpl and the target shift applied when a pinch hits
    /// a distance limit.
    /// </summary>
    public float movementSpeed = 1f;
    private float zoomSpeed = 0.3f;

    /// <summary>
    /// Looked up with System.Type.GetType on each rotation step, so the name must resolve from this
    /// assembly unless it is assembly-qualified; the two action names below are looked up on that
    /// type.
    /// </summary>
    public string actionsReceiverTypeName = "Daltalia.Cameras.OrbitViewCameraMechanicImplementation";
    public string actionRotateLeftRightName = "RotateLeftRight";
    public string actionRotateUpDownName = "RotateUpDown";

    /// <summary>
    /// Dead zone when zoom is not handled(need to distinguish with rotation)
    /// </summary>
    public float zoomDeadZone_Cm = 0.1f;

    /// <summary>
    /// Dead zone when zoom is not handled(need to distinguish with rotation)
    /// </summary>
    public float zoomDeadZoneEachFingerCm = 0.1f;

    /// <summary>
    /// Travel a single finger must exceed from its start before Rotate starts; it is converted to
    /// pixels with the average DPI.
    /// </summary>
    public float rotateDeadZoneCm = 0.01f;

    /// <summary>
    /// Dead zone when move is not handled(need to distinguish with rotation)
    /// </summary>
    public float moveDeadZoneCm = 0.1f;

    /// <summary>
    /// Dead zone when move is not handled(need to distinguish with rotation)
    /// </summary>
    public float moveDeadZoneEachFingerCm = 0.1f;

    /// <summary>
    /// While Move or Zoom is active and re-detection is allowed, the active gesture's magnitude is
    /// multiplied by this, so the other gesture must be clearly larger to take over.
    /// </summary>
    public float currentActionWeightMult = 3f;

    /// <summary>
    /// Seconds after any mode change during which HandleEvent skips autodetection and keeps the
    /// current mode.
    /// </summary>
    public float timeBetweenActionChangeAndAutodetect = 0.3f;

    /// <summary>
    /// Turns pinch centimetres into camera distance; it is weighted by 0.5 at MinDistance, rising
    /// to 1.5 at MaxDistance.
    /// </summary>
    public float zoomDistanceDependentMult = 8f;

    /// <summary>
    /// Divides the target shift used when a pinch pushes past MinDistance or MaxDistance.
    /// </summary>
    public float zoomLimitMoveSpeedMult = 8f;

    /// <summary>
    /// When false, two or more fingers always enter MoveAndZoom instead of choosing between Move
    /// and Zoom.
    /// </summary>
    public bool separateMoveAndZoom = true;

    /// <summary>
    /// Path passed to GameObject.Find; colliders and renderers under it set the pan depth in
    /// InitMove.
    /// </summary>
    public string WeaponSceneLocation = "SceneRoot/Art/Weapon";

    /// <summary>
    /// Picks InitMove's fallback when no collider is found: the renderer bounds centre if true,
    /// otherwise a plane through the nearest bounds point.
    /// </summary>
    private bool moveUseBoundsMidIfTraceFail = true;

    /// <summary>
    /// Subscribed in OnEnable, so ended touches can be inspected separately from this controller's
    /// own touch subscription.
    /// </summary>
    private LowLevelTouchHook lowLevelTouchHook = new LowLevelTouchHook();

    [Inject]
    private readonly InputSystem inputSystem;

    [Inject]
    private readonly ActionsManager actionManager;


    private OrbitViewCamera orbitViewCamera;



    /// <summary>
    /// Its axes set the direction of the mouse and keyboard-action target shifts.
    /// </summary>
    private GameObject RotationCheck = null;

    /// <summary>
    /// Tracked fingers keyed by finger id; a record is created on Began or on first sighting and
    /// removed on Ended.
    /// </summary>
    private Dictionary<int, TouchParameters> touches = new Dictionary<int, TouchParameters>();
    /// <summary>
    /// Reverse map from the touch records driving the current mode to their finger ids;
    /// SetControlMode fills it and every real mode change clears it.
    /// </summary>
    private Dictionary<TouchParameters, int> usedTouches = new Dictionary<TouchParameters, int>();

    /// <summary>
    /// Pan baseline captured by InitMove: the pixel midpoint of the two fingers, the camera target
    /// and the world depth of the drag plane.
    /// </summary>
    private Vector2 startMoveMidPosition = new Vector2();
    private Vector3 startMoveCameraTarget = new Vector3();
    private float startMoveTargetDistance = 1;

    /// <summary>
    /// Pinch baseline from InitZoom: camera distance and finger spread at start, plus the spread
    /// seen on the previous zoom step.
    /// </summary>
    private float startZoomDistance = 1;
    private float startZoomFingerDistance = 1;
    private float lastZoomFingerDistance = 1;

    /// <summary>
    /// When false, a pinch in which one finger's distance to the midpoint stays unchanged is not
    /// detected as zoom.
    /// </summary>
    private bool isSingleFingerZoomAllowed = false;

    /// <summary>
    /// Equals 1/2.54; multiplied by DPI to turn centimetre dead zones into pixels.
    /// </summary>
    private const float CmToInchConversionMult = 0.393701f;
    private const float InchToCM = 2.54f;

    private GameObject targetPrefab = null;
    private GameObject targetObject = null;

    /// <summary>
    /// realtimeSinceStartup of the last effective ControlMode change; HandleEvent reads it to delay
    /// autodetection.
    /// </summary>
    private float lastModeChangeTime = 0;

    private CameraControlMode controlMode = CameraControlMode.Idle;

    /// <summary>
    /// Needs an OrbitViewCamera on the same object and at least one entry in ChildrenAsList for
    /// RotationCheck.
    /// </summary>
    private void Start()
    {
        orbitViewCamera = GetComponent<OrbitViewCamera>();
        RotationCheck = transform.ChildrenAsList()[0].gameObject;
    }
    private void OnEnable()
    {
        // Registers as a touch target; the cast is needed because the class is both a mouse and a
        // touch target.
        inputSystem.Subscribe((Touches.EventTarget)this);
        actionManager.Subscribe(this);

        // The handler is attached before the hook is subscribed, and OnDisable undoes both in
        // reverse order.
        lowLevelTouchHook.OnTouchEvent += OnlowLevelTouchHook;
        inputSystem.Subscribe(lowLevelTouchHook);
    }

    private void OnDisable()
    {
        inputSystem.Unsubscribe(lowLevelTouchHook);
        lowLevelTouchHook.OnTouchEvent -= OnlowLevelTouchHook;

        inputSystem.Unsubscribe((Touches.EventTarget)this);
        actionManager.Unsubscribe(this);
    }

    private bool IsBlockedByUI()
    {
        if (Screen.lockCursor)
            return false;

        // Otherwise raycasts against all UI raycasters at the mouse position; any hit counts as
        // blocking.
        var ev = UnityEngine.EventSystems.EventSystem.current;
        var results = new List<UnityEngine.EventSystems.RaycastResult>();
        var ped = new UnityEngine.EventSystems.PointerEventData(ev);
        ped.position = Input.mousePosition;

        ev.RaycastAll(ped, results);

        return results.Count > 0;
    }


    private void OnlowLevelTouchHook(Touches.Event ev)
    {
        // Only ended touches over UI are re-sent, as a fresh event copy, to the touch handler, so
        // the finger is still dropped from touches and any gesture using it returns to Idle.
        if (ev.Touch.Phase == Phase.Ended && IsBlockedByUI())
        {
            Touches.Event ev2 = new Touches.Event(ev.Touch);
            HandleEvent(ev2);
        }
    }

    public void HandleEvent(Event ev)
    {
        // Each middle-button move event shifts the target by a fixed step: half a unit against
        // RotationCheck's up axis and a quarter along its right axis, however far the mouse moved.
        if (ev.EventType == Mouse.EventType.MouseMove && ev.PressedButtons == Button.Mid)
        {
            Vector3 offset2 = new Vector3(0, 0.25f, -0.5f);
            Vector3 tmp = Vector3.zero;
            tmp = RotationCheck.transform.up * offset2.z + RotationCheck.transform.right * offset2.y;
            Vector3 diff = orbitViewCamera.Target + tmp;
            orbitViewCamera.Target = diff;
            ev.MarkHandled();
        }
    }


    [Inject]
    private readonly ActionsManager actionsManager;


    public void CallActionWithFloatParam(string typeName, string actionName, float value)
    {
        // The type and action are resolved on every call; a missing type or action logs an error
        // and the value is dropped.
        System.Type type = System.Type.GetType(typeName);
        if (type == null)
        {
            Debug.LogError(string.Format("Type [{0}] not found, while looking for action [{1}]", typeName, actionName));
            return;
        }
        DaltaliaAction action = actionsManager.FindAction(type, actionName);
        if (action == null)
        {
            Debug.LogError(string.Format("Action [{0}] inside type [{1}] not found", actionName, typeName));
            return;
        }
        action.Invoke(value);
    }

    public bool allowActionRedetection = false;

    /// <summary>
    /// Loaded from Resources on first access and cached; a failed load is tried again on the next
    /// access.
    /// </summary>
    GameObject TargetPrefab
    {
        get
        {
            if (targetPrefab == null)
                targetPrefab = Resources.Load<GameObject>("OrbitViewTarget");
            return targetPrefab;
        }
    }
    /// <summary>
    /// Instantiates the marker once; Update then keeps it on the camera target.
    /// </summary>
    GameObject TargetObject
    {
        get
        {
            if (targetObject == null)
            {
                var p = TargetPrefab;
                if (p != null)
                    targetObject = Instantiate(p) as GameObject;
            }
            return targetObject;
        }
    }

    private CameraControlMode ControlMode
    {
        get { return controlMode; }
        set
        {
            // Assigning the same mode again is ignored, so it neither clears usedTouches nor
            // resets lastModeChangeTime.
            if (controlMode == value) return;

            // Rebases the previous gesture's touches, so detection and rotation deltas start from
            // the switch point rather than from finger-down.
            foreach (var t in usedTouches)
            {
                var tp = t.Key;
                tp.LastProcessedPosition = tp.StartPosition = tp.Position;
            }
            usedTouches.Clear();

            controlMode = value;

            // The move and zoom baselines read the first two entries of touches, so these modes
            // need two tracked fingers; SetControlMode checks this before assigning.
            switch (controlMode)
            {
                case CameraControlMode.Zoom:
                    InitZoom();
                    break;
                case CameraControlMode.Move:
                    InitMove();
                    break;
                case CameraControlMode.MoveAndZoom:
                    InitMove();
                    InitZoom();
                    break;
            }

            lastModeChangeTime = Time.realtimeSinceStartup;
        }
    }

    private void InitZoom()
    {
        // Precondition: at least two tracked fingers. Rebases the pinch, so later spread changes
        // are measured from the current camera distance.
        var t = touches.Values.ToList();
        startZoomDistance = orbitViewCamera.CameraMechanic.Distance;
        startZoomFingerDistance = Vector2.Distance(t[0].Position, t[1].Position);
        lastZoomFingerDistance = startZoomFingerDistance;
    }

    private GameObject WeaponFolder
    {
        get
        {
            // While the path is not found, the lookup is repeated on each access and logs every
            // time.
            if (weaponFolder == null)
            {
                weaponFolder = GameObject.Find(WeaponSceneLocation);
                if (weaponFolder == null)
                    Debug.LogError(string.Format("Scene path not foound. [{0}]", WeaponSceneLocation));
            }
            return weaponFolder;
        }
    }

    private static bool TransformHasParent(Transform a, Transform b)
    {
        // Returns true when b is a itself or any ancestor of a.
        for (var p = a; p != null; p = p.parent)
            if (p == b) return true;
        return false;
    }

    private Bounds GetBoundsForMeshRenderers(GameObject obj)
    {
        var mrs = obj.GetComponentsInChildren<MeshRenderer>();
        // Starts from a zero-size box at the world origin, so the origin is always inside the
        // result; with no renderers the result stays that box.
        var result = new Bounds();
        foreach (var mr in mrs)
            result.Encapsulate(mr.bounds);
        return result;
    }

    private bool GetNearestPoint(GameObject targetGo, Vector3 targetPoint, out Vector3 closestPoint)
    {
        // Uses each collider's axis-aligned bounds, not its surface, and keeps the nearest point;
        // returns false with a zero point when there are no colliders.
        var obj = targetGo.GetComponentsInChildren<Collider>();
        closestPoint = Vector3.zero;
        var result = false;
        foreach (var c in obj)
        {
            var p = c.ClosestPointOnBounds(targetPoint);
            // The first collider is always taken; later ones replace it only if strictly closer.
            if (!result || Vector3.Distance(closestPoint, targetPoint) > Vector3.Distance(p, targetPoint))
            {
                closestPoint = p;
                result = true;
            }
        }
        return result;
    }
    private void InitMove()
    {
        // Estimates the drag plane's depth, trying in turn the nearest raycast hit under
        // WeaponFolder, the nearest collider bounds point, and then the renderer bounds.
        var t = touches.Values.ToList();
        startMoveMidPosition = (t[0].Position + t[1].Position) * 0.5f;
        startMoveCameraTarget = orbitViewCamera.Target;
        var cam = orbitViewCamera.CameraMechanic;
        // Stays the depth if WeaponFolder is missing, because the early return below skips every
        // other estimate and also the 0.01 floor.
        startMoveTargetDistance = cam.Distance;
        var camera = orbitViewCamera.FindComponent<Camera>();
        Ray r = camera.ScreenPointToRay(startMoveMidPosition);

        // Sorted nearest first, so the first hit under WeaponFolder is the closest one.
        var hits = Physics.RaycastAll(r).OrderBy(h => h.distance).ToList();
        RaycastHit? weaponHit = null;

        var baseGo = WeaponFolder;
        if (baseGo == null)
        {
            Debug.LogError("Moving parameters will be incorrect");
            return;
        }
        foreach (var hit in hits)
        {
            if (TransformHasParent(hit.transform, baseGo.transform))
            {
                weaponHit = hit;
                break;
            }
        }
        if (weaponHit != null)
        {
            startMoveTargetDistance = weaponHit.Value.distance;
            // Clamped to the camera's range; for example a hit at 0.3 with MinDistance 0.5 gives
            // 0.5.
            if (startMoveTargetDistance < cam.MinDistance)
                startMoveTargetDistance = cam.MinDistance;
            if (startMoveTargetDistance > cam.MaxDistance)
                startMoveTargetDistance = cam.MaxDistance;
        }
        else
        {
            Vector3 closestPoint;
            // With no weapon hit under the fingers, the distance from the camera to the nearest
            // collider bounds point is used.
            if (GetNearestPoint(baseGo, camera.transform.position, out closestPoint))
            {
                startMoveTargetDistance = Vector3.Distance(closestPoint, camera.transform.position);
            }
            else
            {
                var bounds = GetBoundsForMeshRenderers(baseGo);
                if (moveUseBoundsMidIfTraceFail)
                    startMoveTargetDistance = Vector3.Distance(bounds.center, camera.transform.position);
                else
                {
                    // Builds a plane through the nearest bounds point with the camera's right axis
                    // as normal; the ray's distance to it is the depth, or the bounds centre
                    // distance when the ray misses.
                    var pointIntend = bounds.ClosestPoint(camera.transform.position);
                    var plane = new Plane(camera.transform.right, pointIntend);
                    float distToPlane;
                    if (plane.Raycast(r, out distToPlane))
                    {
                        startMoveTargetDistance = distToPlane;
                    }
                    else
                    {
                        startMoveTargetDistance = Vector3.Distance(bounds.center, camera.transform.position);
                        Debug.LogWarning("Move distance can be incorrect");
                    }
                }
            }
        }

        // Keeps the depth positive for the ScreenToWorldPoint calls in ProcessMoveImpl.
        if (startMoveTargetDistance <= 0.01f)
            startMoveTargetDistance = 0.01f;
    }

    private TouchParameters GetTouch(int id)
    {
        TouchParameters res;
        // Get-or-create, so a Moved or Stationary event for an unseen finger still gets a record.
        if (!touches.TryGetValue(id, out res))
        {
            res = new TouchParameters();
            touches[id] = res;
        }
        return res;
    }

    Vector2 screenDPI = Vector2.zero;
    GameObject weaponFolder;

    Vector2 ScreenDPI
    {
        get
        {
            // Cached after the first positive result; while x is not positive, the lookup runs
            // again on every access.
            if (screenDPI.x <= 0)
            {
                try
                {
                    // Reads per-axis DPI from the Android display metrics through the Java bridge;
                    // an axis reporting zero or less falls back to Screen.dpi.
                    var unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                    var currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
                    var metrics = new AndroidJavaObject("android.util.DisplayMetrics");
                    currentActivity
                        .Call<AndroidJavaObject>("getWindowManager")
                        .Call<AndroidJavaObject>("getDefaultDisplay")
                        .Call("getMetrics", metrics);
                    screenDPI.x = metrics.Get<float>("xdpi");
                    screenDPI.y = metrics.Get<float>("ydpi");
                    if (screenDPI.x <= 0)
                        screenDPI.x = Screen.dpi;
                    if (screenDPI.y <= 0)
                        screenDPI.y = Screen.dpi;

                }
                catch (System.Exception ex)
                {
                    // If any Java call throws, both axes use Screen.dpi and the error is logged.
                    screenDPI.x = Screen.dpi;
                    screenDPI.y = Screen.dpi;
                    Debug.LogError(string.Format("Can't get extended dpi information, using default. {0}", ex.Message));
                }
            }
            return screenDPI;
        }
    }

    float ScreenDPIAverage
    {
        // Used where a distance has no single axis, such as finger spread and the rotate and zoom
        // dead zones.
        get { return (ScreenDPI.x + ScreenDPI.y) * 0.5f; }
    }

    private void ProcessMoveImpl(Vector2 moveDeltaPixels)
    {
        var camera = orbitViewCamera.FindComponent<Camera>();
        Vector2 rawScreenSize = new Vector2(Screen.width, Screen.height);
        // Projects screen corners at the drag depth, so xOffset - origin spans the visible width
        // in world space at that depth.
        var origin = camera.ScreenToWorldPoint(new Vector3(0, 0, startMoveTargetDistance));
        var xOffset = camera.ScreenToWorldPoint(new Vector3(rawScreenSize.x, 0, startMoveTargetDistance));
        var yOffset = camera.ScreenToWorldPoint(new Vector3(0, rawScreenSize.y, startMoveTargetDistance));
        Vector2 pixelK = new Vector2(Vector2.Distance(origin, xOffset), Vector2.Distance(origin, yOffset));
        // Baseline plus that span times the fraction of the screen dragged. For example, a 250
        // pixel delta on a 1000 pixel wide screen moves the target a quarter of the visible width,
        // times movementSpeed. Repeated calls do not accumulate.
        orbitViewCamera.Target = startMoveCameraTarget + (xOffset - origin) * (moveDeltaPixels.x / Screen.width * movementSpeed) + (yOffset - origin) * (moveDeltaPixels.y / Screen.height * movementSpeed);
    }

    private void ProcessMove(TouchParameters[] usedTouchesArray)
    {
        Vector2 curMid = (usedTouchesArray[0].Position + usedTouchesArray[1].Position) * 0.5f;
        // Start minus current, so the target moves against the fingers' screen motion; this is the
        // total delta since the baseline, not the last step.
        Vector2 delta = startMoveMidPosition - curMid;
        if (Mathf.Approximately(delta.x, 0) && Mathf.Approximately(delta.y, 0))
            return;
        ProcessMoveImpl(delta);
    }

    private void ProcessZoom(TouchParameters[] usedTouchesArray)
    {
        var cam = orbitViewCamera.CameraMechanic;

        float dist = Vector2.Distance(usedTouchesArray[0].Position, usedTouchesArray[1].Position);
        float fingerDeltaPixels = dist - startZoomFingerDistance;
        // Normalized camera distance: 0 at MinDistance and 1 at MaxDistance.
        float curDistPercent = (cam.Distance - cam.MinDistance) / (cam.MaxDistance - cam.MinDistance);

        // Converts pixels to centimetres (px / DPI * 2.54), then weights by 0.5 to 1.5 times
        // zoomDistanceDependentMult, so zoom is faster when the camera is far. At 254 DPI a 100
        // pixel spread is 1 cm; at MinDistance with the default 8 this gives 4, so spreading the
        // fingers lowers the distance by 4.
        float cmDelta = fingerDeltaPixels / ScreenDPIAverage * InchToCM * ((0.5f + curDistPercent) * zoomDistanceDependentMult);

        float targetDist = startZoomDistance - cmDelta;
        // Past either limit the distance is left unchanged. Instead the target slides along the
        // camera's forward axis by the spread change since the last step, and InitZoom rebases the
        // pinch on the current distance and spread.
        if (targetDist < cam.MinDistance)
        {
            var camera = orbitViewCamera.FindComponent<Camera>();
            float dist2 = dist - lastZoomFingerDistance;
            float cmDelta2 = dist2 / ScreenDPIAverage * InchToCM * ((0.5f + curDistPercent) * zoomDistanceDependentMult);
            orbitViewCamera.Target += camera.transform.forward * cmDelta2 / zoomLimitMoveSpeedMult * movementSpeed;
            InitZoom();
        }
        else if (targetDist > cam.MaxDistance)
        {
            var camera = orbitViewCamera.FindComponent<Camera>();
            float dist2 = dist - lastZoomFingerDistance;
            float cmDelta2 = dist2 / ScreenDPIAverage * InchToCM * ((0.5f + curDistPercent) * zoomDistanceDependentMult);
            orbitViewCamera.Target += camera.transform.forward * cmDelta2 / zoomLimitMoveSpeedMult * movementSpeed;
            InitZoom();
        }
        else
        {
            cam.Distance = targetDist;
        }

        // Stored after any InitZoom, so the next limit step uses only that event's spread change.
        lastZoomFingerDistance = dist;
    }

    private void ProcessRotate(TouchParameters[] usedTouchesArray)
    {
        // Only the first used touch drives rotation, and its delta is measured from the last
        // processed position.
        Vector2 posDelta = usedTouchesArray[0].Position - usedTouchesArray[0].LastProcessedPosition;
        usedTouchesArray[0].LastProcessedPosition = usedTouchesArray[0].Position;
        // Converts with per-axis DPI to centimetres, then multiplies by rotationSpeedPerCm; for
        // example 100 px at 254 DPI is 1 cm, giving 12.5 with the default.
        var posDeltaCentimeters = new Vector2(posDelta.x / ScreenDPI.x, posDelta.y / ScreenDPI.y) * InchToCM * rotationSpeedPerCm;
        // An action is invoked only for an axis with nonzero travel.
        if (!Mathf.Approximately(posDeltaCentimeters.x, 0))
            CallActionWithFloatParam(actionsReceiverTypeName, actionRotateLeftRightName, posDeltaCentimeters.x);
        if (!Mathf.Approximately(posDeltaCentimeters.y, 0))
            CallActionWithFloatParam(actionsReceiverTypeName, actionRotateUpDownName, posDeltaCentimeters.y);

    }
    private void Update()
    {
        // The marker exists only once TargetObject has been read.
        if (targetObject != null && orbitViewCamera != null)
        {
            targetObject.transform.position = orbitViewCamera.Target;
        }
    }

    private void ProcessActions()
    {
        // Move and Zoom index two used touches and Rotate indexes one; SetControlMode supplies
        // that many before these modes are set.
        if (ControlMode != CameraControlMode.Idle)
        {
            var usedTouchesArray = usedTouches.Keys.ToArray();
            switch (ControlMode)
            {
                case CameraControlMode.Rotate:
                    ProcessRotate(usedTouchesArray);
                    break;
                case CameraControlMode.Move:
                    ProcessMove(usedTouchesArray);
                    break;
                case CameraControlMode.Zoom:
                    ProcessZoom(usedTouchesArray);
                    break;
                case CameraControlMode.MoveAndZoom:
                    ProcessMove(usedTouchesArray);
                    ProcessZoom(usedTouchesArray);
                    break;
            }
        }
    }

    private bool AutodetectAction2OrMoreFingers(Touches.Event ev)
    {
        // Compares pan and pinch for the first two fingers. Move magnitude is the larger axis
        // travel of their midpoint since the start positions; zoom magnitude is the change in
        // their spread. Centimetre dead zones become pixels as cm * 0.393701 * DPI, so 0.1 cm at
        // 254 DPI is about 10 px.
        var t = touches.Values.ToList();
        Vector2 moveStart = (t[0].StartPosition + t[1].StartPosition) * 0.5f;
        Vector2 moveCur = (t[0].Position + t[1].Position) * 0.5f;
        Vector2 moveDelta = moveCur - moveStart;
        Vector2 moveDeltaDeadZone = new Vector2(moveDeadZoneCm * CmToInchConversionMult * ScreenDPI.x, moveDeadZoneCm * CmToInchConversionMult * ScreenDPI.y);
        Vector2 moveDeltaEachFingerDeadZoneImpl = new Vector2(moveDeadZoneEachFingerCm * CmToInchConversionMult * ScreenDPI.x, moveDeadZoneEachFingerCm * CmToInchConversionMult * ScreenDPI.y);

        float zoomStart = Vector2.Distance(t[0].StartPosition, t[1].StartPosition);
        float zoomCur = Vector2.Distance(t[0].Position, t[1].Position);
        float zoomDelta = zoomCur - zoomStart;
        float zoomDeltaDeadZone = zoomDeadZone_Cm * CmToInchConversionMult * ScreenDPIAverage;
        float zoomDeltaEachFingerDeadZoneImpl = zoomDeadZoneEachFingerCm * CmToInchConversionMult * ScreenDPIAverage;

        float moveAbsMax = Mathf.Max(Mathf.Abs(moveDelta.x), Mathf.Abs(moveDelta.y));
        float zoomAbsMax = Mathf.Abs(zoomDelta);

        // With re-detection off, an active Move or Zoom is kept. With it on, the active gesture's
        // magnitude is raised to at least its dead zone and multiplied by currentActionWeightMult;
        // for example, a 10 px move becomes 30, which zoom must exceed to win.
        switch (ControlMode)
        {
            case CameraControlMode.Move:
                if (!allowActionRedetection)
                    return false;
                var maxDz = Mathf.Max(moveDeltaDeadZone.x, moveDeltaDeadZone.y);
                if (moveAbsMax < maxDz)
                    moveAbsMax = maxDz;
                moveAbsMax *= currentActionWeightMult;
                break;
            case CameraControlMode.Zoom:
                if (!allowActionRedetection)
                    return false;
                if (zoomAbsMax < zoomDeltaDeadZone)
                    zoomAbsMax = zoomDeltaDeadZone;
                zoomAbsMax *= currentActionWeightMult;
                break;
        }

        // Per-finger travel since the last processed position, which two-finger modes set only at
        // finger-down or on a mode change.
        var tp0Delta = t[0].Position - t[0].LastProcessedPosition;
        var tp1Delta = t[1].Position - t[1].LastProcessedPosition;
        var tp0DeltaSum = Mathf.Abs(tp0Delta.x) + Mathf.Abs(tp0Delta.y);
        var tp1DeltaSum = Mathf.Abs(tp1Delta.x) + Mathf.Abs(tp1Delta.y);

        // A tie goes to Zoom.
        switch (moveAbsMax > zoomAbsMax ? CameraControlMode.Move : CameraControlMode.Zoom)
        {
            case CameraControlMode.Zoom:
                if (Mathf.Approximately(zoomDeltaDeadZone, 0) || Mathf.Abs(zoomDelta) > zoomDeltaDeadZone)
                {
                    // Each finger's distance to the midpoint must change in the same direction,
                    // both growing or both shrinking. If either distance is unchanged, the pinch
                    // is rejected unless single-finger zoom is allowed.
                    var z0st = Vector2.Distance(moveStart, t[0].StartPosition);
                    var z1st = Vector2.Distance(moveStart, t[1].StartPosition);
                    var z0cur = Vector2.Distance(moveCur, t[0].Position);
                    var z1cur = Vector2.Distance(moveCur, t[1].Position);
                    if (!Mathf.Approximately(z0cur - z0st, 0) && !Mathf.Approximately(z1cur - z1st, 0))
                    {
                        if (Mathf.Sign(z0cur - z0st) != Mathf.Sign(z1cur - z1st))
                        {
                            break;
                        }
                    }
                    else if (!isSingleFingerZoomAllowed)
                    {
                        break;
                    }

                    // Each finger's (dx + dy) / 2 must reach the per-finger dead zone; opposite x
                    // and y motion cancels out in this sum.
                    if (!Mathf.Approximately(zoomDeltaEachFingerDeadZoneImpl, 0) && ((Mathf.Abs(tp0Delta.x + tp0Delta.y) * 0.5f < zoomDeltaEachFingerDeadZoneImpl) || (Mathf.Abs(tp1Delta.x + tp1Delta.y) * 0.5f < zoomDeltaEachFingerDeadZoneImpl)))
                    {
                        break;
                    }

                    SetControlMode(CameraControlMode.Zoom, 2);
                    return true;
                }
                break;
            case CameraControlMode.Move:
                // The midpoint must pass the dead zone on at least one axis.
                if (!(Mathf.Abs(moveDelta.x) > moveDeltaDeadZone.x || Mathf.Abs(moveDelta.y) > moveDeltaDeadZone.y))
                {
                    break;
                }

                // Both fingers must move the same way on each axis; Mathf.Sign treats zero as
                // positive.
                if (Mathf.Sign(tp0Delta.x) != Mathf.Sign(tp1Delta.x) || Mathf.Sign(tp0Delta.y) != Mathf.Sign(tp1Delta.y))
                {
                    break;
                }

                // The per-finger dead zone checks the first finger against the x zone and the
                // second against the y zone.
                if (!Mathf.Approximately(moveDeltaEachFingerDeadZoneImpl.x, 0) && Mathf.Abs(tp0Delta.x + tp0Delta.y) * 0.5f < moveDeltaEachFingerDeadZoneImpl.x)
                    break;

                if (!Mathf.Approximately(moveDeltaEachFingerDeadZoneImpl.y, 0) && Mathf.Abs(tp1Delta.x + tp1Delta.y) * 0.5f < moveDeltaEachFingerDeadZoneImpl.y)
                    break;

                // Each finger's travel must be at least half of the larger one's; sums of 40 and
                // 15 give a threshold of 20, so 15 rejects Move.
                float tpDeltaAvg = Mathf.Max(tp0DeltaSum, tp1DeltaSum) * 0.5f;
                if (tp0DeltaSum < tpDeltaAvg || tp1DeltaSum < tpDeltaAvg)
                {
                    break;
                }

                SetControlMode(CameraControlMode.Move, 2);
                return true;
        }
        return false;
    }

    private void AutodetectAction(Touches.Event ev)
    {
        switch (touches.Count)
        {
            case 0:
                ControlMode = CameraControlMode.Idle;
                break;
            case 1:
                // An active rotation continues while one finger stays down.
                if (ControlMode == CameraControlMode.Rotate) break;
                if (ControlMode != CameraControlMode.Idle)
                {
                    // A finger left over from a two-finger mode returns to Idle. This restarts the
                    // delay, so Rotate can be chosen only after
                    // timeBetweenActionChangeAndAutodetect.
                    ControlMode = CameraControlMode.Idle;
                }
                else
                {
                    var t = touches.Values.ToList();
                    float rotateDist = Vector2.Distance(t[0].StartPosition, t[0].Position);
                    // Dead zone in pixels; the default 0.01 cm at 254 DPI is about 1 px.
                    float rotateDeadZone = rotateDeadZoneCm * CmToInchConversionMult * ScreenDPIAverage;
                    if (rotateDist < rotateDeadZone)
                    {
                        ControlMode = CameraControlMode.Idle;
                    }
                    else
                    {
                        SetControlMode(CameraControlMode.Rotate, 1);
                    }
                }
                break;
            default:
                if (separateMoveAndZoom)
                    AutodetectAction2OrMoreFingers(ev);
                else
                    SetControlMode(CameraControlMode.MoveAndZoom, 2);
                break;
        }
    }

    private void SetControlMode(CameraControlMode controlMode, int usePoints)
    {
        // Needs at least usePoints tracked fingers; otherwise the mode drops to Idle.
        if (usePoints > touches.Count)
        {
            Debug.LogError(string.Format("Cant switch to [{0}], cause of points count lesser that expected", controlMode));
            ControlMode = CameraControlMode.Idle;
            return;
        }

        // Must come before filling usedTouches, because a real mode change clears it. When the
        // mode is unchanged, the same first entries are written again and overwrite by key.
        ControlMode = controlMode;
        foreach (var touch in touches)
        {
            // Marks the first usePoints entries of touches in enumeration order.
            if (--usePoints < 0)
                break;
            usedTouches[touch.Value] = touch.Key;
        }

    }

    private void ProcessData(Touches.Event ev)
    {
        switch (ev.Touch.Phase)
        {
            case Phase.Began:
                // Any new finger returns to Idle; if a gesture was active, this also restarts the
                // autodetect delay.
                ControlMode = CameraControlMode.Idle;
                {
                    var t = GetTouch(ev.Touch.FingerId);
                    // All positions start at the contact point, so the new finger's deltas begin
                    // at zero.
                    t.PrevPosition = t.StartPosition = t.LastProcessedPosition = t.Position = ev.Touch.Position;
                }
                break;
            case Phase.Moved:
                {
                    var t = GetTouch(ev.Touch.FingerId);
                    // StartPosition and LastProcessedPosition are left alone, so detection and
                    // rotation keep measuring from their own baselines.
                    t.PrevPosition = t.Position;
                    t.Position = ev.Touch.Position;
                }
                break;
            case Phase.Stationary:
                {
                    var t = GetTouch(ev.Touch.FingerId);
                    t.PrevPosition = t.Position;
                    t.Position = ev.Touch.Position;
                }
                break;
            case Phase.Ended:
                TouchParameters p;
                if (!touches.TryGetValue(ev.Touch.FingerId, out p))
                {
                    Debug.LogError(string.Format("Can't find touch id {0}", ev.Touch.FingerId));
                }
                else
                {
                    // Lifting a finger that drives the current mode ends that mode.
                    touches.Remove(ev.Touch.FingerId);
                    if (usedTouches.Remove(p))
                    {
                        ControlMode = CameraControlMode.Idle;
                    }
                    ev.MarkHandled();
                }
                break;
        }

        // Events from fingers in the current gesture are marked handled.
        if (usedTouches.ContainsValue(ev.Touch.FingerId))
        {
            ev.MarkHandled();
        }
    }

    public void HandleEvent(Touches.Event ev)
    {
        ProcessData(ev);
        // Realtime clock, so the delay holds regardless of the time scale.
        if ((Time.realtimeSinceStartup - lastModeChangeTime) > timeBetweenActionChangeAndAutodetect)
            AutodetectAction(ev);
        ProcessActions();
    }


    [ActionHandler]
    public void MoveVertical(float value)
    {
        // Positive values move the target along RotationCheck's forward axis, via the x component
        // in MoveHandle.
        Vector3 moveVec = Vector3.right * value;
        MoveHandle(moveVec);
    }
    
    [ActionHandler]
    public void MoveHorizontal(float value)
    {
        // Positive values move the target along RotationCheck's right axis, via the y component in
        // MoveHandle.
        Vector3 moveVec = Vector3.up * value;
        MoveHandle(moveVec);
    }
    
    private void MoveHandle(Vector3 moveVec)
    {
        // Scales by frame time and a fixed 7, so a value of 1 held for 0.02 s moves 0.14 units
        // times KeyboardSensivity; the z part is ignored.
        moveVec *= Time.deltaTime;
        moveVec *= 7f;
        Vector3 tmp = Vector3.zero;
        tmp = RotationCheck.transform.forward * moveVec.x + RotationCheck.transform.right * moveVec.y;
        Vector3 diff = orbitViewCamera.Target + tmp * KeyboardSensivity;
        orbitViewCamera.Target = diff;
    }
}
