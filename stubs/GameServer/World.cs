// Stand-in game server for running the client without the real one: the world server (matches), a second loopback listener.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace GameServer
{
    /// <summary>One match: its map and mode, the uids the queue sent here and the players who entered.</summary>
    public partial class World
    {
        public int Id;
        public string Map, Mode;
        public HashSet<int> Uids = new HashSet<int>();
        public List<Player> Players = new List<Player>();
    }

    /// <summary>A player in a world: its world object id (wid), team (TDM 1 red, 2 blue; DM 0) and position.</summary>
    public partial class Player
    {
        public Session Session;
        public Account Account;
        public World World;
        public int Wid, Team;
        public float X, Y, Z;
        public short Rotation, State;
    }

    public partial class Server
    {
        /// <summary>Milliseconds between two Ticks.</summary>
        public const int TickMs = 100;

        /// <summary>The world server; its port is free (0) and sent in WorldEnter.</summary>
        public Host WorldServer { get; private set; }

        /// <summary>The worlds and their players; lock on worlds for both.</summary>
        readonly List<World> worlds = new List<World>();
        readonly Dictionary<Session, Player> players = new Dictionary<Session, Player>();
        int lastWorld, lastWid;
        Timer ticker;

        void AddWorld()
        {
            WorldServer = new Host("world", 1, 0);
            WorldServer.Handlers["Ping"] = Ping;
            WorldServer.Handlers["WorldEnter"] = WorldEnter;
            WorldServer.Closed += Leave;
            AddPlay();
        }

        void StartWorld()
        {
            WorldServer.Start();
            ticker = new Timer(_ => Tick(), null, TickMs, TickMs);
        }

        void StopWorld()
        {
            ticker?.Dispose();
            WorldServer.Stop();
        }

        /// <summary>Every TickMs on a timer thread: the queue's matches, the worlds' play and match clocks.</summary>
        void Tick()
        {
            MatchQueues();
            Play();
            ClockTick();
        }

        World NewWorld(string mode, IEnumerable<int> uids)
        {
            lock (worlds)
            {
                var w = new World { Id = ++lastWorld, Mode = mode, Map = Data.Settings.Maps[lastWorld % Data.Settings.Maps.Length], Uids = uids.ToHashSet() };
                worlds.Add(w);
                Console.WriteLine($"[world] world {w.Id}: {w.Map} {w.Mode} for uids {string.Join(", ", w.Uids)}");
                return w;
            }
        }

        /// <summary>
        /// [uid, token]: a token the master issued for that uid, of a player the queue sent to a world, enters
        /// it: the player gets the woInfo rows of everyone there, the others its row. Any other is refused and
        /// its connection closed; a repeated one on the same connection is ignored.
        /// </summary>
        void WorldEnter(Session s, ArrayList a)
        {
            Account acc = a.Count > 1 && a[1] is string token ? Accounts.ByToken(token) : null;
            Player p;
            lock (worlds)
            {
                if (players.ContainsKey(s))
                    return;
                World w = acc != null && a[0] is int uid && uid == acc.Uid ? worlds.FirstOrDefault(x => x.Uids.Contains(uid)) : null;
                if (w == null)
                {
                    Console.WriteLine("[world] WorldEnter refused");
                    s.Close();
                    return;
                }
                s.Account = acc;
                p = players[s] = new Player
                {
                    Session = s, Account = acc, World = w, Wid = ++lastWid,
                    Team = w.Mode == "TDM" ? w.Players.Count % 2 + 1 : 0, X = 2 * w.Players.Count,
                };
                w.Players.Add(p);
                Console.WriteLine($"[world] uid {acc.Uid} entered world {w.Id} as wid {p.Wid}");
                s.Send("woInfo", w.Players.OrderBy(o => o != p).Select(Row).ToArray());
                foreach (Player o in w.Players.Where(o => o != p))
                    o.Session.Send("woInfo", Row(p));
                Entered(w, p);
                ClockEnter(p);
            }
        }

        /// <summary>A woInfo row: [wid, uid, nick, team, avatar id, x, y, z, short rotation, short state].</summary>
        static object Row(Player p) => new ArrayList { p.Wid, p.Account.Uid, p.Account.Nick, p.Team, p.Account.Selected, p.X, p.Y, p.Z, p.Rotation, p.State };

        /// <summary>A closed world connection drops its player; an empty world ends.</summary>
        void Leave(Session s)
        {
            lock (worlds)
            {
                if (!players.Remove(s, out Player p))
                    return;
                World w = p.World;
                w.Players.Remove(p);
                w.Uids.Remove(p.Account.Uid);
                Left(w, p);
                Console.WriteLine($"[world] uid {p.Account.Uid} left world {w.Id}");
                if (w.Uids.Count == 0)
                    worlds.Remove(w);
            }
        }
    }
}
