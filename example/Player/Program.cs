// The host's part of the Unity player: starts the scene, runs frames in real time, and relays standard input.
using System;
using System.Collections.Concurrent;
using System.Globalization;
using System.Linq;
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

        // "--platform <name>" plays as that platform (Android, IPhonePlayer, ...); "test" starts the developer test scene.
        int platform = Array.IndexOf(args, "--platform");
        if (platform >= 0 && platform + 1 < args.Length) Application.platform = Enum.Parse<RuntimePlatform>(args[platform + 1]);
        if (args.Contains("test")) Scene.BuildTest(); else Scene.Build();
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
        int space = line.IndexOf(' ');
        string verb = space < 0 ? line : line.Substring(0, space), rest = space < 0 ? "" : line.Substring(space + 1).Trim();
        int equals = rest.IndexOf('=');
        if (verb == "click")
        {
            if (!Scene.Click(rest)) Debug.LogWarning("Nothing to click at " + rest);
        }
        else if (verb == "drop" && float.TryParse(rest, NumberStyles.Float, CultureInfo.InvariantCulture, out var x)) Scene.Drop(x);
        else if (verb == "type" && equals > 0)
        {
            if (!Scene.Fill(rest.Substring(0, equals), rest.Substring(equals + 1))) Debug.LogWarning("No field to type into at " + rest.Substring(0, equals));
        }
        else if (verb == "gui")
        {
            // A button or toggle that the last frame drew is pressed in the next one.
            if (GUI.Drawn.Any(d => d.text == rest && (d.kind == "button" || d.kind.StartsWith("toggle")))) GUI.QueueClick(rest);
            else Debug.LogWarning("No GUI button " + rest + " on the screen");
        }
        else if (verb == "show" && rest == "gui") Console.WriteLine(string.Join("\n", GUI.Drawn.Select(d => "  " + d.kind + ": " + d.text).Prepend("gui:")));
        else if (verb == "show") Console.WriteLine(Scene.Show(rest));
        else Scene.Type(line);
    }
}
