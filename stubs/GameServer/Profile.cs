// Stand-in game server for running the client without the real one: the profile (stats, match history, ranking).
using System;
using System.Collections;
using System.Linq;

namespace GameServer
{
    /// <summary>
    /// One match an account played on the world server, appended to Account.Matches when it ends.
    /// Result is "Win", "Lose" or "Draw"; Character the character id played ("ninja_black_01");
    /// Seconds the time played.
    /// </summary>
    public class MatchRecord
    {
        public string Map; public string Mode; public string Character; public string Result;
        public int Kills; public int Deaths; public int Score; public int Seconds; public DateTime End;
    }

    public partial class Server
    {
        /// <summary>The ranking's update period in seconds: the client asks again when it ends.</summary>
        public int RankingPeriod = 3600;

        void AddProfile()
        {
            Master.Handlers["ProfileStats"] = ProfileStats;
            Master.Handlers["ProfileHistory"] = ProfileHistory;
            Master.Handlers["ProfileRanking"] = ProfileRanking;
        }

        /// <summary>
        /// [] → [{Favourite (the model played most, else the selected one's), Nick},
        /// {play_time (int seconds), Matches, Wins, Losses, Draws, Kills, Deaths, Score}].
        /// </summary>
        void ProfileStats(Session s, ArrayList a)
        {
            Account acc = s.Account;
            MatchRecord[] m;
            lock (acc.Matches)
                m = acc.Matches.ToArray();
            string favourite = m.GroupBy(x => Model(x.Character)).OrderByDescending(g => g.Count()).Select(g => g.Key).FirstOrDefault() ?? Model(acc.Selected);
            s.Send("ProfileStats", new Hashtable { ["Favourite"] = favourite, ["Nick"] = acc.Nick }, new Hashtable
            {
                ["play_time"] = m.Sum(x => x.Seconds), ["Matches"] = m.Length, ["Wins"] = m.Count(x => x.Result == "Win"),
                ["Losses"] = m.Count(x => x.Result == "Lose"), ["Draws"] = m.Count(x => x.Result == "Draw"),
                ["Kills"] = m.Sum(x => x.Kills), ["Deaths"] = m.Sum(x => x.Deaths), ["Score"] = m.Sum(x => x.Score),
            });
        }

        static string Model(string characterId) => characterId.Split('_')[0];

        /// <summary>
        /// [] → one Hashtable per match, newest first: {Map, Mode, Result, Kills, Deaths, Score, Date}. The last 20
        /// only, as a frame holds at most 32767 bytes.
        /// </summary>
        void ProfileHistory(Session s, ArrayList a)
        {
            MatchRecord[] m;
            lock (s.Account.Matches)
                m = s.Account.Matches.ToArray();
            s.Send("ProfileHistory", m.Reverse().Take(20).Select(x => (object)new Hashtable
            {
                ["Map"] = x.Map, ["Mode"] = x.Mode, ["Result"] = x.Result, ["Kills"] = x.Kills, ["Deaths"] = x.Deaths,
                ["Score"] = x.Score, ["Date"] = x.End.ToString("yyyy-MM-dd HH:mm"),
            }).ToArray());
        }

        /// <summary>
        /// ["Global" | "Local"] → [[type, the player's country name, int seconds to the next update, int myPos,
        /// int myScore, myName, int myUid], [int pos, int uid, name, int score], ...]: the accounts (of the player's
        /// country for Local) by the sum of their match scores, then by uid; the first 100 rows.
        /// </summary>
        void ProfileRanking(Session s, ArrayList a)
        {
            Account me = s.Account;
            string type = a.Count > 0 && a[0] as string == "Local" ? "Local" : "Global";
            var ranked = Accounts.All().Where(x => type == "Global" || x.CountryId == me.CountryId)
                .Select(x => { lock (x.Matches) return (acc: x, score: x.Matches.Sum(m => m.Score)); })
                .OrderByDescending(x => x.score).ThenBy(x => x.acc.Uid).ToList();
            int pos = ranked.FindIndex(x => x.acc.Uid == me.Uid);
            int next = RankingPeriod - (int)(DateTimeOffset.UtcNow.ToUnixTimeSeconds() % RankingPeriod);
            var list = new ArrayList { new ArrayList { type, Data.Countries.FirstOrDefault(c => c.Id == me.CountryId)?.Name ?? "", next, pos + 1, ranked[pos].score, me.Nick, me.Uid } };
            list.AddRange(ranked.Take(100).Select((x, i) => new ArrayList { i + 1, x.acc.Uid, x.acc.Nick, x.score }).ToArray());
            s.Send("ProfileRanking", list.ToArray());
        }
    }
}
