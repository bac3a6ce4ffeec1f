/// <summary>
/// Withdrawal request built by the caller and passed whole to Cs_Ball_Withdrawal, which checks only
/// the access token. The reply is forwarded as UIController_Triangle_GetNowCoinBack.
/// </summary>
public class CsBallWithdrawal : BasedProtoMsg
{
    private double _amount;
    private string _alipayAccount;
    private string _realName;
    private string _mobilePhone;


    public double amount
    {
        set { _amount = value; }
        get { return _amount; }
    }
    public string alipayAccount
    {
        set { _alipayAccount = value; }
        get { return _alipayAccount; }
    }

    public string realName
    {
        set { _realName = value; }
        get { return _realName; }
    }
    public string mobilePhone
    {
        set { _mobilePhone = value; }
        get { return _mobilePhone; }
    }



}
