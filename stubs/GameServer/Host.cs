// Stand-in game server for running the client without the real one: a loopback TCP listener speaking GE.cs's framing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace GameServer
{
    /// <summary>One client connection; Account is set by a successful login.</summary>
    public class Session
    {
        public readonly Host Host;
        public Account Account;
        readonly TcpClient client;
        readonly NetworkStream stream;

        public Session(Host host, TcpClient client) => (Host, this.client, stream) = (host, client, client.GetStream());

        /// <summary>Sends one frame: id:u16 | len:u16 | the values encoded by GE.</summary>
        public void Send(string name, params object[] values)
        {
            byte[] bb = new GE(name, new ArrayList(values)).BB;
            if (name != "Ping")
                Console.WriteLine($"[{Host.Name}] -> {name} ({bb.Length - 4} bytes)");
            try
            {
                lock (stream)
                    stream.Write(bb, 0, bb.Length);
            }
            catch (Exception e)
            {
                Console.WriteLine($"[{Host.Name}] send failed: {e.Message}");
                Close();
            }
        }

        public void Close() => client.Close();

        /// <summary>Reads frames until the peer closes; a frame may span reads and a read may hold several frames.</summary>
        internal void ReadLoop()
        {
            byte[] buf = new byte[65536];
            byte[] pending = new byte[0];
            try
            {
                int n;
                while ((n = stream.Read(buf, 0, buf.Length)) > 0)
                {
                    byte[] all = new byte[pending.Length + n];
                    Array.Copy(pending, all, pending.Length);
                    Array.Copy(buf, 0, all, pending.Length, n);
                    int pos = 0;
                    while (all.Length - pos >= 4)
                    {
                        short id = (short)((all[pos] << 8) | all[pos + 1]);
                        int len = (all[pos + 2] << 8) | all[pos + 3];
                        if (all.Length - pos - 4 < len)
                            break;
                        byte[] payload = new byte[len];
                        Array.Copy(all, pos + 4, payload, 0, len);
                        pos += 4 + len;
                        Host.Dispatch(this, id, payload);
                    }
                    pending = new byte[all.Length - pos];
                    Array.Copy(all, pos, pending, 0, pending.Length);
                }
            }
            catch (Exception) { }
            Host.Remove(this);
            Close();
        }
    }

    /// <summary>A TCP listener on 127.0.0.1 whose received frames go to Handlers by message name.</summary>
    public class Host
    {
        public readonly string Name;
        /// <summary>The ServerType number (0 Master, 1 World) this host answers pings with.</summary>
        public readonly int ServerType;
        public readonly Dictionary<string, Action<Session, ArrayList>> Handlers = new Dictionary<string, Action<Session, ArrayList>>();
        /// <summary>Raised when a connection has ended.</summary>
        public Action<Session> Closed;
        public int Port { get; private set; }
        readonly List<Session> sessions = new List<Session>();
        TcpListener listener;

        static Host()
        {
            GE.init();
        }

        public Host(string name, int serverType, int port) => (Name, ServerType, Port) = (name, serverType, port);

        public void Start()
        {
            listener = new TcpListener(IPAddress.Loopback, Port);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            new Thread(AcceptLoop) { IsBackground = true, Name = Name + " accept" }.Start();
        }

        public void Stop()
        {
            listener?.Stop();
            lock (sessions)
            {
                foreach (Session s in sessions)
                    s.Close();
                sessions.Clear();
            }
        }

        void AcceptLoop()
        {
            while (true)
            {
                TcpClient c;
                try { c = listener.AcceptTcpClient(); }
                catch (Exception) { return; }
                c.NoDelay = true;
                var s = new Session(this, c);
                lock (sessions)
                    sessions.Add(s);
                Console.WriteLine($"[{Name}] client connected");
                new Thread(s.ReadLoop) { IsBackground = true, Name = Name + " session" }.Start();
            }
        }

        internal void Remove(Session s)
        {
            lock (sessions)
                sessions.Remove(s);
            Closed?.Invoke(s);
        }

        internal void Dispatch(Session s, short id, byte[] payload)
        {
            string name = "?" + id;
            try
            {
                name = GE.pid2com(id);
                ArrayList args = new GE(id, payload).AL;
                if (!Handlers.TryGetValue(name, out var handler))
                {
                    Console.WriteLine($"[{Name}] <- {name}: no handler");
                    return;
                }
                // Login and Register carry passwords, so only their names are printed.
                if (name == "Login" || name == "Register")
                    Console.WriteLine($"[{Name}] <- {name}");
                else if (name != "Ping")
                    Console.WriteLine($"[{Name}] <- {name} [{string.Join(", ", args.ToArray())}]");
                handler(s, args);
            }
            catch (Exception e)
            {
                Console.WriteLine($"[{Name}] <- {name}: {e.GetType().Name}: {e.Message}");
            }
        }
    }
}
