using System;
using DG.Tweening;
using UnityEngine;

namespace Talteno.UI
{
    /// <summary>
    /// Holds the popups (as children, active or not) and the blocking fade. Abstract: the
    /// component in the scene is the global PopupManager, so that both Singleton&lt;PopupManager&gt;
    /// (global) and Talteno.UI.PopupManager.Instance find it.
    /// </summary>
    public abstract class PopupManager : Singleton<PopupManager>
    {
        public CanvasGroup fade;

        /// <summary>
        /// The popup of that type among the children, inactive ones included.
        /// </summary>
        public T GetPopup<T>()
        {
            return GetComponentInChildren<T>(true);
        }

        public void FadeIn(float duration)
        {
            if (fade == null) return;
            fade.DOKill();
            fade.alpha = 0;
            fade.gameObject.SetActive(true);
            fade.DOFade(1, duration);
        }

        public void FadeOut()
        {
            if (fade == null) return;
            fade.DOKill();
            fade.gameObject.SetActive(false);
        }

        /// <summary>
        /// Shows the no-connection popup; retry runs once its button finds the server answering.
        /// A later call replaces the retry action.
        /// </summary>
        public static void CheckConnection(Action retry)
        {
            Instance.GetPopup<ConnectionPopup>().Show(retry);
        }

        public static void Info(string text)
        {
            Instance.GetPopup<InfoPopup>().Show(text);
        }

        /// <summary>
        /// text is a translation key (a text with no translation shows as it is).
        /// </summary>
        public static void YesNo(string text, Action yes, Action no = null)
        {
            Instance.GetPopup<YesNoPopup>().Show(GameData.TranslateIT(text), yes, no);
        }

        public static void YouDontHaveEnoughTokens()
        {
            Info(GameData.TranslateIT("YouDontHaveEnoughTokens"));
        }
    }
}
