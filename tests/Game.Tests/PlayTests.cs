/*
 * Drives the client through the play flow, checking both the UI state and the master and world
 * server lines echoed to Output. InLobby, Queued and InMatch each build on the one before, so a
 * test starts at the stage it needs. Each later stage is reached by waiting with StepUntil for a
 * window, rather than after a fixed number of steps. A match is seen through the world server's
 * log of a uid entering and leaving numbered worlds.
 */
extern alias server;
using Xunit;

public class PlayTests
{
    /// <summary>A new account logged in through the login window, in the lobby.</summary>
    static Harness InLobby()
    {
        var h = new Harness();
        // Queued clicks PlayMenuButton right after this returns, so LogIn is relied on to leave
        // the lobby buttons ready.
        h.LogIn(new server::GameServer.Account { Nick = "Player", Email = "p@x.org", Selected = "ninja_black_01" });
        return h;
    }

    /// <summary>In the lobby, the play view opened and a mode clicked.</summary>
    static Harness Queued(string mode)
    {
        var h = InLobby();
        h.Type("click PlayMenuButton");
        // The assert stops the test here if the mode button never becomes active within
        // StepUntil's limit.
        Assert.True(h.StepUntil(() => h.Active(mode + "Button")));
        h.Type("click " + mode + "Button");
        return h;
    }

    static Harness InMatch(string mode)
    {
        var h = Queued(mode);
        // Requires the loading screen to be gone as well as the leave button to be up, so a test
        // starts in a fully loaded arena.
        Assert.True(h.StepUntil(() => h.Active("LeaveArenaButton") && !h.Active("LoadingScreen")));
        return h;
    }

    [Fact]
    public void AModeShowsTheWaitingWindowsAndQueuesAndThePlayButtonOpensTheCharacterSelection()
    {
        using var h = Queued("DM");
        Assert.True(h.Active("WaitTimer") && h.Active("LFGWindow"));
        // [True, DM] is the Lobby request that joins the queue for the chosen mode.
        Assert.True(h.StepUntil(() => h.Output.ToString().Contains("[master] <- Lobby [True, DM]")));
        // Clicking Play while queued replaces the play view with the character selection.
        h.Type("click PlayButton");
        Assert.False(h.Active("PlayView"));
        Assert.True(h.Active("CharacterSelectionView"));
    }

    [Fact]
    public void CancelHidesTheWaitingWindowsClosesTheViewAndLeavesTheQueue()
    {
        using var h = Queued("DM");
        h.Type("click LFGCancelButton");
        Assert.False(h.Active("LFGWindow") || h.Active("WaitTimer") || h.Active("PlayView"));
        // Leaving the queue is a Lobby request with False and an empty mode.
        Assert.True(h.StepUntil(() => h.Output.ToString().Contains("[master] <- Lobby [False, ]")));
        // Extra steps give a match that was still formed the chance to show up as a WorldEnter
        // line.
        h.Step(3);
        Assert.DoesNotContain("WorldEnter", h.Output.ToString());
    }

    [Fact]
    public void TheQueueSendsAWorldWhoseMapLoadsBehindTheLoadingScreenAndTheWorldServerTakesThePlayer()
    {
        using var h = Queued("TDM");
        Assert.True(h.StepUntil(() => h.Active("LoadingScreen")));
        Assert.False(h.Active("LFGWindow") || h.Active("WaitTimer"));
        // The loading screen shows the map and mode as display names rather than the codes the
        // test passed in.
        Assert.Contains("LoadingMapName: active, text \"Arena\"", h.Type("show LoadingScreen"));
        Assert.Contains("LoadingMode: active, text \"Team deathmatch\"", h.Type("show LoadingScreen"));
        Assert.True(h.StepUntil(() => h.Active("LeaveArenaButton") && !h.Active("LoadingScreen")));
        // Only the panel for the current mode shows, and the world canvas is enabled once the
        // arena is up.
        Assert.True(h.Active("InfoTDM") && !h.Active("InfoDM") && Harness.Find("WorldCanvas").GetComponent<UnityEngine.Canvas>().enabled);
        // The WorldEnter line is matched only up to the dash in its second argument, leaving the
        // rest unchecked.
        Assert.Contains("[world] <- WorldEnter [1, 1-", h.Output.ToString());
        Assert.Contains("[world] uid 1 entered world 1", h.Output.ToString());
    }

    [Fact]
    public void LeavingAsksFirstAndTheEndMatchButtonLeavesAtOnce()
    {
        using var h = InMatch("DM");
        Assert.True(h.Active("InfoDM"));
        h.Type("click LeaveArenaButton");
        Assert.Contains("YesNoText: active, text \"Do you want to leave the arena?\"", h.Type("show YesNoPopup"));
        h.Type("click NoButton");
        // Stepping 1.5 seconds gives a leave wrongly taken on No time to reach the log.
        h.Step(1.5f);
        Assert.True(h.Active("LeaveArenaButton"));
        Assert.DoesNotContain("left world", h.Output.ToString());

        h.Type("click LeaveArenaButton");
        h.Type("click YesButton");
        Assert.True(h.StepUntil(() => h.Active("PlayMenuButton") && h.Output.ToString().Contains("[world] uid 1 left world 1")));
        // Leaving resets the mode panel and disables the world canvas before the next match.
        Assert.False(h.Active("InfoDM") || Harness.Find("WorldCanvas").GetComponent<UnityEngine.Canvas>().enabled);

        h.Type("click PlayMenuButton");
        Assert.True(h.StepUntil(() => h.Active("DMButton")));
        h.Type("click DMButton");
        Assert.True(h.StepUntil(() => h.Active("EndMatchButton") && !h.Active("LoadingScreen")));
        // The first match's bar is gone: only the second's lists the player.
        Assert.True(h.StepUntil(() => h.Type("show InGameBar").Contains("Player|")));
        // Counts across all live objects, not only those under the bar.
        Assert.Single(UnityEngine.Host.Objects, o => o.name.StartsWith("Player|"));
        h.Type("click EndMatchButton");
        // The end-match button leaves without a popup, and the second match ran in world 2.
        Assert.True(h.StepUntil(() => h.Active("PlayMenuButton") && h.Output.ToString().Contains("[world] uid 1 left world 2")));
    }
}
