using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A search input with a button: editing raises OnValueChanged, the end of editing OnEditEnd, the
/// button OnSearchButtonHit, each with the current text.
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
        input.onEndEdit.AddListener(value => OnEditEnd?.Invoke(value));
        searchButton.onClick.AddListener(() => OnSearchButtonHit?.Invoke(input.text));
    }
}
