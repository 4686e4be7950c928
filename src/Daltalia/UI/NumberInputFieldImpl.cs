/*
 * Base for numeric input fields. On submit it parses the text into the value and notifies
 * listeners; when parsing fails, it restores the text from the last stored value.
 */
using UnityEngine.UI;

namespace Daltalia.UI
{
    public abstract class NumberInputFieldImpl : InputFieldImpl, NumberInputField
    {
        /// <summary>
        /// Re-validated on every read.
        /// </summary>
        public bool IsValidInput { get { return ValidateInput(); } }

        public abstract void RaiseValue();
        public abstract void ReduceValue();

        protected override void OnSubmitField(string newText)
        {
            base.OnSubmitField(newText);

            if (UpdateValueFromText())
            {
                CallValueChanged();
            }
            else
            {
                UpdateTextFromValue();
            }
        }

        #region Abstract methods
        protected abstract void UpdateTextFromValue();
        protected abstract bool UpdateValueFromText();
        protected abstract bool ValidateInput();
        protected abstract void CallValueChanged();
        #endregion
    }
}
