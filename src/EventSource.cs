/// <summary>
/// The place in the game that asks for an ad. The names go into the analytics keys, so they must
/// not be renamed.
/// </summary>
public enum EventSource
{
    TurningDraw,
    MissionClearBall,
    FailNative,
    SuccNative,
    BoxConNative,
    GetShopAdBtnCoin,
    ContinueGame,
    GetBombNum,
    GetRandomBallNum,
    ShopBuy,
    BallClosePacket,
    BallOpenCleanPacket,
    BallOpenOnlinePacket,
    PlayLvUpAD,
    GetKeyBoxKey,
    CreatBallAD
}
