/*
 * Drives the game through Harness to check the HUD: the match clock with its countdown
 * announcements and colours, team points and fight stats after a kill, the DM and TDM end screens,
 * and the ping readout. InLobby logs in with a short countdown and a chosen fight length. InMatch
 * then picks a mode from the play menu and waits until the clock shows, the loading screen is gone
 * and the player's world info is set. Most checks read texts and the last announcer clip by object
 * name.
 */
extern alias server;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using Xunit;

public class HudTests
{
    const string Nick = "Player";

    static Harness InLobby(int fightSeconds)
    {
        // Before login the server gets a 4 s countdown, which is why the clock first reads 00:01
        // to 00:04, followed by a fight of fightSeconds.
        var h = new Harness();
        (h.Server.CountdownSeconds, h.Server.MatchSeconds) = (4, fightSeconds);
        h.LogIn(new server::GameServer.Account { Nick = Nick, Email = "p@x.org", Selected = "ninja_black_01" });
        return h;
    }

    static Harness InMatch(Harness h, string mode)
    {
        h.Type("click PlayMenuButton");
        // Each StepUntil result is asserted, so a state that is never reached fails the test
        // instead of being passed over.
        Assert.True(h.StepUntil(() => h.Active(mode + "Button")));
        h.Type("click " + mode + "Button");
        Assert.True(h.StepUntil(() => h.Active("Zegar") && !h.Active("LoadingScreen") && GameData.playerGameInfo.playerWoInfo != null));
        return h;
    }

    static Harness InMatch(string mode, int fightSeconds = 600) => InMatch(InLobby(fightSeconds), mode);

    static TextMeshProUGUI Text(string name) => Harness.Find(name).GetComponent<TextMeshProUGUI>();

    /// <summary>
    /// Null while SfxAnnounce has played nothing.
    /// </summary>
    static string Played() => Harness.Find("SfxAnnounce").GetComponent<AudioSource>().lastPlayedClip?.name;

    [Fact]
    public void TheClockCountsDownWithTheGetReadyAnd321AnnouncementsThenTheFightBegins()
    {
        using var h = InMatch("DM", 20);
        var clock = Harness.Find("Zegar").GetComponent<Zegar>();
        Assert.True(h.StepUntil(() => Text("AnnounceText").text == "Get ready for battle" && Played() == "UA_Prepare_For_Battle"));
        Assert.Equal(clock.StartColor, (Color32)clock.Timer.color);
        Assert.Matches("^00:0[1-4]$", clock.Timer.text);
        // The foreach variable is fresh in each pass, so each lambda compares against its own 3, 2
        // or 1.
        foreach (int s in new[] { 3, 2, 1 })
            Assert.True(h.StepUntil(() => Text("AnnounceText").text == s.ToString() && Played() == "UA_" + s));
        Assert.True(h.StepUntil(() => h.Active("AnnounceText") && Text("AnnounceText").text == "Fight!" && Played() == "UA_The_Battle_Begins"));
        // A 20 s fight is within its last 30 s from the start, so the clock takes that colour at
        // once.
        Assert.Equal("00:20", clock.Timer.text);
        Assert.Equal(clock.FightLast30sColor, (Color32)clock.Timer.color);
    }

    /// <summary>
    /// The rows straddle both thresholds. 31000 ms is the first value outside the last 30 s and
    /// 30000 the first inside it; 3600000 is the first shown with hours, and 3599000 still shows
    /// minutes and seconds.
    /// </summary>
    [Theory]
    [InlineData(31000, "00:31", false)]
    [InlineData(30000, "00:30", true)]
    [InlineData(3600000, "01:00:00", false)]
    [InlineData(3599000, "59:59", false)]
    public void TheFightClockTakesTheLast30sColourFrom30sAndShowsHoursOnlyWhenOneRemains(int ms, string shown, bool last30s)
    {
        // Without a server, the clock is fed directly by the comZegar command below.
        using var h = new Harness(withServer: false);
        var clock = new GameObject("Zegar").AddComponent<Zegar>();
        clock.Timer = new GameObject("ZegarTimer").AddComponent<TextMeshProUGUI>();
        // The command carries the milliseconds from the data row as its second value.
        new comZegar().Execute(null, new ArrayList { 2, ms });
        Assert.True(h.StepUntil(() => clock.Timer.text == shown));
        Assert.Equal(last30s ? clock.FightLast30sColor : clock.FightColor, (Color32)clock.Timer.color);
    }

    [Fact]
    public void AKillScoresItsTeamAPointInTheWorldCanvasAndFillsTheFightStats()
    {
        using var h = InMatch("TDM");
        // The player starts at (0, 0), the bot (blue) at (0, 6): walk to (0, 4), then hold the mouse over the bot.
        h.Type("mouse 960 580 down");
        h.StepUntil(() => true);
        h.Type("mouse 960 580 up");
        Assert.True(h.StepUntil(() => Harness.Find("PlayerCharacter(Clone)").transform.position == new Vector3(0, 0, 4)));
        h.Type("mouse 960 560 down");
        // The second argument gives StepUntil a larger limit, leaving time for the attack to land.
        Assert.True(h.StepUntil(() => Text("InfoTDMPoints1").text == "1", 20));
        Assert.Equal("0", Text("InfoTDMPoints2").text);
        // The five expected lines are joined with a newline and six spaces, so they must appear
        // one after another, in this order, in the dump of FightStats.
        Assert.Contains(string.Join("\n      ", "Cell0: active, text \"1.\"", "Cell1: active, text \"Player\"", "Cell2: active, text \"1\"",
            "Cell3: active, text \"0\"", "Cell4: active, text \"100\""), h.Type("show FightStats"));
    }

