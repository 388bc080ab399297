/*
 * Shows the detail view for one prize and collects the contact details needed to claim it. The
 * view's widgets live in static fields that Init fills once, and Init needs OnAwake to have stored
 * the window's GameObject first. After that, ShowAward can be called without an instance: it fills
 * the labels and image, clears every input and tip, and shows only the info panel that matches the
 * prize's awardType. Pressing the claim button validates that panel through btnEdit_OnClick,
 * copies the values into Award.dh_myinfo, runs the prize's own checks and sends the request.
 * IsAskAward blocks repeat presses until askGetPrizeResult reports back.
 */
using System;
using UnityEngine;

public class UIFrmAwardMore : UIWindows
{
	public UIFrmAwardMore()
	{
	}

    public override void OnAwake()
	{
        base.OnAwake();
        // Stored before Init runs, because Init does nothing while this is null.
        static_gameobj = gameObject;

        btnClose = transform.FindChild("btn_close").gameObject;
        UIEventListener listener = UIEventListener.Get(btnClose);
        listener.onClick = btnClose_OnClick;

        Init();

        // Keeps the coin label current while the window exists.
        MessageLogic.event_DeskPlayerChangeInfo += MessageLogic_event_DeskPlayerChangeInfo;
	}

    /// <summary>
    /// Only seat index 0 is handled, the same seat that btnAward_OnClick passes to CheckAward, and
    /// only the ChangeCoin5 change type copies m_Coin5 into LabelCoin6.
    /// </summary>
    private void MessageLogic_event_DeskPlayerChangeInfo(Player p, int type)
    {
        if (p.PlayerIndex != 0)
        {
            return;
        }
        if (type == (int)DeskPlayerChangeType.ChangeCoin5)
        {
            LabelCoin6.text = p.m_Coin5.ToString();
        }
    }

	public override void SetVisible(bool Show,bool IsShowBack)
	{
        base.SetVisible(Show, IsShowBack);
        // The hall background follows IsShowBack on show and hide alike, so hiding with false also
        // hides the background.
        UIHall.SetBackgroundVisible(IsShowBack);
	}

    /// <summary>
    /// Looks up every widget once and caches it in static fields, and the IsInit guard turns later
    /// calls into a no-op. If the window GameObject has not been stored yet, nothing is set and
    /// IsInit stays false, so ShowAward relies on OnAwake having run first.
    /// </summary>
    private static void Init()
    {
        if (!IsInit)
        {
            if (static_gameobj != null)
            {
                Transform transform = static_gameobj.transform;
                LabelName = transform.FindChild("LabelName").GetComponent<UILabel>();
                LabelType = transform.FindChild("LabelType").GetComponent<UILabel>();
                LabelCoin = transform.FindChild("LabelCoin").GetComponent<UILabel>();
                LabelDesc = transform.FindChild("LabelDesc").GetComponent<UILabel>();

                LabelCoin6 = transform.FindChild("LabelCoin6").GetComponent<UILabel>();
                // Shows 0 until the first ChangeCoin5 event for the local player arrives.
                LabelCoin6.text = "0";
                LabelMoneyTip = transform.FindChild("LabelMoneyTip").GetComponent<UILabel>();
                LabelAwardTip = transform.FindChild("LabelAwardTip").GetComponent<UILabel>();

                imgAward = transform.FindChild("imgAward").GetComponent<UITexture>();

                btnAward = transform.FindChild("btnAward").gameObject;
                UIEventListener listener = UIEventListener.Get(btnAward);
                listener.onClick = btnAward_OnClick;

                btnBack = transform.FindChild("btnBack").gameObject;
                listener = UIEventListener.Get(btnBack);
                listener.onClick = btnBack_OnClick;

                // The original material is kept in mat so its texture can be restored for prizes
                // with no image, while the widget draws with its own new Material so that setting
                // mainTexture in ShowAward leaves the original untouched.
                mat = imgAward.material;
                imgAward.material = new Material(mat);

                // Each info panel is searched under its own transform, so PInfo1 and PInfo3 can
                // both have a child named InputPhone without the lookups mixing them up.
                pinfo1 = transform.FindChild("PInfo1").gameObject;
                transform = pinfo1.transform;

                InputAwardPhone = transform.FindChild("InputPhone").GetComponent<UIInput>();
                InputAwardPhone2 = transform.FindChild("InputPhone2").GetComponent<UIInput>();
                LabelTip1 = transform.FindChild("LabelTip1").GetComponent<UILabel>();

                // transform is reset to the window root before each panel lookup because the
                // previous step moved it into a panel.
                transform = static_gameobj.transform;
                pinfo2 = transform.FindChild("PInfo2").gameObject;
                transform = pinfo2.transform;

                InputQQ = transform.FindChild("InputQQ").GetComponent<UIInput>();
                InputQQ2 = transform.FindChild("InputQQ2").GetComponent<UIInput>();
                LabelTip2 = transform.FindChild("LabelTip2").GetComponent<UILabel>();

                transform = static_gameobj.transform;
                pinfo3 = transform.FindChild("PInfo3").gameObject;
                transform = pinfo3.transform;
                InputName = transform.FindChild("InputName").GetComponent<UIInput>();
                InputInputAddress = transform.FindChild("InputAddress").GetComponent<UIInput>();
                InputPhone = transform.FindChild("InputPhone").GetComponent<UIInput>();
                InputBianma = transform.FindChild("InputBianma").GetComponent<UIInput>();
                LabelTip3 = transform.FindChild("LabelTip3").GetComponent<UILabel>();

                LabelMoneyTip.enabled = false;
                IsInit = true;
            }
        }
    }

