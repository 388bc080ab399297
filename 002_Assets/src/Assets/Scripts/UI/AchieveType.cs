/// <summary>
/// 成就类型
/// </summary>
public class AchieveType
{
    public int id;
    public string strName;
    public string strDesc;      //进度说明，*为当前值
    public string strDesc2;     //达成说明
    public long need;           //达成所需的值
    public int index;           //0未达成 1已达成
    public int PrizeType = 5;   //奖励币种（2/50 成就奖励发的是5号币）
    public int PrizeVal;

    /// <summary>
    /// index starts at 0 and PrizeType stays 5; prize only sets PrizeVal.
    /// </summary>
    public AchieveType(int id, string name, string desc, long need, int prize)
    {
        this.id = id;
        strName = name;
        strDesc = desc;
        // For example, "累计胜利*局" with need 50 becomes "累计胜利50局"; strDesc keeps the * for the live
        // value.
        strDesc2 = desc.Replace("*", need.ToString());
        this.need = need;
        PrizeVal = prize;
    }
}
