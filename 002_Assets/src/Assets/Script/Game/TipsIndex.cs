//UIFrmTips.ShowTip 的提示类型
public class TipsIndex
{
    /// <summary>
    /// Constants are compiled into callers, so changing a value needs the callers rebuilt.
    /// </summary>
    public const int GameEndTip = 1;        //Tp_paidui
    public const int GameReadyTip = 2;      //Tp_likai
    public const int CurrGameStartTip = 3;  //Tp_wait
    public const int EndgameReadyTip = 4;   //gametip_exitDesk
}
