using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// J16 buy a skin, J17 choose a skin, J18 shop coins by ad, J19 turntable, J20 its gift box, J21 key box: the player's taps
// from the menu, then the rules behind them. Draws are random: tests assert what holds for any draw, or give one row all weight.
public class ShopTurnKeyBoxTests
{
    private const string Shop = "CanvasUI/ShopUI/ScreenAdaption_ShopUI_Down/";
    private const string Buy = Shop + "LeftShowNowCoin";
    private const string Turn = "CanvasUI/TurnUI/ScreenAdaption_TurnUI_Center/TurnLightBg/";
    private const string Gift = Turn + "ReceiveBtn/TurnBtnBg";
    private const string KeyBox = "CanvasUI/KeyBoxUI/ScreenAdaption_OverUI_Center/";

    [Fact]
    public void BuyingUnlocksARandomLockedSkinOfTheOpenTabAtItsPrice()
    {
        Game.Start();
        Game.Click("CanvasUI/MenuUI/ScreenAdaption_Menu_LeftUp/ShopBtn");
        Assert.Equal("100", Game.Text(Buy + "/ShowNowCoinText"));

        Game.Click(Buy);
        // The highlight hops between the two locked balls, then input comes back.
        Game.Until(() => Game.Find("CanvasUI/ShopUI/ScreenAdaption_ShopUI_LeftUp/CloseShopBtn").GetComponent<Button>().enabled);
        var bought = Game.Model.skinData.buyBallSkinArr.Where(s => s.ID != 1001 && s.ifUnlock).Select(s => s.ID).ToArray();
        Assert.Single(bought);
        Assert.Equal(0, Game.Model.GetCoin());
        Assert.Equal(bought[0], Game.Model.GetChoiceBallSkin());

        // 0 coins: a background (150) cannot be bought; the buy button takes no tap.
        Game.Click(Shop + "BgSkinBtn");
        Assert.Equal("150", Game.Text(Buy + "/ShowNowCoinText"));
        Assert.False(Scene.Click(Buy));
        Assert.Single(Game.Model.skinData.buyBgSkinArr, s => s.ifUnlock);

        // Saved: the next start has it unlocked and chosen.
        Game.Start(false);
        Assert.Equal(new[] { 1001, bought[0] }, Game.Model.skinData.buyBallSkinArr.Where(s => s.ifUnlock).Select(s => s.ID));
        Assert.Equal(bought[0], Game.Model.GetChoiceBallSkin());
    }

    [Fact]
    public void ChoosingAnOwnedSkinAppliesItToTheGameAndSavesTheChoice()
    {
        // A player who owns the second ball and background skins.
        Game.Start();
        Game.Model.skinData.buyBallSkinArr.Single(s => s.ID == 1002).ifUnlock = true;
        Game.Model.skinData.buyBgSkinArr.Single(s => s.ID == 2002).ifUnlock = true;
        Game.Model.SaveSkinData();
        Game.Start(false);
        AssertWorn("Ball_CorrectUvs", "BgSkin1");

        Game.Click("CanvasUI/MenuUI/ScreenAdaption_Menu_LeftUp/ShopBtn");
        // The items are made in shopItems' order: 1001, 1002, 1003 and 2001, 2002, 2003.
        Game.Click(Shop + "BallsScroll/Scroll View/Viewport/Content/#1");
        Game.Click(Shop + "BgSkinBtn");
        Game.Click(Shop + "BackgroundScroll/Scroll View/Viewport/Content/#1");
        Assert.Equal(1002, Game.Model.GetChoiceBallSkin());
        Assert.Equal(2002, Game.Model.GetChoiceBgSkin());
        AssertWorn("XYX_tangguo_beike", "BgSkin2");

        Game.Start(false);
        AssertWorn("XYX_tangguo_beike", "BgSkin2");
    }

    [Fact]
    public void SevenSkinsMakeAListAsTallAsItsThreeRows()
    {
        // A player whose saved lists hold seven ball and seven background skins: three rows of 190, 10 apart.
        Game.Start();
        var defs = Game.Get<GameDefManager>();
        for (int i = 0; i < 4; i++)
        {
            Game.Model.skinData.InitBallData(defs.GetShopItemDefById(1002));
            Game.Model.skinData.InitBgData(defs.GetShopItemDefById(2002));
        }
        Game.Model.SaveSkinData();
        Game.Start(false);
        Game.Click("CanvasUI/MenuUI/ScreenAdaption_Menu_LeftUp/ShopBtn");
        Assert.Equal(590f, Game.Find(Shop + "BallsScroll/Scroll View/Viewport/Content").GetComponent<RectTransform>().sizeDelta.y);
        Game.Click(Shop + "BgSkinBtn");
        Assert.Equal(590f, Game.Find(Shop + "BackgroundScroll/Scroll View/Viewport/Content").GetComponent<RectTransform>().sizeDelta.y);
    }

