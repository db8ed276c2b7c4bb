using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A search input with a button: editing raises OnValueChanged, the button OnSearchButtonHit,
/// both with the current text. OnEditEnd belongs to the end of editing, which the engine stand-in's
/// input field does not report, so nothing raises it here.
/// </summary>
public class SearchField : MonoBehaviour
{
    public Action<string> OnEditEnd;
    public Action<string> OnSearchButtonHit;
    public Action<string> OnValueChanged;

    public TMP_InputField input;
    public Button searchButton;

    void Awake()
    {
        input.onValueChanged.AddListener(value => OnValueChanged?.Invoke(value));
        searchButton.onClick.AddListener(() => OnSearchButtonHit?.Invoke(input.text));
    }
}
