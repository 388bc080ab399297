/*
 * Shows a player their standing in a running points match. A Match_Login state for a match the
 * player is in leads to a subscription to that match's info event and a data request. The first
 * update that carries rankings fills the top three, the gap to first place, and the player's score
 * and rank. It then opens the window and starts a once-a-second countdown to the match end.
 * OnAwake has to cache the labels before any of this runs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
/*****************************[300系列比赛积分']*****************************/
public class UIFrmMatchTips2 : UIWindows
{
    public static UIFrmMatchTips2 self;
    private List<UILabel> lbKey = new List<UILabel>();
    private List<UILabel> lbName = new List<UILabel>();
    private List<UILabel> lbVal = new List<UILabel>();

    private UILabel LabelMyJiFen;
    private UILabel LabelMyRank;//我的排名
    private UILabel lbtime;//结束倒计时
    private UILabel title;
    private UILabel lbtishi;

    /// <summary>
    /// Keeps the hint label's original template with its *, so each ShowTips replaces from the
    /// template rather than from the last result.
    /// </summary>
    string strlbtishi = string.Empty;
    public override void OnAwake()
    {
        self = this;
        base.OnAwake();
        MessageLogic.event_MatchState += new Event_MatchState(MessageLogic_event_MatchState);
        // The child names end in 0..3; if any child is missing, FindChild returns null and the
        // GetComponent call throws.
        for (int i = 0; i < 4; i++)
        {
            lbKey.Add(transform.FindChild("lb" + i.ToString()).GetComponent<UILabel>());
            lbName.Add(transform.FindChild("lbuser" + i.ToString()).GetComponent<UILabel>());
            lbVal.Add(transform.FindChild("lbAward" + i.ToString()).GetComponent<UILabel>());
        }

        LabelMyJiFen = transform.FindChild("LabelMyJiFen").GetComponent<UILabel>();
        LabelMyRank = transform.FindChild("LabelMyRank").GetComponent<UILabel>();
        lbtime = transform.FindChild("lbtime").GetComponent<UILabel>();
        title = transform.FindChild("title").GetComponent<UILabel>();
        lbtishi = transform.FindChild("lbtishi").GetComponent<UILabel>();
        strlbtishi = lbtishi.text;

        GameObject obj = transform.FindChild("btnClose2").gameObject;
        UIEventListener uel = UIEventListener.Get(obj);
        uel.onClick = sm_Btn_click;
    }
    private void MessageLogic_event_MatchState(int bs_type, int bs_index, int bs_state)
    {
        GameMatchInfo matchinfo = GameMatchs.GetGameMatchByTypeAndID((byte)bs_type, bs_index);
        if (bs_state == (int)MatchState.Match_Login && matchinfo != null && matchinfo.PlayerState == 1)
        {
            // Removing before adding keeps a single handler per match even if Match_Login arrives
            // more than once; removing an absent handler does nothing.
            matchinfo.event_matchInfo -= new Event_MatchInfo(match_event_matchInfo);
            matchinfo.event_matchInfo += new Event_MatchInfo(match_event_matchInfo);
            MessageLogic.SendMsg_2_22((byte)bs_type, bs_index);
        }
    }
    private void match_event_matchInfo(GameMatchInfo matchinfo)
    {
        // Updates without rankings are ignored, and the handler stays attached until one with
        // rankings arrives.
        if (matchinfo.matchState == (int)MatchState.Match_Login && matchinfo.matchRanking.Count > 0)
        {
            matchinfo.event_matchInfo -= new Event_MatchInfo(match_event_matchInfo);
            ShowTips(matchinfo);
        }
    }
    public void ShowTips(GameMatchInfo match)
    {
        if (match.matchRanking.Count <= 0)
        {
            return;
        }

        string strname = string.Empty;
        for (int i = 0; i < 3 && i < match.matchRanking.Count; i++)
        {
            strname = match.matchRanking[i].Nick;
            // A nick may carry a '\0' terminator with padding after it, so it is cut at the first
            // one. A name shorter than 2 characters after trimming shows the uid instead.
            int _index = strname.IndexOf('\0', 0);
            if (_index >= 0)
            {
                strname = strname.Substring(0, _index);
            }
            if (strname.Trim().Length < 2)
            {
                lbName[i].text = match.matchRanking[i].uid.ToString();
            }
            else
            {
                lbName[i].text = strname;
            }

            lbVal[i].text = match.matchRanking[i].JiFen.ToString();
        }

        // Rank 1 gets no hint. Otherwise, with a leader at 120 and the player at 90, the * becomes
        // 30.
        if (match.myRanking > 1)
        {
            lbtishi.text = strlbtishi.Replace("*", (match.matchRanking[0].JiFen - match.myJiFen).ToString());
            lbtishi.enabled = true;
        }
        else
        {
            lbtishi.enabled = false;
        }
        LabelMyJiFen.text = match.myJiFen.ToString();
        LabelMyRank.text = match.myRanking + " / " + match.MatchAllNum;

        SetVisible();

        // Stopping first keeps one countdown running when ShowTips is called again.
        StopAllCoroutines();
        StartCoroutine(CutDownTime(match));
    }
    IEnumerator CutDownTime(GameMatchInfo match)
    {
        // Waits one second before each tick, so the first update comes a second after showing. The
        // remaining time is etime minus the server time, and at 0 or below the label is hidden and
        // the loop ends.
        while (true)
        {
            yield return new WaitForSeconds(1);
            int _time = match.etime - MessageLogic.Time_Server;
            if (_time > 0)
            {
                lbtime.enabled = true;
                lbtime.text = GameSDK.GetTime(_time);
            }
            else
            {
                lbtime.enabled = false;
                break;
            }
        }
    }
    public void sm_Btn_click(GameObject obj)
    {
        SetVisible(false);
    }
}
