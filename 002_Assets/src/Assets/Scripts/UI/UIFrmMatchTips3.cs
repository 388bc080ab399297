/*
 * Shows the final prize result of a finished match. A match_overdown state for a match the player
 * is in leads to a subscription to that match's info event and a request with SendMsg_2_22. The
 * update that reports match_overdown fills the top three names with their prizes, picks which
 * description lines to show from the player's rank, and opens the window. One close button also
 * reopens the match list.
 */
using UnityEngine;
using System.Collections.Generic;
/*************************[200系列比赛获奖']*************************/
public class UIFrmMatchTips3 : UIWindows
{
    public static UIFrmMatchTips3 self;
    private List<UILabel> lbKey = new List<UILabel>();
    private List<UILabel> lbName = new List<UILabel>();
    private List<UILabel> lbVal = new List<UILabel>();

    private List<UILabel> lbDes = new List<UILabel>();
    /// <summary>
    /// Each description label's original text is kept here, so its * can be replaced with the rank
    /// afresh on every showing.
    /// </summary>
    private string[] strlbDes = new string[3];
    private UILabel LabelPrize;
    /// <summary>
    /// The prize label's original text, used as a prefix before the prize string.
    /// </summary>
    private string strJiangLi;
    public override void OnAwake()
    {
        self = this;
        base.OnAwake();
        MessageLogic.event_MatchState +=new Event_MatchState(MessageLogic_event_MatchState);
        // Three of each label, named 0..2; a missing child makes GetComponent throw.
        for (int i = 0; i < 3; i++)
        {
            lbKey.Add(transform.FindChild("lb" + i.ToString()).GetComponent<UILabel>());
            lbName.Add(transform.FindChild("lbuser" + i.ToString()).GetComponent<UILabel>());
            lbVal.Add(transform.FindChild("lbAward" + i.ToString()).GetComponent<UILabel>());

            lbDes.Add(transform.FindChild("lbDes" + i.ToString()).GetComponent<UILabel>());
            strlbDes[i] = lbDes[i].text;
        }
        LabelPrize = transform.FindChild("LabelPrize").GetComponent<UILabel>();
        strJiangLi = LabelPrize.text;

        GameObject btnClose2 = transform.FindChild("btnClose2").gameObject;
        UIEventListener uel = UIEventListener.Get(btnClose2);
        uel.onClick = sm_Btn_click;

        GameObject btnClose = transform.FindChild("btnClose").gameObject;
        uel = UIEventListener.Get(btnClose);
        uel.onClick = sm_Btn2_click;
    }
    private void MessageLogic_event_MatchState(int bs_type, int bs_index, int bs_state)
    {
        if (bs_state == (int)BADEGE_MATCH_INFO.match_overdown)
        {
            GameMatchInfo matchinfo = GameMatchs.GetGameMatchByTypeAndID((byte)bs_type, bs_index);
            if (matchinfo != null)
            {
                if (matchinfo.PlayerState == 1)
                {
                    matchinfo.event_matchInfo += new Event_MatchInfo(match_event_matchInfo);
                    MessageLogic.SendMsg_2_22((byte)bs_type, bs_index);
                }
            }
        }
    }
    private void match_event_matchInfo(GameMatchInfo matchinfo)
    {
        if (matchinfo.matchState == (int)BADEGE_MATCH_INFO.match_overdown)
        {
            ShowTips(matchinfo);
            // Unsubscribing after showing stops later info updates for this match from reopening
            // the window.
            matchinfo.event_matchInfo-=new Event_MatchInfo(match_event_matchInfo);
        }
    }
    public void ShowTips(GameMatchInfo match)
    {
        for (int i = 0; i < 3; i++)
        {
            // Rows past the ranking count, or with a null entry, keep whatever text the label
            // already had.
            if (match.matchRanking.Count > i && match.matchRanking[i] != null)
            {
                // The nick is used as is, without cutting at '\0'; names shorter than 2 characters
                // after trimming fall back to the uid.
                if (match.matchRanking[i].Nick.Trim().Length < 2)
                {
                    lbName[i].text = match.matchRanking[i].uid.ToString();
                }
                else
                {
                    lbName[i].text = match.matchRanking[i].Nick;
                }

                lbVal[i].text = match.GetMatchPrizeByIndex(i);
            }
        }

        // Rank 2 takes this branch with prize index 1. Rank 5 with peopleWinNum 10 takes the next
        // branch with index 4 and no lbDes[0]. Rank 10 with peopleWinNum 10 fails the strict <
        // test, so it gets lbDes[2] only and no prize.
        if (match.myRanking < 3)
        {
            lbDes[0].enabled = true;
            lbDes[1].text = strlbDes[1].Replace("*", match.myRanking.ToString());
            lbDes[1].enabled = true;
            lbDes[2].enabled = false;
            LabelPrize.text = strJiangLi + match.GetMatchPrizeByIndex(match.myRanking - 1);
            LabelPrize.enabled = true;
        }
        else if (match.myRanking < match.peopleWinNum)
        {
            lbDes[0].enabled = false;
            lbDes[1].enabled = true;
            lbDes[1].text = strlbDes[1].Replace("*", match.myRanking.ToString());
            LabelPrize.text = strJiangLi + match.GetMatchPrizeByIndex(match.myRanking - 1);
            LabelPrize.enabled = true;
            lbDes[2].enabled = false;
        }
        else
        {
            lbDes[0].enabled = false;
            lbDes[1].enabled = false;
            LabelPrize.enabled = false;
            lbDes[2].enabled = true;
        }
        SetVisible();
    }
    public void sm_Btn_click(GameObject obj)
    {
        SetVisible(false);
        // This close button also shows the window registered under "matchListRoot"; the other
        // button only hides.
        UIWindows.ListWindows["matchListRoot"].SetVisible(); 
    }
    public void sm_Btn2_click(GameObject obj)
    {
        SetVisible(false);
    }
}
