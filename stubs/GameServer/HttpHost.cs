// Stand-in game server for running the client without the real one: a tiny HTTP/1.1 server on 127.0.0.1 (GET and HEAD).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace GameServer
{
    public class HttpRequest
    {
        /// <summary>The path split at '/', without empty parts: "/AssetBundles/x" gives ["AssetBundles", "x"].</summary>
        public string[] Path;
        public Dictionary<string, string> Query = new Dictionary<string, string>();
    }

    /// <summary>Answers each request with the route named by the first path segment; one request per connection.</summary>
    public class HttpHost
    {
        public readonly Dictionary<string, Func<HttpRequest, (int status, string type, byte[] body)>> Routes =
            new Dictionary<string, Func<HttpRequest, (int, string, byte[])>>(StringComparer.OrdinalIgnoreCase);
        public int Port { get; private set; }
        TcpListener listener;

        public HttpHost(int port) => Port = port;

        public void Start()
        {
            listener = new TcpListener(IPAddress.Loopback, Port);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            new Thread(() =>
            {
                while (true)
                {
                    TcpClient c;
                    try { c = listener.AcceptTcpClient(); }
                    catch (Exception) { return; }
                    new Thread(() => Serve(c)) { IsBackground = true }.Start();
                }
            }) { IsBackground = true, Name = "http accept" }.Start();
        }

        public void Stop() => listener?.Stop();

        void Serve(TcpClient c)
        {
            using (c)
            {
                try
                {
                    var stream = c.GetStream();
                    var reader = new StreamReader(stream, Encoding.ASCII);
                    string[] line = (reader.ReadLine() ?? "").Split(' ');
                    while (!string.IsNullOrEmpty(reader.ReadLine())) { }
                    var (status, type, body) = line.Length < 2 ? (400, "text/plain", new byte[0]) : Answer(line[1]);
                    Console.WriteLine($"[http] {line[0]} {(line.Length > 1 ? line[1] : "")} -> {status} ({body.Length} bytes)");
                    string head = $"HTTP/1.1 {status} {(status == 200 ? "OK" : "Error")}\r\nContent-Type: {type}\r\nContent-Length: {body.Length}\r\nConnection: close\r\n\r\n";
                    stream.Write(Encoding.ASCII.GetBytes(head));
                    if (line[0] != "HEAD")
                        stream.Write(body);
                }
                catch (Exception e)
                {
                    Console.WriteLine("[http] " + e.Message);
                }
            }
        }

        (int, string, byte[]) Answer(string target)
        {
            var req = new HttpRequest();
            int q = target.IndexOf('?');
            req.Path = Array.ConvertAll((q < 0 ? target : target.Substring(0, q)).Split('/', StringSplitOptions.RemoveEmptyEntries), Uri.UnescapeDataString);
            if (q >= 0)
                foreach (string kv in target.Substring(q + 1).Split('&', StringSplitOptions.RemoveEmptyEntries))
                {
                    int e = kv.IndexOf('=');
                    req.Query[Uri.UnescapeDataString(e < 0 ? kv : kv.Substring(0, e))] = e < 0 ? "" : Uri.UnescapeDataString(kv.Substring(e + 1));
                }
            if (req.Path.Length > 0 && Routes.TryGetValue(req.Path[0], out var route))
                return route(req);
            return (404, "text/plain", Encoding.UTF8.GetBytes("not found"));
        }
    }
}
