using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using static ConstString;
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

    string strlbtishi = string.Empty;
    public override void OnAwake()
    {
        self = this;
        base.OnAwake();
        MessageLogic.event_MatchState += new Event_MatchState(MessageLogic_event_MatchState);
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
            matchinfo.event_matchInfo -= new Event_MatchInfo(match_event_matchInfo);
            matchinfo.event_matchInfo += new Event_MatchInfo(match_event_matchInfo);
            MessageLogic.SendMsg_2_22((byte)bs_type, bs_index);
        }
    }
    private void match_event_matchInfo(GameMatchInfo matchinfo)
    {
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

        StopAllCoroutines();
        StartCoroutine(CutDownTime(match));
    }
    IEnumerator CutDownTime(GameMatchInfo match)
    {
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
/*************************[200系列比赛获奖']*************************/
public class UIFrmMatchTips3 : UIWindows
{
    public static UIFrmMatchTips3 self;
    private List<UILabel> lbKey = new List<UILabel>();
    private List<UILabel> lbName = new List<UILabel>();
    private List<UILabel> lbVal = new List<UILabel>();

    private List<UILabel> lbDes = new List<UILabel>();
    private string[] strlbDes = new string[3];
    private UILabel LabelPrize;
    private string strJiangLi;
    public override void OnAwake()
    {
        self = this;
        base.OnAwake();
        MessageLogic.event_MatchState +=new Event_MatchState(MessageLogic_event_MatchState);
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

        GameObject obj = transform.FindChild("btnClose2").gameObject;
        UIEventListener uel = UIEventListener.Get(obj);
        uel.onClick = sm_Btn_click;

        GameObject obj2 = transform.FindChild("btnClose").gameObject;
        uel = UIEventListener.Get(obj2);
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
            matchinfo.event_matchInfo-=new Event_MatchInfo(match_event_matchInfo);
        }
    }
    public void ShowTips(GameMatchInfo match)
    {
        for (int i = 0; i < 3; i++)
        {
            if (match.matchRanking.Count > i && match.matchRanking[i] != null)
            {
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
        UIWindows.ListWindows["matchListRoot"].SetVisible(); 
    }
    public void sm_Btn2_click(GameObject obj)
    {
        SetVisible(false);
    }
}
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
        Init();
        if (Show)
        {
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
        int LV2 = GameSDK.GetVIPLevel(player.m_Coin6) % 5 + 1;    
        uInfo_Viplv.spriteName = "lv" + LV.ToString();
        string str = "ico0";
        for (int i = 0; i < LV2; i++)
        {
            userLVimg[i].spriteName = str;
        }
        for (int i = LV2; i < userLVimg.Length; i++)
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
    static List<AchievePrize> achList = new List<AchievePrize>();
    static string Prize = string.Empty;
    static GameObject static_gameobject;
    public override void OnAwake()
    {
        base.OnAwake();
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
        if (type > (int)MATCH_CARD.match_card_boom && list[5].coinNum > 0)
        {
           UIFrmPrize.AddListAch(type, 5, list[5].coinNum);
        }
    }
    public static void AddListAch(int type, int cointype, long coinNum)
    {
        AchievePrize prize;
        prize = new AchievePrize();
        prize.type = type;
        prize.coinType = cointype;
        prize.coinVal = coinNum;
        achList.Add(prize);
    }
    public static void ShowAchieve()
    {
        if (achList.Count > 0)
        {
            achieve achiment = Desk.Players[0].GetAchieveByID(achList[0].type);
            AchieveType atype;
            atype = AchieveConfig.GetAchieveType(achiment);

            achList[0].achType = atype;
            ShowPanle(achList[0]);
        }
    }
    static void ShowPanle(AchievePrize atype)
    {
        if (atype != null)
        {
            LabelName.text = atype.achType.strName;
            LabelDesc.text = atype.achType.strDesc2;
            LabelPrize.text = atype.coinVal + ConstString.CoinName[atype.coinType];

            Prize = "+" + atype.coinVal + ConstString.CoinName[atype.coinType];

            achList.Remove(atype);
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
            panel2.enabled = false;
            panel2.enabled = true;
        }
    }
    void OnHiddenOver()
    {
        string prize = Prize;   //ShowAchieve 会换成下一个奖励
        if (achList.Count > 0)
        {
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
        UIShowLable.CreateLable(prize, Color.white, Color.white);
    }
}
/*************************[大厅进度条]*************************/
public class UIFrmProgress : MonoBehaviour
{
    private static UILabel LabelDesc;
    private static Transform SpriteTransform;

    private static bool IsShow;
    static UIFrmProgress self;
    void Awake()
    {
        self = this;
        Panel = this.GetComponent<UIPanel>();
        LabelDesc = this.GetComponentInChildren<UILabel>();

        SpriteTransform = transform.FindChild("icoLoad");

        Panel.enabled = false;
    }

    static UIPanel Panel = null;
    public static void ShowProgress(string desc)
    {
        if (IsShow)
        {
            return;
        }

        Panel.enabled = true;
        IsShow = true;

        self.StartCoroutine(RotationSprite());
    }
    public static void HiddenProgress()
    {
        IsShow = false;
        Panel.enabled = false;
    }
    static IEnumerator RotationSprite()
    {
        while (IsShow)
        {
            SpriteTransform.localRotation = SpriteTransform.localRotation * Quaternion.Euler(0f, 0f, 5);
            yield return 5;
        }
    }
}
/*************************[注册界面]*************************/
public class UIFrmReg : UIWindows
{
    private static UICheckbox Checkbox1;
    private static UICheckbox Checkbox2;
    private static UIPanel panelRegPhone;
    private static UIPanel panelRegEmail;
    private static GameObject btnReturn;
    private static GameObject btn_close;
    public override void OnAwake()
    {
        base.OnAwake();

        Checkbox1 = transform.FindChild("btnRegType1").GetComponent<UICheckbox>();
        Checkbox2 = transform.FindChild("btnRegType2").GetComponent<UICheckbox>();
        Checkbox1.eventReceiver = gameObject; Checkbox1.functionName = "Checkbox1OnCheck";
        Checkbox2.eventReceiver = gameObject; Checkbox2.functionName = "Checkbox2OnCheck";

        panelRegPhone = transform.FindChild("PanelPhoneReg").GetComponent<UIPanel>();
        panelRegEmail = transform.FindChild("PanelEmailReg").GetComponent<UIPanel>();

        btnReturn = transform.FindChild("btnReturnLogin").gameObject;
        UIEventListener uel = UIEventListener.Get(btnReturn);
        uel.onClick = btnReturn_OnClick;
        btn_close = transform.FindChild("btn_close").gameObject;
        uel = UIEventListener.Get(btn_close);
        uel.onClick = btn_close_OnClick;
    }
    private void btnReturn_OnClick(GameObject obj)
    {
        UIWindows.SetWindowsVisible("Login");
    }
    //关闭按钮
    private void btn_close_OnClick(GameObject obj)
    {
        UIWindows.SetWindowsVisible("Login");
    }
    //手机注册
    private void Checkbox1OnCheck(bool ischeck)
    {
        UIFrmRegHead.HiddenGameobject();
        if (ischeck)
        {
            panelRegPhone.gameObject.SetActiveRecursively(true);
            UIFrmRegPhone.Init();
            panelRegPhone.enabled = true;
        }
        else
        {
            panelRegPhone.gameObject.SetActiveRecursively(false);
            panelRegPhone.enabled = false;
        }
    }
    //邮箱注册
    private void Checkbox2OnCheck(bool ischeck)
    {
        UIFrmRegHead.HiddenGameobject();
        if (ischeck)
        {
            panelRegEmail.gameObject.SetActiveRecursively(true);
            panelRegEmail.enabled = true;
        }
        else
        {
            panelRegEmail.gameObject.SetActiveRecursively(false);
            panelRegEmail.enabled = false;
        }
    }
    //显示返回按钮，显示关闭按钮控制
    public static void SetRegPanelVisible(bool boo)
    {
        Checkbox1.gameObject.SetActiveRecursively(boo);
        Checkbox2.gameObject.SetActiveRecursively(boo);
        btnReturn.SetActiveRecursively(boo);
        btn_close.SetActiveRecursively(boo);
    }
    public override void SetVisible(bool Show, bool IsShowBack)
    {
        base.SetVisible(Show, IsShowBack);

        UIHall.SetBackgroundVisible(IsShowBack);
        if (Show)
        {
            UIFrmRegHead.HiddenGameobject();
            if (Checkbox1.isChecked)
            {
                panelRegPhone.gameObject.SetActiveRecursively(true);
                UIFrmRegPhone.Init();
                panelRegPhone.enabled = true;
                panelRegEmail.gameObject.SetActiveRecursively(false);
                panelRegEmail.enabled = false;
            }
            else
            {
                panelRegPhone.gameObject.SetActiveRecursively(false);
                panelRegPhone.enabled = false;
                panelRegEmail.gameObject.SetActiveRecursively(true);
                panelRegEmail.enabled = true;
            }
        }
    }
}
