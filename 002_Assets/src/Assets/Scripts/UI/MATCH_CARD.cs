/// <summary>
/// 2/50 奖励类型，大于 match_card_boom 的为成就id（3..10）
/// </summary>
public enum MATCH_CARD
{
    match_card_boom = 2,
}
