/*
 * Animates camera moves through a separate MovementCamera. SetPosition records a start pose from
 * the active camera and a goal pose facing a look point. StartMovement copies that pose to
 * MovementCamera, hides the active camera in oldCamera and picks a duration. LateUpdate
 * interpolates each frame; on finishing, it teleports the orbit or fly camera to the goal and
 * reactivates it. SwitchCameras toggles between the two cameras, Awake publishes the singleton
 * Instance, and OnStartMoving and OnStopMoving let other components follow a transition.
 */
using UnityEngine;
using System.Collections;
using System.Diagnostics;
using Daltalia.Cameras;
using Daltalia.DependencyInjection;

namespace Talrevan.Controllers
{
    public class CameraAnchorController : MonoBehaviourInject
    {
        public delegate void movingDelegate();
        public delegate void switchCameraDelegate(bool isOrbit);

        [Inject] 
        private readonly CameraManager cameraManager;
        public switchCameraDelegate OnCameraSwitch;
        public movingDelegate OnStartMoving;
        public movingDelegate OnStopMoving;

        public static CameraAnchorController Instance;

        public GameObject MovementCamera;

        /// <summary>
        /// During a transition ActiveCamera is null, so the answer comes from the camera that was
        /// hidden when the transition began.
        /// </summary>
        public bool IsOrbitActive
        {
            get
            {
                if (cameraManager.ActiveCamera == null)
                    return oldCamera.Name == "OrbitViewCamera";
                else
                    return cameraManager.ActiveCamera.Name == "OrbitViewCamera";
            }
        }

        private Vector3 CameraMovementTargetLookPosition;
        private Vector3 CameraMovementTargetPosition;
        private float cameraDistance = 0.05f;
        private Quaternion startRotation;
        private Vector3 CameraMovementStartPosition = Vector3.zero;
        private Quaternion targetRotation = Quaternion.identity;

        public bool isMoving { get; set; }

        #region Lerp speed
        public float currentAnimationTime { get; set; }

        protected int moveState;

        private float timePases;
        private float minLerpTime = 0.5f;
        private float maxTotalLerpTime = 2.5f;
        private float maxTotalRotationLerp = 2.5f;

        private float minLerpDistance = 0f;
        private float maxLerpDistance = 50f;
        private float minLerpAngle = 0f;
        private float maxLerpAngle = 700f;

        public float MovementTimeScale = 1f;

        /// <summary>
        /// A MovementTimeScale of 2 halves every transition's duration, and 0.5 doubles it.
        /// </summary>
        private float movementTimeScale { get { return 1f / MovementTimeScale * 1f; } }
        #endregion

        protected override void Awake()
        {
            base.Awake();
            Instance = this;
        }

        private void Start()
        {
            StartCoroutine(Init());
        }

        /// <summary>
        /// This runs one frame after Start, so every Start call of the first frame has finished
        /// before the cameras are looked up by name and the orbit camera is made active.
        /// </summary>
        IEnumerator Init()
        {
            yield return null;

            orbitCamera = cameraManager.FindCameraByName("OrbitViewCamera") as OrbitViewCamera;
            flyCamera = cameraManager.FindCameraByName("FlyCamera");

            cameraManager.ActiveCamera = orbitCamera;

            MovementCamera.transform.position = cameraManager.ActiveCamera.Position;
            MovementCamera.transform.rotation = cameraManager.ActiveCamera.Rotation;
        }

        private OrbitViewCamera orbitCamera;
        private DaltaliaCamera flyCamera;
        // инициализованая в методе HideCurrentDaltaliaCamera
        private DaltaliaCamera oldCamera;

        /// <summary>
        /// Returns whether orbit is active, and reports the same value through OnCameraSwitch.
        /// </summary>
        public bool SwitchCameras()
        {
            if (IsOrbitActive)
                cameraManager.Switch(flyCamera, true);
            else
            {
                cameraManager.Switch(orbitCamera, true);
                // Switching to orbit also animates to the orbit camera's own position facing its
                // target. Because SetPosition hides the active camera, the IsOrbitActive reads
                // that follow take their answer from oldCamera.
                SetPosition(orbitCamera.Position, orbitCamera.Target);
            }

            if (OnCameraSwitch != null)
                OnCameraSwitch(IsOrbitActive);

            return IsOrbitActive;
        }

        public void SetPosition(Vector3 targetPosition, Vector3 TargetLookPosition)
        {
            // Calls made while a transition runs are dropped, not queued.
            if (!isMoving)
            {
                CameraMovementStartPosition = CurrentCameraPosition;

                CameraMovementTargetPosition = targetPosition;
                CameraMovementTargetLookPosition = TargetLookPosition;

                Vector3 transformDirection;
                transformDirection = TargetLookPosition - targetPosition;

                startRotation = CurrentCameraRotation;
                // The goal rotation looks from the goal position toward the look point.
                targetRotation = Quaternion.LookRotation(transformDirection);

                StartMovement();
            }
        }

