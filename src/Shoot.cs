/*
 * Shows fire for timerRed seconds after each OnShoot. A timer of -1 means idle, and another shot
 * restarts the countdown.
 */
using UnityEngine;

public class Shoot : MonoBehaviour {
	public	GameObject	fire;
	public float timerRed = 2.0f;
	
	float timer = -1.0f;
	
	void Start () {
		fire.SetActive(false);
	}

	public void OnShoot() {
		timer = timerRed + Time.time;
		fire.SetActive(true);
	}
	
	void Update () {
		if(timer > 0 && timer < Time.time)
		{
			timer = -1.0f;
			fire.SetActive(false);
		}
	}
}
