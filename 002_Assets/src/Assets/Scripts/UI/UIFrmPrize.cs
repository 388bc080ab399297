/*
 * Queues achievement rewards and shows them one at a time in an animated popup. A 2/50 achievement
 * reward adds an entry to a static queue. UIFrmGamePrize's show event pops the first entry, fills
 * the labels and plays the show tween, and closing plays the hide tween. When hiding ends, the
 * next entry shows at once or the window deactivates, and the closed reward floats up as text. All
 * state is static, so OnAwake has to run before Show.
 */
using UnityEngine;
using System.Collections.Generic;
public class UIFrmPrize : UIWindows
{
    private static UILabel LabelDesc;
    private static UILabel LabelPrize;
    private static UILabel LabelName;

    private static GameObject btnClose;
    private static bool IsInit = false;
    public static bool IsShow = false;
    static UIPanel panel2;
    static TweenTransform[] tw;

    class AchievePrize
    {
        public AchieveType achType;
        public int type;
        public int coinType;
        public long coinVal;
    }
    /// <summary>
    /// A FIFO queue: index 0 is always the next reward shown, and an entry is removed as soon as it
    /// is displayed.
    /// </summary>
    static List<AchievePrize> achList = new List<AchievePrize>();
    static string Prize = string.Empty;
    static GameObject static_gameobject;
    public override void OnAwake()
    {
        base.OnAwake();
        // Lets the static Show reach this window; calling Show before OnAwake would hit a null
        // object.
        static_gameobject = this.gameObject;
        Init();
        SetVisible(false, false);
    }
    const string ShowWindOver = "OnShowOver";
    const string HiddenWindOver = "OnHiddenOver";
    private void Init()
    {
        if (!IsInit)
        {
            MessageLogic.event_DecodeMsg_2_50 += new Event_DecodeMsg_2_50(MessageLogic_event_DecodeMsg_2_50);
            MessageLogic.event_GameState += new Event_GameState(MessageLogic_event_GameState);
            UIFrmGamePrize.event_SHow += new Event_SHow(UIFrmGamePrize_event_SHow);

            LabelDesc = transform.FindChild("LabelDesc").GetComponent<UILabel>();
            LabelName = transform.FindChild("LabelName").GetComponent<UILabel>();
            LabelPrize = transform.FindChild("LabelPrize").GetComponent<UILabel>();
            btnClose = transform.FindChild("btn_Close").gameObject;

            tw = GetComponents<TweenTransform>();
            panel2 = this.GetComponent<UIPanel>();

            // callWhenFinished takes method names, so tw[0] has to be the show tween and tw[1] the
            // hide tween in component order.
            tw[0].callWhenFinished = ShowWindOver;
            tw[1].callWhenFinished = HiddenWindOver;

            UIEventListener uel = UIEventListener.Get(btnClose);
            uel.onClick = btnClose_OnClick;
            IsInit = true;
        }
    }
    void UIFrmGamePrize_event_SHow()
    {
        ShowAchieve();
    }
    void MessageLogic_event_GameState(int state)
    {
    }
    void MessageLogic_event_DecodeMsg_2_50(int type, List<MatchCoin> list)
    {
        // Only types above match_card_boom (2), that is achievement ids, with a positive coin-5
        // amount are queued. Type 4 with list[5].coinNum 10 queues 10 of coin 5. The list needs at
        // least six entries.
        if (type > (int)MATCH_CARD.match_card_boom && list[5].coinNum > 0)
        {
           UIFrmPrize.AddListAch(type, 5, list[5].coinNum);
        }
    }
    public static void AddListAch(int type, int cointype, long coinNum)
    {
        AchievePrize prize = new AchievePrize();
        prize.type = type;
        prize.coinType = cointype;
        prize.coinVal = coinNum;
        achList.Add(prize);
    }
    public static void ShowAchieve()
    {
        if (achList.Count > 0)
        {
            // The AchieveType is resolved at show time, so its reached flag reflects the player's
            // current value.
            achieve achiment = Desk.Players[0].GetAchieveByID(achList[0].type);
            achList[0].achType = AchieveConfig.GetAchieveType(achiment);
            ShowPanle(achList[0]);
        }
    }
    static void ShowPanle(AchievePrize achPrize)
    {
        if (achPrize != null)
        {
            LabelName.text = achPrize.achType.strName;
            LabelDesc.text = achPrize.achType.strDesc2;
            // ConstString.Init has to have filled CoinName; a coinVal of 10 with coinType 5 prints
            // 10 followed by CoinName[5].
            LabelPrize.text = achPrize.coinVal + ConstString.CoinName[achPrize.coinType];

            Prize = "+" + achPrize.coinVal + ConstString.CoinName[achPrize.coinType];

            // Removed before showing, so OnHiddenOver sees only the rewards still waiting.
            achList.Remove(achPrize);
            Show(true);
        }
    }
    private void btnClose_OnClick(GameObject obj)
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
            // The window is made active before the tween plays, since it starts deactivated after
            // the last hide.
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
            // Turning the panel off and on at once runs its disable and enable handlers, and it
            // ends enabled.
            panel2.enabled = false;
            panel2.enabled = true;
        }
    }
    void OnHiddenOver()
    {
        string prize = Prize;   //ShowAchieve 会换成下一个奖励
        if (achList.Count > 0)
        {
            // Chains straight into the next reward without deactivating the window.
            ShowAchieve();
        }
        else
        {
            if (panel2 != null)
            {
                panel2.enabled = false;
            }
            this.gameObject.SetActiveRecursively(false);
        }
        // The floating text always shows for the reward just closed, whether or not another
        // follows.
        UIShowLable.CreateLable(prize, Color.white, Color.white);
    }
}
