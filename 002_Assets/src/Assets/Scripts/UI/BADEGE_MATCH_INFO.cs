/// <summary>
/// 比赛状态（2/26 推送的 state）
/// </summary>
public enum BADEGE_MATCH_INFO
{
    match_overdown = 4, //比赛结束
}
