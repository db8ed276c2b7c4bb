/*
 * Central game-state singleton that exposes each data model through static properties and
 * initializes them in a fixed order. The static accessors reach the fields through Instance, so
 * they require the singleton to exist. It also checks whether ids belong to the local player. It
 * fills {key} placeholders with translated text or with supplied values.
 */
using System.Collections;
using Talteno.Extensions;
using Talteno.Patterns.Singleton;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

public sealed class GameData : Singleton<GameData>, IInitializable
{
    [SerializeField] CredentialsDataModel _credentialsData;
    [SerializeField] ServerDataModel _serverData;
    [SerializeField] LanguageDataModel _languageData;
    [SerializeField] CountryDataModel _countryData;
    [SerializeField] SettingsDataModel _settingsData;
    [SerializeField] InfoDataModel _playerGameInfo;
    [SerializeField] CharactersData _charactersData;
    [SerializeField] CardDataModel _cardData;
    [SerializeField] CurrencyDataModel _currencyDataModel;
    IInitializable[] _models;

    /// <summary>
    /// Built on first access in a fixed order, credentials first and currency last. Initialize runs
    /// the models in this order.
    /// </summary>
    private IInitializable[] models
    {
        get
        {
            if (_models == null)
            {
                _models = new IInitializable[]
                {
                credentialsData,
                serverData,
                languageData,
                countryData,
                settings,
                playerGameInfo,
                characterData,
                cardData,
                Currency
                };
            }

            return _models;
        }
    }

	/// <summary>
	/// Compares the id against the local player's world object id held in playerGameInfo.
	/// </summary>
	public static bool isMe(int wid)
	{
		if (playerGameInfo.playerWoInfo.worldID!=wid) { return false; }
		return true;
	}
	/// <summary>
	/// Compares against the uid stored with the login credentials.
	/// </summary>
	public static bool isMyUID(int uid)
	{
		if (credentialsData.credentials.uid != uid) { return false; }
		return true;
	}
	public static bool isMyTeam(int teamID)
	{
		if (playerGameInfo.playerWoInfo.teamID != teamID) { return false; }
		return true;
	}
	public static string MyAvatarID
    {
        get { return playerGameInfo.playerWoInfo.avatarID; }
    }

    public static CredentialsDataModel credentialsData
    {
        get
        {
            return Instance._credentialsData;
        }
    }

    public static ServerDataModel serverData
    {
        get
        {
            return Instance._serverData;
        }
    }

    public static LanguageDataModel languageData
    {
        get
        {
            return Instance._languageData;
        }
    }

    /// <summary>
    /// First the whole string is looked up as a text id. Then each {id} left in the result is
    /// replaced by that id's text. So a key whose text is "Hi {nick_label}" comes back with
    /// nick_label's text inserted.
    /// </summary>
    public static string Translate(string s)
    {
        s = TranslateIT(s);

        Regex regex = new Regex(@"{([a-zA-Z0-9_]*)}");

        foreach (Match m in regex.Matches(s))
        {
            string placeholder = m.Value;
            string id = m.Groups[1].Value;

            string text = languageData.GetTextValue(id);


            // Replace swaps every occurrence, so a placeholder that repeats is fully handled on
            // its first match.
            s = s.Replace(placeholder, text);
        }

        return s;
    }

    public static string TranslateIT(string s)
    {
        return languageData.GetTextValue(s);
    }

    /// <summary>
    /// Fills {key} placeholders from values; a missing or null key is left as written. For example,
    /// "Score {n} of {max}" with only n = 3 gives "Score 3 of {max}".
    /// </summary>
    public static string Parse(Hashtable values, string s)
    {
        Regex regex = new Regex(@"{([a-zA-Z0-9_]*)}");

        foreach (Match m in regex.Matches(s))
        {
            string placeholder = m.Value;
            string id = m.Groups[1].Value;

            string text = values[id] != null ? values[id].ToString() : null;

            if (text != null)
            {
                s = s.Replace(placeholder, text);
            }
        }

        return s;
    }

    public static CountryDataModel countryData
    {
        get
        {
            return Instance._countryData;
        }
    }

    public static SettingsDataModel settings
    {
        get
        {
            return Instance._settingsData;
        }
    }

    public static InfoDataModel playerGameInfo
    {
        get
        {
            return Instance._playerGameInfo;
        }
    }

    public static CharactersData characterData
    {
        get
        {
            return Instance._charactersData;
        }
    }

    public static CardDataModel cardData
    {
        get
        {
            return Instance._cardData;
        }
    }

    public static CurrencyDataModel Currency
    {
        get
        {
            return Instance._currencyDataModel;
        }
    }

    /// <summary>
    /// Runs each model's Initialize coroutine to the end before starting the next, so each model
    /// starts only after the previous one finishes. The log counts down the models left.
    /// </summary>
    public IEnumerator Initialize(ComInitDTO initData)
    {
        Logger.Log("[GameData] Initialization started...");

        for (int i = 0; i < models.Length; ++i)
        {
            Logger.Log("Initializing " + models[i].GetType() + ", " + (models.Length - i) + " more to go.");
            yield return models[i].Initialize(initData);
        }

        Logger.Log("[GameData] Initialization finished.");
    }

}
