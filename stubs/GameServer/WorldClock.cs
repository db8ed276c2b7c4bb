// Stand-in game server for running the client without the real one: the world server's match clock, scoring and end.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
    public partial class Server
    {
        /// <summary>A match's countdown and fight, in seconds.</summary>
        public int CountdownSeconds = 5, MatchSeconds = 180;

        /// <summary>The score of a kill.</summary>
        const int KillScore = 100;

        /// <summary>A world's match: its start, the last clock second sent, the team points (by team) and the players' lines.</summary>
        class MatchClock
        {
            public readonly DateTime Start = DateTime.Now;
            public int Second = -1;
            public readonly int[] Points = new int[3];
            public readonly Dictionary<Player, MatchLine> Lines = new Dictionary<Player, MatchLine>();
        }

        /// <summary>A player's kills, deaths and score in a match, and when it came in.</summary>
        class MatchLine
        {
            public int Kills, Deaths, Score;
            public readonly DateTime Since = DateTime.Now;
        }

        /// <summary>The matches by world; lock on worlds.</summary>
        readonly Dictionary<World, MatchClock> clocks = new Dictionary<World, MatchClock>();

        bool Running(MatchClock m) => m.Second < CountdownSeconds + MatchSeconds;

        /// <summary>The player's line in its world's match; the first one starts the match.</summary>
        MatchLine Line(Player p)
        {
            if (!clocks.TryGetValue(p.World, out MatchClock m))
                clocks[p.World] = m = new MatchClock();
            return m.Lines.TryGetValue(p, out MatchLine l) ? l : m.Lines[p] = new MatchLine();
        }

        /// <summary>From WorldEnter: the world's first player starts its match clock; everyone there gets the FightStats.</summary>
        void ClockEnter(Player p)
        {
            Line(p);
            Send(p.World, "FightStats", Rows(p.World.Objects));
        }

        /// <summary>
        /// From Tick, once a second of each match: Zegar [status, ms left] to its players, status 1 in the countdown,
        /// 2 in the fight, 3 with the end. A world whose players all left drops its match.
        /// </summary>
        void ClockTick()
        {
            lock (worlds)
                foreach (var (w, m) in clocks.ToList())
                {
                    int second = (int)(DateTime.Now - m.Start).TotalSeconds;
                    if (!worlds.Contains(w))
                        clocks.Remove(w);
                    else if (Running(m) && second != m.Second)
                    {
                        m.Second = second;
                        int left = CountdownSeconds + MatchSeconds - second;
                        int status = left <= 0 ? 3 : left > MatchSeconds ? 1 : 2;
                        Send(w, "Zegar", status, 1000 * (status == 1 ? left - MatchSeconds : Math.Max(left, 0)));
                        if (status == 3)
                            MatchEnd(w, m);
                    }
                }
        }

        /// <summary>Stats rows [nick, kills, deaths, score] of players and bot, by score, then fewer deaths.</summary>
        object[] Rows(IEnumerable<Player> players) => players.Select(p => (p, l: Line(p))).OrderByDescending(x => x.l.Score).ThenBy(x => x.l.Deaths)
            .Select(x => (object)new ArrayList { x.p.Account.Nick, x.l.Kills, x.l.Deaths, x.l.Score }).ToArray();

        /// <summary>
        /// A kill while the match runs: the victim's death, the killer's kill and score and, in TDM, its team's
        /// point, sent as InfoTDM [red, blue]; then the stats as FightStats.
        /// </summary>
        partial void Killed(World world, Player killer, Player victim)
        {
            lock (worlds)
            {
                if (!clocks.TryGetValue(world, out MatchClock m) || !Running(m))
                    return;
                Line(victim).Deaths++;
                if (killer != null && killer != victim)
                {
                    MatchLine l = Line(killer);
                    l.Kills++;
                    l.Score += KillScore;
                    if (world.Mode == "TDM" && killer.Team != victim.Team)
                    {
                        m.Points[killer.Team]++;
                        Send(world, "InfoTDM", m.Points[1], m.Points[2]);
                    }
                }
                Send(world, "FightStats", Rows(world.Objects));
            }
        }

        /// <summary>
        /// The clock ran out: FightStats, then EndGameDM rows or EndGameTDM [[red points, red rows], [blue points,
        /// blue rows]], and a MatchRecord for each player's account: in TDM its team's points against the other's,
        /// in DM its score against the best other one.
        /// </summary>
        void MatchEnd(World w, MatchClock m)
        {
            Send(w, "FightStats", Rows(w.Objects));
            if (w.Mode == "TDM")
                Send(w, "EndGameTDM", new ArrayList { m.Points[1], new ArrayList(Rows(w.Objects.Where(p => p.Team == 1))) },
                    new ArrayList { m.Points[2], new ArrayList(Rows(w.Objects.Where(p => p.Team == 2))) });
            else
                Send(w, "EndGameDM", Rows(w.Objects));
            foreach (Player p in w.Players)
            {
                MatchLine l = Line(p);
                int mine = w.Mode == "TDM" ? m.Points[p.Team] : l.Score;
                int other = w.Mode == "TDM" ? m.Points[3 - p.Team] : w.Objects.Where(o => o != p).Select(o => Line(o).Score).DefaultIfEmpty(-1).Max();
                lock (p.Account.Matches)
                    p.Account.Matches.Add(new MatchRecord
                    {
                        Map = w.Map, Mode = w.Mode, Character = p.Account.Selected, Result = mine > other ? "Win" : mine < other ? "Lose" : "Draw",
                        Kills = l.Kills, Deaths = l.Deaths, Score = l.Score, Seconds = (int)(DateTime.Now - l.Since).TotalSeconds, End = DateTime.Now,
                    });
            }
            Accounts.Save();
            Console.WriteLine($"[world] world {w.Id} ended");
        }
    }
}
