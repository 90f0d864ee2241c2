// Stand-in for UnityEngine.UI.Slider: value clamped to min..max with onValueChanged.
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Slider : Selectable
    {
        [Serializable]
        public class SliderEvent : UnityEvent<float>
        {
        }

        [SerializeField] private float m_MinValue = 0f;
        [SerializeField] private float m_MaxValue = 1f;
        [SerializeField] private float m_Value;
        [SerializeField] private SliderEvent m_OnValueChanged = new SliderEvent();

        /// <summary>Clamped to minValue..maxValue; a change fires onValueChanged.</summary>
        public float value
        {
            get { return m_Value; }
            set { Set(value); }
        }

        private void Set(float input)
        {
            // Unity also rounds the value when wholeNumbers is set; this stub has no wholeNumbers,
            // so fractions are kept.
            float v = Mathf.Clamp(input, Mathf.Min(m_MinValue, m_MaxValue), Mathf.Max(m_MinValue, m_MaxValue));
            if (m_Value == v)
            {
                return;
            }
            m_Value = v;
            m_OnValueChanged.Invoke(v);
        }
    }
}
