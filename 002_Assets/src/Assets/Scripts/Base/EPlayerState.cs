// Player.State: 0 未入座, 1 已坐下未准备, 3 游戏中 (2 = 已准备)
public enum EPlayerState
{
    /// <summary>
    /// Ready (2) has no member, so Player.State must be compared numerically for it.
    /// </summary>
    None = 0,
    NoReady = 1,
    Gameing = 3,
}
