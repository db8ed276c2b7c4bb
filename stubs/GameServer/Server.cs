// Stand-in game server for running the client without the real one: the server object and its HTTP answers.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.Json;

namespace GameServer
{
    /// <summary>
    /// The master server (TCP) and the HTTP endpoints on 127.0.0.1. Port 0 picks a free port;
    /// MasterPort and HttpPort give the bound ports after Start. Received messages go to the
    /// handler of their name in Master.Handlers (Master.cs); HTTP requests to Http.Routes by the
    /// first path segment.
    /// </summary>
    public partial class Server
    {
        public readonly Data Data;
        public readonly Accounts Accounts;
        public readonly Host Master;
        public readonly HttpHost Http;

        public int MasterPort => Master.Port;
        public int HttpPort => Http.Port;

        /// <param name="dataDir">the data folder; default: data/ next to this assembly</param>
        /// <param name="statePath">the accounts file kept across restarts; default: none (memory only)</param>
        public Server(int masterPort = 0, int httpPort = 0, string dataDir = null, string statePath = null)
        {
            Data = new Data(dataDir ?? Path.Combine(Path.GetDirectoryName(typeof(Server).Assembly.Location), "data"));
            Accounts = new Accounts(Data.Settings.Secret, statePath);
            Master = new Host("master", 0, masterPort);
            Master.Handlers["Ping"] = Ping;
            Master.Handlers["Init"] = Init;
            Master.Handlers["Register"] = Register;
            Master.Handlers["Login"] = Login;
            Master.Handlers["Fighters"] = Fighters;
            AddShop();
            AddProfile();
            AddLobby();
            AddQueue();
            AddWorld();
            Http = new HttpHost(httpPort);
            Http.Routes["json"] = LanguageJson;
            Http.Routes["AssetBundles"] = AssetBundles;
            Http.Routes["connectioncheck"] = q => (200, "text/plain", "OK"u8.ToArray());
        }

        public void Start()
        {
            Master.Start();
            StartWorld();
            Http.Start();
        }

        public void Stop()
        {
            Master.Stop();
            StopWorld();
            Http.Stop();
        }

        /// <summary>
        /// GET /json/?m=lng&amp;id=N: {"cc","name","originalName","texts":[{"key","value"}]} for the language with
        /// Init id N, its texts from the language's file in the data folder.
        /// </summary>
        (int, string, byte[]) LanguageJson(HttpRequest r)
        {
            LanguageData l = r.Query.GetValueOrDefault("m") != "lng" ? null
                : Data.Languages.FirstOrDefault(x => x.Id.ToString() == r.Query.GetValueOrDefault("id"));
            if (l == null)
                return (404, "text/plain", Encoding.UTF8.GetBytes("no such language"));
            var texts = Data.Read<Dictionary<string, string>>(l.Texts).Select(kv => new { key = kv.Key, value = kv.Value });
            string json = JsonSerializer.Serialize(new { cc = l.Symbol, name = l.Name, originalName = l.OfficialName, texts });
            return (200, "application/json; charset=utf-8", Encoding.UTF8.GetBytes(json));
        }

        /// <summary>
        /// GET /AssetBundles/manifest: the bundle names, one a line. GET or HEAD /AssetBundles/&lt;name&gt;:
        /// the bundle's bytes, Size bytes of content generated from its name.
        /// </summary>
        (int, string, byte[]) AssetBundles(HttpRequest r)
        {
            string name = string.Join("/", r.Path.Skip(1));
            if (name == "manifest")
                return (200, "text/plain", Encoding.UTF8.GetBytes(string.Join("\n", Data.Bundles.Select(b => b.Name)) + "\n"));
            BundleInfo bundle = Data.Bundles.FirstOrDefault(b => b.Name == name);
            if (bundle == null)
                return (404, "text/plain", Encoding.UTF8.GetBytes("no such bundle"));
            byte[] bytes = new byte[bundle.Size];
            uint x = (uint)name.Aggregate(17, (h, c) => h * 31 + c);
            for (int i = 0; i < bytes.Length; i++)
                bytes[i] = (byte)((x = x * 1664525 + 1013904223) >> 24);
            return (200, "application/octet-stream", bytes);
        }
    }
}
