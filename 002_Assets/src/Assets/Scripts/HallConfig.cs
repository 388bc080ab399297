/// <summary>
/// 大厅功能开关
/// </summary>
public class HallConfig
{
    public static bool UIFrmTimePrize_Enable = true;
    public static bool UIFrmChatBtns_Enable = true;
    public static bool UIFrmChat_Enable = true;

    //游戏中不能操作保险箱
    public static bool OptSafebox()
    {
        // The result is true while a game runs, so true here marks the safe box as unavailable,
        // not available.
        return MessageLogic.IsInGameing;
    }
}
