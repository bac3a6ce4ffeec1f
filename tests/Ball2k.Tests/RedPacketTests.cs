using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// J10 combo and J11 timed red packets, J12 claim or give up, J13 wallet, J14 withdrawal, J15 history: from the player's input,
// through the program's own code, against the server stand-in (each test as a player the server has never seen).
public class RedPacketTests
{
    private const string Menu = "CanvasUI/MenuUI/";
    private const string Circle = Menu + "ScreenAdaption_Menu_Center/CircleCon/CircleBtn";
    private const string WalletBtn = Menu + "ScreenAdaption_Menu_DownLeft/BoxBtn";
    private const string Offer = "CanvasUI/RedGiftAdUI/ScreenAdaption_RedGiftUI_Center/Center/ADCon/";
    private const string Reward = "CanvasUI/BoxGiftUI/BoxGiftUICenter/UpCon/NewBoxCon/NewBoxBg/BoxLeftShowCon/";
    private const string Tx = "CanvasUI/BoxTxUI/ScreenAdaption_Triangle_Center/";
    private const string History = "CanvasUI/BoxTxUI/ScreenAdaption_Triangle_Center_History/HistooryCon/";

    [Fact]
    public void ComboOfMergesOpensTheComboPacket()
    {
        StartWithCombos();
        Combo(0);
        Assert.False(Game.Shown("RedGiftAdUI")); // the server grants from the second combo on
        Combo(2);
        Assert.True(Game.Shown("RedGiftAdUI"));
        Assert.Equal(RedGiftState.RemoveBall, Game.Model.redGiftState);
        Assert.Equal(RedGiftState.OpenState, Game.Model.redGiftUI_OpenState);
        Assert.NotEqual("", Game.Model.redGiftToke_RemoveBall);
    }

    [Fact]
    public void TimedPollShowsTheIconThatOpensTheTimedPacket()
    {
        Game.StartNewPlayer();
        Assert.Null(Game.Find(Circle));
        UnityRuntime.RunSeconds(20f);
        Game.Until(() => Game.Find(Circle) != null);
        Game.Click(Circle);
        Assert.True(Game.Shown("RedGiftAdUI"));
        Assert.NotNull(Game.Find(Offer + "BtnBg"));
        Assert.Null(Game.Find(Circle));
        Assert.Equal(RedGiftState.StayTime, Game.Model.redGiftState);
    }

    [Fact]
    public void ClaimingAfterTheAdShowsTheAmountAndTheNewBalance()
    {
        Game.StartNewPlayer();
        OpenTimedPacket();
        Game.Click(Offer + "BtnBg");
        Game.Until(() => Game.Model.TriangleInfo != null);
        Assert.Equal(0, Game.Model.TriangleInfo.giveUpFlag); // the server echoes the flag it got
        Assert.False(Game.Shown("RedGiftAdUI"));
        Assert.Equal("0.3元", Game.Text(Reward + "ShowText"));
        Assert.Equal("当前余额:0.3元", Game.Text(Reward + "ShowAnotherText"));
        Assert.Equal("0.3", Game.Text(WalletBtn + "/NowCoinText"));
    }

    [Fact]
    public void WalletButtonOpensTheWithdrawalScreenWithOneItemPerOption()
    {
        Game.StartNewPlayer();
        OpenWallet();
        Assert.Equal("0元", Game.Text(Tx + "TriangleNumCon/CurTriangleNumText"));
        var items = Items();
        Assert.Equal(new[] { "0.3元", "20元" }, items.Select(item => item.Find("TriangleLevelText").GetComponent<Text>().text));
        Assert.True(items[0].Find("NewUserTips").gameObject.activeSelf); // type 1: the new-user option
        Assert.False(items[1].Find("NewUserTips").gameObject.activeSelf);

        // A later wallet with fewer or more options shows one item for each when the screen opens again.
        var opts = Game.Model.myEat.wallet.withdrawalOpts;
        opts.RemoveAt(0);
        Reopen();
        Assert.Equal(new[] { "20元" }, Items().Select(item => item.Find("TriangleLevelText").GetComponent<Text>().text));
        opts.Add(new PsBallKnapsackOpt { amount = 50, type = 0 });
        Reopen();
        Assert.Equal(new[] { "20元", "50元" }, Items().Select(item => item.Find("TriangleLevelText").GetComponent<Text>().text));
    }

    // Opens the withdrawal screen again on the model's wallet, as the client does on a wallet reply.
    private static void Reopen()
    {
        StrangeIocUtils.GetContextDispatcher().Dispatch("Menu_MoveToOtherScreen", new UICommandData(UIName.TriangleUI, true));
        UnityRuntime.RunFrames(1);
    }

