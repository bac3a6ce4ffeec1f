using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// J4-J9 and J22, the main game, from the program's start on player input: balls dropped by a touch on the board, landed and
// brought together by the physics stand-in. Then the rules these jobs rest on.
public class GameJobsTests
{
    private const string Menu = "CanvasUI/MenuUI/";
    private const string Up = Menu + "ScreenAdaption_Menu_Up/";
    private const string Bomb = Menu + "ScreenAdaption_Menu_DownRight/BombBtn";
    private const string Random = Menu + "ScreenAdaption_Menu_DownLeft/RandomBallBtn";
    private const string Over = "CanvasUI/OverUI/ScreenAdaption_OverUI_Center/Viewport/";
    private const string LevelUp = "CanvasUI/LevelUpUI/ScreenAdaption_LevelUpUI_Center/Viewport/";
    private const string Full = "CanvasUI/BoxFullLevelNowCoinUI/ScreenAdaption_FullLevelNowCoinUI_Center/";

    private static GameMediator Mediator { get { return GameObject.FindGameObjectWithTag("ScriptsController").GetComponent<GameMediator>(); } }

    private static BallDef Def(int power) { return GameDefManager.INSTANCE.GetBallDef(power); }

    // The fired balls' powers in the board's first columns (the first drop lies in the last, in the tests that make one).
    private static int[] Fired(int columns = 4)
    {
        return Game.Balls().Where(b => b.isFire && b.transform.position.x < Game.Column(columns) - 0.6f).Select(b => b.powerNum).OrderBy(p => p).ToArray();
    }

    private static float ExpBar() { return Game.Find(Up + "ExpProBar/ExpBarValue").GetComponent<Image>().fillAmount; }

    [Fact]
    public void MenuAndTopBarShowTheProgressAndFollowIt()
    {
        Game.Resume(m => { m.SetLevel(3); m.SetScore(120); m.SetHighestScore(1234); m.SetCurExp(75); m.SetCoin(250);
            m.SetPropBall_Bomb(1); m.SetPropBall_Fuse(0); }, "1", "2", "3", "4");
        Assert.Equal("3", Game.Text(Up + "LastLevel/LastLevelText"));
        Assert.Equal("4", Game.Text(Up + "NextLevel/NextLevelText"));
        Assert.Equal("120", Game.Text(Up + "CurScore/CurScoreText"));
        Assert.Equal("1.2K", Game.Text(Up + "BestScore/BestScoreText"));
        Assert.Equal(0.5f, ExpBar(), 3);
        Assert.Equal("250", Game.Text("CanvasUI/TopUI/ScreenAdaption_TopUI_RightUp/CoinCon/CoinConText"));
        Assert.NotNull(Game.Find(Menu + "ScreenAdaption_Menu_Center/Center/TipsHand"));
        Assert.Null(Game.Find(Bomb));

        // The first touch on the board turns the menu to its playing state; the ball dropped on its equal merges.
        int power = Game.Waiting.powerNum;
        Game.Drop(Game.Column(power - 1));
        Assert.Null(Game.Find(Menu + "ScreenAdaption_Menu_Center/Center/TipsHand"));
        Assert.Equal("X1", Game.Text(Bomb + "/BombBtnTipsBg/BombBtnTipsText"));
        Assert.NotNull(Game.Find(Random + "/RandomBallTipsAd"));
        Assert.Null(Game.Find(Random + "/RandomBallTipsBg"));
        Game.Land();
        Assert.Equal((120 + Def(power).RewardScore).ToString(), Game.Text(Up + "CurScore/CurScoreText"));
        Assert.Equal("1.2K", Game.Text(Up + "BestScore/BestScoreText"));
        Assert.Equal((75f + Def(power).RewardExp) / 150, ExpBar(), 3);
    }

