/*
 * Maps an attached Slider's value, treated as a fraction from 0 to 1, onto a range from MinValue
 * to MaxValue. A programmatic set stores shadowValue, clamps it and writes the fraction; during
 * that write lockEvents suppresses OnValueChangedByUser, while OnValueChanged always fires. The
 * slider is looked up in OnEnable, so before that Value logs an error and falls back to the shadow
 * value.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Daltalia.UI
{
	[RequireComponent(typeof(Slider))]
	public class DynamicRangeSlider :
		UIBehaviourInject
	{
		public DynamicRangeSlider.ValueChangedEvent OnValueChanged = new DynamicRangeSlider.ValueChangedEvent();
		public DynamicRangeSlider.ValueChangedEvent OnValueChangedByUser = new DynamicRangeSlider.ValueChangedEvent();

		private Slider slider;
		private bool lockEvents;

		public float MinValue
		{
			get
			{
				return this.minValue;
			}
			set
			{
				this.minValue = value;
			}
		}

		public float MaxValue
		{
			get
			{
				return this.maxValue;
			}
			set
			{
				this.maxValue = value;
			}
		}

		public float Value
		{
			get
			{
				if (this.slider == null)
				{
					Debug.LogError((object)string.Format("no slider in [{0}] object, or not initialized yet", (object)gameObject.GetPathInScene()));
					return this.shadowValue;
				}
				// E.g. MinValue 10, MaxValue 30 and slider 0.25 give 15.
				return (this.MaxValue - this.MinValue) * slider.value + this.MinValue;
			}
			set
			{
				this.shadowValue = value;
				if (this.slider == null)
				{
					Debug.LogError((object)string.Format("no slider in [{0}] object, or not initialized yet", (object)gameObject.GetPathInScene()));
				}
				else
				{
					this.lockEvents = true;
					// The finally clause releases the lock even if a listener throws.
					try
					{
						this.UpdateSliderValue();
					}
					finally
					{
						this.lockEvents = false;
					}
				}
			}
		}

		private void UpdateSliderValue()
		{
			float num1 = this.shadowValue;
			if ((double)num1 < (double)this.MinValue)
			{
				num1 = this.MinValue;
			}

			if ((double)num1 > (double)this.MaxValue)
			{
				num1 = this.MaxValue;
			}

			float num2 = this.MaxValue - this.MinValue;
			// A zero-width range would divide by zero, so the slider is set to 0.
			if (Mathf.Approximately(num2, 0.0f))
			{
				this.slider.value = 0.0f;
			}
			else
			{
				// E.g. 20 in the range 10 to 30 gives 0.5.
				this.slider.value = (num1 - this.MinValue) / num2;
			}
		}

		protected override void OnEnable()
		{
			base.OnEnable();
			this.slider = this.gameObject.GetComponent<Slider>();
			if (this.slider != null)
			{
				// Re-enabling pushes the last value set through Value into the slider, so a
				// position dragged since then is not kept.
				this.UpdateSliderValue();
				this.slider.onValueChanged.AddListener(new UnityAction<float>(this.OnValueChangedImpl));
			}
			else
			{
				Debug.LogError((object)string.Format("Unable to find slider in [{0}] object", (object)this.gameObject.GetPathInScene()));
			}
		}

		protected override void OnDisable()
		{
			if (this.slider != null)
			{
				this.slider.onValueChanged.RemoveListener(new UnityAction<float>(this.OnValueChangedImpl));
			}
			base.OnDisable();
		}

		private void OnValueChangedImpl(float val)
		{
			// Changes made through the Value setter reach only OnValueChanged.
			if (!this.lockEvents)
			{
				this.OnValueChangedByUser.Invoke(this.Value);
			}
			this.OnValueChanged.Invoke(this.Value);
		}

		[SerializeField]
		private float minValue;
		[SerializeField]
		private float maxValue = 1f;
		private float shadowValue;

		[Serializable]
		public class ValueChangedEvent :
		UnityEvent<float>
		{
		}
	}
}
