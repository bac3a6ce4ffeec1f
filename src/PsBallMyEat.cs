/*
 * Wallet data nested in the ScBallGetMyEat and ScBall_openBall replies: the balance, the
 * withdrawal amount limits, a withdrawal record flag and the list of withdrawal options. Neither
 * handler reads these fields; both pass the whole reply on to the UI unchanged.
 */
using System.Collections.Generic;

public class PsBallMyEat : BasedProtoMsg
{
    private double _balance;

    private int _withdrawalRecordFlag;

    private double _minWithdrawalAmount;

    private double _moreXWithdrawalAmount;

    private List<PsBallKnapsackOpt> _withdrawalOpts;


    public double balance
    {
        set { _balance = value; }
        get { return _balance; }
    }

    public int withdrawalRecordFlag
    {
        set { _withdrawalRecordFlag = value; }
        get { return _withdrawalRecordFlag; }
    }

    public double minWithdrawalAmount
    {
        set { _minWithdrawalAmount = value; }
        get { return _minWithdrawalAmount; }
    }

    public double moreXWithdrawalAmount
    {
        set { _moreXWithdrawalAmount = value; }
        get { return _moreXWithdrawalAmount; }
    }

    public List<PsBallKnapsackOpt> withdrawalOpts
    {
        set { _withdrawalOpts = value; }
        get { return _withdrawalOpts; }
    }
}

/// <summary>
/// One withdrawal option: an amount and an int type.
/// </summary>
public class PsBallKnapsackOpt : BasedProtoMsg
{
    private double _amount;
    private int _type;

    public double amount
    {
        set { _amount = value; }
        get { return _amount; }
    }

    public int type
    {
        set { _type = value; }
        get { return _type; }
    }
}
