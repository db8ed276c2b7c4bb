/*
 * Covers the lobby's profile view. Lobby logs in one account and attaches MatchRecord entries to
 * it. Other adds further accounts so the ranking has several entries. Each test opens a tab, waits
 * for the server's reply to fill it, and compares the lines printed by show. Rows counts only
 * active children under a content object, so hidden rows are not counted.
 */
extern alias server;
using System;
using System.Linq;
using System.Text.RegularExpressions;
using server::GameServer;
using UnityEngine;
using Xunit;

public class ProfileTests
{
    /// <summary>Logs in an account of country 1 with these matches and opens the lobby's profile view.</summary>
    static Harness Lobby(params MatchRecord[] matches)
    {
        var h = new Harness();
        // The matches are added to the account LogIn returns, after login but before any profile
        // tab asks the server for them.
        h.LogIn(new Account { Nick = "Anna", Email = "anna@example.com", CountryId = 1, Selected = "ninja_black_01" }, "secret1").Matches.AddRange(matches);
        h.Type("click ProfileButton");
        return h;
    }

    /// <summary>
    /// Every record has 3 kills, 2 deaths and 300 seconds, so three records give 900 seconds, which
    /// the stats tab shows as 0h 15m.
    /// </summary>
    static MatchRecord Match(string character, string result, int score) => new MatchRecord
    { Map = "arena01", Mode = "DM", Character = character, Result = result, Kills = 3, Deaths = 2, Score = score, Seconds = 300, End = new DateTime(2024, 5, 1, 20, 0, 0) };

    static void Other(Harness h, string nick, int country, int score) =>
        h.Server.Accounts.Add(new Account { Nick = nick, Email = nick + "@example.com", CountryId = country, Selected = "ninja_black_01" }, "x")
            .Matches.Add(Match("ninja_black_01", "Win", score));

    /// <summary>
    /// Casting the transform enumerates only its direct children.
    /// </summary>
    static int Rows(string content) => Harness.Find(content).transform.Cast<Transform>().Count(t => t.gameObject.activeSelf);

    [Fact]
    public void StatsShowTheRepliesValuesTheFavouriteTranslatedThePlayTimeAndTheIcon()
    {
        // Two of the three matches use the wrestler, so it is the favourite, and the scores 120 +
        // 40 + 5 give the total of 165.
        using var h = Lobby(Match("wrestler_blue_01", "Win", 120), Match("wrestler_blue_01", "Lose", 40), Match("ninja_black_01", "Draw", 5));
        h.Type("click ProfileStatsButton");
        // The test waits for the play time text, then reads every other stat from a single show.
        Assert.True(h.StepUntil(() => h.Type("show ProfileStats").Contains("play_time: active, text \"0h 15m\"")));
        string shown = h.Type("show ProfileStats");
        Assert.Contains("Favourite: active, text \"Wrestler\"", shown);
        Assert.Contains("Nick: active, text \"Anna\"", shown);
        Assert.Contains("Matches: active, text \"3\"", shown);
        Assert.Contains("Score: active, text \"165\"", shown);
        // The favourite's name is translated, while the icon uses the character prefix unchanged.
        Assert.Contains("FavouriteIcon: active, sprite Iconwrestler", shown);
    }

    [Fact]
    public void HistoryListsOneRowPerMatchWithTheMapTranslated()
    {
        using var h = Lobby(Match("ninja_black_01", "Win", 10), Match("ninja_black_01", "Lose", 20));
        h.Type("click ProfileHistoryButton");
        Assert.True(h.StepUntil(() => Rows("ProfileHistoryRows") == 2));
        string shown = h.Type("show ProfileHistoryRows");
        Assert.Equal(2, Regex.Matches(shown, "Map: active, text \"Arena\"").Count);
        // Score 20 appears before score 10, so the match added second is listed above the first.
        Assert.Contains("Score: active, text \"20\"", shown.Substring(0, shown.IndexOf("Score: active, text \"10\"")));
    }

