/*
 * A registration form that fills a scroll view with one selectable entry per available country and
 * cleans the nickname as it is typed. When both passwords match, it raises RegistrationRequest
 * with the nickname, email, password and chosen country. Server replies arrive through the
 * register success and error events. Success saves the typed email and password as stored
 * credentials and switches the credentials flow to login, while an error shows translated text.
 * Handlers are added in Start and removed in OnDestroy.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class RegisterWindow : UICredentialsWindow {
    public Action<string, string, string, CountryDTO> RegistrationRequest;
    public CountryChooseComponent countryComponentPrefab;

    [Header("References")]
    public TMP_InputField nickInput;

    public TMP_InputField emailInput;
    public TMP_InputField passwordInput;
    public TMP_InputField confirmPasswordInput;
    public TextMeshProUGUI alarmLogText;
    public Button registerButton;

    private FixedElementsScrollView _fixedScrollView;
    private List<CountryChooseComponent> _countries = new List<CountryChooseComponent>();
    private CountryDTO _selectedCountry;
    private Action<ComRegisterDTO> _onRegisterSuccess;
    private Action<string> _onRegisterError;

    private void Start() {
        _fixedScrollView = GetComponentInChildren<FixedElementsScrollView>();
        CreateFlags();

        registerButton.onClick.AddListener(Register);
        nickInput.onValueChanged.AddListener(OnValueChange);

        alarmLogText.text = "";

        //? SUBSCRIBE COM EVENT
        ComEventSystem.OnRegisterSuccess += _onRegisterSuccess = (data) => {
            alarmLogText.text = "OK";
            // Email and password are read from the fields when the reply arrives, not when the
            // request was sent.
            GameData.credentialsData.credentials = new CredentialsDTO() {
                email = emailInput.text,
                pass = passwordInput.text
            };
            GameData.credentialsData.SaveCredentials();
            CredentialsController.Restore();
            CredentialsController.SetState(CredentialsController.LoginState.Login);
        };
        ComEventSystem.OnRegisterError += _onRegisterError = (error) => {
            alarmLogText.text = GameData.languageData.GetTextValue(error);
        };
    }

    protected override void OnDestroy() {
        registerButton.onClick.RemoveAllListeners();
        ComEventSystem.OnRegisterSuccess -= _onRegisterSuccess;
        ComEventSystem.OnRegisterError -= _onRegisterError;
        base.OnDestroy();
    }

    private void CreateFlags() {
        for (int i = 0; i < GameData.countryData.availableCountries.Count; i++) {
            CountryChooseComponent countryComponent = Instantiate(countryComponentPrefab);
            // Each entry is parented into the scroll view before its data is set, and each starts
            // unselected.
            _fixedScrollView.AddElement(countryComponent.gameObject);
            countryComponent.countryDTO = GameData.countryData.availableCountries[i];
            countryComponent.name = GameData.countryData.availableCountries[i].name + GameData.countryData.availableCountries[i].country.ToString();
            countryComponent.OnCountyChoose += SelectCountry;
            countryComponent.selected = false;
            _countries.Add(countryComponent);
        }
    }

    private void SelectCountry(CountryChooseComponent countryComponent) {
        // Afterwards only the clicked entry is selected; all others are cleared.
        _selectedCountry = countryComponent.countryDTO;
        for (int i = 0; i < _countries.Count; i++) {
            if (_countries[i] == countryComponent) {
                _countries[i].selected = true;
            }
            else {
                _countries[i].selected = false;
            }
        }
    }

    private void OnValueChange(string value) {
        // Strips everything except ASCII letters, digits and spaces, so "Ab_c!1" becomes "Abc1".
        // Setting the text raises onValueChanged again, and the already-clean text comes back
        // unchanged.
        nickInput.text = Regex.Replace(value, "[^a-zA-Z0-9 ]", "");
    }

    public void Register() {
        if ((passwordInput.text == confirmPasswordInput.text)) {
            alarmLogText.text = "";
            // The handler is skipped when nothing subscribes, and _selectedCountry is passed as it
            // stands, whether or not a country was clicked.
            RegistrationRequest?.Invoke(nickInput.text, emailInput.text, passwordInput.text, _selectedCountry);
        }
        else {
            alarmLogText.text = GameData.languageData.GetTextValue("ErrorPasswordsDoesNotMatch");
        }
    }
}
