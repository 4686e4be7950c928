// Part of the stand-in for the Unity engine: InputField. It keeps its text (shown on its Text component), takes focus on
// a click or a select (from the next frame, as Unity does), and ends the edit on Return, on Escape (restoring the text it
// had on focus), when deselected or disabled, raising onEndEdit. No keyboard typing: the text is set through `text`.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>
    /// A focus request stays a flag until the next LateUpdate, which grants focus and saves the
    /// text. Every end of edit runs through DeactivateInputField, where a cancel restores that
    /// text, so onValueChanged is raised before onEndEdit.
    /// </summary>
    public class InputField : Selectable, IPointerClickHandler
    {
        [Serializable]
        public class SubmitEvent : UnityEvent<string> { }

        [Serializable]
        public class OnChangeEvent : UnityEvent<string> { }

        [SerializeField] private Text m_TextComponent;
        [SerializeField] private string m_Text = "";
        [SerializeField] private SubmitEvent m_OnEndEdit = new SubmitEvent();
        [SerializeField] private OnChangeEvent m_OnValueChanged = new OnChangeEvent();
        private bool m_AllowInput, m_ShouldActivateNextUpdate, m_WasCanceled;
        private string m_OriginalText = "";

        public Text textComponent { get { return m_TextComponent; } set { m_TextComponent = value; UpdateLabel(); } }
        public SubmitEvent onEndEdit { get { return m_OnEndEdit; } set { m_OnEndEdit = value; } }
        public OnChangeEvent onValueChanged { get { return m_OnValueChanged; } set { m_OnValueChanged = value; } }
        public OnChangeEvent onValueChange { get { return m_OnValueChanged; } set { m_OnValueChanged = value; } }
        public bool isFocused { get { return m_AllowInput; } }

        public string text
        {
            get { return m_Text; }
            set
            {
                // The value is stored as given. Unity's setter also applies characterLimit,
                // character validation and single-line stripping, but this stub has none of those
                // settings.
                string v = value ?? "";
                if (m_Text == v) return;
                m_Text = v;
                UpdateLabel();
                m_OnValueChanged.Invoke(m_Text);
            }
        }

        private void UpdateLabel()
        {
            if (m_TextComponent != null) m_TextComponent.text = m_Text;
        }

        protected override void OnEnable() { base.OnEnable(); UpdateLabel(); }
        protected override void OnDisable() { DeactivateInputField(); base.OnDisable(); }

        public void ActivateInputField()
        {
            if (m_TextComponent == null || !isActiveAndEnabled || !IsInteractable()) return;
            m_ShouldActivateNextUpdate = true;
        }

        public void DeactivateInputField()
        {
            m_ShouldActivateNextUpdate = false;
            if (!m_AllowInput) return;
            m_AllowInput = false;
            if (m_WasCanceled) text = m_OriginalText;
            m_WasCanceled = false;
            m_OnEndEdit.Invoke(m_Text);
        }

        protected virtual void LateUpdate()
        {
            if (m_ShouldActivateNextUpdate)
            {
                m_ShouldActivateNextUpdate = false;
                m_AllowInput = true;
                m_OriginalText = m_Text;
                return;
            }
            if (!m_AllowInput) return;
            if (Input.GetKeyDown(KeyCode.Escape)) { m_WasCanceled = true; DeactivateInputField(); }
            else if (Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.KeypadEnter)) DeactivateInputField();
        }

        public override void OnSelect(BaseEventData eventData) { base.OnSelect(eventData); ActivateInputField(); }
        public override void OnDeselect(BaseEventData eventData) { DeactivateInputField(); base.OnDeselect(eventData); }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (eventData.button == PointerEventData.InputButton.Left) ActivateInputField();
        }
    }
}
