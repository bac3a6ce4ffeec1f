using System;
/// <summary>
/// Holds the box token that SendBall_openBall later sends back to the server.
/// </summary>
public class ScBallGetBallState : BasedProtoMsg
{
    private Int32 _stateCode;
    private Int32 _redPacketType;
    private String _redPacketToken;

    public Int32 stateCode
    {
        set { _stateCode = value; }
        get { return _stateCode; }
    }
    public Int32 redPacketType
	{
		set { _redPacketType = value; }
		get { return _redPacketType; }
	}
    public String redPacketToken {
		set { _redPacketToken = value; }
		get { return _redPacketToken; }
	}
}
