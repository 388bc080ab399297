/// <summary>
/// Numbers the three match kinds 2, 3 and 4; ConstString.matchRule holds one rule text per value.
/// </summary>
public enum GameMatchType
{
    GameMatchType_2 = 2,
    GameMatchType_3 = 3,
    GameMatchType_4 = 4,
}
