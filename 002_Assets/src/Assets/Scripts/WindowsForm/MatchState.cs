/// <summary>
/// 比赛状态（2/26 推送的 state，与 GameMatchInfo.matchState 同值：1报名中 3开始 4结束）
/// </summary>
public enum MatchState
{
    Match_Prepare = 2,  //即将开始
    Match_Login = 3,    //开始，已报名的玩家进入比赛（2/21）
}
