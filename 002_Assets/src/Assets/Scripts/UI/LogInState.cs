/// <summary>
/// MessageLogic.m_LoginState 的取值
/// </summary>
public class LogInState
{
    /// <summary>
    /// Compared with == against m_LoginState; other states have no constant here.
    /// </summary>
    public const int LogIned = 3;   //已登录游戏服务器
}
