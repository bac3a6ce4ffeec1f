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
    public static void Start(bool fresh = true) { Start(fresh, Scene.Build); }

    /// <summary>As Start, with the scene that build makes.</summary>
    public static void Start(bool fresh, Action build)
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
        LocaleContextHolder.SetLocale(Locale.SIMPLIFIED_CHINESE);
        typeof(DebugLogView).GetField("GmCommandReceived", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        build();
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

    /// <summary>The x of board column i (0 to 3): 1.25 apart, out of the reach (1.2) at which a merged ball pulls in its equal.</summary>
    public static float Column(int i) { return -1.875f + 1.25f * i; }

    /// <summary>Starts on a saved game: the progress that save sets through the model (which saves it), and a board whose
    /// columns hold balls of the given powers, bottom first ("6 5" is a 5 on a 6); they wake and fall to rest.</summary>
    public static void Resume(Action<Model> save, params string[] columns)
    {
        StartSignedIn();
        var board = new System.Text.StringBuilder();
        for (int i = 0; i < columns.Length; i++)
        {
            var powers = columns[i].Split(' ', StringSplitOptions.RemoveEmptyEntries);
            // In GameSpart's units, hundredths of the world's: 1.1 apart upwards from just over the floor (y -3).
            for (int j = 0; j < powers.Length; j++) board.Append(Column(i) * 100 + ":" + (110 * j - 250) + ":0:" + powers[j] + ":0:0:0:;");
        }
        Model.SetCurBallsInfo(board.ToString());
        if (save != null) save(Model);
        StartSignedIn(false);
        Land();
    }

    /// <summary>The balls on the board; the one waiting to drop is the one not fired.</summary>
    public static List<Ball> Balls()
    {
        var spart = GameObject.FindGameObjectWithTag("GameSpart").transform;
        var balls = new List<Ball>();
        for (int i = 0; i < spart.childCount; i++)
        {
            var ball = spart.GetChild(i).Find("Ball_Gem_0").GetComponent<Ball>();
            if (ball != null) balls.Add(ball);
        }
        return balls;
    }

    public static Ball Waiting { get { return Balls().Find(b => !b.isFire); } }

    /// <summary>A touch on the board that drops the waiting ball at x; returns that ball.</summary>
    public static Ball Drop(float x)
    {
        var ball = Waiting;
        Scene.Drop(x);
        return ball;
    }

    /// <summary>A player's first drop, on board column i, landed: the touch that shows the menu's bomb and random-ball buttons.
    /// Returns the ball's power.</summary>
    public static int FirstDrop(int column)
    {
        var ball = Drop(Column(column));
        Land();
        return ball.powerNum;
    }

    /// <summary>Clicks the menu's random-ball button and drops that ball on board column i; returns it.</summary>
    public static Ball DropRandomBall(int column)
    {
        Click("CanvasUI/MenuUI/ScreenAdaption_Menu_DownLeft/RandomBallBtn");
        return Drop(Column(column));
    }

    /// <summary>Runs two seconds: time for a dropped ball to fall from the top and merge, and for the next one to come.</summary>
    public static void Land() { UnityRuntime.RunSeconds(2f); }

    /// <summary>StartSignedIn as a player that the server has never seen: the server stand-in restarts empty on its port.</summary>
    public static void StartNewPlayer()
    {
        if (server != null)
        {
            server.Stop();
            server = new GameServer.Server(server.Port);
            server.Start();
        }
        StartSignedIn();
    }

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
