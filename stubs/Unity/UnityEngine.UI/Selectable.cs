// Stand-in for UnityEngine.UI.Selectable, Button, Slider and ScrollRect (Unity UI package), for running without Unity.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Selectable : MonoBehaviour { }

    /// <summary>A click (the host calls OnPointerClick) invokes onClick.</summary>
    public class Button : Selectable, IPointerClickHandler
    {
        public class ButtonClickedEvent : UnityEvent { }

        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            onClick.Invoke();
        }
    }

    /// <summary>value stays within [minValue, maxValue], as Unity's Slider keeps it.</summary>
    public class Slider : Selectable
    {
        float m_MinValue, m_MaxValue = 1f, m_Value;

        public RectTransform fillRect;

        public float minValue { get { return m_MinValue; } set { m_MinValue = value; this.value = m_Value; } }
        public float maxValue { get { return m_MaxValue; } set { m_MaxValue = value; this.value = m_Value; } }
        public float value { get { return m_Value; } set { m_Value = Mathf.Clamp(value, m_MinValue, m_MaxValue); } }
    }

    public class ScrollRect : MonoBehaviour
    {
        public RectTransform content;
        public RectTransform viewport;
        public float verticalNormalizedPosition { get; set; }
    }
}
