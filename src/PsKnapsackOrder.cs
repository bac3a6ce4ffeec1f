/*
 * Data class for one withdrawal order record. It appears in ScKnapsackOrdersHistory's list and in
 * ScBallWithdrawal. Each field is a plain backing field behind a pass-through property, and
 * LitJson fills these by name when a reply is deserialized. The amount and both timestamps are
 * kept as strings, so no number or date parsing happens here. The meanings of stateCode values are
 * not defined in this class.
 */
using System;using Mmo;using TicTacToeNetworkCommon.Gen;
public class PsKnapsackOrder : BasedProtoMsg
{

    private long _id;

    public long id
    {
        get {
            return this._id;
        }
        set {
            this._id = value;
        }
    }

    private String _createdAt;

    public String createdAt
    {
        get {
            return this._createdAt;
        }
        set {
            this._createdAt = value;
        }
    }

    private String _updatedAt;

    public String updatedAt
    {
        get {
            return this._updatedAt;
        }
        set {
            this._updatedAt = value;
        }
    }

    private double _dataVersion;

    public double dataVersion
    {
        get {
            return this._dataVersion;
        }
        set {
            this._dataVersion = value;
        }
    }

    private int _userId;

    public int userId
    {
        get {
            return this._userId;
        }
        set {
            this._userId = value;
        }
    }

    private int _stateCode;

    public int stateCode
    {
        get {
            return this._stateCode;
        }
        set {
            this._stateCode = value;
        }
    }

    private String _amount;

    public String amount
    {
        get {
            return this._amount;
        }
        set {
            this._amount = value;
        }
    }

    /// <summary>
    /// Payment account, name and phone are held as plain strings, exactly as the server sends them.
    /// </summary>
    private String _alipayAccount;

    public String alipayAccount
    {
        get {
            return this._alipayAccount;
        }
        set {
            this._alipayAccount = value;
        }
    }

    private String _realName;

    public String realName
    {
        get {
            return this._realName;
        }
        set {
            this._realName = value;
        }
    }

    private String _mobilePhone;

    public String mobilePhone
    {
        get {
            return this._mobilePhone;
        }
        set {
            this._mobilePhone = value;
        }
    }

}
