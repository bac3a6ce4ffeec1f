using Mmo;using TicTacToeNetworkCommon.Gen;
/// <summary>
/// Reply to the Ball_Withdrawal request, carrying the updated withdrawal order and the wallet after
/// it.
/// </summary>
public class ScBallWithdrawal : BasedProtoMsg
{

    private PsKnapsackOrder _withdrawalOrder;

    /// <summary>
    ///     更新的提现订单记录
    /// </summary>
    public PsKnapsackOrder withdrawalOrder
    {
        get {
            return this._withdrawalOrder;
        }
        set {
            this._withdrawalOrder = value;
        }
    }

    private PsBallMyEat _wallet;

    /// <summary>
    ///     包含可提现钱包余额与提现规则
    /// </summary>
    public PsBallMyEat wallet
    {
        get {
            return this._wallet;
        }
        set {
            this._wallet = value;
        }
    }

}
