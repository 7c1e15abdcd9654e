// Stands in for Unity's TextMeshPro package (TMPro): TMP_Text, TextMeshProUGUI and TMP_Dropdown.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace TMPro
{
    /// <summary>
    /// Derives from MonoBehaviour, not MaskableGraphic as in TMPro: setting text only stores it,
    /// and nothing is laid out or drawn.
    /// </summary>
    public class TMP_Text : MonoBehaviour
    {
        [SerializeField] private string m_text = "";

        public string text { get => m_text; set => m_text = value; }
    }

    public class TextMeshProUGUI : TMP_Text { }

    public class TMP_Dropdown : MonoBehaviour
    {
        [Serializable]
        public class OptionData
        {
            [SerializeField] private string m_Text;
            [SerializeField] private Sprite m_Image;

            public OptionData() { }
            public OptionData(string text) { m_Text = text; }

            public string text { get => m_Text; set => m_Text = value; }
            public Sprite image { get => m_Image; set => m_Image = value; }
        }

        [Serializable]
        public class DropdownEvent : UnityEvent<int> { }

        [SerializeField] private List<OptionData> m_Options = new List<OptionData>();
        [SerializeField] private int m_Value;
        [SerializeField] private DropdownEvent m_OnValueChanged = new DropdownEvent();

        public List<OptionData> options { get => m_Options; set => m_Options = value; }
        public DropdownEvent onValueChanged { get => m_OnValueChanged; set => m_OnValueChanged = value; }

        // Setting a different value (as the player's pick does) fires onValueChanged.
        public int value
        {
            get => m_Value;
            set
            {
                if (m_Options.Count == 0) return;
                value = Math.Clamp(value, 0, m_Options.Count - 1);
                if (value == m_Value) return;
                // Unlike TMPro, no caption is refreshed to show the chosen option.
                m_Value = value;
                m_OnValueChanged.Invoke(m_Value);
            }
        }

        public void ClearOptions()
        {
            m_Options.Clear();
            m_Value = 0;
        }

        public void AddOptions(List<string> options)
        {
            foreach (var s in options) m_Options.Add(new OptionData(s));
        }

        public void AddOptions(List<OptionData> options) => m_Options.AddRange(options);
    }
}
