/*
 * Shell commands that change the player model while testing: each method alters Model state and
 * returns a short text reply for the shell. ads forwards to GSLogReportTests, which TestContext
 * assigns after its bindings are made.
 */
using Mmo.Shell;
using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using UnityEngine;

public class Ball2kPlayerGmCommands
{
    [Inject]
    public Model Model { get; set; }

    [Inject(ContextKeys.CONTEXT_DISPATCHER)]
    public IEventDispatcher ContextDispatcher { get; set; }

    /// <summary>
    /// This property has no Inject attribute, so ads works only after something assigns it
    /// (TestContext does).
    /// </summary>
    public GSLogReportTests GSLogReportTests { get; set; }

    [ShellMethod("reset")]
    public string reset(int a)
    {
        // Replaces the whole record with a fresh BaseInfo and saves it, then overwrites the skin
        // purchase preference with the text null.
        Model.baseInfo = new BaseInfo();
        Model.SaveBaseInfo();
        PlayerPrefs.SetString("BUY_SKIN_DATA", "null");
        return string.Format("重置成功.");
    }

    [ShellMethod("gem")]
    public string modifyGem(int amount)
    {
        // Adds amount straight to baseInfo.Gem, so a negative amount subtracts; the reply shows
        // the new total.
        Model.baseInfo.Gem += amount;
        return string.Format("Gem changed:{0}", Model.baseInfo.Gem);
    }


    [ShellMethod("coin")]
    public string modifyCoin(int amount)
    {
        Model.AddCoin(amount, "");
        return string.Format("Coin changed:{0}", Model.baseInfo.Coin);
    }

    [ShellMethod("clearball")]
    public string clearBall(int a)
    {
        Model.SetCurBallsInfo("", "");
        return string.Format("clear ball");
    }


    [ShellMethod]
    public string mis(int mission)
    {
        Model.baseInfo.Mission = mission;
        return string.Format("Mission changed:{0}", Model.baseInfo.Mission);
    }


    [ShellMethod]
    public string levelup(int a)
    {
        // Raises the level by one through the model and reports the value read back from GetLevel.
        Model.AddLevel(1, "");
        return string.Format("Level up :{0}", Model.GetLevel(""));
    }


    [ShellMethod]
    public string ads(int a)
    {
        GSLogReportTests.TestAds();
        return "ads";
    }
}
