using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using strange.extensions.dispatcher.eventdispatcher.api;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Starts the program as the player does (example/Player's scene), against the game-server stand-in on a free port.
/// </summary>
public static class Game
{
    private static GameServer.Server server;
    private static string resources;

    /// <summary>The context's own singletons, as the mediators get them.</summary>
    public static T Get<T>() { return StrangeIocUtils.GetInstance<T>(); }

    public static Model Model { get { return Get<Model>(); } }

    /// <summary>A fresh start: a new scene, and saved progress kept unless fresh is set.</summary>
    public static void Start(bool fresh = true)
    {
        if (server == null)
        {
            server = new GameServer.Server(0);
            server.Start();
            // The shipped data, with Application.json's ServerUrl pointed at this server.
            resources = Path.Combine(Path.GetTempPath(), "ball2k-tests-" + Environment.ProcessId);
            foreach (var file in Directory.GetFiles(Resources.Root, "*", SearchOption.AllDirectories))
            {
                var copy = Path.Combine(resources, Path.GetRelativePath(Resources.Root, file));
                Directory.CreateDirectory(Path.GetDirectoryName(copy));
                File.Copy(file, copy, true);
            }
            var config = Path.Combine(resources, "Config", "Application.json");
            File.WriteAllText(config, File.ReadAllText(config).Replace("127.0.0.1:18080", "127.0.0.1:" + server.Port));
            PlayerPrefs.FilePath = Path.Combine(resources, "PlayerPrefs.json");
        }
        UnityRuntime.Reset();
        Resources.Root = resources;
        if (fresh) PlayerPrefs.DeleteAll();
        // Statics that a new process would start without.
        ApplicationCmd.ifDisPatchSaveData = false;
        AccessTokenHolder.AccessToken = null;
        GameSignalManager.instance = null;
        typeof(DebugLogView).GetField("GmCommandReceived", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        Scene.Build();
    }

    /// <summary>Starts and waits until the sign-in reply is handled.</summary>
    public static void StartSignedIn(bool fresh = true)
    {
        Start(fresh);
        Until(() => AccessTokenHolder.AccessToken != null && Model.myEat != null);
    }

    /// <summary>Runs frames, in real time for the server's replies, until done; fails after 10 s.</summary>
    public static void Until(Func<bool> done)
    {
        var end = DateTime.UtcNow.AddSeconds(10);
        while (!done())
        {
            if (DateTime.UtcNow > end) throw new TimeoutException("the game did not get there");
            UnityRuntime.Tick();
            System.Threading.Thread.Sleep(1);
        }
    }

    public static GameObject Find(string path) { return GameObject.Find(path); }

    public static string Text(string path) { return Find(path).GetComponent<Text>().text; }

    public static bool Shown(string screen) { return Find("CanvasUI/" + screen) != null; }

    public static void Click(string path)
    {
        if (!Scene.Click(path)) throw new InvalidOperationException("nothing to click at " + path);
        UnityRuntime.RunFrames(1);
    }

    public static void Type(string line) { Scene.Type(line); }

    /// <summary>The sources of the rewarded videos watched from now on, as the ad stand-in reports them.</summary>
    public static List<object> RewardedAds()
    {
        var sources = new List<object>();
        StrangeIocUtils.GetContextDispatcher().AddListener("Ads_CommonEvent", (IEvent evt) =>
        {
            var ad = (AdsEvent)evt.data;
            if (ad.IsRewardedVideo && ad.ActionType == AdsActionType.Rewarded) sources.Add(ad.EventSource);
        });
        return sources;
    }
}
