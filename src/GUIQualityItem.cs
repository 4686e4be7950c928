/*
 * Forwards its Toggle's value changes as onChangeEvent(this, value), so a listener knows which
 * quality entry changed.
 */
using System;
using Talrevan.StateSystem;
using UnityEngine;
using UnityEngine.UI;
using Daltalia;
using Daltalia.DependencyInjection;

public class GUIQualityItem : MonoBehaviour
{
	public string qualityName;

	public event Action<GUIQualityItem,bool> onChangeEvent;

	void Start()
	{
		// Needs a Toggle on the same GameObject.
		GetComponent<Toggle>().onValueChanged.AddListener(OnValueChanged);
	}

	void OnValueChanged( bool val )
	{
		if( onChangeEvent != null )
			onChangeEvent(this, val);
	}
}
