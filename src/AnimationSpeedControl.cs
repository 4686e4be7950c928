/*
 * Lets a toggle and a slider slow the info-mode animation. Turning the toggle off hides the slider
 * and resets to normal speed.
 */
using UnityEngine;
using UnityEngine.UI;

public class AnimationSpeedControl : MonoBehaviour
{
	public  Toggle              toggle  = null;
	public  GameObject          sliderPanel = null;
	public  NormalizedSlider    slider  = null;
	public  Text                artText = null;
	
	void Start()
	{
		this.slider.onValueChangedEvent += this.OnValueChanged;
		this.toggle.onValueChanged.AddListener(OnToggleChanged);
	}
	
	void OnValueChanged(float val)
	{
		this.SetValue(val);
	}
	
	void OnToggleChanged(bool val)
	{
		this.sliderPanel.SetActive(val);
		if (!val)
			this.SetValue(1.0f);
		else
			this.slider.SetMaxValue();
	}
	
	/// <summary>
	/// The text shows the floored divisor, but the speed uses the exact value: 2.5 shows 1/2 and
	/// sets speed 0.4.
	/// </summary>
	void SetValue(float val)
	{
		var mod = Mathf.Floor(val);
		if (mod == 1.0f)
		{
			this.artText.text = "1";
		}
		else
		{
			this.artText.text = string.Format("1/{0}", Mathf.Floor(val).ToString());
		}
		Talrevan.InfoMode.InfoModeStateMachine.Instance.SetSpeed(1.0f / val);
	}
}
