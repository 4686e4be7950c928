/*
 * Orbits this object around a target while the left mouse button is held, and moves it nearer or
 * farther with the scroll wheel. Start seeds yaw and pitch from the current rotation, and
 * LateUpdate rebuilds the pose every frame from those angles and the distance.
 */
using UnityEngine;

public class CameraControl : MonoBehaviour
{
    public Transform target;
    public float distance = 2.0f;
    public float wheelSpeed = 1.0f;
    public float xSpeed = 250.0f;
    public float ySpeed = 120.0f;
    public float yMinLimit = -20f;
    public float yMaxLimit = 80f;
    private float x;
    private float y;
    private float wheel;

    void Start()
    {
        Vector3 angles = transform.eulerAngles;
        x = angles.y;
        y = angles.x;
    }

    void LateUpdate()
    {
        // Unity's object test fails for an unassigned or destroyed target, so the camera is then
        // left where it is.
        if (target)
        {
            if (Input.GetMouseButton(0))
            {
                // With an axis value of 1 and xSpeed 250, yaw grows by 5 degrees this frame.
                x += Input.GetAxis("Mouse X") * xSpeed * 0.02f;
                y -= Input.GetAxis("Mouse Y") * ySpeed * 0.02f;
                y = ClampAngle(y, yMinLimit, yMaxLimit);
            }

            var wheelDelta = Input.GetAxis("Mouse ScrollWheel");
            var sign = wheelDelta / Mathf.Abs(wheelDelta);
            if (wheelDelta != 0f)
            {
                // Positive scroll moves the camera in: a delta of 0.1 with wheelSpeed 1 turns a
                // distance of 2.0 into 1.9.
                distance -= wheelDelta * wheelSpeed;
                wheel = wheelDelta;
            }

            Quaternion rotation = Quaternion.Euler(y, x, 0);
            // The camera sits distance units behind the target along its own forward axis, so it
            // faces the target.
            Vector3 position = rotation * new Vector3(0.0f, 0.0f, -distance) + target.position;

            transform.rotation = rotation;
            transform.position = position;
        }
    }

    /// <summary>
    /// Wraps the angle by at most one turn and then clamps it: -370 becomes -10, which stays inside
    /// -20 to 80.
    /// </summary>
    private static float ClampAngle(float angle, float min, float max)
    {
        if (angle < -360)
            angle += 360;
        if (angle > 360)
            angle -= 360;
        return Mathf.Clamp(angle, min, max);
    }
}
