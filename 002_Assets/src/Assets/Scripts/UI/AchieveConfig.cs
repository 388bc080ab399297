/*
 * Keeps a static achievement table that Init fills once. GetAchieveType looks an entry up by id
 * and sets that shared entry's reached flag from the player's current value before returning it.
 */
using System.Collections.Generic;

/// <summary>
/// 成就配置，id 3..10 对应 2/60 下发的8个成就值 (服务器按同一张表发奖)
/// </summary>
public class AchieveConfig
{
    public static List<AchieveType> achList = new List<AchieveType>();

    public static void Init()
    {
        // This guard makes repeat calls do nothing, so entries are never added twice.
        if (achList.Count > 0) return;
        achList.Add(new AchieveType(3, "初出茅庐", "累计对局*局", 1, 5));
        achList.Add(new AchieveType(4, "常胜将军", "累计胜利*局", 50, 10));
        achList.Add(new AchieveType(5, "神枪手", "累计打枪*次", 20, 10));
        achList.Add(new AchieveType(6, "全垒打", "累计全垒打*次", 1, 20));
        achList.Add(new AchieveType(7, "炸弹人", "摆出铁支*次", 1, 10));
        achList.Add(new AchieveType(8, "同花顺", "摆出同花顺*次", 1, 20));
        achList.Add(new AchieveType(9, "葫芦满堂", "摆出葫芦*次", 3, 5));
        achList.Add(new AchieveType(10, "连胜达人", "最高连胜*局", 3, 20));
    }

    public static AchieveType GetAchieveType(achieve ach)
    {
        for (int i = 0; i < achList.Count; i++)
        {
            if (ach != null && achList[i].id == ach.id)
            {
                // Writes into the shared table entry. For id 4, a val of 50 gives 1 and a val of
                // 49 gives 0. A null ach or an unknown id falls through to null.
                achList[i].index = ach.val >= achList[i].need ? 1 : 0;
                return achList[i];
            }
        }
        return null;
    }
}
