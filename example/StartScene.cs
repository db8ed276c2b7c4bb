// The start scene: what the Unity player's first scene holds, built in code for the engine stand-in.
using System;
using System.Collections.Generic;
using System.Reflection;
using Talteno.Development.SDK.Manager;
using Talteno.UI;
using TMPro;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;
using UnityToolbag;

/// <summary>
/// The example's settings: master server, HTTP base of the language, connection check and asset
/// bundle URLs, PlayerPrefs file.
/// </summary>
public class StartSettings
{
    public const string Usage = "usage: Example [--master HOST:PORT] [--http http://HOST:PORT] [--prefs FILE]";

    /// <summary>
    /// These defaults are kept for any option not given.
    /// </summary>
    public string MasterHost = "127.0.0.1";
    public int MasterPort = 7000;
    public string Http = "http://127.0.0.1:7001";
    public string PrefsFile = "playerprefs.json";

    /// <summary>Null for a command line it does not understand.</summary>
    public static StartSettings Parse(string[] args)
    {
        var s = new StartSettings();
        // Every option takes exactly one value, so an odd count is rejected before any pair is
        // read.
        if (args.Length % 2 != 0) return null;
        // Options may repeat, and a later value overwrites an earlier one.
        for (int i = 0; i < args.Length; i += 2)
        {
            string v = args[i + 1];
            switch (args[i])
            {
                case "--master":
                    // The last colon splits host from port, so the host may itself hold colons:
                    // a:b:7000 gives host a:b and port 7000. No colon, a leading colon or a
                    // non-numeric port gives null.
                    int colon = v.LastIndexOf(':');
                    if (colon <= 0 || !int.TryParse(v.Substring(colon + 1), out s.MasterPort)) return null;
                    s.MasterHost = v.Substring(0, colon);
                    break;
                // A trailing slash is cut because Build appends paths that begin with one. A base
                // B/ becomes B, and then B/connectioncheck.
                case "--http": s.Http = v.TrimEnd('/'); break;
                case "--prefs": s.PrefsFile = v; break;
                default: return null;
            }
        }
        return s;
    }
}

/// <summary>
/// Builds the objects of the start scene that the code looks up, with the fields it reads, and
/// writes the settings into the chosen ServerConfig profile before GameManager connects (its Start,
/// at the first frame). Names are the ones a user types.
/// </summary>
public static class StartScene
{
    /// <summary>A scene root, kept inactive while built so Awake runs once everything is in place, as on a scene load.</summary>
    internal static GameObject NewRoot(string name, List<GameObject> roots)
    {
        var go = new GameObject(name, typeof(RectTransform));
        go.SetActive(false);
        roots.Add(go);
        return go;
    }

    public static void Build(StartSettings settings)
    {
        // Set before any root is activated, so any component that reads PlayerPrefs while waking
        // uses this file.
        PlayerPrefs.FilePath = settings.PrefsFile;
        var roots = new List<GameObject>();
        // Every root made through this helper goes into roots in creation order, ready for the
        // activation loop below.
        GameObject Root(string name) => NewRoot(name, roots);

        Root("Dispatcher").AddComponent<Dispatcher>();
        Root("ServerConfig").AddComponent<ServerConfig>();
        Root("GameData").AddComponent<GameData>();
        Root("NetworkClientManager").AddComponent<NetworkClientManager>();
        GameObject gameManager = Root("GameManager");
        gameManager.AddComponent<GameManager>();
        gameManager.AddComponent<ModelLoader>();
        // Initializator is itself active, but it wakes only when its inactive GameManager root is
        // activated.
        Child("Initializator", gameManager).AddComponent<Initializator>();
        var audio = Root("AudioManager").AddComponent<AudioManager>();
        // The AudioManager's non-public fields are filled by reflection, so a wrong name throws
        // while building.
        SetField(audio, "_masterMixer", new AudioMixer { name = "MasterMixer" });
        SetField(audio, "m_sfxGUI", Child("SfxGUI", audio.gameObject).AddComponent<AudioSource>());
        SetField(audio, "m_sfxAnnounce", Child("SfxAnnounce", audio.gameObject).AddComponent<AudioSource>());
        // One clip per AudioID name, in the order Enum.GetNames returns them, each clip named
        // after its id.
        SetField(audio, "m_SfxLibrary", Array.ConvertAll(Enum.GetNames<AudioID>(), n => new AudioClip { name = n }));
        Root("GraphicsManager").AddComponent<GraphicsManager>();
        Root("InitCanvas").AddComponent<InitCanvas>();
        BuildWorldCanvas(Root("WorldCanvas"));
        BuildPopups(Root("PopupManager"));

        // Activation happens only after every root is built, so each root's fields are already set
        // when it wakes.
        foreach (GameObject root in roots) root.SetActive(true);
        // The start scene's managers and popups stay across the hideout's and the maps' scene loads.
        foreach (GameObject root in roots) UnityEngine.Object.DontDestroyOnLoad(root);
        HideoutScene.Register();
        MapScene.Register();

        // With the default Http base, UrlLanguage is that base plus /json/?m=lng, and
        // UrlAssetBundles ends in /AssetBundles/.
        ServerSettings profile = ServerConfig.get();
        profile.Host = settings.MasterHost;
        profile.Port = settings.MasterPort;
        profile.UrlLanguage = settings.Http + "/json/?m=lng";
        profile.UrlConnectionCheck = settings.Http + "/connectioncheck";
        profile.UrlAssetBundles = settings.Http + "/AssetBundles/";
    }

