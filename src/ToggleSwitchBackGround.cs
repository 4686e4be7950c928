/*
 * Shows one of two background objects according to the Toggle: Start applies the initial state and
 * OnToggle serves as an event target. ActiveBackground deactivates the previous choice before
 * activating the new one.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Toggle))]
public class ToggleSwitchBackground : MonoBehaviour
{
	public GameObject OnStateBackground;
	public GameObject OffStateBackground;

	private GameObject activeBackground;

	private GameObject ActiveBackground
	{
		get { return this.activeBackground; }
		set
		{
			// Only the background this component last activated is switched off, so the other one
			// keeps its scene state until it is chosen here; a null value leaves none shown.
			if (this.activeBackground == value)
				return;
			if (this.activeBackground != null)
				this.activeBackground.SetActive(false);
			this.activeBackground = value;
			if (activeBackground == null)
				return;
			this.activeBackground.SetActive(true);
		}
	}

	public void OnToggle(Toggle toggle)
	{
		this.UpdateBackground(toggle);
	}

	private void Start()
	{
		this.UpdateBackground(GetComponent<Toggle>());
	}

	private void UpdateBackground(Toggle toggle)
	{
		this.ActiveBackground = toggle.isOn ? this.OnStateBackground : this.OffStateBackground;
	}
}
