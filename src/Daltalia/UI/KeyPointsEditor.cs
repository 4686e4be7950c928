/*
 * Awake hooks each slider so that it reports its index and new value through onValueChanged.
 * SetValue moves one slider, and when callbacks are not allowed it raises lockEvents for just that
 * assignment. Any event the slider raises during the assignment is then dropped instead of
 * forwarded.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Daltalia.UI
{
    /// <summary>
    /// Edits a row of key values, one slider per key; a change reports the key's index and value.
    /// </summary>
    public class KeyPointsEditor : MonoBehaviour
    {
        [Serializable]
        public class ValueChangedEvent : UnityEvent<int, float> { }

        public ValueChangedEvent onValueChanged = new ValueChangedEvent();

        public Slider[] Keys = new Slider[0];

        private bool lockEvents;

        public void SetValue(int keyIndex, float value, bool allowCallback)
        {
            lockEvents = !allowCallback;
            try
            {
                Keys[keyIndex].value = value;
            }
            finally
            {
                // Reset in finally, so the lock is cleared even if the index is out of range;
                // otherwise every later user change would stay silent.
                lockEvents = false;
            }
        }

        private void Awake()
        {
            for (int i = 0; i < Keys.Length; i++)
            {
                // A copy per iteration, so each listener reports its own index rather than the
                // loop's final value.
                int keyIndex = i;
                Keys[i].onValueChanged.AddListener(value => OnKeyValueChanged(keyIndex, value));
            }
        }

        private void OnKeyValueChanged(int keyIndex, float value)
        {
            if (!lockEvents)
            {
                onValueChanged.Invoke(keyIndex, value);
            }
        }
    }
}
