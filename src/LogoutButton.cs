/*
 * On click, asks the user to confirm logout. On yes, it clears the inited flag, shows the init
 * canvas, opens the login popup and hides the lobby views.
 */
using Talteno.UI;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class LogoutButton : MonoBehaviour, IPointerClickHandler {
    public void OnPointerClick(PointerEventData eventData) {
        PopupManager.YesNo("DoYouWantToLogout", Logout, null);
    }

    void Logout() {
        GameManager.Inited = false;
        InitCanvas.Show();
        Singleton<PopupManager>.Instance.GetPopup<LoginPopup>().Open();
        AreaUI.LobbyUIViews.Instance.gameObject.SetActive(false);
    }
}
