// Stand-in game server for running the client without the real one: play in a world (bot, moves, attacks, respawns, spawned asset, skills, effects).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
    public partial class World
    {
        /// <summary>The idle bot, so that a player alone meets someone; made at the first entry, with the spawned asset.</summary>
        public Player Bot;
        public int AssetWid;
        /// <summary>Something moved, turned or changed state since the last Move rows; Quiet counts the Ticks without rows.</summary>
        internal bool Dirty;
        internal int Quiet;

        /// <summary>The players and the bot.</summary>
        public IEnumerable<Player> Objects => Bot == null ? Players : Players.Append(Bot);
    }

    public partial class Player
    {
        public short Health = 100;
        /// <summary>Where the player walks to; null when standing.</summary>
        public (float x, float z)? Target;
        public DateTime NextAttack, RespawnAt;
        /// <summary>The effects: Fury, hits landed since the last kill; Wounded, hits taken since the last respawn.</summary>
        public int Fury, Wounded;
    }

    public partial class Server
    {
        public const double RespawnSeconds = 3;
        /// <summary>Largest distance of an attack; the effects' stacks; the asset every world spawns, where and turned how.</summary>
        public const float Reach = 3;
        public const int MaxStack = 5;
        public const string AssetName = "Crate";
        static readonly float[] AssetPlace = { 4, 0, 4, 45 };
        const short Dead = 1, PunchAnim = 1000, HitAnim = 2000, KOAnim = 3000, RespawnAnim = 1;

        /// <summary>The skills every fighter has, by button: [angle, area, range, width] (aim, cone, line, circle).</summary>
        static readonly float[][] Skills = { new[] { 0f, 6, 2.5f, 0 }, new[] { 60f, 0, 5, 0 }, new[] { 0f, 0, 8, 2 }, new[] { 0f, 0, 4, 0 } };

        /// <summary>For the HUD: an attack brought victim's health to zero.</summary>
        partial void Killed(World world, Player killer, Player victim);

        void AddPlay()
        {
            WorldServer.Handlers["woInfo"] = WoInfo;
            WorldServer.Handlers["Move"] = Move;
            WorldServer.Handlers["Attack"] = Attack;
        }

        /// <summary>The avatar data of the player's character (its model's stats).</summary>
        AvatarInfo Stats(Player p) => Data.Avatars.FirstOrDefault(v => v.Characters.Any(c => c.Id == p.Account.Selected)) ?? Data.Avatars[0];

        /// <summary>
        /// From WorldEnter: the first entry makes the bot (an enemy in TDM) and the asset; the player gets the
        /// Spawn and its Skills ([character id, one row a skill]), and the next Tick sends the Move rows.
        /// </summary>
        void Entered(World w, Player p)
        {
            if (w.Bot == null)
            {
                var bot = new Account { Nick = "Bot", Selected = Data.Avatars[0].Characters[0].Id };
                w.Bot = new Player { Account = bot, World = w, Wid = ++lastWid, Team = w.Mode == "TDM" ? 2 : 0, Z = 6 };
                w.AssetWid = ++lastWid;
            }
            float[] a = AssetPlace;
            p.Session.Send("Spawn", w.AssetWid, AssetName, new ArrayList { a[0], a[1], a[2], (short)a[3] });
            p.Session.Send("Skills", new object[] { p.Account.Selected }.Concat(Skills.Select(s => new ArrayList(s))).ToArray());
            w.Dirty = true;
        }

        /// <summary>From Leave: the others remove the player's object.</summary>
        void Left(World w, Player p)
        {
            foreach (Player o in w.Players)
                o.Session.Send("RemoveWO", p.Wid);
        }

        Player PlayerOf(Session s) => players.GetValueOrDefault(s);

        /// <summary>[wid] → woInfo with that object's row, if it is in the asker's world.</summary>
        void WoInfo(Session s, ArrayList a)
        {
            lock (worlds)
                if (PlayerOf(s)?.World.Objects.FirstOrDefault(o => o.Wid == (int)a[0]) is Player o)
                    s.Send("woInfo", Row(o));
        }

        /// <summary>[x, y, z]: a living player walks there (Tick moves it).</summary>
        void Move(Session s, ArrayList a)
        {
            lock (worlds)
                if (PlayerOf(s) is Player p && p.State != Dead)
                    p.Target = ((float)a[0], (float)a[2]);
        }

        /// <summary>
        /// []: a living player whose attack time has come hits the nearest living enemy in Reach (any other in DM):
        /// AP less half the target's DEF, one attack every 1/ASPD s. Everyone in the world gets Anim [attacker,
        /// punch, ASPD], Attack [target, attacker, hit or KO animation, damage, health, 0] and the effects; at
        /// zero health the target is dead until RespawnSeconds have passed.
        /// </summary>
        void Attack(Session s, ArrayList a)
        {
            lock (worlds)
            {
                Player p = PlayerOf(s);
                DateTime now = DateTime.Now;
                if (p == null || p.State == Dead || now < p.NextAttack)
                    return;
                World w = p.World;
                Player t = w.Objects.Where(o => o != p && o.State != Dead && (p.Team == 0 || o.Team != p.Team) && Distance(p, o) <= Reach)
                    .OrderBy(o => Distance(p, o)).FirstOrDefault();
                if (t == null)
                    return;
                AvatarInfo stats = Stats(p);
                short damage = (short)Math.Max(1, stats.AP - Stats(t).DEF / 2);
                p.NextAttack = now.AddSeconds(1 / stats.ASPD);
                p.Rotation = Yaw(t.X - p.X, t.Z - p.Z);
                t.Health = (short)Math.Max(0, t.Health - damage);
                w.Dirty = true;
                Send(w, "Anim", p.Wid, PunchAnim, stats.ASPD);
                Send(w, "Attack", t.Wid, p.Wid, t.Health == 0 ? KOAnim : HitAnim, damage, t.Health, (short)0);
                Effect(w, p, "Fury", p.Fury = Math.Min(MaxStack, p.Fury + 1), 0);
                Effect(w, t, "Wounded", t.Wounded = Math.Min(MaxStack, t.Wounded + 1), 1);
                if (t.Health > 0)
                    return;
                Console.WriteLine($"[world] wid {p.Wid} killed wid {t.Wid}");
                t.State = Dead;
                t.Target = null;
                t.RespawnAt = now.AddSeconds(RespawnSeconds);
                Effect(w, p, "Fury", p.Fury = 0, 0);
                Killed(w, p, t);
            }
        }

        /// <summary>
        /// From Tick: the dead whose time has come respawn (Respawn [wid, animation], health 100, Wounded cleared),
        /// walkers step MSPD/s toward their targets and turn that way; every player gets the Move rows
        /// [wid, x, y, z, short yaw, short state] of all objects when something changed, else once a second.
        /// </summary>
        void Play()
        {
            lock (worlds)
                foreach (World w in worlds.Where(w => w.Bot != null))
                {
                    foreach (Player p in w.Objects)
                    {
                        if (p.State == Dead && DateTime.Now >= p.RespawnAt)
                        {
                            p.State = 0;
                            p.Health = 100;
                            w.Dirty = true;
                            Send(w, "Respawn", p.Wid, RespawnAnim);
                            Effect(w, p, "Wounded", p.Wounded = 0, 1);
                        }
                        if (p.Target is not (float x, float z) || p.State == Dead)
                            continue;
                        float dx = x - p.X, dz = z - p.Z, d = MathF.Sqrt(dx * dx + dz * dz), step = Stats(p).MSPD * TickMs / 1000;
                        if (d <= step)
                            (p.X, p.Z, p.Target) = (x, z, null);
                        else
                            (p.X, p.Z) = (p.X + dx / d * step, p.Z + dz / d * step);
                        if (d > 0)
                            p.Rotation = Yaw(dx, dz);
                        w.Dirty = true;
                    }
                    if (!w.Dirty && ++w.Quiet < 1000 / TickMs)
                        continue;
                    (w.Dirty, w.Quiet) = (false, 0);
                    Send(w, "Move", w.Objects.Select(o => (object)new ArrayList { o.Wid, o.X, o.Y, o.Z, o.Rotation, o.State }).ToArray());
                }
        }

        /// <summary>Effect [wid, key, count, max, type (0 buff, 1 debuff)] to everyone in the world.</summary>
        static void Effect(World w, Player p, string key, int count, int type) => Send(w, "Effect", p.Wid, key, count, MaxStack, type);

        static void Send(World w, string name, params object[] values)
        {
            foreach (Player o in w.Players)
                o.Session.Send(name, values);
        }

        static float Distance(Player a, Player b) => MathF.Sqrt((a.X - b.X) * (a.X - b.X) + (a.Z - b.Z) * (a.Z - b.Z));

        /// <summary>Degrees from +z toward +x, 0 to 359.</summary>
        static short Yaw(float dx, float dz) => (short)((Math.Round(Math.Atan2(dx, dz) * 180 / Math.PI) + 360) % 360);
    }
}
