// 游戏内文字
public class GameTip
{
    /// <summary>
    /// All the work is delegated to GameString.Init.
    /// </summary>
    public static void Init()
    {
        GameString.Init();
    }
}
