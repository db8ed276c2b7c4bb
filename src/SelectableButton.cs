using System;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// A labelled toggle button carrying a string payload (s1); a click raises OnClick(this).
/// </summary>
public class SelectableButton : MonoBehaviour, IPointerClickHandler
{
    public Action<SelectableButton> OnClick;
    public string s1;
    public TextMeshProUGUI label;
    public GameObject highlight;

    public bool selected
    {
        set { if (highlight != null) highlight.SetActive(value); }
    }

    public void setText(string text)
    {
        label.text = text;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        OnClick?.Invoke(this);
    }
}