    [Fact]
    public void TheShopAdButtonAddsTheOptionsCoins()
    {
        // A player with 60 coins, too few for the first ball skin (100).
        Game.Start();
        Game.Model.SetCoin(60);
        Game.Start(false);
        var ads = Game.RewardedAds();
        Game.Click("CanvasUI/MenuUI/ScreenAdaption_Menu_LeftUp/ShopBtn");
        Assert.Equal("+50", Game.Text(Shop + "RightShowNowCoin/ShowNowCoinText"));
        Assert.False(Scene.Click(Buy));

        Game.Click(Shop + "RightShowNowCoin");
        Assert.Equal(new object[] { EventSource.GetShopAdBtnCoin }, ads);
        Assert.Equal(110, Game.Model.GetCoin());
        Assert.Equal("110", Game.Text("CanvasUI/TopUI/ScreenAdaption_TopUI_RightUp/CoinCon/CoinConText"));
        // The open tab is refreshed with the new total: the skin can be bought now.
        Assert.True(Game.Find(Buy).GetComponent<Button>().enabled);
    }

    [Fact]
    public void TheTurntableSpinsFreeThenAfterAnAdAndGrantsTheDrawnReward()
    {
        Game.Start();
        var ads = Game.RewardedAds();
        OpenTurntable();
        Assert.True(FreeSpin());

        Spin();
        Assert.Empty(ads);
        Assert.InRange(Game.Model.GetTurnLastFreeTurnTime(), (int)Util.GetTimeStamp() - 60, (int)Util.GetTimeStamp());
        // The next free spin is Turn_FreeMin (5) minutes away: this one takes an ad.
        Assert.False(FreeSpin());
        Spin();
        Assert.Equal(new object[] { EventSource.TurningDraw }, ads);
        Assert.Equal(2, Game.Model.GetTurnYetTimes());
        Assert.Equal(2, Game.Model.GetTurnGiftBoxYetTimes());
    }

    [Fact]
    public void TheGiftBoxOpensAfterEnoughSpinsAndGrantsItsReward()
    {
        // Four of the Turn_GiftBoxMaxTimes (5) spins are done.
        Game.Start();
        Game.Model.SetTurnGiftBoxYetTimes(4);
        Game.Start(false);
        OpenTurntable();
        Assert.False(Scene.Click(Gift));

        Spin();
        int coins = Game.Model.GetCoin();
        Game.Click(Gift);
        // Turn_GiftBoxType 3 (coins) x Turn_GiftBoxNum 100.
        Assert.Equal(coins + 100, Game.Model.GetCoin());
        Assert.Equal(0, Game.Model.GetTurnGiftBoxYetTimes());
        Assert.False(Scene.Click(Gift));
    }

    [Fact]
    public void KeysFromMissionGoalsOpenTheKeyBoxWhereBoxesSpendKeysForRewards()
    {
        // One key, and two balls of power 6: mission 1's goal is 7, mission 2's is 8.
        StartWith(1, "6", "6");
        var icon = Game.Find("CanvasUI/MenuUI/ScreenAdaption_Menu_Down").transform.Find("KeyBoxKey").gameObject;
        Merge(0);
        Assert.Equal(2, Game.Model.GetKeyBoxKeyNum());
        // The key flew in with the goal; a new one shows for the next goal.
        Assert.True(icon.activeSelf);
        Assert.False(Game.Shown("KeyBoxUI"));

        Merge(1);
        Merge(1);
        Assert.Equal(3, Game.Model.GetKeyBoxKeyNum());
        Assert.True(Game.Shown("KeyBoxUI"));

        var ads = Game.RewardedAds();
        var row = GameDefManager.INSTANCE.GetKeyBoxDefs().Single(r => r.minCount == 1);
        for (int i = 0; i < 3; i++)
        {
            var (type, number) = OpenBox(i * 4);
            Assert.Contains((type, number), new[] { (row.type1, row.number1), (row.type2, row.number2), (row.type3, row.number3) });
            Assert.Equal(2 - i, Game.Model.GetKeyBoxKeyNum());
        }
        Assert.False(Visible(KeyBox + "BtnCon/ChoiceCon"));
        Game.Click(KeyBox + "BtnCon/AdCon/AdBtn");
        Assert.Equal(new object[] { EventSource.GetKeyBoxKey }, ads);
        Assert.Equal(3, Game.Model.GetKeyBoxKeyNum());
        Assert.True(Visible(KeyBox + "BtnCon/ChoiceCon"));
    }

