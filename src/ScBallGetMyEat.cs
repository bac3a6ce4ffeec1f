/// <summary>
/// Wallet reply; getMyEat forwards it unchanged as UIController_Back_BallGetMyEat.
/// </summary>
public class ScBallGetMyEat : BasedProtoMsg
{
   private PsBallMyEat _wallet;

    public PsBallMyEat wallet
    {
        set { _wallet = value; }
        get { return _wallet; }
    }
}
