using TMPro;
using UnityEngine.UI;

namespace Talteno.UI
{
    /// <summary>
    /// A message with an OK button that closes it.
    /// </summary>
    public class InfoPopup : UIOpenableElement
    {
        public TextMeshProUGUI text;
        public Button okButton;

        protected override void Init()
        {
            okButton.onClick.AddListener(() => Close(false));
        }

        public void Show(string message)
        {
            text.text = message;
            Open(false);
        }
    }
}
