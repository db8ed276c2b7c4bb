/*
 * Chooses and loads the UI language: Initialize takes the available languages from the init data
 * and loads the one saved in PlayerPrefs, falling back to "en". SetLanguage downloads the language
 * texts, attaches the chosen entry's country, saves the country and code in PlayerPrefs and raises
 * OnLanguageChange. GetTextValue then resolves keys through the loaded language, or returns the
 * key itself until one is loaded.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Talteno.Extensions;
using UnityEngine;

[Serializable]
public class LanguageDataModel : IInitializable
{
    public Action<LanguageDTO> OnLanguageChange;

    const string SELECTED_LANGUAGE = "SelectedLanguage";

    private string defaultLanguageCC = "en";
    private LanguageDTO _currentLanguage;
    public List<LanguageDTO> availableLanguages;

    public Country selectedLanguageCountry 
    {
        get {
            return PlayerPrefs.GetString(SELECTED_LANGUAGE, LanguageHelper.Get2LetterISOCodeFromSystemLanguage()).FromString<Country>();
        }
        set {
            PlayerPrefs.SetString(SELECTED_LANGUAGE, value.ToString());
        }
    }

    public IEnumerator Initialize(ComInitDTO initData)
    {
        // The saved code comes from the "currentLanguage" key, separate from SELECTED_LANGUAGE,
        // which holds the country; without a saved code, the system language's two-letter code is
        // used.
        string savedCC = PlayerPrefs.GetString("currentLanguage", LanguageHelper.Get2LetterISOCodeFromSystemLanguage());
        Logger.Log("Saved system language: " + savedCC);

        availableLanguages = initData.languageList; 
        LanguageDTO defaultLang = null;
        LanguageDTO savedLang = null;
        // If several entries share a code, the last one wins for both the default and the saved
        // match.
        for (int i = 0; i < availableLanguages.Count; i++)
        {
            LanguageDTO l = availableLanguages[i];
            if (l.cc == defaultLanguageCC)
                defaultLang = l;

            if (l.cc == savedCC)
                savedLang = l;
        }

        // When neither the saved language nor "en" is available, no language is loaded and
        // GetTextValue returns keys unchanged.
        if(savedLang == null)
        {
            if (defaultLang != null)
                yield return SetLanguage(defaultLang);
        }
        else
        {
            yield return SetLanguage(savedLang);
        }
        yield return true;
    }

    public IEnumerator SetLanguage(LanguageDTO langDTO)
    {
        using WWW www = new WWW(ServerConfig.UrlLanguage + "&id=" + langDTO.countryDTO.id);
        yield return www;
        // An empty response leaves the current language and the saved preferences as they were.
        if (string.IsNullOrEmpty(www.text) == false)
        {
            _currentLanguage = JsonUtility.FromJson<LanguageDTO>(www.text);
            _currentLanguage.Copy(langDTO);
            _currentLanguage.countryDTO = langDTO.countryDTO;
            selectedLanguageCountry = _currentLanguage.countryDTO.country;

            Logger.Log("SaveLanguage: " + _currentLanguage.cc);
            PlayerPrefs.SetString("currentLanguage", _currentLanguage.cc);
            OnLanguageChange?.Invoke(_currentLanguage);
            Logger.Log(_currentLanguage);
        }
        yield return true;
    }

    public string GetTextValue(string key)
    {
        if (_currentLanguage != null)
        {
            return _currentLanguage.GetTextValue(key);
        }
        else
        {
            // With no language loaded, only this key gets a readable fallback text.
            if (key == "NoInternetConnectionCheckConnectionAndTryAgain")
            {
                key = "No Internet Connection \n Check connection and try again";
            }

        }

     
        return key;
    }
}
