/*
 * Integer input field that keeps a serialized int alongside the input text. Reading Value
 * re-parses the text. Stepping parses, adjusts by StepUpDown, rewrites the text and raises both
 * the C# event and the UnityEvent. Submit handling in the base class relies on the parse, format
 * and notify overrides here.
 */
using System.Globalization;
using Daltalia.UI;

using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;


namespace Daltalia.UI
{
    /// <seealso cref="Daltalia.UI.IntegerInputField" />
    public class IntegerInputFieldImpl : NumberInputFieldImpl, IntegerInputField
    {
        #region SERIALIZED VARIABLES

        /// <summary>
        /// Event delegate triggered when the value changes.
        /// </summary>
        [System.Serializable]
        public class ValueChangedEvent : UnityEvent<int> { }

        [SerializeField]
        int value;

        [SerializeField]
        private string formatString = string.Empty;

        #endregion



        #region Properties

        /// <summary>
        /// Gets or sets the value.
        /// Send only if neeed
        /// </summary>
        /// <value>
        /// The value.
        /// </value>
        public int Value
        {
            // When the text parses, the field is refreshed from it; otherwise the last good value
            // is returned.
            get
            {
                int val;
                if (ParseValue(out val))
                {
                    value = val;
                }
                return value;
            }
            set
            {
                // Equal values return early without touching the text, and the setter itself
                // raises no change events.
                if (this.value == value)
                {
                    return;
                }
                this.value = value;
                UpdateTextFromValue();
            }
        }

        #endregion
        public event System.Action<int> ValueChanged = (d) => { };
        public ValueChangedEvent OnValueChanged = new ValueChangedEvent();

        /// <summary>
        /// The step up down
        /// </summary>
        public int StepUpDown = 1;

        /// <summary>
        /// Increase Value by StepUpDown
        /// </summary>
        public override void RaiseValue()
        {
            UpdateValueFromText();

            Value += StepUpDown;

            // The text is rewritten here because the setter skips equal values, for example when
            // StepUpDown is 0. With text "7" and a step of 1, this leaves 8 in both the field and
            // the text, then notifies with 8.
            UpdateTextFromValue();
            CallValueChanged();
        }

        /// <summary>
        /// Reduce Value by StepUpDown
        /// </summary>
        public override void ReduceValue()
        {
            UpdateValueFromText();

            Value -= StepUpDown;

            UpdateTextFromValue();
            CallValueChanged();
        }

        /// <summary>
        /// Updates the value from text.
        /// </summary>
        /// <returns></returns>
        protected override bool UpdateValueFromText()
        {
            int val;
            if (ParseValue(out val))
            {
                value = val;
                return true;
            }
            return false;
        }
        protected override void CallValueChanged()
        {
            ValueChanged(Value);
            OnValueChanged.Invoke(Value);
        }
        protected override void UpdateTextFromValue()
        {
            if (InputField != null)
            {
                // Formatting uses the invariant culture; an empty formatString gives the plain
                // integer form.
                string text = value.ToString(formatString, CultureInfo.InvariantCulture);
                InputField.text = text;
            }
        }
        protected override bool ValidateInput()
        {
            int val;
            return ParseValue(out val);
        }

        #region Helpers
        private bool ParseValue(out int val)
        {
            if (InputField == null)
            {
                val = 0;
                return false;
            }

            // A null input field yields 0 and false. Otherwise int.TryParse fails on empty text,
            // on decimals and on values outside the int range, and callers then keep the stored
            // value.
            return int.TryParse(InputField.text, out val);
        }
        protected override void OnEnable()
        {
            base.OnEnable();
            UpdateTextFromValue();
        }
        #endregion
    }
}
