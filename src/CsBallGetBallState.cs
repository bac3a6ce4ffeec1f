/*
 * Red-packet state request; redPacketParam holds the caller's value for RemoveBall, 100 for
 * StayTime, and 0 for any other type.
 */
using System;

public class CsBallGetBallState : BasedProtoMsg
{
    private Int32 _redPacketType;
    private int _redPacketParam;
    public Int32 redPacketType
    {
        set { _redPacketType = value; }
        get { return _redPacketType; }
    }

    public int redPacketParam
    {
        set { _redPacketParam = value; }
        get { return _redPacketParam; }
    }

}
