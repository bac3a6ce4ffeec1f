/*
 * String keys that GameServerLogReporter passes to SendSystemClientReport and TalkingData to label
 * level, mission and ad reports.
 */
using System;

/// <summary>
/// 游戏日志记录类
/// </summary>
public class GameServerLogKeys
{
    //7701接口里用的默认key，成就事件，游戏等级等
    public static readonly String PlayerLevel = "PlayerLevel";
    public static readonly String PlayerMission = "PlayerMission";

    public static readonly String AdsComp = "AdsComp";

    public static readonly String AdsDetail = "AdsDetail";
}