    [Fact]
    public void WithdrawingSendsTheOrderAndShowsItOnTheSuccessPanel()
    {
        Game.StartNewPlayer();
        Withdraw();
        Assert.Equal("1", Game.Text(Tx + "GetSuccCon/CenterBg/YourOderNumText"));
        Assert.Equal("zs@example.com", Game.Text(Tx + "GetSuccCon/CenterBg/SmallNumNumText"));
        Assert.Null(Game.Find(Tx + "InfoCon"));
        Assert.Equal(0.0, Game.Model.myEat.wallet.balance);
        Assert.Equal("0", Game.Text(WalletBtn + "/NowCoinText"));
    }

    [Fact]
    public void HistoryListsTheOrdersOrTheNoHistoryText()
    {
        Game.StartNewPlayer();
        OpenWallet();
        Game.Click(Tx + "TriangleNumCon/TriangleHistory");
        Game.Until(() => Game.Find(History) != null);
        Assert.NotNull(Game.Find(History + "NoHistoryTipsText"));
        Assert.Null(Game.Find(History + "ValueBg/Scroll View"));
        Game.Click(History + "CloseBtn");

        Withdraw();
        Game.Click(Tx + "TriangleNumCon/TriangleHistory");
        Game.Until(() => Game.Find(History + "ValueBg/Scroll View") != null);
        UnityRuntime.RunFrames(1);
        Assert.Null(Game.Find(History + "NoHistoryTipsText"));
        var rows = Game.Find(History + "ValueBg/Scroll View/Viewport/Content").transform;
        Assert.Equal(1, rows.childCount);
        Assert.Equal("1", rows.GetChild(0).Find("BgUp/OrderNumText").GetComponent<Text>().text);
        Assert.Matches(@"^\d{4}-\d\d-\d\d \d\d:\d\d:\d\d$", rows.GetChild(0).Find("BgDown/DateText").GetComponent<Text>().text);
        Assert.Equal("0.30元", rows.GetChild(0).Find("BgDown/NowCoinNumText").GetComponent<Text>().text);
    }

    // Branches the jobs rest on.

    [Fact]
    public void RefusedComboPacketClearsTheStaleTokenAndOpensNothing()
    {
        StartWithCombos();
        Combo(0);
        Combo(2);
        var token = Game.Model.redGiftToke_RemoveBall;
        UnityRuntime.RunSeconds(2f);
        Game.Click(Offer + "GiveUpText");
        Assert.Equal(token, Game.Model.redGiftToke_RemoveBall);

        UnityRuntime.RunSeconds(10f); // the granted packet reset the combo count and its 10 s
        Combo(3); // stateCode 1
        Assert.Equal("", Game.Model.redGiftToke_RemoveBall);
        Assert.False(Game.Shown("RedGiftAdUI"));
    }

    [Fact]
    public void GivingUpSendsTheFlagAndShowsNothing()
    {
        Game.StartNewPlayer();
        OpenTimedPacket();
        Assert.Null(Game.Find(Offer + "GiveUpText"));
        UnityRuntime.RunSeconds(2f);
        Game.Click(Offer + "GiveUpText");
        Game.Until(() => Game.Model.TriangleInfo != null);
        Assert.Equal(1, Game.Model.TriangleInfo.giveUpFlag);
        Assert.Equal(0.0, Game.Model.TriangleInfo.redPacketAmount);
        Assert.False(Game.Shown("RedGiftAdUI"));
        Assert.Null(Game.Find("CanvasUI/BoxGiftUI"));
        Assert.Equal(0.0, Game.Model.myEat.wallet.balance);
    }

    [Fact]
    public void MissingAgreementOrTooSmallBalanceShowTheirTipAndOpenNoForm()
    {
        Game.StartNewPlayer();
        Claim();
        OpenWallet();
        var tips = Tips();
        Game.Click(Tx + "GetBtn");
        Assert.Equal(new[] { "Triangle_Agree" }, tips.Take());
        Game.Click(Tx + "UserRuleCon/RightBg");
        ClickItem(1); // 20 yuan, with 0.3 in the wallet
        Game.Click(Tx + "GetBtn");
        Assert.Equal(new[] { "TopUI_TipsNoNowCoin" }, tips.Take());
        Assert.Null(Game.Find(Tx + "InfoCon"));
    }

    [Fact]
    public void EmptyFieldsOrAShortPhoneShowTheirTipAndSendNothing()
    {
        Game.StartNewPlayer();
        Claim();
        OpenForm();
        var tips = Tips();
        foreach (var (account, name, phone, tip) in new[] {
            ("", "", "", "Triangle_PleaseInputNumNum"), ("zs@example.com", "", "13800138000", "Triangle_PleaseInputName"),
            ("zs@example.com", "张三", "", "Triangle_PleaseInputPhoneNum"), ("zs@example.com", "张三", "1380013800", "Triangle_TruePhoneNum") })
        {
            Fill(account, name, phone);
            Game.Click(Tx + "InfoCon/SureBtn");
            Assert.Equal(new[] { tip }, tips.Take());
        }
        UnityRuntime.RunFrames(2);
        Assert.NotNull(Game.Find(Tx + "InfoCon"));
        Assert.Null(Game.Find(Tx + "GetSuccCon"));
        Assert.Equal(0.3, Game.Model.myEat.wallet.balance);
    }

