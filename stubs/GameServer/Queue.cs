// Stand-in game server for running the client without the real one: the master's match queue (Lobby).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
    public partial class Server
    {
        /// <summary>Players of a match at most; fewer start once the first of a mode has waited QueueSeconds.</summary>
        public const int MatchSize = 4;
        public const double QueueSeconds = 2;

        readonly List<(Session session, string mode, DateTime since)> queue = new List<(Session, string, DateTime)>();

        void AddQueue()
        {
            Master.Handlers["Lobby"] = Lobby;
        }

        /// <summary>[true, "DM" or "TDM"] queues the logged-in player for that mode (instead of any earlier one); [false, ""] takes it out.</summary>
        void Lobby(Session s, ArrayList a)
        {
            lock (queue)
            {
                queue.RemoveAll(q => q.session == s);
                if (s.Account != null && a[0] is true && a[1] is "DM" or "TDM")
                    queue.Add((s, (string)a[1], DateTime.Now));
            }
        }

        /// <summary>
        /// From Tick: a mode's first MatchSize players, or all of them once its first has waited QueueSeconds (a
        /// player alone plays alone), get a new world: WorldEnter [world id, map, mode, world host, world port].
        /// </summary>
        void MatchQueues()
        {
            lock (queue)
                foreach (string mode in queue.Select(q => q.mode).Distinct().ToList())
                {
                    var waiting = queue.Where(q => q.mode == mode).Take(MatchSize).ToList();
                    if (waiting.Count < MatchSize && (DateTime.Now - waiting[0].since).TotalSeconds < QueueSeconds)
                        continue;
                    queue.RemoveAll(waiting.Contains);
                    World w = NewWorld(mode, waiting.Select(q => q.session.Account.Uid));
                    foreach (var q in waiting)
                        q.session.Send("WorldEnter", w.Id.ToString(), w.Map, w.Mode, "127.0.0.1", WorldServer.Port);
                }
        }
    }
}
