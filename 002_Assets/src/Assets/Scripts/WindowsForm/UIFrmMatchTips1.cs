/*
 * Shows a pop-up for a match that is about to start. It holds the match name, the rule text for
 * its type, three prize lines and a live countdown to the start time. OnAwake caches the labels
 * and subscribes to match state changes. A prepare notice for a known match calls ShowTips, which
 * fills the labels, shows the window and restarts the countdown.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

public class UIFrmMatchTips1 : UIWindows {

    public static UIFrmMatchTips1 self = null;
    public override void OnAwake()
    {
        self = this;
        base.OnAwake();

        MessageLogic.event_MatchState += new Event_MatchState(MessageLogic_event_MatchState);


        for (int i = 0; i < 3; ++i)
        {
            // Expects children lb0..lb2 and lbAward0..lbAward2; GetComponent on a missing child
            // throws here.
            lbKey.Add(transform.FindChild("lb" + i.ToString()).GetComponent<UILabel>());

            lbVal.Add(transform.FindChild("lbAward" + i.ToString()).GetComponent<UILabel>());
        }

        Title = transform.FindChild("title").GetComponent<UILabel>();
        lbRule = transform.FindChild("lbRule").GetComponent<UILabel>();
        lbtime = transform.FindChild("lbtime").GetComponent<UILabel>();
        lbdaojishi = transform.FindChild("lbdaojishi").GetComponent<UILabel>();
        img_baoming = transform.FindChild("img_baoming").GetComponent<UISprite>();
        // Keeps the title text the window starts with.
        kaishile = Title.text;
        //关闭按钮
        GameObject go = transform.FindChild("btnClose2").gameObject;
        UIEventListener listener = UIEventListener.Get(go);
        listener.onClick = sm_Btn_click;
    }

    private void MessageLogic_event_MatchState(int bs_type, int bs_index, int bs_state)
    {
        if (bs_state == (int)MatchState.Match_Prepare)
        {
            GameMatchInfo match = GameMatchs.GetGameMatchByTypeAndID((byte)bs_type, bs_index);
            if (match != null)
                ShowTips(match);
        }
    }
    private UILabel Title;
    private UILabel lbRule;
    private UILabel lbtime;
    private UILabel lbdaojishi;
    private UISprite img_baoming; 
    private List<UILabel> lbKey = new List<UILabel>();
    private List<UILabel> lbVal = new List<UILabel>();
    private string kaishile = string.Empty;
    public void ShowTips(GameMatchInfo match)
    {
        lbRule.enabled = true;
        img_baoming.enabled = true;
        // The prepare state adds a suffix to the title, and any other state shows the bare name.
        if (match.matchState == (int)MatchState.Match_Prepare)
        {
            Title.text = match.matchName + ConstString.Constring.strMatchTip16;
        }
        else
        {
            Title.text = match.matchName;
        }
        
        // Types 2 to 4 each have their own rule text; any other type hides the rule label.
        if (match.match_type == 2)
        {
            lbRule.text = ConstString.matchRule.matchType2;
        }
        else if (match.match_type == 3)
        {
            lbRule.text = ConstString.matchRule.matchType3;
        }
        else if (match.match_type == 4)
        {
            lbRule.text = ConstString.matchRule.matchType4;
        }
        else
        {
            lbRule.enabled = false;
        }
        for (int i = 0; i < 3; ++i)
        {
            lbVal[i].text = match.GetMatchPrizeByIndex(i);
        }
        SetVisible(true, true);
        // Stopping all coroutines first keeps a single countdown running when tips for a new match
        // arrive while the pop-up is still shown.
        StopAllCoroutines();
        StartCoroutine(CutDownTime(match));
    }

    IEnumerator CutDownTime(GameMatchInfo match)
    {
        while (true)
        {
            // Seconds left until the start time, measured on server time. For example, btime 1000
            // at server time 940 leaves 60, formatted by GameSDK.GetTime. At zero or less, both
            // labels hide and the loop ends.
            int t = match.btime - MessageLogic.Time_Server;
            if (t > 0)
            {
                lbdaojishi.enabled = true;
                lbtime.enabled = true;
                lbtime.text = GameSDK.GetTime(t);
            }
            else
            {
                lbtime.enabled = false;
                lbdaojishi.enabled = false;
                break;
            }
            yield return new WaitForSeconds(1);
        }
    }
    public void sm_Btn_click(GameObject obj)
    {

        SetVisible(false, false);
    }
}
