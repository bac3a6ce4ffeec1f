/*
 * Result of opening a red packet: a result code, the packet amount, a wallet and giveUpFlag.
 * Ball_openBall forwards it to the UI before resetting the stay-time token.
 */
using System;

public class ScBall_openBall : BasedProtoMsg
{
    private Int32 _resultCode;
    private double _redPacketAmount;
    private PsBallMyEat _wallet;
    private int _giveUpFlag;

    public Int32 resultCode
    {
        set { _resultCode = value; }
        get { return _resultCode; }
    }

    public double redPacketAmount
    {
        set { _redPacketAmount = value; }
        get { return _redPacketAmount; }
    }
    public PsBallMyEat wallet
    {
        set
        {
            _wallet = value;
        }
        get
        {
            return _wallet;
        }
    }
    public int giveUpFlag {
		set { _giveUpFlag = value; }
		get { return _giveUpFlag; }
	}
}
