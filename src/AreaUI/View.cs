using Talteno.UI;
using UnityEngine.UI;

namespace AreaUI
{
    /// <summary>
    /// A lobby section, opened and closed by LobbyUIViews; its menu button (optional) opens it.
    /// </summary>
    public class View : UIOpenableElement
    {
        public UISection section;
        public Button menuButton;
    }
}
