// Stand-in for UnityEngine.UI.InputField: text with validation, focus, onValueChanged and onEndEdit (typing comes from UIDriver).
using System;
using System.Text;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class InputField : Selectable
    {
        public enum ContentType
        {
            Standard,
            Autocorrected,
            IntegerNumber,
            DecimalNumber,
            Alphanumeric,
            Name,
            EmailAddress,
            Password,
            Pin,
        }

        public enum CharacterValidation
        {
            None,
            Integer,
            Decimal,
            Alphanumeric,
            Name,
            EmailAddress
        }

        [Serializable]
        public class SubmitEvent : UnityEvent<string>
        {
        }

        [Serializable]
        public class OnChangeEvent : UnityEvent<string>
        {
        }

        [SerializeField] private string m_Text = "";
        [SerializeField] private Text m_TextComponent;
        [SerializeField] private Graphic m_Placeholder;
        [SerializeField] private ContentType m_ContentType = ContentType.Standard;
        [SerializeField] private CharacterValidation m_CharacterValidation = CharacterValidation.None;
        [SerializeField] private int m_CharacterLimit;
        [SerializeField] private bool m_ReadOnly;
        [SerializeField] private SubmitEvent m_OnEndEdit = new SubmitEvent();
        [SerializeField] private OnChangeEvent m_OnValueChanged = new OnChangeEvent();

        /// <summary>The generated text mesh in Unity; nothing is generated here, so it stays null.</summary>
        [NonSerialized] protected Mesh m_Mesh;

        private bool m_Focused;

        public SubmitEvent onEndEdit
        {
            get { return m_OnEndEdit; }
            set { m_OnEndEdit = value; }
        }

        public Text textComponent
        {
            get { return m_TextComponent; }
            set { m_TextComponent = value; UpdateLabel(); }
        }

        public bool readOnly
        {
            get { return m_ReadOnly; }
            set { m_ReadOnly = value; }
        }

        /// <summary>
        /// Setting the text validates it like typed input (when a validation is set), updates the
        /// label and fires onValueChanged when it changed.
        /// </summary>
        public string text
        {
            get { return m_Text; }
            set { SetText(value, true); }
        }

        private void SetText(string value, bool sendCallback)
        {
            // Unity also removes null characters here, and newlines and tabs in single-line
            // fields; this stub keeps them.
            value = value ?? "";
            if (m_CharacterValidation != CharacterValidation.None)
            {
                value = Validate(value);
            }
            // Unity validates only the first characterLimit input characters; this stub validates
            // all of them, then cuts: with limit 3 and Integer, "a1b2" gives "12" here but "1" in
            // Unity.
            if (m_CharacterLimit > 0 && value.Length > m_CharacterLimit)
            {
                value = value.Substring(0, m_CharacterLimit);
            }
            if (value == m_Text)
            {
                return;
            }
            m_Text = value;
            UpdateLabel();
            if (sendCallback)
            {
                m_OnValueChanged.Invoke(m_Text);
            }
        }

        /// <summary>Keeps the characters the validation accepts, checked one by one as Unity does for typing.</summary>
        private string Validate(string value)
        {
            StringBuilder sb = new StringBuilder();
            foreach (char c in value)
            {
                if (Accepts(sb, c))
                {
                    sb.Append(c);
                }
            }
            return sb.ToString();
        }

        private bool Accepts(StringBuilder current, char c)
        {
            string s = current.ToString();
            switch (m_CharacterValidation)
            {
                case CharacterValidation.Integer:
                    return (c >= '0' && c <= '9') || (c == '-' && s.Length == 0);
                case CharacterValidation.Decimal:
                    if (c >= '0' && c <= '9')
                    {
                        return true;
                    }
                    if (c == '-')
                    {
                        return s.Length == 0;
                    }
                    return (c == '.' || c == ',') && s.IndexOf('.') < 0 && s.IndexOf(',') < 0;
                case CharacterValidation.Alphanumeric:
                    return char.IsLetterOrDigit(c) && c < 128;
                case CharacterValidation.Name:
                    // Unity's Name check also capitalises each word's first letter and lowercases
                    // the rest; here letters stay as typed.
                    return char.IsLetter(c) || c == ' ' || c == '\'' || c == '-';
                case CharacterValidation.EmailAddress:
                    // Unity accepts only letters, digits and a fixed set of symbols, and no two
                    // dots in a row; this stub takes any non-space character.
                    return !char.IsWhiteSpace(c) && (c != '@' || s.IndexOf('@') < 0);
                default:
                    return true;
            }
        }

        /// <summary>Shows the text in the text component, and the placeholder only while empty.</summary>
        private void UpdateLabel()
        {
            if (m_TextComponent != null)
            {
                m_TextComponent.text = m_ContentType == ContentType.Password || m_ContentType == ContentType.Pin
                    ? new string('*', m_Text.Length)
                    : m_Text;
            }
            if (m_Placeholder != null)
            {
                m_Placeholder.enabled = string.IsNullOrEmpty(m_Text);
            }
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            UpdateLabel();
        }

        protected override void OnDisable()
        {
            DeactivateInputField();
            base.OnDisable();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
        }

        /// <summary>Takes the keyboard focus (when active and interactable).</summary>
        public void ActivateInputField()
        {
            if (!IsActive() || !IsInteractable())
            {
                return;
            }
            // Unity only schedules the focus for its next LateUpdate; this stub focuses at once.
            m_Focused = true;
        }

        /// <summary>Drops the focus; leaving an edit fires onEndEdit with the text.</summary>
        public void DeactivateInputField()
        {
            if (!m_Focused)
            {
                return;
            }
            m_Focused = false;
            m_OnEndEdit.Invoke(m_Text);
        }

        public override void OnSelect(BaseEventData eventData)
        {
            base.OnSelect(eventData);
            ActivateInputField();
        }

        public override void OnDeselect(BaseEventData eventData)
        {
            DeactivateInputField();
            base.OnDeselect(eventData);
        }

        /// <summary>
        /// What a user does in the field: focus it, replace the text by typing (onValueChanged
        /// with the result) and press Enter (onEndEdit). Used by UIDriver.Type.
        /// </summary>
        internal void TypeAndSubmit(string value)
        {
            if (EventSystem.current != null)
            {
                EventSystem.current.SetSelectedGameObject(gameObject);
            }
            ActivateInputField();
            SetText(value, false);
            m_OnValueChanged.Invoke(m_Text);
            DeactivateInputField();
        }
    }
}
