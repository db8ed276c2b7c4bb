// The example: does the Unity player's part for the game code on the engine stand-in.
using System;
using System.Collections.Concurrent;
using System.Threading;
using UnityEngine;

public static class Program
{
    public static int Main(string[] args)
    {
        StartSettings settings = StartSettings.Parse(args);
        if (settings == null)
        {
            Console.Error.WriteLine(StartSettings.Usage);
            return 2;
        }
        StartScene.Build(settings);

        // Typed lines are read on their own thread and applied on the main thread before the next frame.
        var lines = new ConcurrentQueue<string>();
        new Thread(() =>
        {
            string line;
            while ((line = Console.In.ReadLine()) != null) lines.Enqueue(line);
        }) { IsBackground = true }.Start();

        bool running = true;
        Host.Run(() =>
        {
            while (running && lines.TryDequeue(out string line)) running = Commands.Apply(line, Console.Out);
            return running;
        });
        Console.Out.Flush();
        // The network threads of the client library run until the process ends.
        Environment.Exit(0);
        return 0;
    }
}
