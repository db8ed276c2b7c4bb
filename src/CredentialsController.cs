/*
 * Controls the login screen by switching between the login and register windows through the state
 * property. It turns window requests into credential objects passed to GameManager. A loading
 * indicator shows while a login is pending and hides when a login error arrives. A static
 * reference to the last awakened instance lets SetState and Restore be called without a reference,
 * and Restore refills the login fields from stored credentials when the keep-logged-in setting is
 * on.
 */
using Talteno.Development.SDK.Manager;
using TMPro;
using UnityEngine;
using Logger = Talteno.Development.SDK.Logger;

public class CredentialsController : MonoBehaviour
{
    private LoginWindow _loginWindow;
    private RegisterWindow _registerWindow;

    /// <summary>
    /// Set in Awake, so the static methods need an instance to have woken first.
    /// </summary>
    private static CredentialsController _this;

    [SerializeField] private GameObject loadingGameObject;

    private LoginState _state;

    public LoginState state
    {
        get
        {
            return _state;
        }
        set
        {
            _state = value;
            switch (_state)
            {
                case LoginState.Login:
                    _loginWindow.alarmLogText.text = "";
                    _loginWindow.Open(false);
                    _registerWindow.Close(false);
                    break;
                case LoginState.Register:
                    _registerWindow.alarmLogText.text = "";
                    _loginWindow.Close(false);
                    _registerWindow.Open(false);
                    break;
            }
        }
    }

    void Awake()
    {
        _this = this;
        // Inactive children are searched too, so the windows can start hidden. Both must be found
        // before SetListeners subscribes to them.
        _loginWindow = GetComponentInChildren<LoginWindow>(true);
        _registerWindow = GetComponentInChildren<RegisterWindow>(true);
        SetListeners();
        loadingGameObject?.SetActive(false);
        
    }

    void SetListeners()
    {
        _loginWindow.CredentialsRequest += LoginRequest;
        _loginWindow.OnBackButton += () => { state = LoginState.Register; };

        _registerWindow.RegistrationRequest += RegistrationRequest;
        _registerWindow.OnBackButton += () => { state = LoginState.Login; };

    }

    public static void SetState(LoginState ls)
    {
        _this.state = ls;
    }

    public static void Restore()
    {
        Logger.Log("Restore");
        // Fields are cleared first, so they end up empty unless stored credentials are restored.
        _this._loginWindow.emailInput.text = "";
        _this._loginWindow.passwordInput.text = "";

        if (GameData.credentialsData.keepLoggedIn)
        {
            var creds = GameData.credentialsData.RestoreCredentials();

            if (creds != null)
            {
                _this._loginWindow.emailInput.text = creds.email;
                _this._loginWindow.passwordInput.text = creds.pass;
            }
        }
    }

    void Start()
    {
        state = LoginState.Login;
        Restore();

        // This subscribes to a static event, so OnDestroy removes it; otherwise the event would
        // keep calling the destroyed object.
        ComEventSystem.OnLoginError += OnLoginError;
    }


    private void OnDestroy()
    {
        ComEventSystem.OnLoginError -= OnLoginError;
    }

    private void OnLoginError(string error)
    {
        loadingGameObject?.SetActive(false);
    }

    void LoginRequest(string email, string passwd)
    {
        CredentialsDTO credentials = new CredentialsDTO();
        credentials.email = email;
        credentials.pass = passwd;

        // Credentials are stored on every login attempt, before the request is sent.
        GameData.credentialsData.credentials = credentials;
        GameData.credentialsData.SaveCredentials();

        Logger.Log("LoginRequest", credentials.email);

        LoginRequest(credentials);
    }

    void LoginRequest(CredentialsDTO credentials)
    {
        // The indicator stays on until OnLoginError hides it. Nothing in this class hides it on
        // success.
        loadingGameObject?.SetActive(true);
        Debug.Log("LOGIN POSZEDL");
        GameManager.Instance.LoginToMasterServer(credentials);
    }

    void RegistrationRequest(string nick, string email, string passwd, CountryDTO country)
    {
        CredentialsDTO credentials = new CredentialsDTO();
        credentials.nick = nick;
        credentials.email = email;
        credentials.pass = passwd;

        RegistrationRequest(credentials, country);
    }

    void RegistrationRequest(CredentialsDTO credentials, CountryDTO country)
    {
        GameManager.Instance.Register(credentials, country);
    }

    public enum LoginState
    {
        Login,
        Register,
    }
}
