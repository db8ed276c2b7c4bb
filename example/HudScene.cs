// The match HUD of a map scene: the clock, the announcements and the world server's ping, built in code for the engine stand-in.
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public static partial class MapScene
{
    /// <summary>Zegar (the match clock, ZegarTimer), Announces (AnnounceText) and Ping for the world server.</summary>
    static partial void AddHud(GameObject root)
    {
        var clock = StartScene.Child("Zegar", root).AddComponent<Zegar>();
        clock.Timer = StartScene.Add<TextMeshProUGUI>("ZegarTimer", clock);
        var announces = StartScene.Child("Announces", root).AddComponent<uiAnnounces>();
        announces.text = StartScene.Add<TextMeshProUGUI>("AnnounceText", announces);
        Ping(root, ServerType.World);
    }

    /// <summary>Ping (PingText, WifiIcon): the round trip to that server, red over 160 ms, yellow over 70 ms, else green.</summary>
    public static PingSender Ping(GameObject parent, ServerType type)
    {
        var ping = StartScene.Child("Ping", parent).AddComponent<PingSender>();
        ping.serverType = type;
        ping.PingText = StartScene.Add<TextMeshProUGUI>("PingText", ping);
        ping.WifiIcon = StartScene.Add<Image>("WifiIcon", ping);
        (ping.HighCol, ping.MediumCol, ping.LowCol) = (new Color32(230, 0, 0, 255), new Color32(230, 230, 0, 255), new Color32(0, 200, 0, 255));
        return ping;
    }
}
