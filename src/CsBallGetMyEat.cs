/*
 * Wallet request, sent by CsBallGetMyEat with no field set.
 */
using System;

public class CsBallGetMyEat : BasedProtoMsg
{
    private String _accessToken;

    public String accessToken
    {
        set { _accessToken = value; }
        get { return _accessToken; }
    }

}
