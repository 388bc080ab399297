/*
 * Recharge window that lists up to six packages, three per page. OnAwake subscribes to the config
 * event. The first config list fills each slot's money, bonus, VIP title, price and description,
 * and then the handler unsubscribes. Init binds slots "Money1" to "Money6" once, guarded by static
 * IsInit. Setting currPage refreshes the page label and calls ShowInput, which activates only that
 * page's slots. Hovering a slot darkens it and plays its sweep animation backwards. A buy button
 * sends that slot's package price to MessageLogic.chongzhi.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 充值界面
/// </summary>
public class UIFrmInputMoney : UIWindows {
    static bool IsInit = false;
    static bool IsSet = false;
    private GameObject btnClose;
    private static int inputMoneyRate = 100;

    static int inputmoney5Rate = 100;

    /// <summary>
    /// Three slots per page and six slots in all; every slot array is sized by InputCount.
    /// </summary>
    const int eachCount = 3;
    const int InputCount = 6;

    int m_currPage = 0;
    /// <summary>
    /// Assigning this property redraws the "n/total" label and the visible slots, so Init must have
    /// bound LabelPage first.
    /// </summary>
    int currPage
    {
        get { return m_currPage;}
        set 
        {
            m_currPage = value ;
            LabelPage.text = (m_currPage + 1) + "/" + GetPage();
            ShowInput();
        }
    }

    UILabel LabelPage;
    GameObject btnPageUp;
    GameObject btnPageDown;

    /// <summary>
    /// Gives 0 before Init. Afterwards count starts at 2, and 2 * 3 = 6 is not below 6, so it
    /// always returns 2 pages.
    /// </summary>
    int GetPage()
    {
        if (!IsInit)
        {
            return 0;
        }
        int count = 2;
        if (count * eachCount < InputCount)
        {
            count++;
        }

        if (count == 0)
        {
            count = 1;
        }
        return count;
    }

    //金额
    GameObject[] btnInput = new GameObject[InputCount];
    //整体
    GameObject[] objInput = new GameObject[InputCount];
    //背景1 背景2
    UISprite[,] objback = new UISprite[InputCount, 2];
    /// <summary>
    /// Per-slot sweep animation. It stays null when the slot has no "btnsaoguang" child, and is set
    /// back to null when a package has no bonus.
    /// </summary>
    Animation[] anisaoguang = new Animation[InputCount];

    //金币数据
    UILabel[] lableMoney = new UILabel[InputCount];
    //赠送数据
    UILabel[] LabelGive = new UILabel[InputCount];
    //等级 标题文本为"VIP修炼等级1星"  此处如果拆分两句会要求改component因此不拆
    UILabel[] LabelLevel = new UILabel[InputCount]; 
    UILabel[] LabelTitle = new UILabel[InputCount]; 
    UILabel[] LabelDesc = new UILabel[InputCount];
    UILabel[] LabelRmb = new UILabel[InputCount];

    List<InputInfo> showList= new List<InputInfo>();

    public override void OnAwake()
    {
        base.OnAwake();

        MessageLogic.event_Login += new Event_Login(MessageLogic_event_Login);
        MessageLogic.event_InputConfig += new Event_InputConfig(MessageLogic_event_InputConfig);
    }

    /// <summary>
    /// The list may hold at most six entries, because every label array is indexed by the list
    /// position.
    /// </summary>
    private void InitInputConfig(List<InputInfo> info)
    {
        showList = info;
        Init();
        for (int i = 0; i < info.Count; i++)
        {

            // Coins are scaled as a percentage with integer division. For example, coin 10000 at
            // rate 150 gives 15000, which is shown as "1" plus coinScale[4].
            lableMoney[i].text = GetCoinNumStr(info[i].coin * MessageLogic.inputMoneyRate /100) + ConstString.CoinName[0];
            if (info[i].givevalue > 0)
            {
                // Bonus type 0 uses the shortened coin format; other types print the raw scaled
                // number. givetype also indexes CoinName.
                if (info[i].givetype == 0)
                {
                    LabelGive[i].text = ConstString.Constring.strJiaSong + GetCoinNumStr(info[i].givevalue * MessageLogic.inputmoney5Rate / 100) + ConstString.CoinName[info[i].givetype];
                }
                else
                {
                    LabelGive[i].text = ConstString.Constring.strJiaSong + info[i].givevalue * MessageLogic.inputmoney5Rate / 100 + ConstString.CoinName[info[i].givetype];
                }
               
            }
            else
            {
                // A package with no bonus hides its bonus label and permanently destroys that
                // slot's sweep animation.
                LabelGive[i].enabled = false;
                if (anisaoguang[i]!= null)
                {
                    GameObject.Destroy(anisaoguang[i].gameObject);
                    anisaoguang[i] = null;
                }
            }
            
            // The star count cycles 1–5: level 7 gives 7 % 5 + 1 = 3 and level 5 gives 1.
            int vip = info[i].level %5 +1;
            LabelTitle[i].text = GameSDK.GetLevelNameByLevel(info[i].level) + vip + ConstString.Constring.strXing;
            LabelLevel[i].text = LabelTitle[i].text + ConstString.Constring.strXunZhang;
            LabelRmb[i].text = info[i].money + ConstString.Constring.strYuan;
            LabelDesc[i].text = getstrInputDesc(info[i].descindex);
        }
    }

    void MessageLogic_event_InputConfig(List<InputInfo> inputInfo)
    {
        Init();
        List<InputInfo> list = inputInfo;
        InitInputConfig(list);
        // A fresh delegate for the same method removes the earlier subscription, so only the first
        // config is applied.
        MessageLogic.event_InputConfig -= new Event_InputConfig(MessageLogic_event_InputConfig);
    }

    void MessageLogic_event_Login(int ret, Player p, string desc)
    {
    }
    private void Init()
    {
        if (!IsInit)
        {
            //保险箱  续费类
            GameObject btnSafebox = transform.FindChild("btnSafebox").gameObject;
            UIEventListener ue = UIEventListener.Get(btnSafebox);
            ue.onClick = btnSafebox_OnClick;

            
            for (int i = 0; i < btnInput.Length; i++)
            {
                objInput[i] = transform.FindChild("Money" + (i + 1).ToString()).gameObject;
                if (objInput[i] != null)
                {
                    Transform ts = objInput[i].transform.FindChild("btnsaoguang");
                    if (ts != null)
                    {
                        anisaoguang[i] = ts.GetComponent<Animation>();
                        // Sweep effects start hidden and appear only during a hover.
                        anisaoguang[i].gameObject.SetActiveRecursively(false);
                    }
                }
                ue = UIEventListener.Get(objInput[i]);
                ue.onHover = new UIEventListener.BoolDelegate(objInput_OnHover);

                // Every slot must contain these named children, because each lookup dereferences
                // the result directly.
                lableMoney[i] = objInput[i].transform.FindChild("LabelMoney").GetComponent<UILabel>();

                LabelGive[i] = objInput[i].transform.FindChild("LabelGive").GetComponent<UILabel>();

                LabelLevel[i] = objInput[i].transform.FindChild("LabelLevel").GetComponent<UILabel>();

                LabelTitle[i] = objInput[i].transform.FindChild("LabelTitle").GetComponent<UILabel>();

                LabelDesc[i] = objInput[i].transform.FindChild("LabelDesc").GetComponent<UILabel>();

                btnInput[i] = objInput[i].transform.FindChild("btnInputMoney").gameObject;

                LabelRmb[i] = btnInput[i].transform.FindChild("Label").GetComponent<UILabel>();

                objback[i, 0] = objInput[i].transform.FindChild("background").GetComponent<UISprite>();
                objback[i, 1] = objInput[i].transform.FindChild("background1").GetComponent<UISprite>();

                ue = UIEventListener.Get(btnInput[i]);
                ue.onClick = btnInput_OnClick;


            }

            btnPageUp = transform.FindChild("btnPageUp").gameObject;
            btnPageDown = transform.FindChild("btnPageDown").gameObject;
            LabelPage = transform.FindChild("LabelPage").GetComponent<UILabel>();
            ue = UIEventListener.Get(btnPageUp);
            ue.onClick = btnPageUp_OnClick;
            ue = UIEventListener.Get(btnPageDown);
            ue.onClick = btnPageDown_OnClick;

            btnClose = transform.FindChild("btn_close").gameObject;
            ue = UIEventListener.Get(btnClose);
            ue.onClick = btnClose_OnClick;
            IsInit = true;

        }
    }

    /// <summary>
    /// Zero or negative gives an empty string. For example, 123456789 gives "1" plus coinScale[8]
    /// and 25000 gives "2" plus coinScale[4], because the quotient truncates.
    /// </summary>
    static string GetCoinNumStr(long num)
    {
        string str = string.Empty;
        long coin = num;
        if (coin >= 100000000)
        {
            long num8 = coin / 100000000;
            str += num8 + ConstString.coinScale[8];
            return str;
        }

        if (coin >= 10000)
        {
            long num8 = coin / 10000;
            str += num8 + ConstString.coinScale[4];
            return str;
        }
        if (coin > 0)
        {
            str += coin;
            return str;
        }
        return str;
    }

    void SetInputMoney()
    {
        if (!IsSet)
        {
            
            IsSet = true;
        }
    }

    public override void SetVisible(bool Show, bool IsShowBack)
    {
        base.SetVisible(Show, IsShowBack);

        UIHall.SetBackgroundVisible(IsShowBack);
        
        // Init runs on both show and hide. Each show resets to page 0, and every call hides all
        // sweep effects.
        Init();
        if (Show)
        {
            SetInputMoney();
            currPage = 0;
        }

        for (int i = 0; i < anisaoguang.Length; i++)
        {
            if(anisaoguang[i]!= null)
            {
                anisaoguang[i].gameObject.SetActiveRecursively(false);
            }
        }
    }



    private void btnInput_OnClick(GameObject obj)
    {
        // The slot is found by matching the clicked button. A slot with no config entry sends
        // nothing.
        int index=-1;
        for (int i = 0; i < btnInput.Length; i++)
        {
            if (obj == btnInput[i])
            {
                index = i;
                break;
            }
        }

        if (index != -1)
        {
            if (showList != null && index < showList.Count)
            {
				// The package's money value, the price shown with strYuan, is what gets sent.
				MessageLogic.chongzhi(showList[index].money);
            }
        }
    }

    private void btnSafebox_OnClick(GameObject obj)
    {
        UIWindows.SetWindowsVisible("SafeBox",true);
    }

    private void ShowInput()
    {
        // Page 1 gives min 3 and max 6, so slots 0–2 are deactivated and 3–5 activated. A min
        // beyond 6 shows no slot.
        int min = (currPage) * eachCount;
        int max = (currPage + 1) * eachCount;
        if (min > InputCount)
        {
            min = 0;
            max = 0;
        }
        if (max > InputCount)
        {
            max = InputCount;
        }

        for (int i = 0; i < min; i++)
        {
            objInput[i].SetActiveRecursively(false);
        }

        for (int i = min; i < max; i++)
        {
            objInput[i].SetActiveRecursively(true);
        }

        for (int i = max; i < objInput.Length; i++)
        {
            objInput[i].SetActiveRecursively(false);
        }

        for (int i = min; i < max; i++)
		{
            // Shown slots are reset to the normal white tint with no sweep running, which clears
            // any hover state left from an earlier page.
            objback[i, 0].color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
            objback[i, 1].color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
            if (anisaoguang[i] != null)
            {
                anisaoguang[i].gameObject.SetActiveRecursively(false);
            }
        }
    }

    void objInput_OnHover(GameObject obj, bool boo)
    {
        if (boo)
        {
            for (int i = 0; i < objInput.Length; i++)
            {
                if (obj == objInput[i])
                {
                    // Hover tints both backgrounds grey at 0.568 and starts a sweep; leaving
                    // restores white but lets a running sweep finish.
                    objback[i, 0].color = new Color(0.568f, 0.568f, 0.568f, 1.0f);
                    objback[i, 1].color = new Color(0.568f, 0.568f, 0.568f, 1.0f);

                    if (anisaoguang[i] != null)
                    {
                        StartCoroutine(ShowAni(anisaoguang[i]));
                    }
                    break;
                }
            }
        }
        else
        {
            for (int i = 0; i < objInput.Length; i++)
            {
                if (obj == objInput[i])
                {
                    objback[i, 0].color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
                    objback[i, 1].color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
                    break;
                }
            }
        }
    }

    IEnumerator ShowAni(Animation ani)
    {
        ani.gameObject.SetActiveRecursively(true);

 
        // Negative speed from normalizedTime 1 plays the "baoguang" clip backwards at 1.5x from
        // its end. The coroutine then waits frame by frame until the clip stops and hides the
        // effect.
        ani["baoguang"].speed = -1.5f;
        ani["baoguang"].normalizedTime = 1;

        ani.Play();
        while (ani.isPlaying)
        {
            yield return 1;
        }
        ani.gameObject.SetActiveRecursively(false);
    }

    private void btnPageUp_OnClick(GameObject obj)
    {
        // Pages stay within 0 to GetPage() - 1; clicks beyond either end are ignored.
        if (currPage <= 0)
        {
            return;
        }
        currPage--;
    }

    private void btnPageDown_OnClick(GameObject obj)
    {
        if (currPage+1>= GetPage())
        {
            return;
        }
        currPage++;
    }

    void btnClose_OnClick(GameObject obj)
    {
        SetVisible(false, false);
    }

    /// <summary>
    /// Description indexes 0–5 map to strInputDesc1–6, and any other value falls back to the first
    /// text.
    /// </summary>
    string getstrInputDesc(int index)
    {
        switch (index)
        {
            case 0:
                return ConstString.Constring.strInputDesc1;
            case 1:
                return ConstString.Constring.strInputDesc2;
            case 2:
                return ConstString.Constring.strInputDesc3;
            case 3:
                return ConstString.Constring.strInputDesc4;
            case 4:
                return ConstString.Constring.strInputDesc5;
            case 5:
                return ConstString.Constring.strInputDesc6;
            default:
                return ConstString.Constring.strInputDesc1;
        }
    }
}

/// <summary>
/// One recharge package from the config: money is the price, level picks the VIP title, and coin is
/// the base amount. givetype and givevalue describe the bonus, with 0 meaning no bonus, and
/// descindex selects the description.
/// </summary>
public class InputInfo
{
    public int money;
    public int level;
    public int givetype;
    public long givevalue;
    public long coin;
    public int descindex;
}
