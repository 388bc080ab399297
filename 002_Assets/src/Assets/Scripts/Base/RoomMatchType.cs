// 房间比赛类型, 与 currRoomInfo.matchType 比较 (0 普通, 2/3/4 比赛)
public enum RoomMatchType
{
    /// <summary>
    /// Only value 3 is named; the other match values stay plain integers.
    /// </summary>
    MatchType3 = 3,
}
