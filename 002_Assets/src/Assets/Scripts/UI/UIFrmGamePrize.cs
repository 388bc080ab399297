/*
 * Shows a prize notice that slides in and out using two TweenTransform components. A type 2 result
 * of message 2/50 fills both labels from the first coin entry with a positive amount and sets
 * IsShowGame. The next game state 3 then plays the show tween; a state 3 with nothing pending
 * instead raises event_SHow. The query button hides the notice and also raises event_SHow. The
 * tween callbacks OnShowOver and OnHiddenOver manage the panel, and the hide callback deactivates
 * the object.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIFrmGamePrize : UIWindows
{
	public static event Event_SHow event_SHow;
    public static bool IsShow = false;
    private GameObject btnQuery;
    private static UIPanel panel2;
    private UILabel LabelDesc;
    private UILabel LabelDesc2;
    private string StrLabelDesc;
    private string StrLabelDesc2;
    private static TweenTransform[] tw;
    private bool IsShowGame;

    public override void OnAwake()
    {
        base.OnAwake();
        UIFrmTimePrize.ShowEvent_Prize += new Event_Prize(UIFrmTimePrize_ShowEvent_Prize);
        MessageLogic.event_DecodeMsg_2_50 += new Event_DecodeMsg_2_50(MessageLogic_event_DecodeMsg_2_50);
        MessageLogic.event_GameState += new Event_GameState(MessageLogic_event_GameState);
        btnQuery = transform.FindChild("btnQuery").gameObject;
        LabelDesc = transform.FindChild("LabelDesc").GetComponent<UILabel>();
        StrLabelDesc = LabelDesc.text;
        LabelDesc2 = transform.FindChild("LabelDesc2").GetComponent<UILabel>();
        StrLabelDesc2 = LabelDesc2.text;
        // Needs at least two TweenTransform components: the first is used for showing and the
        // second for hiding.
        tw = GetComponents<TweenTransform>();
        tw[0].callWhenFinished = "OnShowOver";
        tw[1].callWhenFinished = "OnHiddenOver";
        panel2 = GetComponent<UIPanel>();
        UIEventListener ue = UIEventListener.Get(btnQuery);
        ue.onClick = btnQuery_OnClick;
        SetVisible(false, false);
    }

    void UIFrmTimePrize_ShowEvent_Prize(int type, int num)
    {
        if (type == 2)
        {
        }
    }

    void MessageLogic_event_GameState(int state)
    {
        if (state == 3)
        {
            // IsShowGame is consumed here, so each prize message leads to at most one show.
            if (IsShowGame)
            {
                Show(true);
                IsShowGame = false;
            }
            else
            {
                if (event_SHow != null)
                {
                    event_SHow();
                }
            }
            
        }
    }

    void MessageLogic_event_DecodeMsg_2_50(int type, List<MatchCoin> list)
    {
        if (type == 2)
        {
            IsShowGame = true;
            string str;
            // Index stays 0 when no entry is positive. For example, amounts [0, 0, 500] pick index
            // 2, and the text reads 500 plus CoinName[2].
            int index = 0;
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].coinNum > 0)
                {
                    index = i;
                    break;
                }

            }
            LabelDesc.text = StrLabelDesc.Replace("&", list[index].coinNum + ConstString.CoinName[index]);
            // '*' becomes the cost of playing a game, then '&' becomes the prize amount with its
            // coin name.
            str= StrLabelDesc2.Replace("*", GameConfig.Cost_PlayGame + "");
            LabelDesc2.text = str.Replace("&", list[index].coinNum + ConstString.CoinName[index]);
        }
    }

    void MessageLogic_event_Prize(int type, int num)
    {
        if (type == 2)
        {
        }
    }


    private void btnQuery_OnClick(GameObject obj)
    {
        Show(false);
        if (event_SHow != null)
        {
            event_SHow();
        }
    }

    public void Show(bool boo)
    {
        IsShow = boo;
        if (boo)
        {
            if (panel2 != null)
            {
                panel2.enabled = true;
            }
            // The object is reactivated before the tween plays, because OnHiddenOver deactivated
            // it; Reset makes the tween start again from its beginning.
            this.gameObject.SetActiveRecursively(true);
            tw[0].Reset();
            tw[0].Play(true);
        }
        else
        {
            tw[1].Reset();
            tw[1].Play(true);
        }
    }

    void OnShowOver()
    {
        if (panel2 != null)
        {
            panel2.enabled = false;
            panel2.enabled = true;
        }
    }

    void OnHiddenOver()
    {
        if (panel2 != null)
        {
            panel2.enabled = false;
        }
        // Deactivation waits for the hide tween's callback, so the slide-out finishes before the
        // notice vanishes.
        this.gameObject.SetActiveRecursively(false);
    }
}
