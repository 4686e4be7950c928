/*
 * Maps a Unity Scrollbar's normalized 0..1 position onto a configurable MinValue..MaxValue range
 * and re-raises its changes as float events in that range. Value converts in both directions. Its
 * setter raises lockEvents while it writes, so the Scrollbar callback that the write triggers
 * fires OnValueChanged but not OnValueChangedByUser. The Scrollbar listener is attached only
 * between OnEnable and OnDisable.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

namespace Daltalia.UI
{
	[RequireComponent(typeof(Scrollbar))]
	public class DynamicRangeScrollbar : 
		UIBehaviourInject
	{
		#region ContextStructure

		public float MinValue
		{
			get
			{
				return minValue;
			}
			set
			{
				minValue = value;
			}
		}

		public float MaxValue
		{
			get
			{
				return maxValue;
			}
			set
			{
				maxValue = value;
			}
		}

		public float Value
		{
			get
			{
				// Linear map from the scrollbar position: with range 10..30 and the scrollbar at
				// 0.25, the result is 20 * 0.25 + 10 = 15.
				return (MaxValue - MinValue) * scrollbar.value + MinValue;
			}
			set
			{
				lockEvents = true;

				try
				{
					var realValue = value;

					// Out-of-range input is clamped to the nearest limit and logged rather than
					// rejected.
					if (realValue < MinValue)
					{
						UnityEngine.Debug.LogError(string.Format("Value [{0}] truncated with min limit [{1}], object [{2}:{3}]", 
							value, MinValue, GetType().Name, ScriptingLan.HelpersExtensions.GetPathInScene(gameObject)));
						realValue = MinValue;
					}

					if (realValue > MaxValue)
					{
						UnityEngine.Debug.LogError(string.Format("Value [{0}] truncated with max limit [{1}], object [{2}:{3}]", 
							value, MaxValue, GetType().Name, ScriptingLan.HelpersExtensions.GetPathInScene(gameObject)));
						realValue = MaxValue;
					}

					var fullRange = MaxValue - MinValue;

					// A zero-width range would divide by zero, so the position is forced to 0.
					if (Mathf.Approximately(fullRange, 0))
					{
						UnityEngine.Debug.LogError(string.Format("Value [{0}] set to 0 because of near to zero dynamic range [{1}], object [{2}:{3}]", 
							value, MaxValue, GetType().Name, ScriptingLan.HelpersExtensions.GetPathInScene(gameObject)));
						scrollbar.value = 0;
					}
					else
					{
						// Inverse of the getter: with range 10..30 and value 15, the position is
						// (15 - 10) / 20 = 0.25.
						scrollbar.value = (realValue - MinValue) / fullRange;
					}
				}
				finally
				{
					// This runs in finally so that an exception cannot leave user events
					// suppressed.
					lockEvents = false;
				}
			}
		}

		private Scrollbar scrollbar;
		
		private bool lockEvents = false;

		[SerializeField]
		private float minValue = 0f;

		[System.Serializable]
		public class ValueChangedEvent : UnityEvent<float> {}


		public ValueChangedEvent OnValueChanged = new ValueChangedEvent();
		public ValueChangedEvent OnValueChangedByUser = new ValueChangedEvent();
        
		[SerializeField]
		private float maxValue = 1;

		protected override void OnEnable()
		{
			base.OnEnable();

			// The scrollbar is fetched on every enable, and Value reads it directly, so Value
			// needs the component to have been enabled at least once.
			scrollbar = GetComponent<Scrollbar> ();

			if (scrollbar != null)
			{
				scrollbar.onValueChanged.AddListener (OnValueChangedImpl);
			}
		}

		protected override void OnDisable()
		{
			if (scrollbar != null)
			{
				scrollbar.onValueChanged.RemoveListener (OnValueChangedImpl);
			}

			base.OnDisable();
		}


		/// <summary>
		/// Both events receive the mapped Value rather than the raw 0..1 val.
		/// </summary>
		private void OnValueChangedImpl(float val)
		{
			if (!lockEvents)
			{
				OnValueChangedByUser.Invoke(Value);
			}

			OnValueChanged.Invoke(Value);
		}



		#endregion ContextStructure
	}
}
