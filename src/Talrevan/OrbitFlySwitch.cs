/*
 * Handler for a UI Toggle that switches between the orbit and fly cameras through the
 * CameraAnchorController singleton. It greys the toggle out while a camera transition runs.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Talrevan
{
    public class OrbitFlySwitch : MonoBehaviour
    {
        private Controllers.CameraAnchorController Controller;
        private Toggle currentToggle;

        void Start()
        {
            // Instance is set in the controller's Awake, which for objects loaded with the scene
            // runs before this Start.
            Controller = Controllers.CameraAnchorController.Instance;
            currentToggle = GetComponent<Toggle>();

            Controller.OnStartMoving += CameraStartMovement;
            Controller.OnStopMoving += CameraStopedMovement;
        }

        void OnDestroy()
        {
            // Unsubscribing keeps the controller from invoking handlers on a destroyed component.
            Controller.OnStartMoving -= CameraStartMovement;
            Controller.OnStopMoving -= CameraStopedMovement;
        }

        void CameraStartMovement()
        {
            ToggleInteractable(false);
        }

        void CameraStopedMovement()
        {
            ToggleInteractable(true);
        }

        void ToggleInteractable(bool value)
        {
            if(currentToggle != null)
                currentToggle.interactable = value;
        }

        public void OnClick()
        {
            // Clicks during a transition are ignored, matching the disabled toggle.
            if (Controller.isMoving)
                return;

            Controller.SwitchCameras();
        }
    }
}
