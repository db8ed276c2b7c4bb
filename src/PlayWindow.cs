/*
 * Drives the play-mode window inside a lobby View. A game-mode button shows the wait timer and the
 * looking-for-group panel, then sends a LobbyCommand carrying the mode name to the master server.
 * Cancel hides that panel, closes the view and sends LobbyCommand(false), and entering a world
 * also hides the panel. Each time the parent view starts opening, it resets to the mode chooser
 * with the connected-players window closed. The parent View and LobbyUIViews are found lazily and
 * cached.
 */
using Talteno.UI;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.EventSystems;
using AreaUI;

public class PlayWindow : MonoBehaviour
{

    View m_view;
    LobbyUIViews m_lobbyUI;

    public Button buttonDM;
    public Button buttonTDM;
    public Button backToPlayModeButton;
    public Button playButton;
    public Transform WaitTimer;
    public LFGWindow lfgWindow;

    [SerializeField] UIOpenableElement gameModeChooseWindow;

    [SerializeField] ConnectedPlayersWindow connectedPlayersWindow;
    /// <summary>
    /// Looked up with GetComponentInParent on first access and cached. The lookup is retried on
    /// later reads for as long as it stays null.
    /// </summary>
    View view
    {
        get
        {
            if (m_view == null) { m_view = GetComponentInParent<View>(); }
            return m_view;
        }
    }

    LobbyUIViews LobbyUI
    {
        get
        {
            if (m_lobbyUI == null) { m_lobbyUI = GetComponentInParent<LobbyUIViews>(); }
            return m_lobbyUI;
        }
    }

    // Use this for initialization
    void Start()
    {
        view.OnStartOpening += OnStartOpening;
        view.OnClosed += OnClosed;
        ComEventSystem.OnWorldEnter += OnWorldEnter;
        // A view that was already open before these subscriptions would never raise
        // OnStartOpening, so its reset is run by hand here.
        if (view.isOpened)
        {
            OnStartOpening();
        }
        // The looking-for-group panel starts hidden and is shown only by a game-mode click.
        lfgWindow.gameObject.SetActive(false);

        if (buttonDM != null)
        {
            // The mode strings "DM" and "TDM" are passed unchanged into the LobbyCommand sent to
            // the server.
            buttonDM.onClick.AddListener(() => { OnGameModeButtonClick("DM"); });
        }


        if (buttonTDM != null)
        {
            buttonTDM.onClick.AddListener(() => { OnGameModeButtonClick("TDM"); });
        }

        if (backToPlayModeButton != null)
        {
            backToPlayModeButton.onClick.AddListener(OnBackToPlayMode);
        }

        if (playButton != null)
        {
            playButton.onClick.AddListener(OnPlayButtonClick);
        }

        if (lfgWindow != null && lfgWindow.CancelButton != null)
        {
            lfgWindow.CancelButton.onClick.AddListener(() => { OnCancelButton(); });
        }
    }

    void OnPlayButtonClick()
    {
        // The play window closes first, and then the lobby switches to character selection.
        view.Close(false);
        LobbyUI.OpenView(AreaUI.UISection.CharacterSelectionBeforePlay);
    }

    void OnBackToPlayMode()
    {
        gameModeChooseWindow.Open(true);
        // Passes false here, where the opening reset passes true.
        connectedPlayersWindow.Close(false);
    }

    void OnStartOpening()
    {
        gameModeChooseWindow.Open(true);
        connectedPlayersWindow.Close(true);
    }

    void OnClosed()
    {
        connectedPlayersWindow.Close(true);
    }

    public void OnGameModeButtonClick(string type)
    {
        if (WaitTimer != null)
        {
            WaitTimer.gameObject.SetActive(true);
        }
        lfgWindow.gameObject.SetActive(true);
        // Goes through the shared NetworkClientManager singleton to the master server. The panel
        // is already visible while the request is in flight.
        Singleton<NetworkClientManager>.Instance.SendCommandServer(ServerType.Master, new LobbyCommand(type));
    }

    /// <summary>
    /// The world-entry data is not used; any world entry hides the waiting panel.
    /// </summary>
    void OnWorldEnter(ComWorldEnterDTO worldEnterData)
    {
        HideLFG();
    }

    public void HideLFG()
    {
        if (WaitTimer != null)
        {
            WaitTimer.gameObject.SetActive(false);
        }
        lfgWindow.gameObject.SetActive(false);
    }

    public void OnCancelButton()
    {
        HideLFG();
        // Order matters: the panel is hidden and the view closed before the cancel request,
        // LobbyCommand(false), is sent.
        view.Close(false);
        Singleton<NetworkClientManager>.Instance.SendCommandServer(ServerType.Master, new LobbyCommand(false));
    }
}