    [Fact]
    public void EachSkinBoughtCostsThePriceOfItsBuyCountUntilNoneIsLocked()
    {
        Game.Start();
        Game.Type("coin 400");
        Game.Click("CanvasUI/MenuUI/ScreenAdaption_Menu_LeftUp/ShopBtn");
        Game.Click(Shop + "BgSkinBtn");
        foreach (var (price, coins) in new[] { (150, 350), (300, 50) })
        {
            Assert.Equal(price.ToString(), Game.Text(Buy + "/ShowNowCoinText"));
            Game.Click(Buy);
            Game.Until(() => Game.Find("CanvasUI/ShopUI/ScreenAdaption_ShopUI_LeftUp/CloseShopBtn").GetComponent<Button>().enabled);
            Assert.Equal(coins, Game.Model.GetCoin());
        }
        Assert.All(Game.Model.skinData.buyBgSkinArr, s => Assert.True(s.ifUnlock));
        // No price row for a third buy: the buy button is hidden.
        Assert.False(Visible(Buy));
    }

    [Fact]
    public void TheTurntableDrawsByWeightAndDrawsAgainOnTypeFour()
    {
        // Only row 5 (2 bombs) and row 6 (type 4) can be drawn.
        var rows = Enumerable.Range(1, 6).Select(GameDefManager.INSTANCE.GetTurnItemValueById).ToArray();
        var weights = rows.Select(r => r.Weight).ToArray();
        try
        {
            for (int i = 0; i < 6; i++) rows[i].Weight = i < 4 ? 0 : 50;
            Game.Start();
            OpenTurntable();
            for (int spin = 1; spin <= 3; spin++)
            {
                Assert.Equal(5, Spin());
                Assert.Equal(3 + 2 * spin, Game.Model.GetPropBall_Bomb());
            }
        }
        finally
        {
            for (int i = 0; i < 6; i++) rows[i].Weight = weights[i];
        }
    }

    [Fact]
    public void TheDailySpinLimitEndsTheDayAndANewDayResetsIt()
    {
        // Nine of the Turn_DailyTimes (10) spins are done today: one is left.
        Game.Start();
        Game.Model.SetTurnYetTimes(9);
        Game.Start(false);
        OpenTurntable();
        Spin();
        Assert.False(Scene.Click(Turn + "TurnBtn"));
        Assert.True(Visible(Turn + "TimesExplainText"));

        // The same count saved yesterday: the first start of today resets it.
        var yesterday = DateTime.Now.AddDays(-1);
        Game.Model.SetLastLoginDate(yesterday.Year * 10000 + yesterday.Month * 100 + yesterday.Day);
        Game.Start(false);
        Assert.Equal(0, Game.Model.GetTurnYetTimes());
        OpenTurntable();
        Assert.False(Visible(Turn + "TimesExplainText"));
        Spin();
    }

    [Fact]
    public void BoxRewardsFollowTheOpeningCountAndKeysRunOutToTwoAdsAShowing()
    {
        // Every row's second reward (colour balls: 1, 2, 3 for openings 1-3, 4-6, 7-9) always wins.
        var rows = GameDefManager.INSTANCE.GetKeyBoxDefs().ToArray();
        var weights = rows.Select(r => (r.weight1, r.weight2)).ToArray();
        try
        {
            foreach (var r in rows) (r.weight1, r.weight2) = (0, 100);
            StartWith(2, "6");
            Merge(0);
            Assert.True(Game.Shown("KeyBoxUI"));
            int fuse = Game.Model.GetPropBall_Fuse();
            for (int box = 0; box < 9; box++)
            {
                if (box > 0 && box % 3 == 0)
                {
                    Assert.Equal(0, Game.Model.GetKeyBoxKeyNum());
                    Game.Click(KeyBox + "BtnCon/AdCon/AdBtn");
                }
                Assert.Equal((1, box / 3 + 1), OpenBox(box));
                int keys = 2 - box % 3;
                Assert.Equal(keys, Game.Model.GetKeyBoxKeyNum());
                // Keys left: the three key slots show them full first; none left: the ad (or, at the end, the exit) instead.
                Assert.Equal(keys > 0, Visible(KeyBox + "BtnCon/ChoiceCon"));
                if (keys > 0)
                {
                    var slots = Game.Find(KeyBox + "BtnCon/ChoiceCon/KeyListCon").transform;
                    Assert.Equal(Enumerable.Range(0, 3).Select(k => k < keys ? "KeyBoxUI_7" : "KeyBoxUI_8"),
                        Enumerable.Range(0, 3).Select(k => slots.GetChild(k).GetComponent<Image>().sprite.name));
                }
                fuse += box / 3 + 1;
                Assert.Equal(fuse, Game.Model.GetPropBall_Fuse());
            }
            // All nine open: only the exit is left.
            Assert.False(Visible(KeyBox + "BtnCon/AdCon"));
            Game.Click(KeyBox + "BtnCon/ExitCon/ExitBtn");
            Assert.False(Game.Shown("KeyBoxUI"));
        }
        finally
        {
            for (int i = 0; i < rows.Length; i++) (rows[i].weight1, rows[i].weight2) = weights[i];
        }
    }

