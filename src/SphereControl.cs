/*
 * Deactivates its own object timerRed seconds after each enable. The timer returns to -1 once the
 * deadline passes, so each re-enable starts a new countdown.
 */
using UnityEngine;

public class SphereControl : MonoBehaviour {
	public	float	timerRed = 1.0f;
	
	float timer = -1.0f;
	
	// Use this for initialization
	void Start () {
	
	}
	
	public void OnEnable () {
		timer = timerRed + Time.time;
	}
	
	// Update is called once per frame
	void Update () {
		if(timer > 0 && timer < Time.time)
		{
			timer = -1.0f;
			gameObject.SetActive(false);
		}
	}
}
