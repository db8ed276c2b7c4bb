using System;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// A tab header; a click raises OnClick(this), selected shows the highlight.
/// </summary>
public class SelectableTab : MonoBehaviour, IPointerClickHandler
{
    public Action<SelectableTab> OnClick;
    public GameObject highlight;

    public bool selected
    {
        set { if (highlight != null) highlight.SetActive(value); }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        OnClick?.Invoke(this);
    }
}
