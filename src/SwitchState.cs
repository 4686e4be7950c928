/*
 * Flips each object's active state on its own, so two objects that start in opposite states swap.
 */
using UnityEngine;

public class SwitchState : MonoBehaviour {
	public	GameObject	state1;
	public	GameObject	state2;
	
	public void ChangeState() {
		state1.SetActive(!state1.active);
		state2.SetActive(!state2.active);
	}
}
