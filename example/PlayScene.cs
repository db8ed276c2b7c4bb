// The hideout's play part: the play view (modes, queue) and the character selection before play, built in code for the engine stand-in.
using AreaUI;
using Talteno.UI;
using UnityEngine;
using UnityEngine.UI;

public static partial class HideoutScene
{
    /// <summary>
    /// PlayView (opened by PlayMenuButton) holds the PlayWindow: GameModeWindow with DMButton and TDMButton,
    /// WaitTimer, LFGWindow with LFGCancelButton, ConnectedPlayersWindow and PlayButton, which opens
    /// CharacterSelectionView.
    /// </summary>
    static partial void AddPlay(Transform canvas)
    {
        var view = StartScene.Child("PlayView", canvas.gameObject, false).AddComponent<View>();
        view.section = UISection.Play;
        view.menuButton = StartScene.Add<Button>("PlayMenuButton", canvas);
        Views.Add(view);

        var play = view.gameObject.AddComponent<PlayWindow>();
        var modes = StartScene.Add<UIOpenableElement>("GameModeWindow", view);
        play.buttonDM = StartScene.Add<Button>("DMButton", modes);
        play.buttonTDM = StartScene.Add<Button>("TDMButton", modes);
        play.WaitTimer = StartScene.Child("WaitTimer", view.gameObject, false).transform;
        play.lfgWindow = StartScene.Add<LFGWindow>("LFGWindow", view);
        play.lfgWindow.CancelButton = StartScene.Add<Button>("LFGCancelButton", play.lfgWindow);
        StartScene.SetField(play, "gameModeChooseWindow", modes);
        StartScene.SetField(play, "connectedPlayersWindow", StartScene.Child("ConnectedPlayersWindow", view.gameObject, false).AddComponent<ConnectedPlayersWindow>());
        play.playButton = StartScene.Add<Button>("PlayButton", view);

        var selection = StartScene.Child("CharacterSelectionView", canvas.gameObject, false).AddComponent<View>();
        selection.section = UISection.CharacterSelectionBeforePlay;
        Views.Add(selection);
    }
}
