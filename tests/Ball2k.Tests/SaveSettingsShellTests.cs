using System;
using System.Collections.Generic;
using System.Linq;
using strange.extensions.dispatcher.eventdispatcher.api;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// J23 save/restore, J24 settings, J25 i18n, J26 reports, J27 GM commands, J28 developer screens; then their rules.
public class SaveSettingsShellTests : IDisposable
{
    private const string CoinText = "CanvasUI/TopUI/ScreenAdaption_TopUI_RightUp/CoinCon/CoinConText";
    private const string FullLevel = "CanvasUI/BoxFullLevelNowCoinUI";
    private const string Foo = "ContextView/I18nFoo/";
    private readonly List<string> log = new List<string>();

    public SaveSettingsShellTests() { Application.logMessageReceivedThreaded += Log; }

    public void Dispose()
    {
        Application.logMessageReceivedThreaded -= Log;
        LocaleContextHolder.SetLocale(Locale.SIMPLIFIED_CHINESE);
    }

    private void Log(string text, string stackTrace, LogType type) { lock (log) log.Add(text); }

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
        StrangeIocUtils.GetInstance<IEventDispatcher>(Ball2kContextKeys.MESSAGE_DISPATCHER).AddListener("system_client_report",
            (IEvent evt) => { var r = (ScSystemClientReport)evt.data; reports.Add(string.Join(" ", r.key, r.value, r.value2, r.value3).Trim()); });
        return reports;
    }

    private static void StartTestScene()
    {
        Game.Start(true, Scene.BuildTest);
        Game.Until(() => AccessTokenHolder.AccessToken != null);
    }

    private static void Setting(SettingItemType item, object value)
    {
        StrangeIocUtils.GetContextDispatcher().Dispatch("Setting_SetItemValueReq", new object[] { item, value });
    }

    [Fact]
    public void J23_ProgressIsRestoredWhenTheProgramStartsAgain()
    {
        Game.StartSignedIn();
        Game.Type("coin 50");
        // A dropped ball lands: the board is saved.
        var dropped = Game.Drop(0);
        Game.Land();
        var (power, at) = (dropped.powerNum, dropped.transform.position);
        // A skin bought and chosen, as the shop does it.
        var skin = Game.Model.skinData.buyBallSkinArr[1];
        skin.ifUnlock = true;
        Game.Model.SetChoiceBallSkin(skin.ID);
        Game.Model.SaveSkinData();

        Game.StartSignedIn(fresh: false);
        Assert.Equal("150", Game.Text(CoinText));
        Assert.True(Game.Model.skinData.buyBallSkinArr[1].ifUnlock);
        Assert.Equal(skin.SkinDef.Image, Game.Model.curBallSkinName);
        // The ball is back where it lay, at rest once it wakes.
        var restored = Game.Balls().Single(b => b.isFire);
        Game.Land();
        Assert.Equal(power, restored.powerNum);
        Assert.Equal(at.x, restored.transform.position.x, 3);
        Assert.Equal(at.y, restored.transform.position.y, 3);
    }

    [Fact]
    public void J24_SettingsReachTheManagerAreStoredAndTheLocaleReTextsTheScreens()
    {
        Game.StartSignedIn();
        object values = null;
        StrangeIocUtils.GetContextDispatcher().AddListener("Setting_ItemValues", (IEvent evt) => values = evt.data);
        Setting(SettingItemType.SettingLocale, Locale.ENGLISH);
        Setting(SettingItemType.SoundMusic, 0.25);
        Setting(SettingItemType.SoundEffect, 0.75);
        Assert.Equal("1000 yuan", FullLevelText());
        StrangeIocUtils.GetContextDispatcher().Dispatch("Setting_GetItemValues");
        var items = Assert.IsType<Dictionary<SettingItemType, object>>(values);
        Assert.Equal(new object[] { Locale.ENGLISH, 0.25, 0.75 },
            new[] { items[SettingItemType.SettingLocale], items[SettingItemType.SoundMusic], items[SettingItemType.SoundEffect] });

        Game.StartSignedIn(fresh: false);
        Assert.Equal((Locale.ENGLISH, 0.25, 0.75), (Game.Model.GetLocale(), Game.Model.GetSoundMusicVolume(), Game.Model.GetSoundEffectVolume()));
        Assert.Equal("1000 yuan", FullLevelText());
    }

    [Fact]
    public void J25_TextsComeFromTheStringsTableInTheCurrentLocale()
    {
        Game.StartSignedIn();
        Game.Click("CanvasUI/MenuUI/ScreenAdaption_Menu_LeftUPFull/FullLevelIconBtn");
        Assert.True(Game.Shown("BoxFullLevelNowCoinUI"));
        Assert.Equal("1000元", Game.Text(FullLevel + "/ScreenAdaption_FullLevelNowCoinUI_Center/NowCoinText"));
    }

    [Fact]
    public void J26_LevelMissionAndAdEventsAreReportedToTheServer()
    {
        Game.StartSignedIn();
        var reports = Reports();
        Game.Type("levelup 1");
        Game.Model.AddMission();
        ToponAdManager.Instance.ShowInterstitialAd(EventSource.CreatBallAD);
        Game.Until(() => reports.Count == 3);
        Assert.Equal(new[] { "PlayerLevel 2", "PlayerMission 2", "AdsDetail CreatBallAD InterstitialAd Shown" }, reports);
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
        Assert.Equal((7, 105, 4, 2), (model.GetGem(), model.GetCoin(), model.GetMission(), model.GetLevel()));
        Assert.Contains("\"Gem\":7", PlayerPrefs.GetString("BASE_INFO"));
        model.SetCurBallsInfo("0:305:0:3:0:0:0:;");
        Game.Type("clearball 1");
        Assert.Equal("", model.GetCurBallsInfo());
        Game.Type("def-mis 2");
        Assert.True(Logged("[Shell] Evaluate Mission 2 ---- " + Game.Get<GameDefManager>().GetMissionDef(2)));
        Game.Type("def-opt 3");
        Assert.True(Logged("[Shell] Evaluate GameOptions 3 ---- GameOptions."));
        Game.Type("ads 1");
        Game.Until(() => reports.Count == 7);
        Assert.Equal(6, reports.Count(r => r.StartsWith("AdsDetail ")));
        Game.Type("reset 1");
        Assert.Equal((Game.Get<GameOptions>().FirstGem, 1, 100.0), (model.GetGem(), model.GetLevel(), model.GetCurExp()));
        Assert.Equal("null", PlayerPrefs.GetString("BUY_SKIN_DATA"));
        Game.Type("nosuch 1");
        Assert.True(Logged("[Shell] Not found cmd handler nosuch -- nosuch 1"));
    }

    [Fact]
    public void J28_TheTestSceneRunsItsI18nScreenGuiButtonsAndFpsCounter()
    {
        StartTestScene();
        Assert.Equal(new[] { "氧气", "秒", "开始" }, new[] { Game.Text(Foo + "ExampleText"), Game.Text(Foo + "ExampleButton"), Game.Text(Foo + "Text2") });
        GUI.QueueClick("设置-local-en");
        UnityRuntime.RunFrames(1);
        Assert.Equal(new[] { "Oxygen", "s", "Start" }, new[] { Game.Text(Foo + "ExampleText"), Game.Text(Foo + "ExampleButton"), Game.Text(Foo + "Text2") });
        Assert.Equal(Locale.ENGLISH, Game.Model.GetLocale());

        var token = AccessTokenHolder.AccessToken;
        Game.Click(Foo + "LoginButton");
        Game.Until(() => AccessTokenHolder.AccessToken != token);
        foreach (var label in new[] { "关卡-获取球尺寸", "玩家等级", "商店", "Show Ads", "I18n", "BeanUtils" })
        {
            GUI.QueueClick(label);
            UnityRuntime.RunFrames(1);
        }
        Assert.True(Logged("missionId = "));
        Assert.True(Logged("\n\tlevel = -100"));
        Assert.True(Logged("\nGetShopItemDefById = "));
        Assert.True(Logged("[TEST] onAdRewared"));
        Assert.True(Logged("[i18n] en -- common_collect_ad -- Watch ad to collect"));
        Assert.True(Logged("[TEST] BeanUtilsMissionDef {[MissionDef Id= 66, GoalBallId= 88"));

        UnityRuntime.RunSeconds(3);
        Assert.Equal(120, Application.targetFrameRate);
        Assert.Equal(60f, (float)typeof(FPSManager).GetField("m_FPS", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
            .GetValue(Game.Find("ContextView").GetComponent<FPSManager>()), 1);
    }

    [Fact]
    public void SavedRecordReadsBackTheSameOnTheNextStart()
    {
        Game.StartSignedIn();
        var model = Game.Model;
        model.SetKeyBoxList(4, new KeyBoxItem { state = 1, iconName = "CoinIcon1", iconPath = "Sprite/CoinIcon1", num = 50 });
        model.SetGem(3);
        model.SetHighestScore(900);
        model.SetScore(40);
        model.SetCurExp(12.5);
        model.SetIsVibrate(false);
        model.SetTurnGiftBoxYetTimes(1);
        model.SetTurnYetTimes(2);
        model.SetTurnLastFreeTurnTime(1700000000);
        model.SetPropBall_Bomb(5);
        model.SetPropBall_Fuse(6);
        model.SetKeyBoxLevelNumCounte(2);
        model.SetKeyBoxKeyNum(3);
        model.SetLocale(Locale.ENGLISH);
        model.SetSoundEffectVolume(0.125);
        var saved = PlayerPrefs.GetString("BASE_INFO");

        Game.StartSignedIn(fresh: false);
        Assert.Equal(saved, LitJson.JsonMapper.ToJson(Game.Model.baseInfo));
        Assert.Equal(saved, PlayerPrefs.GetString("BASE_INFO"));
    }

    [Fact]
    public void ANewLocalDayResetsTheDailyTurntableCountAndTheSameDayKeepsIt()
    {
        Game.StartSignedIn();
        Game.Model.SetTurnYetTimes(2);
        Game.Model.SetLastLoginDate(Util.SpecificDateNum() - 1);

        Game.StartSignedIn(fresh: false);
        Assert.Equal((0, Util.SpecificDateNum()), (Game.Model.GetTurnYetTimes(), Game.Model.GetLastLoginDate()));
        Assert.Contains("\"TurnYetTimes\":0,", PlayerPrefs.GetString("BASE_INFO"));
        Game.Model.SetTurnYetTimes(2);

        Game.StartSignedIn(fresh: false);
        Assert.Equal(2, Game.Model.GetTurnYetTimes());
    }

    [Fact]
    public void UnknownCodesShowTheCodeAndUnknownLocalesFallBackToSimplifiedChinese()
    {
        Game.StartSignedIn();
        var text = GameObject.FindGameObjectWithTag("CanvasUI").transform
            .Find("BoxFullLevelNowCoinUI/ScreenAdaption_FullLevelNowCoinUI_Center/NowCoinText").GetComponent<I18nedText>();
        text.SetMessage("NoSuchCode");
        Assert.Equal("NoSuchCode", FullLevelText());

        Setting(SettingItemType.SettingLocale, Locale.ENGLISH);
        Setting(SettingItemType.SettingLocale, Locale.FRENCH);
        text.SetMessage("TriangleUI_TriangleLevel", "5");
        Assert.Equal((Locale.SIMPLIFIED_CHINESE, "5元"), (Game.Model.GetLocale(), FullLevelText()));

        // A locale with no strings at all shows the codes.
        LocaleContextHolder.SetLocale(Locale.TRADITIONAL_CHINESE);
        text.SetMessage("TriangleUI_TriangleLevel", "5");
        Assert.Equal("TriangleUI_TriangleLevel", FullLevelText());
    }

    [Fact]
    public void ShellArgumentsAreConvertedToTheParameterTypeOrItsDefault()
    {
        Game.StartSignedIn();
        Game.Type("coin 5 9");
        Game.Type("coin");
        Game.Type("coin -5");
        Game.Type("coin x");
        Assert.Equal(105, Game.Model.GetCoin());
        Assert.True(Logged("[Shell] Parse Arg Error System.FormatException"));
        Assert.True(Logged("[Shell] Evaluate Coin changed:105."));

        Game.Type("def-mis 0");
        Assert.True(Logged("[Shell] Invoke Error System.Reflection.TargetInvocationException"));
        Assert.True(Logged("[Shell] Evaluate cmd error "));
    }
}
