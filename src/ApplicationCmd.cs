/*
 * Holds the string keys that the event dispatcher uses to route events between commands and views,
 * plus one shared static flag. A sender dispatches a key, optionally with a payload, and every
 * listener added under the same key receives it. The commands chain these keys: for example,
 * Menu_MoveToOtherScreen is forwarded as UIController_ToOtherScreen with the same UICommandData.
 * Matching uses the string value, so where a constant's value differs from its name, the value is
 * what counts.
 */
using UnityEngine;

public class ApplicationCmd
{
    /// <summary>
    /// Static and mutable rather than a constant, so every user of the class shares it, and it
    /// stays false until some code sets it.
    /// </summary>
    public static bool ifDisPatchSaveData;
    //数据本地保存
    public const string Data_LocalSave = "Data_LocalSave";
    public const string Meun_Command         = "Meun_Command";
    public const string Menu_MoveToOtherScreen        = "Menu_MoveToOtherScreen";
    public const string Menu_StartGame="Menu_StartGame";
    public const string Menu_UpdateLevelShow= "Menu_UpdateLevelShow";//更新关卡显示
    public const string Menu_UpdateCurScore= "Menu_UpdateCurScore";//更新当前增加的分数
    public const string Menu_UpdateBestScore= "Menu_UpdateBestScore";//更新最高分数
    /// <summary>
    /// Listeners match this event on the value "Menu_ClickBombBtn", not on the constant's name, so
    /// any code that dispatches a literal string must use that value.
    /// </summary>
    public const string Menu_OnUseBomb = "Menu_ClickBombBtn";//使用炸弹道具
    /// <summary>
    /// Matched on the value "Menu_ClickRandomBallBtn", which differs from the constant's name.
    /// </summary>
    public const string Menu_OnUseRandomBall= "Menu_ClickRandomBallBtn";//使用下滑道具
    public const string Menu_ShowTipsUI = "Menu_ShowTipsUI";//菜单状态Tips显示
    public const string Menu_ResetBombData = "Menu_ResetBombData";//重设炸弹数值
    public const string Menu_ResetRandomBallData = "Menu_ResetRandomBallData";//重设下滑方块数值
    public const string Menu_RedGiftReceiveInfoBack = "Menu_RedGiftReceiveInfoBack";//返回红包信息。根据红包类型不同。领取红包UI做出不同UI处理
    public const string Menu_ResetNowCoinText = "Menu_ResetNowCoinText";//重设当前金币显示
    public const string Menu_CheckAgain_flyRedGift = "Menu_CheckAgain_flyRedGift";//进入界面检测是否飞一次箱子
    public const string Menu_ShowKeyBoxIcon = "Menu_ShowKeyBoxIcon";//进入界面，刷新是否显示开屏箱子
    public const string Menu_FlyKeyBoxIcon = "Menu_FlyKeyBoxIcon";//第一次刷新，飞开屏箱子
    public const string Menu_Open_IosRedGift = "Menu_Open_IosRedGift";//刷新Appstore红包入口请求

    public const string OverUI_Command = "OverUI_Command";
    public const string OverUI_OverToOtherScreen = "OverUI_OverToOtherScreen";
    public const string OverUI_RestGame= "OverUI_RestGame";//再来一次按钮
    public const string OverUI_ContinueGame= "OverUI_ContinueGame";//继续游戏
    public const string UIController_Command = "UIController_Command";
    /// <summary>
    /// The payload is a UICommandData that UICommand casts and uses to look up a view by UIname.
    /// Menu_MoveToOtherScreen, OverUI_OverToOtherScreen and ShopUI_ToOtherScreen are all forwarded
    /// here with their data unchanged.
    /// </summary>
    public const string UIController_ToOtherScreen     = "UIController_ToOtherScreen";
    public const string UIController_MenuTipsUIShow  = "UIController_MenuTipsUIShow";
    /// <summary>
    /// The payload must be a boxed int, which UICommand casts and passes to the message sender
    /// together with model.redGift_RemoveBall_OnBatterNum.
    /// </summary>
    public const string UIController_GetRedGiftReceiveInfo= "UIController_GetRedGiftReceiveInfo";//获取红包信息
    /// <summary>
    /// The payload is a ScBallGetBallState, and its redPacketType decides whether the token is kept
    /// for the RemoveBall case or the StayTime case.
    /// </summary>
    public const string UIController_BackRedGiftReceiveInfo= "UIController_BackRedGiftReceiveInfo";//返回获取红包信息。
    /// <summary>
    /// A payload of boxed int 1 sends a give-up; null or any other value sends a claim, using the
    /// token chosen by model.redGiftState.
    /// </summary>
    public const string UIController_Send_Ball_openBall = "UIController_Send_Ball_openBall";//发送领取红包请求
    public const string UIController_Back_Ball_openBall= "UIController_Back_Ball_openBall";//返回领取红包请求
    public const string UIController_Send_BallGetMyEat = "UIController_Send_BallGetMyEat";//发送获取三角数据
    public const string UIController_Back_BallGetMyEat = "UIController_Back_BallGetMyEat";//返回获取三角数据
    public const string UIController_Triangle_SendUserInfo = "UIController_Triangle_SendUserInfo";//发送用户姓名和支付宝信息
    public const string UIController_Triangle_GetNowCoinBack = "UIController_Triangle_GetNowCoinBack";//提现成功刷新三角上层UI
    public const string UIController_Triangle_GetNowCoinBackInfoError = "UIController_Triangle_GetNowCoinBackInfoError"; //获取三角信息失败时返回三角
    public const string UIController_Triangle_GetNowCoinBackSuccToTriangleUI= "UIController_Triangle_GetNowCoinBackSuccToTriangleUI"; //获取三角信息成功时返回三角

