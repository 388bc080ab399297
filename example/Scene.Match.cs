// The matches: the list's row prefab (UIHall.pre_MatchWidget) with its checkbox and labels, the detail panel under the list,
// the match windows (notice, start notice, scoreboard, result) with the texts the scene gives their labels.
using UnityEngine;

public static partial class Scene
{
    static void Matches(UIFrmMatch w)
    {
        GameObject row = Prefab<MatchWidget>("MatchWidget");
        row.AddComponent<UICheckbox>();
        Hall.GetComponent<UIHall>().pre_MatchWidget = UIHall.static_pre_MatchWidget = row;   // UIHall 的 Awake 已经跑过
        w.transform.FindChild("matchMore").gameObject.AddComponent<UIFrmMatchMore>();
        Texts(w.transform, "btnMatch1/Label", "房间赛", "btnMatch2/Label", "定时赛", "btnMatch3/Label", "人满赛", "matchMore/btnApply/Label", "报名比赛");
        Tips<UIFrmMatchTips0>(0);
        Tips<UIFrmMatchTips1>(1, "lb0", "冠军", "lb1", "亚军", "lb2", "季军", "lbdaojishi", "距开赛");
        Tips<UIFrmMatchTips2>(2, "lbtishi", "距第一名还差*分");
        Tips<UIFrmMatchTips3>(3, "lbDes0", "恭喜您！", "lbDes1", "您获得第*名", "lbDes2", "很遗憾，您没有获奖", "LabelPrize", "奖励：");
    }

    // a match window: its labels' texts (read in its Awake), awake from the start (it listens), hidden until a match shows it
    static void Tips<T>(int n, params string[] texts) where T : UIWindows
    {
        GameObject go = new GameObject("MatchTips" + n);
        go.SetActive(false);
        go.AddComponent<UIPanel>();
        Texts(go.transform, texts);
        go.SetActive(true);
        go.AddComponent<T>().SetVisible(false);
    }
}
