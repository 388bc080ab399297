/*
 * Shows a play-count reward panel. After OnAwake the panel is hidden, its button and collider are
 * off, and the label's design-time text is kept as the suffix desc. Non-pad builds with a positive
 * Cost_PlayGame listen for prize and 2/50 events, and also login when HallConfig enables it. Prize
 * events show "count/goal" and, once the goal is reached, send 2_50(2) and raise ShowEvent_Prize.
 * ClearGame resets the counter and hides the panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class UIFrmTimePrize : UIWindows
{
    private UIImageButton btn;
    private UILabel LabelDesc;
    private UILabel LabelMoney;

    //描述
    private string desc;

    private int OnLineTime;

    private UITweener Tween;

    public static event Event_Prize ShowEvent_Prize;

    public override void OnAwake()
    {
        base.OnAwake();
        if (!GameSDK.IsPad() && GameConfig.Cost_PlayGame > 0)
        {
            MessageLogic.event_DecodeMsg_2_50 += new Event_DecodeMsg_2_50(MessageLogic_event_DecodeMsg_2_50);
		    MessageLogic.event_Prize += new Event_Prize(MessageLogic_event_Prize);
            if (HallConfig.UIFrmTimePrize_Enable)
            {
                MessageLogic.event_LoginGame += new Event_LoginGame(MessageLogic_event_LoginGame);
            }
        }
        MessageLogic.event_ClearGame += new Event_Function(MessageLogic_event_ClearGame);
        btn = transform.FindChild("btn").GetComponent<UIImageButton>();
        btn.IsEnable = false;
        btn.GetComponent<BoxCollider>().enabled = false;
        Tween = btn.transform.GetComponent<TweenScale>();
        Tween.enabled = false;
        LabelDesc = transform.FindChild("Label").GetComponent<UILabel>();
        // The editor text becomes the fixed suffix after the "count/goal" prefix, and the label
        // starts empty.
        desc = LabelDesc.text;
        LabelDesc.text = string.Empty;
        LabelMoney = transform.FindChild("LabelMoney").GetComponent<UILabel>();
        LabelMoney.text = string.Empty;
        LabelMoney.enabled = false;
        UIEventListener.Get(btn.gameObject).onClick = btn_OnClick;
        SetVisible(false, false);        
    }

	private void MessageLogic_event_Prize (int type, int num)
	{        
        // For example, num 3 with Cost_PlayGame 10 shows "3/10" followed by desc.
        LabelDesc.text = num + "/" + GameConfig.Cost_PlayGame + desc;
        // Only exact equality triggers the claim, so a count past the goal does not send again.
        if (num == GameConfig.Cost_PlayGame)
        {
            MessageLogic.SendMsg_2_50(2);
            if (ShowEvent_Prize != null)
            {
                ShowEvent_Prize(2, num);
            }
        }
	}

    private void MessageLogic_event_ClearGame()
    {        
        OnLineTime = 0;
        SetVisible(false, false);
    }
    private void MessageLogic_event_LoginGame(int ret, Player p)
    {
        if (ret == 1)
        {
            OnLineTime = 0;
            SetVisible(true, true);
            LabelDesc.text = "0" + "/" + GameConfig.Cost_PlayGame + desc;           
        }
    }

    public override void SetVisible(bool Show, bool IsShowBack)
    {
        base.SetVisible(Show, IsShowBack);
    }
    // 白送钱
    private void MessageLogic_event_DecodeMsg_2_50(int type,List<MatchCoin> list)
    {
        if (type == 2)
        {
            // A type 2 reply, which answers the claim sent above, resets the display to zero
            // progress.
            LabelDesc.text = "0" + "/" + GameConfig.Cost_PlayGame + desc;
        }
    }

    private void btn_OnClick(GameObject obj)
    {
    }

    private void ShowPrize()
    {
        StartCoroutine("IEShowPrize");
    }
    /// <summary>
    /// Shows the money label for 3 seconds, then hides it and resets OnLineTime.
    /// </summary>
    private IEnumerator IEShowPrize()
    {
        LabelMoney.enabled = true;
        yield return new WaitForSeconds(3);
        LabelMoney.enabled = false;
        OnLineTime = 0;
    }
    private IEnumerator TimerOne ()
    {
	    while (true) 
	    {
		    yield return new WaitForSeconds(1); 
			
		    DoTimer ();
	    }	
    }
    /// <summary>
    /// Counts one second per call toward 1800. At 1 the label shows the remaining 1799 formatted by
    /// GetTime2. At exactly 1800 the button and its tween turn on. After that nothing changes.
    /// </summary>
    private void DoTimer ()
    {
	    OnLineTime ++;
	
	    if (OnLineTime < 1800)
	    {
		    LabelDesc.text = GameSDK.GetTime2(1800 - OnLineTime);		
	    }
	
	    if (OnLineTime == 1800) 
	    {
		    btn.IsEnable = true;
		    btn.GetComponent<BoxCollider>().enabled = true;
		    LabelDesc.text = desc;	
		
		    Tween.enabled = true;
	    }
    }
}
