using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// A flag toggle: a click raises OnCountyChoose(this); selected shows the highlight.
/// </summary>
public class CountryChooseComponent : MonoBehaviour, IPointerClickHandler
{
    public Action<CountryChooseComponent> OnCountyChoose;
    public Image flag;
    public GameObject highlight;

    private CountryDTO _countryDTO;

    /// <summary>
    /// Setting it shows the flag Images/Flags/&lt;country in lower case&gt;.
    /// </summary>
    public CountryDTO countryDTO
    {
        get { return _countryDTO; }
        set
        {
            _countryDTO = value;
            Utils.LoadImageFromResources(flag, "Images/Flags/" + value.country.ToString().ToLower());
        }
    }

    public bool selected
    {
        set { if (highlight != null) highlight.SetActive(value); }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        OnCountyChoose?.Invoke(this);
    }
}
