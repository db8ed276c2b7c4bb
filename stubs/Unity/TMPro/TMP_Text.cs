// Stand-in for TMPro (TextMesh Pro package: TMP_Text, TextMeshProUGUI, TMP_InputField, TMP_Dropdown), for running without Unity.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace TMPro
{
    public abstract class TMP_Text : Graphic
    {
        public virtual string text { get; set; }

        public float alpha
        {
            get { return color.a; }
            set { var c = color; c.a = value; color = c; }
        }

        public void SetText(string sourceText) { text = sourceText; }
    }

    public class TextMeshProUGUI : TMP_Text { }

    /// <summary>Setting a different text raises onValueChanged with it; the host raises onEndEdit when typing ends.</summary>
    public class TMP_InputField : Selectable
    {
        public class OnChangeEvent : UnityEvent<string> { }
        public class SubmitEvent : UnityEvent<string> { }

        string m_Text = "";

        public OnChangeEvent onValueChanged { get; set; } = new OnChangeEvent();
        public SubmitEvent onEndEdit { get; set; } = new SubmitEvent();

        public string text
        {
            get { return m_Text; }
            set
            {
                value = value ?? "";
                if (m_Text == value) return;
                m_Text = value;
                onValueChanged.Invoke(m_Text);
            }
        }
    }

    /// <summary>Setting a different value raises onValueChanged with it.</summary>
    public class TMP_Dropdown : Selectable
    {
        public class OptionData { public string text; }
        public class DropdownEvent : UnityEvent<int> { }

        int m_Value;

        public List<OptionData> options { get; set; } = new List<OptionData>();
        public DropdownEvent onValueChanged { get; set; } = new DropdownEvent();

        public int value
        {
            get { return m_Value; }
            set
            {
                // This stub accepts any value, even with no options, unlike TMPro's dropdown,
                // which clamps value to the options range and ignores sets when the options list
                // is empty.
                if (m_Value == value) return;
                m_Value = value;
                onValueChanged.Invoke(m_Value);
            }
        }
    }
}
