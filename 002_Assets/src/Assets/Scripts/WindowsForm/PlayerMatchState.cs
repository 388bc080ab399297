/// <summary>
/// 玩家报名状态（GameMatchInfo.PlayerState）
/// </summary>
public enum PlayerMatchState
{
    /// <summary>
    /// These numbers are read from GameMatchInfo.PlayerState, so they must keep their values.
    /// </summary>
    Applyed = 1,        //已报名
    CannotApply = 100,  //已被淘汰，不能再报名
}
