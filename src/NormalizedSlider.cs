/*
 * Turns a slider's position into a value interpolated between entries of normalizedArray and
 * reports it through onValueChangedEvent. It needs a Slider on the same object at Awake.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System;

public class NormalizedSlider : MonoBehaviour
{
	public Action<float> onValueChangedEvent;

	private Slider slider;

	/// <summary>
	/// Index i holds the value reported at slider position i.
	/// </summary>
	public int[] normalizedArray = new int[]{500, 250, 125, 60, 30, 15, 8, 4, 2, 1};

	void Awake ()
	{
		slider = GetComponent<Slider>();

		slider.onValueChanged.AddListener(OnValueChanged);
	}

	void OnValueChanged (float val)
	{
		// For example, 2.5 gives indices 2 and 3 and weight 0.5, so Lerp(125, 60, 0.5) = 92.5.
		var floorVal = (int)Mathf.Floor(val);
		var c = val - floorVal;
		var i1 = floorVal;
		// The upper index is clamped to the last entry, so at 9 both indices are 9 and the result
		// is 1.
		var i2 = Mathf.Clamp(floorVal + 1, floorVal, normalizedArray.Length - 1);

		float v = Mathf.Lerp(normalizedArray[i1], normalizedArray[i2], c);

		if (onValueChangedEvent != null)
		{
			onValueChangedEvent(v);
		}
	}

	public void SetMaxValue ()
	{
		// Assigning the value fires the slider's onValueChanged when it actually changes, which
		// reports through OnValueChanged.
		slider.value = slider.maxValue;
	}
}
