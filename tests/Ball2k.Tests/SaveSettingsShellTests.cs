/*
 * Drives the running game through sign-in starts, the test scene's GUI buttons and typed shell
 * commands, then checks the model, saved PlayerPrefs, on-screen texts and logged lines. Each test
 * instance subscribes to Unity's threaded log callback in its constructor and unsubscribes in
 * Dispose, gathering every message into a locked list that Logged searches by prefix. Dispose also
 * sets the locale back to simplified Chinese, since several tests switch it through
 * LocaleContextHolder or the settings dispatch. Restarts with fresh: false load what the previous
 * start saved, so each test changes state, lets it be saved, starts again and reads it back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using strange.extensions.dispatcher.eventdispatcher.api;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// J23 save/restore, J24 settings and J25 i18n (by the test scene's buttons), J26 reports, J27 GM commands, J28 developer screens;
// then their rules.
public class SaveSettingsShellTests : IDisposable
{
    private const string CoinText = "CanvasUI/TopUI/ScreenAdaption_TopUI_RightUp/CoinCon/CoinConText";
    private const string FullLevel = "CanvasUI/BoxFullLevelNowCoinUI";
    private const string Foo = "ContextView/I18nFoo/";
    /// <summary>
    /// Filled by a callback that may run off the main thread, so every read and write takes
    /// lock(log).
    /// </summary>
    private readonly List<string> log = new List<string>();

    public SaveSettingsShellTests() { Application.logMessageReceivedThreaded += Log; }

    public void Dispose()
    {
        Application.logMessageReceivedThreaded -= Log;
        LocaleContextHolder.SetLocale(Locale.SIMPLIFIED_CHINESE);
    }

    private void Log(string text, string stackTrace, LogType type) { lock (log) log.Add(text); }

    /// <summary>
    /// Matches only at the start of a message; text embedded later in a line is not found this way.
    /// </summary>
    private bool Logged(string start) { lock (log) return log.Any(line => line.StartsWith(start)); }

    // The full-level screen's coin text, an I18nedText of the scene.
    private static string FullLevelText()
    {
        return GameObject.FindGameObjectWithTag("CanvasUI").transform
            .Find("BoxFullLevelNowCoinUI/ScreenAdaption_FullLevelNowCoinUI_Center/NowCoinText").GetComponent<Text>().text;
    }

    // The client reports as the server stand-in answers them: "key value value2 value3".
    private static List<string> Reports()
    {
        var reports = new List<string>();
        // The listener is never removed and the list keeps growing as reports arrive, so callers
        // poll it with Game.Until. Empty trailing values are trimmed away, leaving entries such as
        // "PlayerMission 2".
        StrangeIocUtils.GetInstance<IEventDispatcher>(Ball2kContextKeys.MESSAGE_DISPATCHER).AddListener("system_client_report",
            (IEvent evt) => { var r = (ScSystemClientReport)evt.data; reports.Add(string.Join(" ", r.key, r.value, r.value2, r.value3).Trim()); });
        return reports;
    }

    private static void StartTestScene()
    {
        Game.Start(true, Scene.BuildTest);
        // Returns only after sign-in has produced an access token.
        Game.Until(() => AccessTokenHolder.AccessToken != null);
    }

    private static void Gui(string caption)
    {
        GUI.QueueClick(caption);
        // One frame is run so the queued click takes effect before the caller checks its results.
        UnityRuntime.RunFrames(1);
    }

    private static string[] FooTexts() { return new[] { Game.Text(Foo + "ExampleText"), Game.Text(Foo + "ExampleButton"), Game.Text(Foo + "Text2") }; }

    private static void Setting(SettingItemType item, object value)
    {
        // The request carries a two-element array: the item, then its new value.
        StrangeIocUtils.GetContextDispatcher().Dispatch("Setting_SetItemValueReq", new object[] { item, value });
    }

    [Fact]
    public void J23_ProgressIsRestoredWhenTheProgramStartsAgain()
    {
        Game.StartSignedIn();
        // A fresh start has 100 coins, so adding 50 gives the 150 checked after the restart.
        Game.Type("coin 50");
        // A dropped ball lands: the board is saved.
        var dropped = Game.Drop(0);
        Game.Land();
        // Read after landing, so they match the resting position that was saved.
        var (power, at) = (dropped.powerNum, dropped.transform.position);

        // fresh: false keeps PlayerPrefs, so this start loads the saved board and coins.
        Game.StartSignedIn(fresh: false);
        Assert.Equal("150", Game.Text(CoinText));
        // The ball is back where it lay, at rest once it wakes.
        var restored = Game.Balls().Single(b => b.isFire);
        Game.Land();
        Assert.Equal(power, restored.powerNum);
        Assert.Equal(at.x, restored.transform.position.x, 3);
        Assert.Equal(at.y, restored.transform.position.y, 3);
    }

    [Fact]
    public void SavedDataOfAnOlderShopOrUnreadableStillStarts()
    {
        // Skins saved before the shop had its second and third of each kind: they are added on the next start.
        Game.StartSignedIn();
        // Drops indexes 1 and 2, leaving only the first skin of each kind before saving.
        Game.Model.skinData.buyBallSkinArr.RemoveRange(1, 2);
        Game.Model.skinData.buyBgSkinArr.RemoveRange(1, 2);
        Game.Model.SaveSkinData();
        Game.StartSignedIn(fresh: false);
        Assert.Equal(new[] { 1001, 1002, 1003 }, Game.Model.skinData.buyBallSkinArr.Select(s => s.ID));
        Assert.Equal(new[] { 2001, 2002, 2003 }, Game.Model.skinData.buyBgSkinArr.Select(s => s.ID));

        // Progress that cannot be read starts as a first run's.
        PlayerPrefs.SetString("BASE_INFO", "{\"Coin\":");
        // The saved JSON is cut off mid-value, so the coin count falls back to
        // GameOptions.FirstCoin.
        Game.StartSignedIn(fresh: false);
        Assert.Equal(Game.Get<GameOptions>().FirstCoin.ToString(), Game.Text(CoinText));
    }

    [Fact]
    public void J24_TheSettingsButtonsStoreTheVolumesAndListThem()
    {
        StartTestScene();
        object values = null;
        // Captures the dictionary sent back when the option list button is clicked.
        StrangeIocUtils.GetContextDispatcher().AddListener("Setting_ItemValues", (IEvent evt) => values = evt.data);
        Gui("设置-sound");
        Gui("设置-获取选项列表");
        var (music, effect) = (Game.Model.GetSoundMusicVolume(), Game.Model.GetSoundEffectVolume());
        // The sound button must have moved at least one volume away from 0.5.
        Assert.NotEqual((0.5, 0.5), (music, effect));
        var items = Assert.IsType<Dictionary<SettingItemType, object>>(values);
        // The listed values must equal the model's getters, with the locale still the default.
        Assert.Equal(new object[] { Locale.SIMPLIFIED_CHINESE, music, effect },
            new[] { items[SettingItemType.SettingLocale], items[SettingItemType.SoundMusic], items[SettingItemType.SoundEffect] });

        // The volumes must survive a restart unchanged.
        Game.StartSignedIn(fresh: false);
        Assert.Equal((music, effect), (Game.Model.GetSoundMusicVolume(), Game.Model.GetSoundEffectVolume()));
    }

    [Fact]
    public void J25_TextsFollowTheLocaleChosenAndKeepItOnTheNextStart()
    {
        StartTestScene();
        Assert.Equal(new[] { "氧气", "秒", "开始" }, FooTexts());
        Gui("设置-local-en");
        // The same three texts switch to English as soon as the locale button is clicked.
        Assert.Equal(new[] { "Oxygen", "s", "Start" }, FooTexts());

        Game.StartSignedIn(fresh: false);
        // The chosen locale was saved and is loaded on the restart, so the full-level screen's
        // text is English too.
        Assert.Equal(Locale.ENGLISH, Game.Model.GetLocale());
        Game.Click("CanvasUI/MenuUI/ScreenAdaption_Menu_LeftUPFull/FullLevelIconBtn");
        Assert.Equal("1000 yuan", FullLevelText());
    }

    [Fact]
    public void J26_LevelMissionAndAdEventsAreReportedToTheServer()
    {
        // Exp 49 and zero bombs set up both reports below: the bomb button has nothing to spend,
        // and any exp gained crosses 50.
        Game.Resume(m => { m.SetCurExp(49); m.SetPropBall_Fuse(1); m.SetPropBall_Bomb(0); }, "6");
        Game.FirstDrop(3);
        // Listening starts after the first drop, so only reports from the taps below are seen.
        var reports = Reports();
        // The bomb button with no bombs left shows a rewarded video for more.
        Game.Click("CanvasUI/MenuUI/ScreenAdaption_Menu_DownRight/BombBtn");
        Game.Until(() => reports.Any(r => r.StartsWith("AdsDetail GetBombNum RewardedVideo")));
        // A random ball dropped on the 6 makes mission 1's goal, 7, and its exp passes level 1's 50.
        Game.DropRandomBall(0);
        Game.Until(() => reports.Contains("PlayerMission 2") && reports.Contains("PlayerLevel 2"));
    }

    [Fact]
    public void J27_EveryGmCommandTypedIntoTheLogWindowRuns()
    {
        StartTestScene();
        var model = Game.Model;
        var reports = Reports();
        Game.Type("gem 7");
        Game.Type("coin 5");
        Game.Type("mis 4");
        Game.Type("levelup 9");
        // coin 5 adds to a fresh start's 100, giving 105.
        Assert.Equal((7, 105, 4, 2), (model.GetGem(), model.GetCoin(), model.GetMission(), model.GetLevel()));
        // The gem change is written to BASE_INFO at once, not only on exit.
        Assert.Contains("\"Gem\":7", PlayerPrefs.GetString("BASE_INFO"));
        // One ball on the board, so clearball has something to empty.
        model.SetCurBallsInfo("0:305:0:3:0:0:0:;");
        Game.Type("clearball 1");
        Assert.Equal("", model.GetCurBallsInfo());
        Game.Type("def-mis 2");
        Assert.True(Logged("[Shell] Evaluate Mission 2 ---- " + Game.Get<GameDefManager>().GetMissionDef(2)));
        Game.Type("def-opt 3");
        var firstCoin = "\"FirstCoin\":" + Game.Get<GameOptions>().FirstCoin + ",";
        // The trailing comma makes the match exact: a FirstCoin value that merely starts with the
        // same digits would fail.
        lock (log) Assert.Contains(log, line => line.StartsWith("[Shell] Evaluate GameOptions 3 ---- {") && line.Contains(firstCoin));
        Game.Type("ads 1");
        // Counts every report since the listener was added: six ad details and one other.
        Game.Until(() => reports.Count == 7);
        Assert.Equal(6, reports.Count(r => r.StartsWith("AdsDetail ")));
        Game.Type("reset 1");
        // Reset restores the first-run gem count, level 1 and exp 100.0, and writes "null" for the
        // bought skins.
        Assert.Equal((Game.Get<GameOptions>().FirstGem, 1, 100.0), (model.GetGem(), model.GetLevel(), model.GetCurExp()));
        Assert.Equal("null", PlayerPrefs.GetString("BUY_SKIN_DATA"));
        Game.Type("nosuch 1");
        // An unknown command logs its name followed by the full input line.
        Assert.True(Logged("[Shell] Not found cmd handler nosuch -- nosuch 1"));
    }

    [Fact]
    public void J28_TheTestSceneRunsItsI18nScreenGuiButtonsAndFpsCounter()
    {
        StartTestScene();
        var token = AccessTokenHolder.AccessToken;
        Game.Click(Foo + "LoginButton");
        // The login button must fetch a token different from the one the scene started with.
        Game.Until(() => AccessTokenHolder.AccessToken != token);
        // Each button is clicked on its own frame; the checks below read their logged output by
        // prefix.
        foreach (var label in new[] { "关卡-获取球尺寸", "玩家等级", "商店", "Show Ads", "I18n", "BeanUtils" }) Gui(label);
        Assert.True(Logged("missionId = "));
        Assert.True(Logged("\n\tlevel = -100"));
        Assert.True(Logged("\nGetShopItemDefById = "));
        Assert.True(Logged("[TEST] onAdRewared"));
        Assert.True(Logged("[i18n] en -- common_collect_ad -- Watch ad to collect"));
        Assert.True(Logged("[TEST] BeanUtilsMissionDef {[MissionDef Id= 66, GoalBallId= 88"));

        UnityRuntime.RunSeconds(3);
        Assert.Equal(120, Application.targetFrameRate);
        // The FPS label shows 60.0 although the target rate is 120.
        Assert.Contains(GUI.Drawn, d => d.kind == "label" && d.text.StartsWith("FPS: 60.0"));
    }

    [Fact]
    public void UnknownCodesShowTheCodeAndUnknownLocalesFallBackToSimplifiedChinese()
    {
        Game.StartSignedIn();
        var text = GameObject.FindGameObjectWithTag("CanvasUI").transform
            .Find("BoxFullLevelNowCoinUI/ScreenAdaption_FullLevelNowCoinUI_Center/NowCoinText").GetComponent<I18nedText>();
        // A code with no string in the locale is shown as the code itself.
        text.SetMessage("NoSuchCode");
        Assert.Equal("NoSuchCode", FullLevelText());

        Setting(SettingItemType.SettingLocale, Locale.ENGLISH);
        // French has no strings, so the locale falls back to simplified Chinese and "5" fills that
        // locale's pattern.
        Setting(SettingItemType.SettingLocale, Locale.FRENCH);
        text.SetMessage("TriangleUI_TriangleLevel", "5");
        Assert.Equal((Locale.SIMPLIFIED_CHINESE, "5元"), (Game.Model.GetLocale(), FullLevelText()));

        // A locale with no strings at all shows the codes.
        LocaleContextHolder.SetLocale(Locale.TRADITIONAL_CHINESE);
        // Set directly rather than through settings, so no fallback runs and the code is shown.
        text.SetMessage("TriangleUI_TriangleLevel", "5");
        Assert.Equal("TriangleUI_TriangleLevel", FullLevelText());
    }

    [Fact]
    public void ShellArgumentsAreConvertedToTheParameterTypeOrItsDefault()
    {
        Game.StartSignedIn();
        // The extra 9 is ignored, so this adds 5.
        Game.Type("coin 5 9");
        // With no argument the parameter's default is passed and the coins stay at 105.
        Game.Type("coin");
        // Dash tokens are dropped by the parser, so this is the same as no argument.
        Game.Type("coin -5");
        // "x" cannot be parsed as a number; the error is logged and the default used, so 100 + 5 =
        // 105 is the only change.
        Game.Type("coin x");
        Assert.Equal(105, Game.Model.GetCoin());
        Assert.True(Logged("[Shell] Parse Arg Error System.FormatException"));
        Assert.True(Logged("[Shell] Evaluate Coin changed:105."));

        Game.Type("def-mis 0");
        // The handler throws inside the reflected call, so the error arrives wrapped in
        // TargetInvocationException.
        Assert.True(Logged("[Shell] Invoke Error System.Reflection.TargetInvocationException"));
        Assert.True(Logged("[Shell] Evaluate cmd error "));
    }
}