    /// <summary>
    /// Fills the view from award and opens it. awardType picks the input panel: 0 hides all three
    /// and shows the money tip, 1 shows PInfo1 (phone twice), 2 shows PInfo2 (QQ twice), and 3
    /// shows PInfo3 (name, address, phone, Bianma). Any other value leaves the panels as they were.
    /// </summary>
    public static void ShowAward(GameAwards award)
    {
        Init();
        m_Award = award;
        LabelName.text = m_Award.strName;
        // ptype is read as 1-based, so ptype 1 reads AwardTypeName[0].
        LabelType.text = ConstString.AwardTypeName[m_Award.ptype - 1];
        LabelCoin.text = m_Award.strCoin;
        LabelDesc.text = m_Award.des;

        if (m_Award.image != null)
        {
            imgAward.material.mainTexture = m_Award.image;
        }
        else
        {
            imgAward.material.mainTexture = mat.mainTexture;
        }
        // The texture was changed on the material rather than through the widget, so the widget is
        // told to redraw.
        imgAward.MarkAsChanged();

        // Inputs and tips are cleared on each show so that values typed for a previously viewed
        // prize are not carried over.
        SetWindowsVisible("AwardMore", true);
        InputName.text = string.Empty;
        InputPhone.text = string.Empty;
        InputInputAddress.text = string.Empty;
        InputBianma.text = string.Empty;

        InputAwardPhone.text = string.Empty;
        InputAwardPhone2.text = string.Empty;

        InputQQ.text = string.Empty;
        InputQQ2.text = string.Empty;

        LabelTip1.text = string.Empty;
        LabelTip2.text = string.Empty;
        LabelTip3.text = string.Empty;
        LabelAwardTip.text = string.Empty;
        LabelMoneyTip.enabled = false;

        if (award.awardType == 0)
        {
            pinfo1.SetActiveRecursively(false);
            pinfo2.SetActiveRecursively(false);
            pinfo3.SetActiveRecursively(false);
            LabelMoneyTip.enabled = true;
        }
        else if (award.awardType == 1)
        {
            pinfo1.SetActiveRecursively(true);
            pinfo2.SetActiveRecursively(false);
            pinfo3.SetActiveRecursively(false);
        }
        else if (award.awardType == 2)
        {
            pinfo1.SetActiveRecursively(false);
            pinfo2.SetActiveRecursively(true);
            pinfo3.SetActiveRecursively(false);
        }
        else if (award.awardType == 3)
        {
            pinfo1.SetActiveRecursively(false);
            pinfo2.SetActiveRecursively(false);
            pinfo3.SetActiveRecursively(true);
        }
    }

