/*
 * Shows objectOn while the sibling Toggle is on and objectOff while it is off; Start applies the
 * starting state and the listener added in Awake follows later changes.
 */
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
public class ToggleObject : MonoBehaviour {
	public GameObject objectOn;
	public GameObject objectOff;

    Toggle toggle;

    void Awake()
    {
        toggle = GetComponent<Toggle>();
        toggle.onValueChanged.AddListener(OnValueChanged);
    }

	// Use this for initialization
	void Start () {
		objectOn.SetActive(toggle.isOn);
		objectOff.SetActive(!toggle.isOn);
	}

	void OnValueChanged(bool val)
	{
        objectOn.SetActive(val);
		objectOff.SetActive(!val);
	}
}
