/*
 * Moves a spawned bullet in a straight line along the forward direction it had at Start while
 * spinning it about its z axis, and destroys it after 400 units. Both speeds are multiplied by the
 * state machine's current animation speed and are updated through the static OnSpeedChanged event.
 * For example, Speed 100 at animation speed 0.5 covers the distance in 8 seconds.
 */
using UnityEngine;

namespace Talrevan.InfoMode
{
public class InfoModeFlyingBullet : MonoBehaviour {

    public float Speed { get; set; }
    private float rollingSpeed = 50;

    private float currentSpeed;
    private float currentRollingSpeed;

    private Vector3 startingForward;

    private float distanceToLive = 400;
    private float livedDistance = 0;

	/// <summary>
	/// Speed must be set before Start runs, because both current speeds are derived from it here.
	/// </summary>
	void Start () {

		startingForward = transform.forward;

        InfoModeStateMachine.OnSpeedChanged += SpeedChanged;
        currentSpeed = Speed * InfoModeStateMachine.Instance.anim.currentAnimationSpeed;

        currentRollingSpeed = rollingSpeed * InfoModeStateMachine.Instance.anim.currentAnimationSpeed;
	}

    /// <summary>
    /// Unsubscribes from the static event so that a destroyed bullet is not called again.
    /// </summary>
    private void OnDestroy()
    {
        InfoModeStateMachine.OnSpeedChanged -= SpeedChanged;
    }

    public void SpeedChanged(float value){
        currentSpeed = Speed * value;
        currentRollingSpeed = rollingSpeed * value;
    }

	void Update () {

		// Uses the direction captured at Start, so the spin about z does not bend the path.
		var delta = startingForward * Time.deltaTime * currentSpeed;

		transform.position += delta;
        var eulers = transform.rotation.eulerAngles;
        eulers.z += currentRollingSpeed * Time.deltaTime;
        transform.rotation = Quaternion.Euler(eulers);

		livedDistance += delta.magnitude;

		if(livedDistance > distanceToLive) Destroy(gameObject);
	}
}
}
