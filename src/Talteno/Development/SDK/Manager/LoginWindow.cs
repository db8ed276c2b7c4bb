using System;
using TMPro;
using UnityEngine.UI;

namespace Talteno.Development.SDK.Manager
{
    /// <summary>
    /// Login form: its login button raises CredentialsRequest(email, password); a login error shows
    /// its translated key in alarmLogText.
    /// </summary>
    public class LoginWindow : UICredentialsWindow
    {
        public Action<string, string> CredentialsRequest;

        public TMP_InputField emailInput;
        public TMP_InputField passwordInput;
        public TextMeshProUGUI alarmLogText;
        public Button loginButton;

        protected override void Init()
        {
            base.Init();
            loginButton.onClick.AddListener(() => CredentialsRequest?.Invoke(emailInput.text, passwordInput.text));
            ComEventSystem.OnLoginError += (error) => { alarmLogText.text = GameData.languageData.GetTextValue(error); };
        }
    }
}
