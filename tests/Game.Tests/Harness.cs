extern alias server;
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the server stand-in in-process and the example's start scene on the engine stand-in, stepping
/// frames as the player would. One harness a test; the game's static events are cleared between tests.
/// </summary>
public sealed class Harness : IDisposable
{
    public server::GameServer.Server Server;
    public readonly StartSettings Settings = new StartSettings();
    public readonly Log Output = new Log();
    readonly TextWriter _stdout = Console.Out;

    public Harness(bool withServer = true, string prefsFile = null, string statePath = null)
    {
        Log.Current.Value = Output;
        Console.SetOut(TextWriter.Synchronized(Output));
        Host.Reset();
        Input.SetMouse(Vector3.zero, false);   // a test may end with the mouse held
        foreach (FieldInfo f in typeof(GameManager).Assembly.GetTypes().SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)))
            if (typeof(Delegate).IsAssignableFrom(f.FieldType) && !f.IsInitOnly && !f.FieldType.ContainsGenericParameters && !f.DeclaringType.ContainsGenericParameters)
                f.SetValue(null, null);
        GameManager.Inited = false;
        // ModelLoader caches the session's model prefabs, which Host.Reset destroys, FXEffectLibrary its asset holding effect
        // prefabs; NetworkObjectsManager keeps the world's objects by wid.
        foreach (FieldInfo f in new[] { typeof(ModelLoader), typeof(NetworkObjectsManager) }.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)))
            (f.GetValue(null) as System.Collections.IDictionary)?.Clear();
        typeof(FXEffectLibrary).GetField("_fxEffectLib", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
        // A WIN<T> window keeps the master connection of the first run in a static.
        foreach (Type t in typeof(GameManager).Assembly.GetTypes().Where(t => t.BaseType is { IsGenericType: true } b && b.GetGenericTypeDefinition() == typeof(WIN<>)))
            t.BaseType.GetField("mServer", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
        Server = new server::GameServer.Server(0, 0, null, statePath);
        Server.Start();
        Settings.MasterPort = Server.MasterPort;
        Settings.Http = "http://127.0.0.1:" + Server.HttpPort;
        Settings.PrefsFile = prefsFile ?? Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".json");
        if (!withServer) Server.Stop();
        StartScene.Build(Settings);
    }

    /// <summary>
    /// Adds the account to the server stand-in, logs it in through the login window and, unless told not to, waits for
    /// the hideout's LobbyCanvas.
    /// </summary>
    public server::GameServer.Account LogIn(server::GameServer.Account account, string password = "pw", bool hideout = true)
    {
        Server.Accounts.Add(account, password);
        Assert.True(StepUntil(() => Active("LoginWindow")));
        Type("type EmailInput " + account.Email);
        Type("type PasswordInput " + password);
        Type("click LoginButton");
        if (hideout) Assert.True(StepUntil(() => Active("LobbyCanvas"), 30));
        return account;
    }

    /// <summary>Steps frames of 1/30 s in real time until the condition holds; false after the timeout.</summary>
    public bool StepUntil(Func<bool> condition, float seconds = 10)
    {
        var end = DateTime.Now.AddSeconds(seconds);
        while (DateTime.Now < end)
        {
            Host.Step(1 / 30f);
            if (condition()) return true;
            Thread.Sleep(5);
        }
        return false;
    }

    public void Step(float seconds)
    {
        StepUntil(() => false, seconds);
    }

    /// <summary>A typed input line, as the example applies it; returns what it printed.</summary>
    public string Type(string line)
    {
        var w = new StringWriter();
        Commands.Apply(line, w);
        return w.ToString();
    }

    public static GameObject Find(string name) => Host.Objects.OfType<GameObject>().FirstOrDefault(o => o.name == name);

    public bool Active(string name) => Find(name) is GameObject o && o.activeInHierarchy;

    public void Dispose()
    {
        Server.Stop();
        Host.Reset();
        Console.SetOut(_stdout);
    }

    /// <summary>
    /// What is printed, read by the test while server and network threads write. A thread writes to the Output of the
    /// harness that started it (threads inherit Current), so an ended test's threads, still closing, miss the next one's.
    /// </summary>
    public sealed class Log : TextWriter
    {
        internal static readonly AsyncLocal<Log> Current = new AsyncLocal<Log>();
        readonly StringBuilder text = new StringBuilder();
        public override Encoding Encoding => Encoding.Unicode;
        void Add(string s)
        {
            StringBuilder t = (Current.Value ?? this).text;
            lock (t) t.Append(s);
        }
        public override void Write(char value) => Add(value.ToString());
        public override void Write(string value) => Add(value);
        public override void Write(char[] buffer, int index, int count) => Add(new string(buffer, index, count));
        public override string ToString() { lock (text) return text.ToString(); }
    }
}