    private void btnClose_OnClick(GameObject obj)
    {
        SetVisible(false, false);
    }

    /// <summary>
    /// Claim flow: the press is ignored while a request is pending, and btnEdit_OnClick must accept
    /// the visible panel's inputs. CheckAward on the local player must then return 0, and after it
    /// CheckAwardUInfo must return 0. For CheckAwardUInfo, 1, 2 and any other value show the tip of
    /// panel 1, 2 or 3 respectively.
    /// </summary>
    private static void btnAward_OnClick(GameObject obj)
    {
        if (IsAskAward) return;

        if (m_Award != null)
        {
            int check = 0;
            int check1 = 0;
            if (m_Award != null)
            {
                if (!btnEdit_OnClick(null))
                    return;

                check = m_Award.CheckAward(Desk.Players[0]);
                if (check == 0)
                {
                    check1 = m_Award.CheckAwardUInfo();
                    if (check1 == 0)
                    {
                        // Set before sending so further presses return early until
                        // askGetPrizeResult clears it.
                        IsAskAward = true;

                        LabelTip1.text = string.Empty;
                        LabelTip2.text = string.Empty;
                        LabelTip3.text = string.Empty;
                        LabelAwardTip.text = string.Empty;

                        // askGetPrizeResult is passed as the callback that receives the result
                        // code.
                        Award.askGetPrize(m_Award, askGetPrizeResult);
                    }

                    else if (check1 == 1)
                    {
                        LabelTip1.text = ConstString.Constring.strAwardTip1;
                    }
                    else if (check1 == 2)
                    {
                        LabelTip2.text = ConstString.Constring.strAwardTip2;
                    }
                    else
                    {
                        LabelTip3.text = ConstString.Constring.strAwardTip3;
                    }
                }
                else
                {
                    // Any nonzero CheckAward result lands here; with coinType 1, for example,
                    // every '*' in strAwardTip4 becomes CoinName[1].
                    LabelAwardTip.text = ConstString.Constring.strAwardTip4.Replace("*", ConstString.CoinName[m_Award.coinType]);
                }
            }
        }
    }

    private static void btnBack_OnClick(GameObject obj)
    {
        // Switches to the window registered as "Award".
        SetWindowsVisible("Award", true);
    }

    /// <summary>
    /// Clears the pending flag whatever the result. Code 9 is the only one with its own message,
    /// which is split between ptype 3 and all other types; every other code shows strAwardTip10.
    /// </summary>
    private static void askGetPrizeResult(int result)
    {
        IsAskAward = false;
        if (result == 9)
        {
            if (m_Award.ptype == 3)
            {
                LabelAwardTip.text = ConstString.Constring.strAwardTip11;
            }
            else
            {
                LabelAwardTip.text = ConstString.Constring.strAwardTip9;
            }
        }
        else
        {
            LabelAwardTip.text = ConstString.Constring.strAwardTip10;
        }
    }

