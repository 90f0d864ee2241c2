// Stand-in for UnityEngine.UI.Dropdown: options, value with onValueChanged and the caption (the list is not drawn; UIDriver.Select picks an entry).
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    /// <summary>
    /// Unlike Unity's Dropdown, this stub has no click, submit or cancel handlers and no Show, so
    /// nothing opens the list; it also lacks SetValueWithoutNotify, so setting an index here always
    /// goes through value and its callback.
    /// </summary>
    public class Dropdown : Selectable
    {
        [Serializable]
        public class OptionData
        {
            [SerializeField] private string m_Text;
            [SerializeField] private Sprite m_Image;

            public OptionData()
            {
            }

            public OptionData(string text)
            {
                m_Text = text;
            }

            public string text
            {
                get { return m_Text; }
                set { m_Text = value; }
            }

            public Sprite image
            {
                get { return m_Image; }
                set { m_Image = value; }
            }
        }

        [Serializable]
        public class OptionDataList
        {
            [SerializeField] private List<OptionData> m_Options = new List<OptionData>();

            public List<OptionData> options
            {
                get { return m_Options; }
                set { m_Options = value; }
            }
        }

        [Serializable]
        public class DropdownEvent : UnityEvent<int>
        {
        }

        [SerializeField] private RectTransform m_Template;
        [SerializeField] private Text m_CaptionText;
        [SerializeField] private Image m_CaptionImage;
        [SerializeField] private int m_Value;
        [SerializeField] private OptionDataList m_Options = new OptionDataList();
        [SerializeField] private DropdownEvent m_OnValueChanged = new DropdownEvent();

        public Text captionText
        {
            get { return m_CaptionText; }
            set { m_CaptionText = value; RefreshShownValue(); }
        }

        public List<OptionData> options
        {
            get { return m_Options.options; }
            set { m_Options.options = value; RefreshShownValue(); }
        }

        public DropdownEvent onValueChanged
        {
            get { return m_OnValueChanged; }
            set { m_OnValueChanged = value; }
        }

        /// <summary>
        /// Setting a different index (clamped to the options) shows that option in the caption
        /// and fires onValueChanged; with no options nothing changes, as in Unity.
        /// </summary>
        public int value
        {
            get { return m_Value; }
            set
            {
                if (value == m_Value || options.Count == 0)
                {
                    return;
                }
                m_Value = Mathf.Clamp(value, 0, options.Count - 1);
                RefreshShownValue();
                m_OnValueChanged.Invoke(m_Value);
            }
        }

        /// <summary>Writes the selected option's text and image into the caption.</summary>
        public void RefreshShownValue()
        {
            OptionData data = null;
            if (options.Count > 0)
            {
                data = options[Mathf.Clamp(m_Value, 0, options.Count - 1)];
            }
            if (m_CaptionText != null)
            {
                m_CaptionText.text = data != null && data.text != null ? data.text : "";
            }
            if (m_CaptionImage != null)
            {
                m_CaptionImage.sprite = data != null ? data.image : null;
                m_CaptionImage.enabled = m_CaptionImage.sprite != null;
            }
        }

        /// <summary>
        /// Unity also has AddOptions overloads for sprites and for OptionData lists; this stub has
        /// only this one.
        /// </summary>
        public void AddOptions(List<string> options)
        {
            foreach (string s in options)
            {
                this.options.Add(new OptionData(s));
            }
            RefreshShownValue();
        }

        public void ClearOptions()
        {
            options.Clear();
            m_Value = 0;
            RefreshShownValue();
        }

        /// <summary>The list template is hidden until the list opens (it never opens here).</summary>
        protected override void Awake()
        {
            base.Awake();
            if (m_CaptionImage != null)
            {
                m_CaptionImage.enabled = m_CaptionImage.sprite != null;
            }
            if (m_Template != null)
            {
                m_Template.gameObject.SetActive(false);
            }
        }
    }
}
