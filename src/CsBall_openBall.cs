/*
 * Request to open a red packet. Its reply, ScBall_openBall, carries its own giveUpFlag along with
 * the amount and wallet.
 */
using System;

/// <summary>
/// giveUpFlag defaults to 0 in SendBall_openBall.
/// </summary>
public class CsBall_openBall : BasedProtoMsg
{
    private String _redPacketToken;
    private Int32 _giveUpFlag;
    public String redPacketToken
    {
        set { _redPacketToken = value; }
        get { return _redPacketToken; }
    }
    public Int32 giveUpFlag
	{
		set { _giveUpFlag = value; }
		get { return _giveUpFlag; }
	}
}