    /// <summary>
    /// Validates the inputs of the panel that matches awardType and, when they pass, writes them
    /// into Award.dh_myinfo. Returns true for awardType 0 with no input, and false for a null
    /// m_Award or an awardType outside 0 to 3. btnAward_OnClick calls it with a null argument.
    /// </summary>
    private static bool btnEdit_OnClick(GameObject obj)
    {
        bool flag = false;

        if (m_Award != null)
        {
            switch (m_Award.awardType)
            {
                case 0:
                    {
                        flag = true;
                    }
                    break;

                case 1:
                    {
                        string phone = InputAwardPhone.text.Trim();
                        string phone2 = InputAwardPhone2.text.Trim();
                        // Both phone entries must match after trimming and pass
                        // GameSDK.txtCheckTel; "123" and " 123 " count as equal because both are
                        // trimmed.
                        if (GameSDK.txtCheckTel(phone) && phone2 == phone)
                        {
                            flag = true;
                            Award.dh_myinfo.TelMoney = phone;

                            LabelTip1.text = string.Empty;
                        }
                        else
                        {
                            LabelTip1.text = ConstString.Constring.strAwardTip1;
                        }
                    }
                    break;

                case 2:
                    {
                        string qq = InputQQ.text.Trim();
                        string qq2 = InputQQ2.text.Trim();

                        if (GameSDK.txtCheckQQ(qq) && qq2 == qq)
                        {
                            flag = true;
                            Award.dh_myinfo.QQ = qq;
                            LabelTip2.text = string.Empty;
                        }
                        else
                        {
                            LabelTip2.text = ConstString.Constring.strAwardTip2;
                        }
                    }
                    break;

                case 3:
                    {
                        // The checks run in order and stop at the first failure, so only one tip
                        // shows: a name of at least 2 characters, a phone accepted by txtCheckTel,
                        // an address of at least 8 characters, and a Bianma accepted by
                        // txtCheckBian. dh_myinfo is written only after all four pass.
                        string name = InputName.text.Trim();
                        string phone = InputPhone.text.Trim();
                        string addr = InputInputAddress.text.Trim();
                        string bianma = InputBianma.text.Trim();

                        if (name.Length < 2)
                        {
                            LabelTip3.text = ConstString.Constring.strAwardTip5;
                            return false;
                        }

                        if (!GameSDK.txtCheckTel(phone))
                        {
                            LabelTip3.text = ConstString.Constring.strAwardTip6;
                            return false;
                        }

                        if (addr.Length < 8)
                        {
                            LabelTip3.text = ConstString.Constring.strAwardTip7;
                            return false;
                        }

                        if (!GameSDK.txtCheckBian(bianma))
                        {
                            LabelTip3.text = ConstString.Constring.strAwardTip8;
                            return false;
                        }

                        Award.dh_myinfo.Tel = phone;
                        Award.dh_myinfo.Bianma = bianma;
                        Award.dh_myinfo.Name = name;
                        Award.dh_myinfo.Addr = addr;
                        LabelTip3.text = string.Empty;
                        flag = true;
                    }
                    break;
            }
        }

        return flag;
    }

	/// <summary>
	/// The prize last shown by ShowAward; the claim flow and the result callback both read it.
	/// </summary>
	private static GameAwards m_Award;
	private static GameObject static_gameobj;
	private static UILabel LabelName;
	private static UILabel LabelType;
	private static UILabel LabelCoin;
	private static UILabel LabelDesc;
	private static UILabel LabelCoin6;
	private static UITexture imgAward;
	private static Material mat;
	private static GameObject btnAward;
	private static GameObject btnBack;
	/// <summary>
	/// True from the moment a claim is sent until askGetPrizeResult runs.
	/// </summary>
	private static bool IsAskAward;
	private static UILabel LabelMoneyTip;
	private static UILabel LabelAwardTip;
	private static GameObject pinfo3;
	private static UIInput InputName;
	private static UIInput InputInputAddress;
	private static UIInput InputPhone;
	private static UIInput InputBianma;
	private static UILabel LabelTip3;
	private static GameObject pinfo2; 
	private static UIInput InputQQ;
	private static UIInput InputQQ2;
	private static UILabel LabelTip2; 
	private static GameObject pinfo1;
	private static UIInput InputAwardPhone;
	private static UIInput InputAwardPhone2;
	private static UILabel LabelTip1;
	/// <summary>
	/// Set by Init once all widget lookups have been done.
	/// </summary>
	private static bool IsInit = false;
	private static GameObject btnClose;
}
