/*
 * Reply paired with CsSystem_VersionController under system_getGameOptionValue. It echoes the app
 * version and option id and adds the option's value, which it carries as a string.
 */
using System;using System.Collections.Generic;using Mmo;using TicTacToeNetworkCommon.Gen;
public class ScSystem_VersionController : BasedProtoMsg
{

    private String _appVersion;

    public String appVersion
    {
        get {
            return this._appVersion;
        }
        set {
            this._appVersion = value;
        }
    }

    private String _optionId;

    public String optionId
    {
        get {
            return this._optionId;
        }
        set {
            this._optionId = value;
        }
    }

    private String _value;

    public String value
    {
        get {
            return this._value;
        }
        set {
            this._value = value;
        }
    }

}