    public const string UIController_Triangle_GetTriangleHistory = "UIController_Triangle_GetTriangleHistory";//请求取现记录
    public const string UIController_Triangle_GetTriangleHistory_Back = "UIController_Triangle_GetTriangleHistory_Back";//返回取现记录
    public const string UIController_Triangle_GetTriangleHistoryBack_ToView = "UIController_Triangle_GetTriangleHistoryBack_ToView";//接取得取现记录到指定UI
    /// <summary>
    /// The payload is a ScSystem_VersionController. UICommand compares its optionId with several
    /// ids held by GameSignalManager and sets whichever setting matches.
    /// </summary>
    public const string UIController_VersionController = "UIController_VersionController";//版本号版本类型
    public const string UIController_Ios_RedGiftCheck = "UIController_Ios_RedGiftCheck";//苹果审核红包是否开启
    public const string UIController_InstertShowCheck = "UIController_InstertShowCheck";//控制插屏广告是否开启
    /// <summary>
    /// UICommand requests each count only while it still equals 99999, sending the version string
    /// "default", and a matching reply's value is parsed as an int.
    /// </summary>
    public const string UIController_InstertCheck_Times = "UIController_InstertCheck_Times";//控制此关之后的几关全部不插屏
    public const string LevelUpUI_Command = "LevelUpUI_Command";
    public const string TopUI_Command = "TopUI_Command";
    public const string TopUI_UpdateCoinNum = "TopUI_UpdateCoinNum";
    public const string TopUI_Command_FlyEffect = "TopUI_Command_FlyEffect";
    public const string TopUI_FlyEffect = "TopUI_FlyEffect";//丢出特效

    /// <summary>
    /// Dispatched and matched as "TopUI_Tips", so the constant's name and its value differ.
    /// </summary>
    public const string TipsUI_Tips = "TopUI_Tips";//小弹窗

    public const string ShopUI_Command = "ShopUI_Command";
    public const string ShopUI_ToOtherScreen = "ShopUI_ToOtherScreen";

    public const string MainGame_GameStart         = "MainGame_GameStart";
    public const string MainGame_Reset             = "MainGame_Reset";
    public const string MainGame_ChangeBallSkin    = "MainGame_ChangeBallSkin";
    public const string MainGame_ReplaceBgSkin     = "MainGame_ReplaceBgSkin";
    public const string MainGame_ClearBatterNum="MainGame_ClearBatterNum";//清除节点生成数量
    public const string Setting_Command            = "Setting_Command";
    /// <summary>
    /// Matched on the value "Setting_GetItemValues", without the Req suffix that the constant's
    /// name carries.
    /// </summary>
    public const string Setting_GetItemValuesReq   = "Setting_GetItemValues";
    public const string Setting_SetItemValueReq    = "Setting_SetItemValueReq";
    public const string Setting_ItemValues         = "Setting_ItemValues";
    public const string Setting_ItemValueUpdated   = "Setting_ItemValueUpdated";
    public const string Setting_LocaleChanged      = "Setting_LocaleChanged";
    public const string LevelUpUI_LevelUpToOtherScreen = "LevelUpUI_LevelUpToOtherScreen";//三角升级界面来到其他界面
    public const string Player_PlayerLevelChanged  = "Player_PlayerLevelChanged";
    public const string Player_MissionLevelChanged = "Player_MissionLevelChanged";

    //广告平台
    public const string Ads_CommonEvent = "Ads_CommonEvent";

    public const string Clear_CreatBallNum = "Clear_CreatBallNum"; //清空剩下球的数量（主要在游戏失败的时候调用，以防【连续点击游戏失败的按钮然后关闭游戏后再重新进入游戏时游戏记录的还是上一局的数据】）

    public const string GlobalChangeGlobalLight = "GlobalChangeGlobalLight";

    public const string Box_SuccBackSingle = "Box_SuccBackSingle";//领取成功后，LevelUpUI做的回掉处理
    public const string Check_Level_Box_Con_Visible = "Check_Level_Box_Con_Visible";//刷新开屏箱子ICON的显隐
}
