/*
 * A question popup with yes and no buttons. Init wires each button to Answer. Show sets the text,
 * stores both actions and opens the popup. Answer clears both actions and closes the popup before
 * it runs the chosen action, so an action that calls Show again keeps its new actions and leaves
 * the popup open. A null action only closes the popup.
 */
using System;
using TMPro;
using UnityEngine.UI;

namespace Talteno.UI
{
    /// <summary>
    /// A question; either button closes it, then runs its action.
    /// </summary>
    public class YesNoPopup : UIOpenableElement
    {
        public TextMeshProUGUI text;
        public Button yesButton;
        public Button noButton;

        private Action _yes;
        private Action _no;

        protected override void Init()
        {
            yesButton.onClick.AddListener(() => Answer(_yes));
            noButton.onClick.AddListener(() => Answer(_no));
        }

        public void Show(string question, Action yes, Action no)
        {
            text.text = question;
            _yes = yes;
            _no = no;
            Open(false);
        }

        private void Answer(Action action)
        {
            _yes = null;
            _no = null;
            Close(false);
            action?.Invoke();
        }
    }
}
