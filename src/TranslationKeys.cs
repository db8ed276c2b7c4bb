/// <summary>
/// Exposes LanguageKey member names as string constants for some of the keys: the default buttons,
/// the connection messages and the login texts. Because each value comes from nameof, it equals the
/// member's name, so YES is "Yes". Renaming the LanguageKey member updates the string at compile
/// time. Keys not listed here have no constant.
/// </summary>
public static class TranslationKeys
{
    public const string YES = nameof(LanguageKey.Yes);
    public const string NO = nameof(LanguageKey.No);
    public const string OK = nameof(LanguageKey.Ok);

    public const string CONNECTING_TO_SERVER = nameof(LanguageKey.ConnectingToServer);
    public const string CONNECTION_ERROR = nameof(LanguageKey.ConnectionError);
    public const string DISCONNECTED = nameof(LanguageKey.Disconnected);

    public const string LOGIN = nameof(LanguageKey.Login);
    public const string LOGOUT = nameof(LanguageKey.Logout);
    public const string USERNAME = nameof(LanguageKey.Username);
    public const string PASSWORD = nameof(LanguageKey.Password);
    public const string KEEP_ME_LOGGED_IN = nameof(LanguageKey.KeepMeLoggedIn);
    public const string REGISTER = nameof(LanguageKey.Register);
    public const string CONFIRM_PASSWORD = nameof(LanguageKey.ConfirmPassword);
    public const string ERROR_USERNAME_DOESNT_EXIST = nameof(LanguageKey.ErrorUserNameDoesntExist);
    public const string ERROR_PASSWORD_DOESNT_MATCH = nameof(LanguageKey.ErrorPasswordDoesntMatch);
    public const string ERROR_PASSWORD_CONFIRMATION_DOESNT_MATCH = nameof(LanguageKey.ErrorPasswordConfirmationDoesntMatch);
}