    [Fact]
    public void AimingAndReleasingDropsABallThatMergesWithItsEqual()
    {
        Game.Resume(null, "1", "2", "3", "4");
        var ball = Game.Waiting;
        Assert.False(ball.isFire);
        int power = ball.powerNum;
        var partner = Game.Balls().Find(b => b != ball && b.powerNum == power);
        float top = ball.transform.position.y;

        Assert.Same(ball, Game.Drop(partner.transform.position.x));
        Assert.True(ball.isFire);
        UnityRuntime.RunFrames(5);
        Assert.True(ball.transform.position.y < top);
        Game.Land();
        Assert.True(ball == null);
        Assert.Equal(power + 1, partner.powerNum);
        Assert.Equal(Def(power).RewardScore, Game.Model.GetScore());
        Assert.Equal(Def(power).RewardExp, Game.Model.GetCurExp());
        Assert.Equal(Game.Model.GetScore(), Game.Model.GetHighestScore());
        Assert.Equal(Game.Model.GetScore().ToString(), Game.Text(Up + "BestScore/BestScoreText"));
        // The saved board, once the combo window closes 1.1 s after the merge: the four balls left, the merged one with its new power.
        UnityRuntime.RunSeconds(1f);
        var saved = Game.Model.GetCurBallsInfo().Split(';', System.StringSplitOptions.RemoveEmptyEntries);
        Assert.Equal(Fired(), saved.Select(s => int.Parse(s.Split(':')[3])).OrderBy(p => p).ToArray());
        Assert.Equal(4, saved.Length);
        Assert.False(Game.Waiting.isFire);
    }

    [Fact]
    public void ExpOverTheThresholdLevelsUpAndOpensTheLevelUpScreen()
    {
        int nativeAds = 0;
        Game.Resume(m => m.SetCurExp(49), "1", "2", "3", "4");
        StrangeIocUtils.GetContextDispatcher().AddListener("Ads_CommonEvent",
            e => { if (((AdsEvent)e.data).EventSource is EventSource s && s == EventSource.SuccNative) nativeAds++; });
        Game.Drop(Game.Column(Game.Waiting.powerNum - 1));
        Game.Land();

        Assert.Equal(2, Game.Model.GetLevel());
        Assert.Equal(0, Game.Model.GetCurExp());
        Assert.Equal(100, Game.Model.curLevelMaxExp);
        Assert.Equal("2", Game.Text(Up + "LastLevel/LastLevelText"));
        Assert.True(Game.Shown("LevelUpUI"));
        Assert.Equal("Lv.2", Game.Text(LevelUp + "LevelTipsText"));
        // Opened once, with one native ad over it.
        Assert.Equal(1, nativeAds);

        Game.Click(LevelUp + "closeBtn");
        Assert.False(Game.Shown("LevelUpUI"));
        Assert.True(Game.Shown("MenuUI"));
    }

    [Fact]
    public void MergingTheGoalBallAdvancesTheMission()
    {
        Game.Resume(m => m.SetPropBall_Fuse(1), "6", "1", "3");
        int first = Game.FirstDrop(3);
        var oldCanvas = Game.Find("ContextView/CanvasGame");
        var oldTarget = Game.Find("ContextView/CanvasGame/TargetBallCon/TargetBall");
        // The random ball takes the power of the 6 it lands on: they merge into mission 1's goal ball, 7.
        Game.DropRandomBall(0);
        Game.Until(() => Game.Model.GetMission() == 2);
        UnityRuntime.RunSeconds(0.5f);
        Assert.Equal(8, Game.Model.GetTargetPow());
        // The smallest balls go at once; the goal ball flies to the target.
        Assert.Equal(new[] { 3, 7 }, Fired(3));
        // The 1s that go score their reward: the board's, and the first drop if it was one.
        Assert.Equal(Def(6).RewardScore + Def(1).RewardScore * (first == 1 ? 2 : 1), Game.Model.GetScore());

        // The victory fall: a new level drops in with the board and a new target, then the next ball.
        Game.Until(() => oldCanvas == null && Mediator.isCanVictoryFall);
        Assert.Equal(new[] { 3 }, Fired(3));
        Assert.NotNull(Game.Waiting);
        var target = Game.Find("ContextView/CanvasGame/TargetBallCon/TargetBall");
        Assert.True(oldTarget == null);
        Assert.Same(Game.Find("ScriptsController").GetComponent<GameView>().ballSkins[7],
            target.transform.Find("Ball_CorrectUvs_0").GetComponent<MeshRenderer>().materials[1].mainTexture);
        Assert.Equal(1, Game.Model.GetKeyBoxLevelNumCount());
    }