    static void BuildPopups(GameObject root)
    {
        var manager = root.AddComponent<PopupManager>();
        // The fade is an inactive CanvasGroup, and every popup below is also an inactive child of
        // this root.
        manager.fade = Child("Fade", root, false).AddComponent<CanvasGroup>();

        GameObject loginPopup = Child("LoginPopup", root, false);
        loginPopup.AddComponent<LoginPopup>();
        // LoginLoading starts inactive and is handed to CredentialsController below.
        GameObject loading = Child("LoginLoading", loginPopup, false);

        var login = Child("LoginWindow", loginPopup, false).AddComponent<LoginWindow>();
        login.emailInput = Add<TMP_InputField>("EmailInput", login);
        login.passwordInput = Add<TMP_InputField>("PasswordInput", login);
        login.alarmLogText = Add<TextMeshProUGUI>("LoginAlarmText", login);
        login.loginButton = Add<Button>("LoginButton", login);
        // The login window's backButton answers to ShowRegisterButton, and the register window's
        // to ShowLoginButton. These are the names a user types.
        login.backButton = Add<Button>("ShowRegisterButton", login);

        var register = Child("RegisterWindow", loginPopup, false).AddComponent<RegisterWindow>();
        register.nickInput = Add<TMP_InputField>("NickInput", register);
        register.emailInput = Add<TMP_InputField>("RegisterEmailInput", register);
        register.passwordInput = Add<TMP_InputField>("RegisterPasswordInput", register);
        register.confirmPasswordInput = Add<TMP_InputField>("ConfirmPasswordInput", register);
        register.alarmLogText = Add<TextMeshProUGUI>("RegisterAlarmText", register);
        register.registerButton = Add<Button>("RegisterButton", register);
        register.backButton = Add<Button>("ShowLoginButton", register);
        // The flags: CreateFlags fills the scroll view's content with copies of the prefab, named <country name><symbol>.
        var flags = Child("Flags", register.gameObject).AddComponent<FixedElementsScrollView>();
        GameObject content = Child("FlagsContent", flags.gameObject);
        // The ScrollRect sits on the Flags object itself, with FlagsContent as its content, and
        // that same content object carries the AutoGridLayout.
        var scroll = flags.gameObject.AddComponent<ScrollRect>();
        scroll.content = (RectTransform)content.transform;
        SetField(flags, "scrollRect", scroll);
        SetField(flags, "autoGrid", content.AddComponent<AutoGridLayout>());
        // The flag prefab is built unparented, with an image and an inactive FlagSelected
        // highlight, then passed through Host.Prefab.
        var flag = new GameObject("Flag", typeof(RectTransform)).AddComponent<CountryChooseComponent>();
        flag.flag = Add<Image>("FlagImage", flag);
        flag.highlight = Child("FlagSelected", flag.gameObject, false);
        register.countryComponentPrefab = Host.Prefab(flag);

        // Its Awake (at the popup's first opening) finds the two windows among its children.
        SetField(loginPopup.AddComponent<CredentialsController>(), "loadingGameObject", loading);

        var connection = Child("NoConnectionPopup", root, false).AddComponent<ConnectionPopup>();
        connection.text = Add<TextMeshProUGUI>("NoConnectionText", connection);
        connection.checkButton = Add<Button>("RetryButton", connection);

        var info = Child("InfoPopup", root, false).AddComponent<InfoPopup>();
        info.text = Add<TextMeshProUGUI>("InfoText", info);
        info.okButton = Add<Button>("InfoOkButton", info);

        var yesNo = Child("YesNoPopup", root, false).AddComponent<YesNoPopup>();
        yesNo.text = Add<TextMeshProUGUI>("YesNoText", yesNo);
        yesNo.yesButton = Add<Button>("YesButton", yesNo);
        yesNo.noButton = Add<Button>("NoButton", yesNo);

        var loadingPopup = Child("LoadingPopup", root, false).AddComponent<LoadingPopup>();
        loadingPopup.assetNameText = Add<TextMeshProUGUI>("LoadingAssetName", loadingPopup);
        // The chained assignment stores the indicator in loadingPopup and keeps it in indicator
        // for the non-public fields below.
        var indicator = loadingPopup.loadingIndicator = Add<LoadingIndicator>("LoadingIndicator", loadingPopup);
        SetField(indicator, "m_slider", Add<Slider>("LoadingSlider", indicator));
        SetField(indicator, "m_textMesh", Add<TextMeshProUGUI>("LoadingText", indicator));

        var loadingScreen = Child("LoadingScreen", root, false).AddComponent<LoadingScreen>();
        loadingScreen.mapNameText = Add<TextMeshProUGUI>("LoadingMapName", loadingScreen);
        loadingScreen.modeText = Add<TextMeshProUGUI>("LoadingMode", loadingScreen);
    }

