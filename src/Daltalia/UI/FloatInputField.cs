/*
 * Keeps a float value in step with a text input field. Text is formatted with formatString and
 * parsed with the invariant culture, so the decimal point is always '.'. The step methods read the
 * current text, move the value by StepUpDown and raise ValueChanged.
 */
using System.Globalization;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Daltalia.UI
{
    public class FloatInputField : NumberInputFieldImpl
    {
        [System.Serializable]
        public class ValueChangedEvent : UnityEvent<float> { };

        [SerializeField]
        private float value;

        public float Value
        {
            get { return value; }
            set
            {
                // Changes within Mathf.Approximately are ignored and the text isn't rewritten. The
                // setter itself never raises ValueChanged.
                if (Mathf.Approximately(this.value, value))
                    return;

                this.value = value;
                UpdateTextFromValue();
            }
        }

        public ValueChangedEvent ValueChanged = new ValueChangedEvent();

        public float StepUpDown = 1f;

        [SerializeField] private string formatString = "0.00";

        public override void RaiseValue()
        {
            // Typed text is read first, so the step starts from what is shown. Text "2.50" with
            // step 1 gives 3.5, text "3.50" and ValueChanged(3.5). If the text can't be parsed,
            // the old value is kept.
            UpdateValueFromText();
            Value += StepUpDown;
            UpdateTextFromValue();

            CallValueChanged();
        }

        public override void ReduceValue()
        {
            UpdateValueFromText();
            Value -= StepUpDown;
            UpdateTextFromValue();

            CallValueChanged();
        }

        /// <summary>
        /// Writes the field directly, so reading the text doesn't reformat it.
        /// </summary>
        protected override bool UpdateValueFromText()
        {
            float parsedValue;
            if (ParseValue(out parsedValue))
            {
                value = parsedValue;
                return true;
            }

            return false;
        }

        protected override void CallValueChanged()
        {
            ValueChanged.Invoke(Value);
        }

        protected override void UpdateTextFromValue()
        {
            if (InputField != null)
            {
                InputField.text = value.ToString(formatString, CultureInfo.InvariantCulture);
            }
        }

        protected override bool ValidateInput()
        {
            float dummy;
            return ParseValue(out dummy);
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            UpdateValueFromText();
        }

        protected override void OnSubmitField(string newText)
        {
            base.OnSubmitField(newText);
            // The text is rewritten from the stored value in formatString, so a stored 3.14159
            // shows as 3.14.
            UpdateTextFromValue();
        }

        private bool ParseValue(out float val)
        {
            if (InputField == null)
            {
                val = 0;
                return false;
            }

            // NumberStyles.Float allows a sign, a decimal point, an exponent and surrounding
            // spaces, but no group separators, so "1,5" fails.
            return float.TryParse(InputField.text, NumberStyles.Float, CultureInfo.InvariantCulture, out val);
        }
    }
}