    // The ball skin on the board's balls and the background skin on CanvasBg.
    private static void AssertWorn(string ballImage, string bgImage)
    {
        Assert.NotEmpty(Game.Balls());
        Assert.All(Game.Balls(), ball => Assert.Equal(ballImage, ball.GetComponent<MeshFilter>().mesh.name));
        Assert.Equal(bgImage + "_LeftBgImage",
            GameObject.FindGameObjectWithTag("CanvasBg").transform.Find("BgImage/LeftBgImage").GetComponent<Image>().sprite.name);
    }

    private static void OpenTurntable()
    {
        Game.Click("CanvasUI/MenuUI/ScreenAdaption_Menu_DownRight/TurnBtn");
    }

    private static bool FreeSpin()
    {
        return Visible(Turn + "TurnBtn/TurnBtnFreeText");
    }

    // Spins and checks the reward against the row the wheel stopped at (row i is drawn at (i - 1) x 60 degrees); returns the row.
    private static int Spin()
    {
        var model = Game.Model;
        int spins = model.GetTurnYetTimes(), fuse = model.GetPropBall_Fuse(), bomb = model.GetPropBall_Bomb(), coin = model.GetCoin();
        Game.Click(Turn + "TurnBtn");
        Game.Until(() => model.GetTurnYetTimes() == spins + 1);
        int id = (int)Math.Round(Game.Find(Turn + "Turn").transform.localEulerAngles.z / 60f) % 6 + 1;
        var row = GameDefManager.INSTANCE.GetTurnItemValueById(id);
        Assert.NotEqual(4, row.Type);
        int won = (int)row.Number;
        Assert.Equal((row.Type == 1 ? won : 0, row.Type == 2 ? won : 0, row.Type == 3 ? won : 0),
            (model.GetPropBall_Fuse() - fuse, model.GetPropBall_Bomb() - bomb, model.GetCoin() - coin));
        return id;
    }

    // A start with saved keys, random balls and a board, then a first drop in the last column.
    private static void StartWith(int keys, params string[] columns)
    {
        Game.Resume(m => { m.AddKeyBoxKeyNum(keys); m.SetPropBall_Fuse(3); }, columns);
        Game.FirstDrop(3);
    }

    // Once a ball waits, a random ball dropped on the ball in a column takes its power, and they merge.
    private static void Merge(int column)
    {
        Game.Until(() => GameObject.Find("ScriptsController").GetComponent<GameMediator>().isCanVictoryFall && Game.Waiting != null);
        Game.DropRandomBall(column);
        Game.Land();
    }

    // Taps a closed box and returns the reward it granted, as (type, number), from the model's change and the box's face.
    private static (int, int) OpenBox(int index)
    {
        var model = Game.Model;
        int fuse = model.GetPropBall_Fuse(), bomb = model.GetPropBall_Bomb(), coin = model.GetCoin();
        Game.Click(KeyBox + "Center/BoxCon/Scroll View/Viewport/Content/#" + index + "/Bg");
        var box = Game.Find(KeyBox + "Center/BoxCon/Scroll View/Viewport/Content").transform.GetChild(index);
        UnityRuntime.RunSeconds(0.6f);
        var gained = new[] { model.GetPropBall_Fuse() - fuse, model.GetPropBall_Bomb() - bomb, model.GetCoin() - coin };
        int type = Array.FindIndex(gained, g => g != 0) + 1;
        Assert.Single(gained, g => g != 0);
        Assert.Equal(new[] { "TurnUI_ColorBall", "TurnUI_Bomb", "TurnUI_Coin" }[type - 1], box.Find("Bg/ShowReward/Icon").GetComponent<Image>().sprite.name);
        Assert.Equal(gained[type - 1].ToString(), box.Find("Bg/ShowReward/NumText").GetComponent<Text>().text);
        Assert.False(box.Find("Bg").GetComponent<Button>().enabled);
        return (type, gained[type - 1]);
    }

    private static bool Visible(string path)
    {
        return Game.Find(path) != null;
    }
}
