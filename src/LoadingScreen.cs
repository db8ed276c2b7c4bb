using TMPro;
using Talteno.UI;

/// <summary>
/// The map loading screen, one of the PopupManager's popups so it outlives the scene change. It
/// closes itself when the first world info arrives, that is once the world has been entered.
/// </summary>
public class LoadingScreen : UIOpenableElement
{
    public TextMeshProUGUI mapNameText;
    public TextMeshProUGUI modeText;

    public static void SetAndOpen(string mapName, string mode)
    {
        LoadingScreen screen = PopupManager.Instance.GetPopup<LoadingScreen>();
        screen.mapNameText.text = GameData.TranslateIT("MapName_" + mapName);
        screen.modeText.text = GameData.TranslateIT(mode);
        ComEventSystem.OnWorldInfo -= screen.OnWorldInfo;
        ComEventSystem.OnWorldInfo += screen.OnWorldInfo;
        screen.Open(false);
    }

    private void OnWorldInfo(ComWorldInfoDTO worldInfo)
    {
        ComEventSystem.OnWorldInfo -= OnWorldInfo;
        Close(false);
    }

    protected override void OnDestroy()
    {
        ComEventSystem.OnWorldInfo -= OnWorldInfo;
    }
}