    [Fact]
    public void RankingOpensOnTheGlobalListWithThePlayersOwnRow()
    {
        using var h = Lobby(Match("ninja_black_01", "Win", 50));
        Other(h, "Bob", 1, 80);
        Other(h, "Carl", 2, 30);
        h.Type("click ProfileRankingButton");
        // Global lists all three accounts, across both countries.
        Assert.True(h.StepUntil(() => Rows("RankingRows") == 3));
        string shown = h.Type("show ProfileRanking");
        Assert.Contains("RankingGlobalButtonSelected: active", shown);
        // The player's 50 lies between 80 and 30, so the player's own row shows position 2.
        Assert.Contains("RankingPlayerPosition: active, text \"2.\"", shown);
        Assert.Contains("RankingPlayerScore: active, text \"50\"", shown);
        Assert.Contains("RankingPlayerName: active, text \"Anna\"", shown);
        // Rows are ordered by score, 80, 50, 30.
        Assert.Equal(new[] { "Bob", "Anna", "Carl" }, Regex.Matches(shown, "RankingRowName: active, text \"(\\w+)\"").Select(m => m.Groups[1].Value));
        Assert.Contains("RankingRowScore: active, text \"80\"", shown);
        // Exactly one row carries the marker for the player's own entry.
        Assert.Equal(1, Regex.Matches(shown, "RankingRowMe: active").Count);
    }

    [Fact]
    public void TheLocalTabButtonSwitchesToThePlayersCountry()
    {
        using var h = Lobby(Match("ninja_black_01", "Win", 50));
        Other(h, "Carl", 2, 30);
        h.Type("click ProfileRankingButton");
        Assert.True(h.StepUntil(() => Rows("RankingRows") == 2));
        h.Type("click RankingLocalButton");
        // Local keeps only accounts of the player's country 1, so the account of country 2 drops
        // out, leaving one row. The button text also names that country.
        Assert.True(h.StepUntil(() => h.Type("show RankingLocalButton").Contains("Local(Poland)") && Rows("RankingRows") == 1));
        Assert.True(h.Active("RankingLocalButtonSelected"));
        Assert.False(h.Active("RankingGlobalButtonSelected"));
    }

    [Fact]
    public void TheCountdownsEndSendsTheLastRequestAgain()
    {
        using var h = Lobby();
        // Shortens the server's ranking period so the countdown runs out several times within the
        // test.
        h.Server.RankingPeriod = 1;
        int local = 0;
        var handler = h.Server.Master.Handlers["ProfileRanking"];
        // Wraps the master's handler to count requests whose first argument is Local, then passes
        // each call on so replies still arrive.
        h.Server.Master.Handlers["ProfileRanking"] = (s, a) => { local += (string)a[0] == "Local" ? 1 : 0; handler(s, a); };
        h.Type("click ProfileRankingButton");
        h.Type("click RankingLocalButton");
        // Three Local requests mean that the tab click sent one and the countdown resent it at
        // least twice.
        Assert.True(h.StepUntil(() => local >= 3));
    }

    [Fact]
    public void TabsFillAchievementsQuestsAndPortraitsAndTheTitleDropdownLogsTheChoice()
    {
        using var h = Lobby();
        h.Type("click ProfileAchievementsButton");
        // Both lists are checked without waiting, so they must be filled as soon as the tab opens,
        // with 15 rows each.
        Assert.Equal((15, 15), (Rows("AchievementsCurrentListContent"), Rows("AchievementsCompletedListContent")));
        string shown = h.Type("show ProfileAchievements");
        // A vertical scroll position of 1 is the top of the list.
        Assert.Contains("AchievementsCurrentList: active, scroll position 1", shown);
        Assert.Contains("AchievementsCompletedList: inactive, scroll position 1", shown);
        h.Type("click AchievementsCompletedTab");
        Assert.True(h.Active("AchievementsCompletedList") && !h.Active("AchievementsCurrentList"));

        h.Type("click ProfileQuestsButton");
        // Opening another tab hides the previous one.
        Assert.False(h.Active("ProfileAchievements"));
        Assert.Equal(5, Rows("QuestsList"));

        h.Type("click ProfilePortraitsButton");
        Assert.Equal(30, Rows("PortraitsAvatarsListContent"));
        h.Type("click PortraitsEmotesTab");
        Assert.True(h.Active("PortraitsEmotesList") && !h.Active("PortraitsAvatarsList"));

        h.Type("click ProfileOverviewButton");
        h.Type("type TitleDropdown Champion");
        // The surrounding newlines require Champion to appear as a whole line of output, not as
        // part of another log line.
        lock (Console.Out)
            Assert.Contains(Environment.NewLine + "Champion" + Environment.NewLine, h.Output.ToString());
    }
}
