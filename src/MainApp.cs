/// <summary>
/// GameMediator's name for the event names: MainApp.Event is ApplicationCmd. The two button
/// events are the values of ApplicationCmd.Menu_OnUseBomb and Menu_OnUseRandomBall.
/// </summary>
public static class MainApp
{
    public class Event : ApplicationCmd
    {
        public const string Menu_ClickBombBtn = ApplicationCmd.Menu_OnUseBomb;
        public const string Menu_ClickRandomBallBtn = ApplicationCmd.Menu_OnUseRandomBall;
    }
}
