/*
 * Fills a match notice popup from a MatchTxtInfo of ready-made strings, then shows it with the
 * background.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIFrmMatchTips0 : UIWindows {

    public override void OnAwake()
    {
        base.OnAwake();

        // The order of these Add calls fixes the indexes ShowTips uses, from name at 0 to award at
        // 5. MatchTxtInfo.Rule has no label here and is never shown.
        allLabel.Add(transform.FindChild("lbName").GetComponent<UILabel>());
        allLabel.Add(transform.FindChild("lbTime").GetComponent<UILabel>());
        allLabel.Add(transform.FindChild("lbPlayerNum").GetComponent<UILabel>());
        allLabel.Add(transform.FindChild("lbNeedMoney").GetComponent<UILabel>());
        allLabel.Add(transform.FindChild("lbNotice").GetComponent<UILabel>());
        allLabel.Add(transform.FindChild("lbAward").GetComponent<UILabel>());
    }

    List<UILabel> allLabel = new List<UILabel>();


    public void ShowTips(MatchTxtInfo match)
    {
        allLabel[0].text = match.Name;
        allLabel[1].text = match.BeginTime;
        allLabel[2].text = match.PlayerNum;
        allLabel[3].text = match.NeedMoney;
        allLabel[4].text = match.Notice;
        allLabel[5].text = match.Award;

        SetVisible(true, true);
    }
   
}

public class MatchTxtInfo
{
    public string Name;
    public string BeginTime;
    public string PlayerNum;
    public string NeedMoney;
    public string Rule;
    public string Notice;
    public string Award;
}
