using System.Globalization;

public static class LanguageHelper
{
    /// <summary>
    /// Lower-case two-letter code of the system UI language, "en" for the invariant culture.
    /// </summary>
    public static string Get2LetterISOCodeFromSystemLanguage()
    {
        var culture = CultureInfo.CurrentUICulture;
        return culture.Name == "" ? "en" : culture.TwoLetterISOLanguageName;
    }
}