    [Fact]
    public void AFullBoardEndsTheGameThenContinueByAdOrRestart()
    {
        // Three columns that reach the check points at the top; a ball landing on one ends the game.
        Game.Resume(null, "6 5 6 5 6", "5 6 5 6 5", "", "6 5 6 5 6");
        var full = Fired();
        int power = Game.Drop(Game.Column(0)).powerNum;
        Game.Land();
        Assert.True(Game.Shown("OverUI"));
        Assert.NotNull(Game.Find(Over + "OverUI"));
        Assert.Null(Game.Find(Over + "SureUI"));
        Assert.Equal("0", Game.Text(Over + "OverUI/UpCon/Numtext"));
        Assert.Equal("20", Game.Text(Over + "OverUI/UpCon/huodeTxt"));

        // Continue by ad: the balls no bigger than the mission's largest new ball go, one by one.
        Game.Click(Over + "OverUI/Btn");
        Assert.False(Game.Shown("OverUI"));
        UnityRuntime.RunSeconds(2f);
        Assert.Equal(full, Fired());
        Assert.Equal(Def(power).RewardScore, Game.Model.GetScore());

        // Restart from the menu: confirm, then restart.
        Game.Click(Menu + "ScreenAdaption_Menu_RightUp/RestartButton");
        Assert.NotNull(Game.Find(Over + "SureUI"));
        Game.Click(Over + "SureUI/SureBtn");
        Game.Click(Over + "OverUI/restBtn");
        Assert.False(Game.Shown("OverUI"));
        Assert.Empty(Fired());
        Assert.False(Game.Waiting.isFire);
        Assert.Equal(0, Game.Model.GetScore());
        Assert.Equal("0", Game.Text(Up + "CurScore/CurScoreText"));
        Assert.Equal("", Game.Model.GetCurBallsInfo());
        Assert.Equal(1, Game.Model.GetMission());

        // Opened from the menu's score text, which hides the menu; closing it brings the menu back.
        Game.Click(Menu + "ScreenAdaption_Menu_Center/Center/ShowOverUIText");
        Assert.False(Game.Shown("MenuUI"));
        Game.Click("CanvasUI/OverUI/ScreenAdaption_OverUI_RightUp/CloseBtn");
        Assert.True(Game.Shown("MenuUI"));
    }

    [Fact]
    public void PropButtonsSpawnTheBuffBallAndAdsRefillThemAtZero()
    {
        Game.Resume(m => { m.SetPropBall_Bomb(1); m.SetPropBall_Fuse(1); }, "3", "5");
        Game.FirstDrop(3);

        // The bomb clears itself on the ball it lands on.
        Game.Click(Bomb);
        var bomb = Game.Drop(Game.Column(0));
        Assert.Equal(BuffTypeEnum.weightBuffType, bomb.buffType);
        Assert.Equal(0, Game.Model.GetPropBall_Bomb());
        Assert.NotNull(Game.Find(Bomb + "/BombBtnTipsAd"));
        Game.Land();
        Assert.True(bomb == null);
        Assert.Equal(new[] { 3, 5 }, Fired(3));

        // The random ball takes the power of the ball it lands on, and they merge.
        var random = Game.DropRandomBall(1);
        Assert.Equal(BuffTypeEnum.randomBuffType, random.buffType);
        Assert.Equal(0, Game.Model.GetPropBall_Fuse());
        Game.Land();
        Assert.Equal(new[] { 3, 6 }, Fired(3));
        Assert.Equal(Def(5).RewardScore, Game.Model.GetScore());

        Game.Click(Bomb);
        Game.Click(Random);
        Assert.Equal("X2", Game.Text(Bomb + "/BombBtnTipsBg/BombBtnTipsText"));
        Assert.Equal("X2", Game.Text(Random + "/RandomBallTipsBg/RandomBallTipsText"));
        Assert.Equal(BuffTypeEnum.noBuff, Game.Waiting.buffType);
    }

    [Fact]
    public void FullLevelScreenShowsItsRewardAndATipsToast()
    {
        Game.StartSignedIn();
        Game.Click(Menu + "ScreenAdaption_Menu_LeftUPFull/FullLevelIconBtn");
        Assert.True(Game.Shown("BoxFullLevelNowCoinUI"));
        Assert.Equal("1000元", Game.Text(Full + "NowCoinText"));

        // The toast shows its text as it rises, and goes when its 1.2 s tween ends.
        Game.Click(Full + "GetBtn");
        var tips = Game.Find("CanvasUI/TipsUI/ScreenAdaption_TipsUI_Center/TipsCon").transform;
        Assert.Equal(1, tips.childCount);
        Assert.Equal("还未达到满级", tips.GetChild(0).GetComponent<Text>().text);
        UnityRuntime.RunSeconds(1.2f);
        Assert.Equal(0, tips.childCount);

        Game.Click(Full + "GoOnBtn");
        Assert.False(Game.Shown("BoxFullLevelNowCoinUI"));
    }

