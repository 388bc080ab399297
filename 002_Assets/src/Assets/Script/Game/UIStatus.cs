//UIMainOper.ShowGameOper 的状态
public class UIStatus
{
    /// <summary>
    /// Compiled into callers as a constant; rebuild them after changing it.
    /// </summary>
    public const byte Ready = 2;    //准备, 离开
}
