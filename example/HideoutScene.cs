// The hideout scene "hideout01": the lobby the client loads after login, built in code for the engine stand-in.
//
// Other parts of the lobby are added by the partial hooks AddShop, AddProfile and AddPlay, each in its own file
// (example/ShopScene.cs, ProfileScene.cs, PlayScene.cs), all called with the lobby canvas while the scene's roots
// are still inactive. A hook builds its view under the canvas (StartScene.Child/Add/SetField help), then appends
// it to HideoutScene.Views (shop pages to ShopWindows, indexed by ShopCategories); Build hands both lists to
// LobbyUIViews before the roots are activated, so LobbyUIViews.Awake wires each view's menuButton. A view starts
// inactive and closed: e.g.
//     var view = StartScene.Child("ShopView", canvas.gameObject, false).AddComponent<View>();
//     view.section = UISection.Shop; view.menuButton = StartScene.Add<Button>("ShopButton", lobbyMenu); Views.Add(view);
using System.Collections.Generic;
using AreaUI;
using Talteno.UI;
using TMPro;
using UnityEngine;

public static partial class HideoutScene
{
    public const string Name = "hideout01";

    /// <summary>The lobby's views and shop pages, filled by Build and the hooks for this build of the scene.</summary>
    public static readonly List<View> Views = new();
    public static readonly List<UIOpenableElement> ShopWindows = new();

    static partial void AddShop(Transform canvas);
    static partial void AddProfile(Transform canvas);
    static partial void AddPlay(Transform canvas);
    static partial void AddMisc(Transform canvas);

    /// <summary>The scene, and the Resources asset its code asks for: the sound library, a blank clip per key.</summary>
    public static void Register()
    {
        Host.RegisterScene(Name, Build);
        var keys = System.Enum.GetValues<SoundLibraryKey>();
        var sounds = new SoundLibrary { name = "SoundLibrary", soundDatas = System.Array.ConvertAll(keys, k => new SoundClipData(k) { audio = new AudioClip { name = k.ToString() } }) };
        Host.RegisterResource("SOLibs/SoundLibrary", sounds);
    }

    public static void Build()
    {
        Views.Clear();
        ShopWindows.Clear();
        var roots = new List<GameObject>();
        GameObject Root(string name) => StartScene.NewRoot(name, roots);

        GameObject camera = Root("MainCamera");
        camera.AddComponent<Camera>();
        camera.AddComponent<IsometricCamera>();

        GameObject character = Root("LobbyCharacter");
        character.AddComponent<CharacterController>();
        character.AddComponent<CharacterControlerMovement>();
        character.AddComponent<AutoMotionAnimation>();
        character.AddComponent<LobbyCharacterController>();

        GameObject canvasGo = Root("LobbyCanvas");
        canvasGo.AddComponent<Canvas>();
        var lobby = canvasGo.AddComponent<LobbyUIViews>();
        Transform canvas = canvasGo.transform;
        CurrencyText("CashText", canvas, Currency.Cash);
        CurrencyText("TokensText", canvas, Currency.Token);
        StartScene.Child("LogoutButton", canvasGo).AddComponent<LogoutButton>();
        MapScene.Ping(canvasGo, ServerType.Master);

        AddShop(canvas);
        AddProfile(canvas);
        AddPlay(canvas);
        AddMisc(canvas);
        lobby.views = Views.ToArray();
        lobby.shopWindows = ShopWindows.ToArray();

        foreach (GameObject root in roots) root.SetActive(true);
    }

    static void CurrencyText(string name, Transform canvas, Currency currency)
    {
        var text = StartScene.Add<TextMeshProUGUI>(name, canvas);
        var component = text.gameObject.AddComponent<CurrencyComponent>();
        StartScene.SetField(component, "currency", currency);
        StartScene.SetField(component, "quantityText", text);
    }
}
