// The host's part of the Unity player: starts the scene, runs frames in real time, and relays standard input.
using System;
using System.Collections.Concurrent;
using System.Globalization;
using System.Threading;
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        var lines = new BlockingCollection<string>();
        new Thread(() =>
        {
            string line;
            while ((line = Console.ReadLine()) != null) lines.Add(line);
            lines.CompleteAdding();
        }) { IsBackground = true }.Start();

        // An argument ("test") starts the developer test scene instead of the game.
        if (args.Length > 0 && args[0] == "test") Scene.BuildTest(); else Scene.Build();
        var clock = System.Diagnostics.Stopwatch.StartNew();
        double frames = 0;
        double end = double.MaxValue;
        while (clock.Elapsed.TotalSeconds < end)
        {
            // After the last input line, the game runs on for two seconds to finish what it started.
            if (lines.IsCompleted && end == double.MaxValue) end = clock.Elapsed.TotalSeconds + 2;
            // One input line a frame; what it throws is logged, as the player logs an exception in a handler, and play goes on.
            if (lines.TryTake(out var line))
                try { Handle(line.Trim()); }
                catch (Exception e) { Debug.LogException(e); }
            UnityRuntime.Tick();
            frames++;
            var ahead = frames * UnityRuntime.FixedStep - clock.Elapsed.TotalSeconds;
            if (ahead > 0) Thread.Sleep(TimeSpan.FromSeconds(ahead));
        }
    }

    private static void Handle(string line)
    {
        if (line.Length == 0) return;
        if (line.StartsWith("click "))
        {
            var path = line.Substring(6).Trim();
            if (!Scene.Click(path)) Debug.LogWarning("Nothing to click at " + path);
        }
        else if (line.StartsWith("drop ") && float.TryParse(line.Substring(5), NumberStyles.Float, CultureInfo.InvariantCulture, out var x))
            Scene.Drop(x);
        else Scene.Type(line);
    }
}
