/*
 * Client-to-server message that carries only an access token. The network configuration maps it to
 * the Ball_getKnapsackOrders opcode.
 */
using System;using Mmo;using TicTacToeNetworkCommon.Gen;
public class CsKnapsackOrdersHistory : BasedProtoMsg
{

    private  String _accessToken;

    public  String accessToken
    {
        get {
            return this._accessToken;
        }
        set {
            this._accessToken = value;
        }
    }

}
