/*
 * Shows the local player's profile: account name, nick, uid, two coin values, a level name, the
 * VIP badge, stars and head image. All of it is read from Desk.Players[0] each time the window is
 * shown. Controls are looked up and handlers attached lazily on the first SetVisible call, not on
 * awake. That same step subscribes to player-change events, which refresh the coin labels while
 * the window is active.
 */
using UnityEngine;
public class UIFrmPlayerInfo : UIWindows
{
    private UILabel labelUName;   //账户名
    private UILabel labelNick;    //昵称
    private UILabel labelUID;      //UID 
    private UILabel labelCoin0;
    private UILabel labelCoin5;      //自己的钻石
    private UILabel labelCoin6;     //vip等级
    private UISprite[] userLVimg = new UISprite[5];//等级显示

    private UISprite img_head;      //要修改的现实图片
    private UISprite uInfo_Viplv;     //VIP等级
    private GameObject btns;
    GameObject btnAchieve;

    /// <summary>
    /// This flag makes Init run its body once, so repeated SetVisible calls do not look controls up
    /// again or add duplicate event handlers.
    /// </summary>
    private bool IsInit = false;
    private void Init()
    {
        if (!IsInit)
        {
            MessageLogic.event_DeskPlayerChangeInfo += new Event_Player_Change(MessageLogic_event_DeskPlayerChangeInfo);
            labelUName = transform.FindChild("labelUName").GetComponent<UILabel>();
            labelNick = transform.FindChild("labelNick").GetComponent<UILabel>();
            labelUID = transform.FindChild("labelUID").GetComponent<UILabel>();
            labelCoin0 = transform.FindChild("labelCoin0").GetComponent<UILabel>();
            labelCoin5 = transform.FindChild("labelCoin5").GetComponent<UILabel>();
            labelCoin6 = transform.FindChild("labelCoin6").GetComponent<UILabel>();
            img_head = transform.FindChild("img_head").GetComponent<UISprite>();
            for (int i = 0; i < userLVimg.Length; i++)
            {
                userLVimg[i] = transform.FindChild("lvico" + i.ToString()).GetComponent<UISprite>();
            }
            uInfo_Viplv = transform.FindChild("lv0").GetComponent<UISprite>();

            GameObject obj = transform.FindChild("btn_close").gameObject;
            UIEventListener uel = UIEventListener.Get(obj);
            uel.onClick = btn_close_OnClick;

            btns = transform.FindChild("btn4").gameObject;
            uel = UIEventListener.Get(btns);
            uel.onClick = btns_OnClick;

            btnAchieve = transform.FindChild("btnAchieve").gameObject;
            uel = UIEventListener.Get(btnAchieve);
            uel.onClick = btnAchieve_OnClick;
            IsInit = true;
        }
    }
    private void MessageLogic_event_DeskPlayerChangeInfo(Player p, int type)
    {
        // Skips updates while hidden, since SetVisible reloads every value on the next show. Only
        // player index 0 with change types 0, 5 or 6 refreshes the three coin labels.
        if (this.gameObject.active)
        {
            if (p.PlayerIndex == 0)
            {
                if (type == 0 || type == 5 || type == 6)
                {
                    labelCoin0.text = p.m_Coin0.ToString();
                    labelCoin5.text = p.m_Coin5.ToString();
                    labelCoin6.text = GameSDK.GetLevelNameByCoin6(p.m_Coin6);
                }
            }
        }
    }
    public override void SetVisible(bool Show, bool IsShowBack)
    {
        base.SetVisible(Show, IsShowBack);

        UIHall.SetBackgroundVisible(IsShowBack);
        // Runs after base.SetVisible and before the fill below, because the labels are first
        // looked up here; this also runs on hide.
        Init();
        if (Show)
        {
            // Index 0 is treated as the local player; the account name comes from
            // MessageLogic.MyGameInfo instead.
            Player player = Desk.Players[0];
            labelUName.text = MessageLogic.MyGameInfo.userid;
            labelNick.text = player.Nick;
            labelUID.text = player.Uid.ToString();
            labelCoin0.text = player.m_Coin0.ToString();
            labelCoin5.text = player.m_Coin5.ToString();
            labelCoin6.text = GameSDK.GetLevelNameByCoin6(player.m_Coin6);
            SetLevel();
            img_head.spriteName = player.HeadImgName;
        }
    }
    private void SetLevel()
    {
        Player player = Desk.Players[0];
        int LV = GameSDK.GetVipLevelByCoin6(player.m_Coin6);
        // Level 7 gives 7 % 5 + 1 = 3 stars, level 4 gives 5, and level 5 starts again at 1; the
        // result never exceeds the five star sprites.
        int starNum = GameSDK.GetVIPLevel(player.m_Coin6) % 5 + 1;    
        uInfo_Viplv.spriteName = "lv" + LV.ToString();
        string str = "ico0";
        // The first starNum sprites are lit and the rest reset to ico6, so showing a lower level
        // after a higher one clears the old stars.
        for (int i = 0; i < starNum; i++)
        {
            userLVimg[i].spriteName = str;
        }
        for (int i = starNum; i < userLVimg.Length; i++)
        {
            userLVimg[i].spriteName = "ico6";
        }
    }
    //关闭
    private void btn_close_OnClick(GameObject obj)
    {
        SetVisible(false);
    }
    //成就
    private void btnAchieve_OnClick(GameObject obj)
    {
        // The Achieve window opens only after AchieveConfig.Init has filled the table.
        if (AchieveConfig.achList.Count > 0)
        {
            SetWindowsVisible("Achieve");
        }
    }
    //兑换
    private void btns_OnClick(GameObject obj)
    {
        SetWindowsVisible("InputMoney");
    }
}
