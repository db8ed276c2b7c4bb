/*
 * Keeps the country list from the init data and finishes initialization in a single step.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class CountryDataModel : IInitializable
{
    public List<CountryDTO> availableCountries;

    public IEnumerator Initialize(ComInitDTO initData)
    {
        availableCountries = initData.countryList;
        Logger.Log(availableCountries.Count);
        yield return true;
    }
}
