// 3_1 结果, 经 event_Desk 发出
public enum EDeskErrType
{
    EDESKERRTYPE_1 = 1,   // 坐下成功
    EDESKERRTYPE_4 = 4,   // 离开桌子
    EDESKERRTYPE_5 = 5,   // 无桌可坐
    /// <summary>
    /// Failure code; the reason text travels separately as errDesc.
    /// </summary>
    EDESKERTYPE_ERR = 100,
}
