// event_Desk 类型, 与 EDeskErrType(1,4,5,100) 同一通道
public static class DeskOpType
{
    public const int AllSeated = 2;   // 坐满, 自动准备
    public const int PlayUpdated = 3; // 有人离开
}