    [Fact]
    public void AMergeMakesTheNextPowerScoresTheSmallerOnesRewardAndChainsToANearEqual()
    {
        // A random ball dropped on a 3 that lies on a 4: the new 4 lies within 1.2 of the other.
        Game.Resume(m => { m.SetHighestScore(1000); m.SetPropBall_Fuse(1); }, "4 3");
        Game.FirstDrop(3);
        Game.DropRandomBall(0);
        Game.Land();
        Assert.Equal(new[] { 5 }, Fired(3));
        Assert.Equal(Def(3).RewardScore + Def(4).RewardScore, Game.Model.GetScore());
        Assert.Equal(Def(3).RewardExp + Def(4).RewardExp, Game.Model.GetCurExp());
        Assert.Equal(1000, Game.Model.GetHighestScore());
    }

    [Fact]
    public void LevelsUpOnlyPastTheThresholdAndPastTheLastLevelUsesLevelOnes()
    {
        Game.Resume(m => m.SetLevel(5));
        Mediator.UpdateCurExp(300);
        Assert.Equal(5, Game.Model.GetLevel());
        Assert.Equal(300, Game.Model.GetCurExp());
        Mediator.UpdateCurExp(1);
        Assert.Equal(6, Game.Model.GetLevel());
        Assert.Equal(0, Game.Model.GetCurExp());
        Assert.Equal(GameDefManager.INSTANCE.GetPlayerLevelDef(1).LevelUpExp, Game.Model.curLevelMaxExp);
    }

    [Fact]
    public void TheLastMissionsGoalWrapsToMissionOneAndResetsScoreAndExp()
    {
        Game.Resume(m => { m.SetMission(3); m.SetScore(500); m.SetCurExp(20); m.SetPropBall_Fuse(1); }, "8", "5");
        Game.FirstDrop(3);
        Game.DropRandomBall(0);
        Game.Until(() => Game.Model.GetMission() == 1);
        Assert.Equal(7, Game.Model.GetTargetPow());
        Game.Until(() => Mediator.isCanVictoryFall);
        Assert.Equal(0, Game.Model.GetScore());
        Assert.Equal(0, Game.Model.GetCurExp());
        Assert.Equal("0", Game.Text(Up + "CurScore/CurScoreText"));
        Assert.DoesNotContain(5, Fired(3));
    }

    [Fact]
    public void TheAimIsHeldInsideTheWallsAndALandedBallIsSavedAndFollowed()
    {
        Game.Resume(null);
        var ball = Game.Drop(5f);
        Assert.Equal(1.9f, ball.transform.position.x, 3);
        Game.Land();
        Assert.Equal(new[] { ball.powerNum }, Fired());
        var saved = Game.Model.GetCurBallsInfo().Split(':');
        Assert.Equal(ball.powerNum.ToString(), saved[3]);
        Assert.Equal(190f, float.Parse(saved[4]), 2);
        Assert.False(Game.Waiting.isFire);
    }

    [Fact]
    public void APropIsSpentOnceWhenItsBallDrops()
    {
        Game.Resume(m => m.SetPropBall_Bomb(2));
        Game.FirstDrop(0);
        Game.Click(Bomb);
        Game.Click(Bomb);
        Assert.Single(Game.Balls(), b => b.buffType == BuffTypeEnum.weightBuffType);
        Assert.Equal(2, Game.Model.GetPropBall_Bomb());
        var bomb = Game.Drop(0);
        Game.Drop(0);
        Assert.True(bomb.isFire);
        Assert.Equal(1, Game.Model.GetPropBall_Bomb());
        Assert.Equal("X1", Game.Text(Bomb + "/BombBtnTipsBg/BombBtnTipsText"));
        Assert.Equal(3, Game.Model.GetPropBall_Fuse());
    }
}