    [Fact]
    public void ServerRefusingAWithdrawalShowsItsTip()
    {
        Game.StartNewPlayer();
        Claim();
        OpenForm();
        Fill("zs@example.com", "张三", "13800138000");
        var tips = Tips();
        // A double tap on Sure: the server pays the first order; for the second the balance is too small (103021).
        Scene.Click(Tx + "InfoCon/SureBtn");
        Game.Click(Tx + "InfoCon/SureBtn");
        Game.Until(() => Game.Find(Tx + "GetSuccCon") != null);
        Assert.Equal(new[] { "Triangle_InfoErrorServiceBack" }, tips.Take());
    }

    // Waits for the 20 s poll's icon and clicks it: the timed packet's offer opens.
    private static void OpenTimedPacket()
    {
        UnityRuntime.RunSeconds(20f);
        Game.Until(() => Game.Find(Circle) != null);
        Game.Click(Circle);
    }

    // Claims a timed packet after its ad: 0.3 for a new player.
    private static void Claim()
    {
        OpenTimedPacket();
        Game.Click(Offer + "BtnBg");
        Game.Until(() => Game.Model.myEat.wallet.balance > 0);
    }

    private static void OpenWallet()
    {
        Game.Click(WalletBtn);
        Game.Until(() => Game.Shown("BoxTxUI"));
        UnityRuntime.RunFrames(1); // the items' Start adds their buttons
    }

    // Agrees to the rules, chooses the 0.3 option and opens the form.
    private static void OpenForm()
    {
        OpenWallet();
        Game.Click(Tx + "UserRuleCon/RightBg");
        ClickItem(0);
        Game.Click(Tx + "GetBtn");
        Assert.NotNull(Game.Find(Tx + "InfoCon"));
    }

    private static void Withdraw()
    {
        Claim();
        OpenForm();
        Fill("zs@example.com", "张三", "13800138000");
        Game.Click(Tx + "InfoCon/SureBtn");
        Game.Until(() => Game.Find(Tx + "GetSuccCon") != null);
        UnityRuntime.RunFrames(1); // the panel's labels start, and show their values, in the next frame
    }

    private static void Fill(string account, string name, string phone)
    {
        Assert.True(Scene.Fill(Tx + "InfoCon/DownBg/NumNum", account));
        Assert.True(Scene.Fill(Tx + "InfoCon/DownBg/TrueName", name));
        Assert.True(Scene.Fill(Tx + "InfoCon/DownBg/PhoneNum", phone));
    }

    private static Transform[] Items()
    {
        var content = Game.Find(Tx + "Scroll View/Viewport/Content").transform;
        return Enumerable.Range(0, content.childCount).Select(content.GetChild).ToArray();
    }

    // The option items all bear one name, so the click goes to the item's own Button.
    private static void ClickItem(int index)
    {
        Items()[index].GetComponent<Button>().onClick.Invoke();
        UnityRuntime.RunFrames(1);
    }

    private static TipWatcher Tips() { return new GameObject("TipWatcher").AddComponent<TipWatcher>(); }

    // Records each tip shown on the withdrawal screen, once; a tip rises for 1.2 s, then goes.
    private class TipWatcher : MonoBehaviour
    {
        private readonly List<string> seen = new List<string>();
        private readonly HashSet<GameObject> known = new HashSet<GameObject>();

        public string[] Take() { var taken = seen.ToArray(); seen.Clear(); return taken; }

        private void OnGUI()
        {
            var tips = Game.Find(Tx + "TipsCon");
            for (int i = 0; tips != null && i < tips.transform.childCount; i++)
                if (known.Add(tips.transform.GetChild(i).gameObject))
                    seen.Add(tips.transform.GetChild(i).GetComponent<I18nedText>().MessageCode);
        }
    }

    // A player the server has never seen, on a board of three columns of a 2 on a 3 and a first drop in the empty one, with
    // random balls; combos ask for a packet only 10 s after the start.
    private static void StartWithCombos()
    {
        Game.StartNewPlayer();
        Game.Resume(m => m.SetPropBall_Fuse(3), "3 2", "", "3 2", "3 2");
        Game.FirstDrop(1);
        UnityRuntime.RunSeconds(10f);
    }

    // A random ball dropped on a column's 2 takes its power and they merge; the new 3 merges with the 3 below: two merges
    // within one combo window (1.1 s), which then closes (a reply comes in the frame after the request).
    private static void Combo(int column)
    {
        Game.DropRandomBall(column);
        UnityRuntime.RunSeconds(3f);
    }
}
