// 玩家数据改变类型 (GameRun: 20 入座显示飘分, 21 退出房间)
public enum DeskPlayerChangeType
{
    ChangeCoin = 0,
    ChangeCoin1,
    ChangeCoin2,
    ChangeCoin3,
    ChangeCoin4,
    ChangeCoin5,
    ChangeCoin6,
    ChangeCoin7,
    IsReady,
    SiteID,
    Nick,
    WinNum,
    LoseNum,
    Sex,
    Titile,
    /// <summary>
    /// Explicit values jump past the implicit run that ends at Titile = 14, so no member takes 15
    /// to 19.
    /// </summary>
    PlayerSitDown = 20,
    PlayerStandUp = 21,
}
