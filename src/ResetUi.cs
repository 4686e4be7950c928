/*
 * Collects the active Toggles under panel at Start, and OnReset switches all of them off.
 */
using UnityEngine;
using UnityEngine.UI;

public class ResetUI : MonoBehaviour
{
	public Transform panel;

	Toggle[] toggles;

	void Start ()
	{
		toggles = panel.GetComponentsInChildren<Toggle>();
	}

	public void OnReset()
	{
		foreach(Toggle toggle in toggles)
		{
			toggle.isOn = false;
		}
	}
}
