/*
 * Client-to-server message holding an app version and an option id. The network configuration
 * pairs it with ScSystem_VersionController under the system_getGameOptionValue opcode, and that
 * reply adds a value.
 */
using System;using System.Collections.Generic;using Mmo;using TicTacToeNetworkCommon.Gen;
/// <summary>
///     获取最新的游戏配置值
/// </summary>
public class CsSystem_VersionController : BasedProtoMsg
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

}
