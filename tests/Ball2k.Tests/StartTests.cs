/*
 * Starts the program signed in and checks the menu's first texts, the session token and the remote
 * option switches. Each test starts its own game; the last sets the platform to Android before
 * starting and resets it to LinuxPlayer in finally, even if the wait fails.
 */
using strange.examples.signals;
using Xunit;

// J1 start, J2 sign-in and keep-alive, J3 remote switches: the program as example/Player starts it, against the server stand-in.
public class StartTests
{
    private const string Menu = "CanvasUI/MenuUI/ScreenAdaption_Menu_Up/";

    [Fact]
    public void BootsThroughTheContextAndShowsTheMenu()
    {
        Game.StartSignedIn();
        Assert.NotNull(Game.Find("ContextView").GetComponent<AudioManager>());
        Assert.Equal("1", Game.Text(Menu + "LastLevel/LastLevelText"));
        Assert.Equal("0", Game.Text(Menu + "CurScore/CurScoreText"));
        Assert.Equal("100", Game.Text("CanvasUI/TopUI/ScreenAdaption_TopUI_RightUp/CoinCon/CoinConText"));
        Assert.True(Game.Shown("MenuUI"));
        Assert.False(Game.Shown("OverUI"));

        // 100 + 100 gives 200, in both the model and the top coin text.
        Game.Type("coin 100");
        Assert.Equal(200, Game.Model.GetCoin());
        Assert.Equal("200", Game.Text("CanvasUI/TopUI/ScreenAdaption_TopUI_RightUp/CoinCon/CoinConText"));
    }

    [Fact]
    public void SignsInAndKeepsTheSessionAlive()
    {
        Game.StartSignedIn();
        Assert.False(string.IsNullOrEmpty(AccessTokenHolder.AccessToken));
        Assert.Equal("10001", Game.Model.UserId);
        Assert.Equal(20.0, Game.Model.myEat.wallet.moreXWithdrawalAmount);

        // CheckLogin first runs 15 s in; a lost token signs in again.
        var token = AccessTokenHolder.AccessToken;
        AccessTokenHolder.AccessToken = null;
        UnityEngine.UnityRuntime.RunSeconds(15f);
        Game.Until(() => AccessTokenHolder.AccessToken != null);
        // A new sign-in must hand out a different token.
        Assert.NotEqual(token, AccessTokenHolder.AccessToken);
    }

    [Fact]
    public void ReceivesTheOptionSwitches()
    {
        // Set before the start so the Android switch values are the ones read.
        UnityEngine.Application.platform = UnityEngine.RuntimePlatform.Android;
        try
        {
            Game.StartSignedIn();
            var switches = GameSignalManager.getInstance();
            // The switches arrive after startup, so they are polled rather than read once.
            Game.Until(() => switches.isCanShow_Level_InsertAd_android && switches.isCanShow_box_InsertAd_android
                && switches.Level_Insert_Controller_Times == 3 && switches.Box_GiveUp_Controller_Times == 3);
            Assert.False(switches.isIosShowBox);
        }
        finally
        {
            UnityEngine.Application.platform = UnityEngine.RuntimePlatform.LinuxPlayer;
        }
    }
}
