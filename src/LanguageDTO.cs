using System;
using System.Collections.Generic;

/// <summary>
/// A language: an entry of the Init list, or a downloaded language file read with JsonUtility.
/// JSON layout: {"cc":"en","name":"English","originalName":"English",
/// "texts":[{"key":"Win","value":"Victory"}, ...]}.
/// </summary>
[Serializable]
public class LanguageDTO
{
    [Serializable]
    public class TextEntry
    {
        public string key;
        public string value;
    }

    public string cc;
    public string name;
    public string originalName;
    public CountryDTO countryDTO = new CountryDTO();
    public List<TextEntry> texts = new List<TextEntry>();

    [NonSerialized]
    private Dictionary<string, string> _textsByKey;

    /// <summary>
    /// The text for key, or key itself when there is none.
    /// </summary>
    public string GetTextValue(string key)
    {
        if (_textsByKey == null)
        {
            _textsByKey = new Dictionary<string, string>();
            if (texts != null)
            {
                foreach (var entry in texts)
                {
                    _textsByKey[entry.key] = entry.value;
                }
            }
        }
        return key != null && _textsByKey.TryGetValue(key, out var text) ? text : key;
    }

    /// <summary>
    /// Takes over the set fields of a language list entry; the texts are kept.
    /// </summary>
    public void Copy(LanguageDTO entry)
    {
        if (!string.IsNullOrEmpty(entry.cc)) cc = entry.cc;
        if (!string.IsNullOrEmpty(entry.name)) name = entry.name;
        if (!string.IsNullOrEmpty(entry.originalName)) originalName = entry.originalName;
        if (entry.countryDTO != null) countryDTO = entry.countryDTO;
    }

    public override string ToString()
    {
        return "cc: " + cc + ", name: " + name + ", texts: " + (texts == null ? 0 : texts.Count);
    }
}
