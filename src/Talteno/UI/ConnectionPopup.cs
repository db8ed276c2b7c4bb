using System;
using System.Collections;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Talteno.UI
{
    /// <summary>
    /// "No connection": its button GETs ServerConfig.UrlConnectionCheck; when the server answers,
    /// the popup closes and the retry action runs; otherwise it stays open for another try.
    /// </summary>
    public class ConnectionPopup : UIOpenableElement
    {
        public TextMeshProUGUI text;
        public Button checkButton;

        private Action _retry;
        private bool _checking;

        protected override void Init()
        {
            checkButton.onClick.AddListener(() =>
            {
                if (!_checking) StartCoroutine(Check());
            });
        }

        public void Show(Action retry)
        {
            _retry = retry;
            _checking = false;
            text.text = GameData.TranslateIT("NoInternetConnectionCheckConnectionAndTryAgain");
            Open(false);
        }

        private IEnumerator Check()
        {
            _checking = true;
            WWW www = new WWW(ServerConfig.UrlConnectionCheck);
            yield return www;
            _checking = false;
            if (string.IsNullOrEmpty(www.error))
            {
                Action retry = _retry;
                _retry = null;
                Close(false);
                retry?.Invoke();
            }
        }
    }
}
