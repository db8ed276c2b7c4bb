// The map scenes: what a map's scene holds, built in code for the engine stand-in, one registered under each map name the server sends.
//
// The world (network objects) and the match HUD are added by the partial hooks AddWorld (example/WorldScene.cs) and
// AddHud (example/HudScene.cs), called with the map's root while it is still inactive.
using UnityEngine;

public static partial class MapScene
{
    /// <summary>The server stand-in's maps (its server.json Maps); each is a scene bundle of that name.</summary>
    public static readonly string[] Maps = { "arena01" };

    static partial void AddWorld(GameObject root);
    static partial void AddHud(GameObject root);

    public static void Register()
    {
        foreach (string map in Maps) Host.RegisterScene(map, Build);
    }

    /// <summary>The root "MapRoot" with LeaveArenaButton (asks first) and EndMatchButton (leaves at once).</summary>
    public static void Build()
    {
        var root = new GameObject("MapRoot", typeof(RectTransform));
        root.SetActive(false);
        StartScene.Child("LeaveArenaButton", root).AddComponent<LeaveArenaButton>();
        StartScene.Child("EndMatchButton", root).AddComponent<EndMatchButton>();
        AddWorld(root);
        AddHud(root);
        root.SetActive(true);
    }
}
