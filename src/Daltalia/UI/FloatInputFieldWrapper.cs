/*
 * Exposes a FloatInputField through a plain Action. After injection it listens to the field's
 * ValueChanged and forwards each value, except while SetValue is assigning one.
 */
using System;
using Daltalia.DependencyInjection;

namespace Daltalia.UI
{
    public class FloatInputFieldWrapper : uGUIControlWrapper
    {
        [Inject("for_wrapper")] private readonly FloatInputField floatInputField;

        public Action<float> ValueChanged = (a) => { };

        private bool callbackBlock;

        public void SetValue(float currentValue)
        {
            // The finally clears the block even if the assignment throws, so later changes are
            // forwarded again.
            callbackBlock = true;
            try
            {
                floatInputField.Value = currentValue;
            }
            finally
            {
                callbackBlock = false;
            }            
        }

        [AfterInject]
        private void Init()
        {
            floatInputField.ValueChanged.AddListener(OnValueChanged);
        }

        private void OnValueChanged(float value)
        {
            if (callbackBlock)
            {
                return;
            }

            ValueChanged(value);
        }
    }
}
