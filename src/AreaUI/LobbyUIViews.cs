using Talteno.UI;
using UnityEngine;

namespace AreaUI
{
    /// <summary>
    /// Switches the lobby sections: one view open at a time. While one is open, active is true
    /// and the lobby character does not move.
    /// </summary>
    public class LobbyUIViews : MonoBehaviour
    {
        private static LobbyUIViews _instance;

        public static LobbyUIViews Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = FindObjectOfType<LobbyUIViews>();
                }
                return _instance;
            }
        }

        public View[] views = new View[0];
        /// <summary>
        /// The shop's pages, indexed by ShopCategories.
        /// </summary>
        public UIOpenableElement[] shopWindows = new UIOpenableElement[0];

        public bool active
        {
            get
            {
                foreach (View view in views)
                {
                    if (view.isOpened) return true;
                }
                return false;
            }
        }

        void Awake()
        {
            _instance = this;
            foreach (View view in views)
            {
                if (view.menuButton != null)
                {
                    view.menuButton.onClick.AddListener(() => OpenView(view.section));
                }
            }
        }

        /// <summary>
        /// Closes the other open views first.
        /// </summary>
        public void OpenView(UISection section)
        {
            foreach (View view in views)
            {
                if (view.section != section && view.isOpened) view.Close(false);
            }
            foreach (View view in views)
            {
                if (view.section == section && !view.isOpened) view.Open(false);
            }
        }

        /// <summary>
        /// Opens the shop view on the page of that category.
        /// </summary>
        public static void OpenShop(ShopCategories category)
        {
            Instance.OpenView(UISection.Shop);
            UIOpenableElement[] pages = Instance.shopWindows;
            for (int i = 0; i < pages.Length; i++)
            {
                if (i == (int)category) pages[i].Open(false);
                else if (pages[i].isOpened) pages[i].Close(true);
            }
        }
    }
}