    [Fact]
    public void TheDMEndShowsTheRowsWithTheMapNameUnbindsInputAndHidesTheHud()
    {
        using var h = InMatch("DM", 1);
        // Input is switched on here so the check below can show the match end turning it off.
        AwsomeRewiredManager.Instance.active = true;
        Assert.True(h.StepUntil(() => h.Active("EndGameDM"), 15));
        string shown = h.Type("show EndGameDM");
        Assert.Contains("EndGameDMMapName: active, text \"Arena\"", shown);
        Assert.Contains("Cell1: active, text \"Player\"", shown);
        Assert.Contains("Cell1: active, text \"Bot\"", shown);
        Assert.False(AwsomeRewiredManager.Instance.active || h.Active("MatchHeader") || h.Active("FightStats"));
        // FightStats is hidden but keeps its rows.
        Assert.Contains("Cell1: inactive, text \"Player\"", h.Type("show FightStats"));
        var clock = Harness.Find("Zegar").GetComponent<Zegar>();
        // After the end, the clock settles at 00:00 in EndColor.
        Assert.True(h.StepUntil(() => clock.Timer.text == "00:00" && clock.EndColor.Equals((Color32)clock.Timer.color)));
    }

    [Fact]
    public void ATDMMatchEndingEvenShowsADrawInTheTeamsColour()
    {
        using var h = InMatch("TDM", 1);
        Assert.True(h.StepUntil(() => h.Active("EndGameTDM"), 15));
        // A 1 s match with no kill ends 0 to 0 and is shown as a draw with its announcer clip.
        Assert.Equal(("0", "0", "Draw", "UA_Draw"), (Text("EndGameTDMPoint1").text, Text("EndGameTDMPoint2").text, Text("EndGameTDMResult").text, Played()));
        Assert.Equal((Color32)MatchHeader._this.TDM_Color_Red, (Color32)Text("EndGameTDMResult").color);
        Assert.Contains("Cell0: active, text \"Player\"", h.Type("show EndGameTDMSide1"));
        Assert.Contains("Cell0: active, text \"Bot\"", h.Type("show EndGameTDMSide2"));
    }

    [Fact]
    public void ALostTDMMatchShowsDefeatInTheTeamsColour()
    {
        using var h = InMatch("TDM");
        // One team is its points followed by one row of nick, points, 0 and 100 per point. For
        // example, Side(2, "Bot") gives {2, {{"Bot", 2, 0, 200}}}.
        static ArrayList Side(int points, string nick) => new ArrayList { points, new ArrayList { new ArrayList { nick, points, 0, 100 * points } } };
        // Sent straight to the command handler with the player's team first, so the player loses 0
        // to 2 without playing.
        new comEndGameTDM().Execute(null, new ArrayList { Side(0, Nick), Side(2, "Bot") });
        Assert.True(h.StepUntil(() => h.Active("EndGameTDM")));
        Assert.Equal(("0", "2", "Defeat", "UA_Defeat"), (Text("EndGameTDMPoint1").text, Text("EndGameTDMPoint2").text, Text("EndGameTDMResult").text, Played()));
        Assert.Equal((Color32)MatchHeader._this.TDM_Color_Red, (Color32)Text("EndGameTDMResult").color);
    }

    [Fact]
    public void PingShowsTheRoundTripInItsBandsColourInTheLobbyAndTheMatchAndEachServersPingIsReported()
    {
        using var h = InLobby(600);
        var reported = new HashSet<ServerType>();
        NetworkClientManager.Instance.OnPingChange += (type, ms) => reported.Add(type);
        void AssertPing()
        {
            var ping = Harness.Find("Ping").GetComponent<PingSender>();
            Assert.True(h.StepUntil(() => ping.PingText.text?.EndsWith("ms") == true));
            // Drops the trailing "ms" before parsing.
            int ms = int.Parse(ping.PingText.text[..^2]);
            // The bands are: above 160 ms high, above 70 ms medium, otherwise low. So 70 ms is
            // low, 71 medium and 161 high.
            Assert.Equal(ms > 160 ? ping.HighCol : ms > 70 ? ping.MediumCol : ping.LowCol, ping.PingText.color);
        }
        AssertPing();
        // Kept from before entering the match; after that, Find("Ping") resolves to the match's
        // sender.
        var lobby = Harness.Find("Ping").GetComponent<PingSender>();
        InMatch(h, "DM");
        // A ping still out when the lobby was left: the match's reply is not taken by the lobby's sender.
        lobby.sentTime = Time.time;
        AssertPing();
        Assert.NotEqual(0, lobby.sentTime);
        // Pings to both the Master and the World servers reach OnPingChange.
        Assert.True(h.StepUntil(() => reported.Contains(ServerType.Master) && reported.Contains(ServerType.World)));
    }
}