    static void BuildWorldCanvas(GameObject root)
    {
        // A Canvas and the WorldCanvas component share the root, and every match panel below is an
        // inactive child.
        root.AddComponent<Canvas>();
        var canvas = root.AddComponent<WorldCanvas>();
        canvas.infoDM = Child("InfoDM", root, false).transform;

        canvas.infoTDM = Child("InfoTDM", root, false).AddComponent<InfoTDM>();
        canvas.infoTDM.Points1 = Add<TextMeshProUGUI>("InfoTDMPoints1", canvas.infoTDM);
        canvas.infoTDM.Points2 = Add<TextMeshProUGUI>("InfoTDMPoints2", canvas.infoTDM);

        var tdm = canvas.endGameTDM = Child("EndGameTDM", root, false).AddComponent<EndGameTDM>();
        tdm.MapName = Add<TextMeshProUGUI>("EndGameTDMMapName", tdm);
        tdm.Point1 = Add<TextMeshProUGUI>("EndGameTDMPoint1", tdm);
        tdm.Point2 = Add<TextMeshProUGUI>("EndGameTDMPoint2", tdm);
        tdm.Result = Add<TextMeshProUGUI>("EndGameTDMResult", tdm);
        tdm.Side1 = Stats("EndGameTDMSide1", tdm.gameObject);
        tdm.Side2 = Stats("EndGameTDMSide2", tdm.gameObject);

        var dm = canvas.endGameDM = Child("EndGameDM", root, false).AddComponent<EndGameDM>();
        dm.MapName = Add<TextMeshProUGUI>("EndGameDMMapName", dm);
        dm.Players = Stats("EndGameDMPlayers", dm.gameObject);

        var header = Child("MatchHeader", root, false).AddComponent<MatchHeader>();
        header.Text = Add<TextMeshProUGUI>("MatchHeaderText", header);
        header.ImageColor = Add<Image>("MatchHeaderColor", header);
        // FightStats is the only table made inactive itself. The end-game tables are hidden
        // through their inactive parents.
        canvas.FightStats = Stats("FightStats", root, false);
        // The in-match parts: shown with the map, hidden by the end screens.
        canvas.EndGameHides = new[] { header.transform, canvas.FightStats.transform };
    }

    /// <summary>A stats table: a rows container and a row prefab of five texts (place, nick, kills, deaths, score).</summary>
    static PlayersStats Stats(string name, GameObject parent, bool active = true)
    {
        // The table and its Rows container are active unless active is false. The row is built
        // unparented, with cells Cell0 to Cell4.
        var stats = Child(name, parent, active).AddComponent<PlayersStats>();
        stats.content = Child(name + "Rows", stats.gameObject).transform;
        var row = new GameObject(name + "Row", typeof(RectTransform));
        for (int i = 0; i < 5; i++) Add<TextMeshProUGUI>("Cell" + i, row.transform);
        stats.rowPrefab = Host.Prefab(row);
        return stats;
    }

    internal static GameObject Child(string name, GameObject parent, bool active = true)
    {
        var go = new GameObject(name, typeof(RectTransform));
        // Passing false to SetParent keeps the object's local position and scale rather than its
        // world ones.
        go.transform.SetParent(parent.transform, false);
        // Under an inactive parent the child stays hidden even when active is true.
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// Always an active child of the parent's object.
    /// </summary>
    internal static T Add<T>(string name, Component parent) where T : Component => Child(name, parent.gameObject).AddComponent<T>();

    /// <summary>A private [SerializeField] field, as the inspector sets it.</summary>
    internal static void SetField(object target, string field, object value)
    {
        // Walks from the runtime type up through each base class, since a private field is found
        // only on the class that declares it. The first match, the most derived one, is set.
        for (Type t = target.GetType(); t != null; t = t.BaseType)
        {
            FieldInfo f = t.GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly);
            // SetValue throws if value does not fit the field's type.
            if (f != null) { f.SetValue(target, value); return; }
        }
        // Reached when no class in the chain has the field, so a misspelled name fails while
        // building.
        throw new MissingFieldException(target.GetType().Name, field);
    }
}