        #region Camera info
        public Vector3 CurrentCameraPosition
        {
            get
            {
                if (cameraManager.ActiveCamera == null)
                    return MovementCamera.transform.position;
                else
                    return cameraManager.ActiveCamera.Position;
            }
        }

        public Quaternion CurrentCameraRotation
        {
            get
            {
                if (cameraManager.ActiveCamera == null)
                    return MovementCamera.transform.rotation;
                else
                    return cameraManager.ActiveCamera.Rotation;
            }
        }
        #endregion

        protected void HideCurrentDaltaliaCamera()
        {
            oldCamera = cameraManager.ActiveCamera;
            cameraManager.ActiveCamera = null;
        }

        private void StartMovement()
        {
            // The pose is copied before HideCurrentDaltaliaCamera, because afterwards
            // CurrentCameraPosition and CurrentCameraRotation read MovementCamera itself.
            MovementCamera.transform.position = CurrentCameraPosition;
            MovementCamera.transform.rotation = CurrentCameraRotation;

            timePases = 0;
            isMoving = true;
            moveState = 0;

            HideCurrentDaltaliaCamera();
            MovementCamera.SetActive(true);

            if (OnStartMoving != null)
                OnStartMoving();

            float lerp;

            // The duration is the longer of a distance-based time and an angle-based time, each
            // between 0.5 and 2.5 seconds. For example, 25 units gives 1.5 s and a 90 degree turn
            // gives about 0.76 s, so 1.5 s wins. Quaternion.Angle never exceeds 180, so the angle
            // term stays below about 1.01 s.
            lerp = Mathf.InverseLerp(minLerpDistance, maxLerpDistance, Vector3.Distance(CameraMovementStartPosition, CameraMovementTargetPosition));
            float lerpTimeByDist = Mathf.Lerp(minLerpTime, maxTotalLerpTime, lerp);

            lerp = Mathf.InverseLerp(minLerpAngle, maxLerpAngle, Quaternion.Angle(startRotation, targetRotation));
            float lerpByRotate = Mathf.Lerp(minLerpTime, maxTotalRotationLerp, lerp);

            currentAnimationTime = Mathf.Max(lerpTimeByDist, lerpByRotate) * movementTimeScale;
        }

        private void EndMovement()
        {
            moveState++;
            CheckForFullStop();
        }

        /// <summary>
        /// StopMovement runs only when moveState reaches exactly 2; a subclass can override this
        /// condition.
        /// </summary>
        protected virtual void CheckForFullStop()
        {
            if (moveState == 2)
                StopMovement();
        }

        private void StopMovement()
        {
            // Restores the camera hidden in StartMovement and hands control back to it.
            cameraManager.ActiveCamera = oldCamera;
            MovementCamera.SetActive(false);

            if (OnStopMoving != null)
                OnStopMoving();
        }

        private void EndRotation()
        {
            moveState++;
            CheckForFullStop();
        }

        /// <summary>
        /// Leaves the orbit camera at the animation's final pose, centred on the look point at the
        /// same distance, so it continues from where MovementCamera stopped.
        /// </summary>
        public void SetTargetForOrbit()
        {
            OrbitViewCamera orbitViewCamera = orbitCamera;

            if (orbitViewCamera == null)
            {
                UnityEngine.Debug.LogError("Object must have component OrbitViewCamera");
                return;
            }

            orbitViewCamera.Target = CameraMovementTargetLookPosition;
            float targetCameraDistance = Vector3.Distance(CameraMovementTargetPosition, CameraMovementTargetLookPosition);
            orbitViewCamera.SetDistance(targetCameraDistance);

            orbitViewCamera.Teleport(CameraMovementTargetPosition, targetRotation);
        }

        public void SetTargetForFly()
        {
            if (flyCamera == null)
            {
                UnityEngine.Debug.LogError("Object must have component FlyCamera");
                return;
            }

            // The fly camera only receives the final position and rotation.
            flyCamera.Teleport(CameraMovementTargetPosition, targetRotation);
        }

        private void LateUpdate()
        {
            if (isMoving)
            {
                // With a 1.5 s duration, the move ends once timePases passes 1.485 s. Time is
                // added after the test, so the first frame shows the start pose.
                float fracComplete = timePases / currentAnimationTime;

                if (fracComplete > 0.99f)
                {
                    fracComplete = 1;
                    isMoving = false;

                    // ActiveCamera is still null here, so IsOrbitActive reflects the camera hidden
                    // at the start; StopMovement then reactivates that camera.
                    if (IsOrbitActive)
                        SetTargetForOrbit();
                    else
                        SetTargetForFly();

                    StopMovement();
                }
                else
                    timePases += Time.deltaTime;

                var newPos = Vector3.Lerp(CameraMovementStartPosition, CameraMovementTargetPosition, fracComplete);

                // A NaN in any component leaves the position unchanged for this frame.
                if (!float.IsNaN(newPos.x) && !float.IsNaN(newPos.y) && !float.IsNaN(newPos.z))
                    MovementCamera.transform.position = newPos;

                MovementCamera.transform.rotation = Quaternion.Lerp(startRotation, targetRotation, fracComplete);
            }
        }
    }
}
