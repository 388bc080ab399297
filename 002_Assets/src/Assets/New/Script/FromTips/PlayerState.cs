//Player.State 的值: 0 没坐下, 1 没准备(GAME_PROG.READY), 2 已准备(GAME_PROG.OK), 3 游戏中
public class PlayerState
{
    public const int DESK_WATCH = (int)EPlayerState.None;
    public const int DESK_PLAYING = (int)EPlayerState.Gameing;
}
