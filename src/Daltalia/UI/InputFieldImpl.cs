/*
 * Base for wrappers of a Unity InputField. Awake takes the field on this object, or else the first
 * one in its children, and routes its end-edit event to the overridable OnSubmitField. OnDestroy
 * removes that listener.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Daltalia.UI
{
    public class InputFieldImpl : UIBehaviour, InputField
    {
        public UnityEngine.UI.InputField InputField { get; private set; }

        /// <summary>
        /// Expects Awake to have found an InputField.
        /// </summary>
        public bool AllowInput
        {
            get
            {
                return InputField.interactable;
            }

            set
            {
                InputField.interactable = value;
            }
        }

        protected override void Awake()
        {
            base.Awake();

            InputField = GetComponent<UnityEngine.UI.InputField>();

            if (InputField == null)
            {
                InputField = GetComponentInChildren<UnityEngine.UI.InputField>();
            }

            if (InputField != null)
            {
                InputField.onEndEdit.AddListener(OnSubmitField);
            }
        }

        protected override void OnDestroy()
        {
            if (InputField != null)
            {
                InputField.onEndEdit.RemoveListener(OnSubmitField);
            }

            base.OnDestroy();
        }

        /// <summary>
        /// Called with the field's text when editing ends; it does nothing here.
        /// </summary>
        protected virtual void OnSubmitField(string value)
        {
        }
    }
}
