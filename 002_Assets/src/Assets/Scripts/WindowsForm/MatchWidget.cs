/*
 * One entry in a match list. InitWidgetEvent binds a GameMatchInfo, puts the checkbox in a radio
 * group under the parent and turns clicks into event_OnClick with that match. AddStartCoroutine
 * starts a countdown; it must follow InitWidgetEvent because it reads matchinfo and LabelTime.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 比赛列表项：比赛名、开赛倒计时，点击显示比赛详情
/// </summary>
public class MatchWidget : MonoBehaviour
{
    public GameMatchInfo matchinfo;
    public UICheckbox Checkbox;
    public event matchWitchOnClick event_OnClick;
    private UILabel LabelName;
    private UILabel LabelTime;

    public void InitWidgetEvent(GameMatchInfo match)
    {
        matchinfo = match;
        Checkbox = GetComponent<UICheckbox>();
        Checkbox.radioButtonRoot = transform.parent;
        LabelName = transform.FindChild("LabelName").GetComponent<UILabel>();
        LabelTime = transform.FindChild("LabelTime").GetComponent<UILabel>();
        LabelName.text = match.matchName;
        UIEventListener.Get(gameObject).onClick = Widget_OnClick;
    }

    private void Widget_OnClick(GameObject obj)
    {
        if (event_OnClick != null)
        {
            event_OnClick(matchinfo);
        }
    }

    public void AddStartCoroutine()
    {
        StartCoroutine(CutDownTime());
    }

    IEnumerator CutDownTime()
    {
        while (true)
        {
            int t = matchinfo.btime - MessageLogic.Time_Server;
            // Stops when match_type is 4 or the start is reached. E.g. btime 1000 with server time
            // 940 passes 60 to GameSDK.GetTime, and the label refreshes each second.
            if (matchinfo.match_type == 4 || t <= 0)
            {
                LabelTime.text = "-- : --";
                break;
            }
            LabelTime.text = GameSDK.GetTime(t);
            yield return new WaitForSeconds(1);
        }
    }
}
