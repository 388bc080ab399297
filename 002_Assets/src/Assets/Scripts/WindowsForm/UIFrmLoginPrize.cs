/*
 * Shows a login reward popup driven by two server messages. The Decode_1_10 handler only stores
 * the reward type, day, coin type and amount. The later DecodeMsg_2_10 handler opens the popup if
 * a type-1 reward with a positive amount was stored, then clears the stored values. The static
 * Show method plays one of two TweenTransform components (index 0 shows, index 1 hides), and their
 * finish callbacks either refresh the panel or deactivate the object and float the prize text.
 */
using UnityEngine;
using static ConstString;
using System.Collections.Generic;
/// <summary>
/// 登录奖励
/// </summary>
public class UIFrmLoginPrize: UIWindows
{
    string Prize = string.Empty;
    private static UILabel LabelDesc = null;
    private static UILabel LabelDesc1 = null;//每天可以领取金币数
    public Transform panentTranf;
    private GameObject btnQuery = null;
    private static string Desc = string.Empty;
    private static string Desc1 = string.Empty; //每天可以领取金币数
    private static UIPanel panel2 = null;
    private static GameObject static_gameobject = null;
    public static bool IsShow = false;
    private static TweenTransform[] tw = null;
    private int m_type = 0;
    private int m_day = 0;
    private int m_cointype = 0;
    private int m_val = 0;
    public override void OnAwake()
    {
        base.OnAwake();
        MessageLogic.event_Decode_1_10 += new Event_Decode_1_10(MessageLogic_event_Decode_1_10);
        MessageLogic.event_DecodeMsg_2_10 += new Event_DecodeMsg_2_10(MessageLogic_event_DecodeMsg_2_10);

        LabelDesc = transform.FindChild("LabelDesc").GetComponent<UILabel>();
        LabelDesc1 = transform.FindChild("LabelDesc1").GetComponent<UILabel>();
        btnQuery = transform.FindChild("btnQuery").gameObject;
        tw = GetComponents<TweenTransform>();
        tw[0].callWhenFinished = "OnShowOver";
        tw[1].callWhenFinished = "OnHiddenOver";
        panel2 = GetComponent<UIPanel>();
        // The original label texts are kept as templates, so "*" and "&" are replaced from the
        // untouched text on every show.
        Desc = LabelDesc.text;
        Desc1 = LabelDesc1.text;
        UIEventListener listener = UIEventListener.Get(btnQuery);
        static_gameobject = gameObject;
        listener.onClick = btnQuery_OnClick;
        // Starts hidden. Show relies on the statics set above, so it works only after OnAwake has
        // run.
        gameObject.SetActiveRecursively(false);
        IsShow = false;
    }

    private void MessageLogic_event_DecodeMsg_2_10(List<RoomType> room)
    {
        if (m_type == 1 && m_val > 0)
        {
            // Example: day 3 with value 200 puts "3" in place of "*" and "200" plus the coin name
            // in place of "&".
            string str = Desc.Replace("*", m_day.ToString()).Replace("&", m_val + CoinName[m_cointype]);
            LabelDesc.text = str;
            int d = 0;
            // Daily amount for the second label: day 2 gives (2 + 1) * 5 = 15, day 5 gives 30, and
            // every day from 6 on is fixed at 30.
            if(m_day <6)
            {
                d = (m_day+ 1) * 5;
            }
            else
            {
                d = 30;//第6天以后都是30
            }
            str = Desc1.Replace("*", d.ToString() + CoinName[m_cointype]);
            LabelDesc1.text = str;
            Prize = "+" + m_val + CoinName[m_cointype];
            Show(true);
        }
        // Cleared whether or not the popup opened, so a later room list with no new Decode_1_10
        // does not show it again.
        m_type = 0;
        m_val = 0;
    }

    private void MessageLogic_event_Decode_1_10(byte type, int day, byte cointype, int val)
    {
        m_type = type;
        m_day = day;
        m_cointype = cointype;
        m_val = val;
    }

    private void btnQuery_OnClick(GameObject obj)
    {
        Show(false);
    }

    public static void Show(bool boo)
    {
        IsShow = boo;
        if (boo)
        {
            if (panel2 != null)
            {
                panel2.enabled = true;
            }
            static_gameobject.SetActiveRecursively(true);
            tw[0].Reset();
            tw[0].Play(true);
        }
        else
        {
            tw[1].Reset();
            tw[1].Play(true);
        }
    }

    private void OnShowOver()
    {
        if (panel2 != null)
        {
            // The panel is switched off and straight back on once the show tween finishes.
            panel2.enabled = false;
            panel2.enabled = true;
        }
    }

    private void OnHiddenOver()
    {
        if (panel2 != null)
        {
            panel2.enabled = false;
        }
        gameObject.SetActiveRecursively(false);
        // The floating prize text appears only after the hide tween has finished.
        UIShowLable.CreateLable(Prize, Color.white, Color.white);
    }
}
