/*
 * Drives an email-based registration form with four inputs and five tip labels. Each input is
 * checked locally when it loses focus, and the account and nickname are also checked with the
 * server through coroutines whose callbacks write into the tip labels. Submitting, by button or
 * the Return key, re-runs the local checks in field order and stops at the first failure.
 * Otherwise it saves the entries and starts the register request. On a zero result the saved
 * values go to UIFrmRegHead for head selection, and this form is hidden.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIFrmRegEmail : MonoBehaviour
{
    private UIInput uiInputUName;
    private UIInput uiInputPwd;
    private UIInput uiInputPwd2;
    private UIInput uiInputNick;

    /// <summary>
    /// Slots 0 to 3 hold the tips for account, password, confirm password and nickname, and slot 4
    /// holds general errors such as connection failures; they are found as LabelTip1 to LabelTip5.
    /// </summary>
    private UILabel[] uiLabelTip = new UILabel[5];
    /// <summary>
    /// Tab focus order: account, password, confirm password, nickname.
    /// </summary>
    private List<GameObject> selextObjs = new List<GameObject>();
    private int SelectObjIndex = 0;
    private int reg_sp;
    /// <summary>
    /// The reg_ fields hold the values from the last submit that passed every local check, so
    /// RegCallBack forwards exactly those even if the inputs are edited while the request runs.
    /// </summary>
    string reg_Userid = string.Empty;
    string reg_Pwd = string.Empty;
    string reg_Nick = string.Empty;
    // Use this for initialization
    void Start()
    {
        uiInputUName = this.transform.FindChild("InputUName").GetComponent<UIInput>();
        uiInputPwd = this.transform.FindChild("InputPwd").GetComponent<UIInput>();
        uiInputPwd2 = this.transform.FindChild("InputPwd2").GetComponent<UIInput>();
        uiInputNick = this.transform.FindChild("InputNick").GetComponent<UIInput>();
        for (int i = 0; i < uiLabelTip.Length; i++)
        {
            uiLabelTip[i] = this.transform.FindChild("LabelTip" + (i + 1).ToString()).GetComponent<UILabel>();
            uiLabelTip[i].text = string.Empty;
        }
        GameObject btnObj = this.transform.FindChild("btn_Reg").gameObject;
        UIEventListener listen = UIEventListener.Get(btnObj);
        listen.onClick = btnReg_OnClick;

        selextObjs.Add(uiInputUName.gameObject);
        selextObjs.Add(uiInputPwd.gameObject);
        selextObjs.Add(uiInputPwd2.gameObject);
        selextObjs.Add(uiInputNick.gameObject);
        for (int i = 0; i < selextObjs.Count; i++)
        {
            listen = UIEventListener.Get(selextObjs[i]);
            listen.onSelect = OnSelectFouce;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (this.gameObject.active)
        {
            // Tab focus cycling is skipped when GameSDK.IsPad() is true, while Return submits from
            // any field.
            if (!GameSDK.IsPad() && Input.GetKeyDown(KeyCode.Tab))
            {
                Table_NextSelect();
            }
            if (Input.GetKeyDown(KeyCode.Return))
            {
                // Null is passed because the handler never reads its argument.
                btnReg_OnClick(null);
            }
        }
    }

    void Table_NextSelect()
    {
        // If focus is on none of the four inputs, no match is found and Tab does nothing. Example:
        // from the confirm input at index 2 focus moves to index 3 (nickname); from nickname,
        // (3+1)%4 gives 0 and focus wraps to the account.
        for (int i = 0; i < selextObjs.Count; i++)
        {
            if (UICamera.selectedObject == selextObjs[i])
            {
                SelectObjIndex = (i + 1) % selextObjs.Count;
                UICamera.selectedObject = selextObjs[SelectObjIndex];
                break;
            }
        }
    }

    /// <summary>
    /// The isError flag is not used, and an empty tip clears the slot.
    /// </summary>
    void ShowTip(int index, string tip, bool isError)
    {
        uiLabelTip[index].text = tip;
    }

    /// <summary>
    /// Maps register result codes to tips: 0 moves on to head selection; 2 and 3 go to the account
    /// slot; 4 and 5 go to the nickname slot; 1, -1 and any unknown code go to the general slot.
    /// </summary>
    void RegCallBack(Reg_Type regtype, int result)
    {
        switch (result)
        {
            case 0:
                {
                    UIFrmRegHead.ShowSelectHead(reg_Userid, reg_Pwd, reg_Nick, reg_sp);
                    // ShowSelectHead has already hidden the register panel through UIFrmReg; this
                    // line also hides the form's own object.
                    this.gameObject.SetActiveRecursively(false);
                }
                break;
            case -1: // 未连接状态，无法发送
                {
                    ShowTip(4, ConstString.Constring.RegTip19, true);
                }
                break;
            case 1:
                {
                    ShowTip(4, ConstString.Constring.RegTip14, true);
                }
                break;
            case 2:
                {
                    ShowTip(0, ConstString.Constring.RegTip6, true);
                }
                break;
            case 3:
                {
                    ShowTip(0, ConstString.Constring.RegTip16, true);
                }
                break;
            case 4:
                {
                    ShowTip(3, ConstString.Constring.RegTip17, true);
                }
                break;
            case 5:
                {
                    ShowTip(3, ConstString.Constring.RegTip18, true);
                }
                break;
            default:
                {
                    ShowTip(4, ConstString.Constring.RegTip19, true);
                }
                break;
        }
    }

    /// <summary>
    /// Uses the same code mapping as RegCallBack for the account, but 4 and 5 are not listed, so
    /// they fall to the default general tip.
    /// </summary>
    void CheckUseridCallBack(Reg_Type regtype, int result)
    {
        switch (result)
        {
            case 0:
                {
                    ShowTip(0, string.Empty, false);
                }
                break;
            case -1: // 未连接状态，无法发送
                {
                    ShowTip(4, ConstString.Constring.RegTip19, true);
                }
                break;
            case 1:
                {
                    ShowTip(4, ConstString.Constring.RegTip14, true);
                }
                break;
            case 2:
                {
                    ShowTip(0, ConstString.Constring.RegTip6, true);
                }
                break;
            case 3:
                {
                    ShowTip(0, ConstString.Constring.RegTip16, true);
                }
                break;
            default:
                {
                    ShowTip(4, ConstString.Constring.RegTip19, true);
                }
                break;
        }
    }

    /// <summary>
    /// Uses the same mapping as RegCallBack for the nickname, but 2 and 3 are not listed, so they
    /// fall to the default general tip.
    /// </summary>
    void CheckNickCallBack(Reg_Type regtype, int result)
    {
        switch (result)
        {
            case 0:
                {
                    ShowTip(3, string.Empty, false);
                }
                break;
            case -1: // 未连接状态，无法发送
                {
                    ShowTip(4, ConstString.Constring.RegTip19, true);
                }
                break;
            case 1:
                {
                    ShowTip(4, ConstString.Constring.RegTip14, true);
                }
                break;
            case 4:
                {
                    ShowTip(3, ConstString.Constring.RegTip17, true);
                }
                break;
            case 5:
                {
                    ShowTip(3, ConstString.Constring.RegTip18, true);
                }
                break;
            default:
                {
                    ShowTip(4, ConstString.Constring.RegTip19, true);
                }
                break;
        }
    }

    void btnReg_OnClick(GameObject obj)
    {
        int result = 0;
        // The account is trimmed and lowercased, both here and on blur, so the value checked
        // matches the value sent.
        string userid = uiInputUName.text.Trim().ToLower();
        string pwd = uiInputPwd.text.Trim();
        string pwd2 = uiInputPwd2.text.Trim();
        string nick = uiInputNick.text.Trim();
        //检查帐号格式
        result = Regest.check_userid_str_isemail(userid);
        // A result of 1 shows RegTip8, and any other non-zero result shows RegTip6.
        if (result != 0)
        {
            if (result == 1)
            {
                ShowTip(0, ConstString.Constring.RegTip8, true);
            }
            else
            {
                ShowTip(0, ConstString.Constring.RegTip6, true);
            }
            return;
        }

        result = Regest.check_is_pwd(pwd);
        if (result != 0)
        {
            if (result == 1)
            {
                ShowTip(1, ConstString.Constring.RegTip11, true);
            }
            else
            {
                ShowTip(1, ConstString.Constring.RegTip21, true);
            }
            return;
        }

        // The confirmation must pass the format check before it is compared, so a malformed
        // confirmation shows a format tip rather than the mismatch tip.
        result = Regest.check_is_pwd(pwd2);
        if (result != 0)
        {
            if (result == 1)
            {
                ShowTip(2, ConstString.Constring.RegTip11, true);
            }
            else
            {
                ShowTip(2, ConstString.Constring.RegTip21, true);
            }
            return;
        }
        // This exact, case-sensitive comparison is reached only when both passwords are well
        // formed.
        if (pwd2 != pwd)
        {
            ShowTip(2, ConstString.Constring.RegTip12, true);
            return;
        }

        result = Regest.check_nick_str(nick);
        if (result != 0)
        {
            if (result == 1)
            {
                ShowTip(3, ConstString.Constring.RegTip10, true);
            }
            else
            {
                ShowTip(3, ConstString.Constring.RegTip9, true);
            }
            return;
        }

        // The values are saved only after every check has passed.
        this.reg_Userid = userid;
        this.reg_Pwd = pwd;
        this.reg_Nick = nick;
        this.reg_sp = GameConfig.GameCurrSP;
        // The coroutine runs on UIHall.static_UIHall, so it keeps running after RegCallBack
        // deactivates this form's object; Unity stops coroutines hosted on inactive objects. The
        // register type, account, password, nickname and GameConfig.GameCurrSP are sent along with
        // the fixed arguments 2, 1 and "0".
        UIHall.static_UIHall.StartCoroutine(Regest.IERegistUser(Reg_Type.REG_EMAIL, userid, pwd, nick, GameConfig.GameCurrSP, 2, 1, "0", RegCallBack));
    }

    /// <summary>
    /// Runs on every focus change of the four inputs but acts only when one loses focus, repeating
    /// the submit check for that field alone. For the account and nickname, a passing format check
    /// clears the tip and starts the server existence check, whose callback may then replace that
    /// tip.
    /// </summary>
    void OnSelectFouce(GameObject obj, bool selected)
    {
        if (!selected)
        {
            int result = 0;
            if (obj == uiInputUName.gameObject)
            {
                string userid = uiInputUName.text.Trim().ToLower();
                result = Regest.check_userid_str_isemail(userid);
                if (result != 0)
                {
                    if (result == 1)
                    {
                        ShowTip(0, ConstString.Constring.RegTip8, true);
                    }
                    else
                    {
                        ShowTip(0, ConstString.Constring.RegTip6, true);
                    }
                }
                else
                {
                    ShowTip(0, string.Empty, false);
                    UIHall.static_UIHall.StartCoroutine(Regest.IEcheck_user_is_Exist(Reg_Type.REG_EMAIL, this, userid, GameConfig.GameCurrSP, CheckUseridCallBack));
                }
            }
            else if (obj == uiInputPwd.gameObject)
            {
                string pwd = uiInputPwd.text.Trim();
                result = Regest.check_is_pwd(pwd);
                if (result != 0)
                {
                    if (result == 1)
                    {
                        ShowTip(1, ConstString.Constring.RegTip11, true);
                    }
                    else
                    {
                        ShowTip(1, ConstString.Constring.RegTip21, true);
                    }
                }
                else
                {
                    ShowTip(1, string.Empty, false);
                }
            }
            else if (obj == uiInputPwd2.gameObject)
            {
                string pwd = uiInputPwd2.text.Trim();
                // Unlike the submit path, the mismatch is checked first here, so a confirmation
                // that is both mismatched and malformed shows the mismatch tip.
                if (uiInputPwd.text.Trim() != pwd)
                {
                    ShowTip(2, ConstString.Constring.RegTip12, true);
                    return;
                }

                result = Regest.check_is_pwd(pwd);
                if (result != 0)
                {
                    if (result == 1)
                    {
                        ShowTip(2, ConstString.Constring.RegTip11, true);
                    }
                    else
                    {
                        ShowTip(2, ConstString.Constring.RegTip21, true);
                    }
                    return;
                }
                ShowTip(2, string.Empty, false);
            }
            else if (obj == uiInputNick.gameObject)
            {
                string nick = uiInputNick.text.Trim();
                result = Regest.check_nick_str(nick);
                if (result != 0)
                {
                    if (result == 1)
                    {
                        ShowTip(3, ConstString.Constring.RegTip10, true);
                    }
                    else
                    {
                        ShowTip(3, ConstString.Constring.RegTip9, true);
                    }
                }
                else
                {
                    ShowTip(3, string.Empty, false);
                    UIHall.static_UIHall.StartCoroutine(Regest.IEcheck_nick_is_Exist(Reg_Type.REG_EMAIL, nick, GameConfig.GameCurrSP, CheckNickCallBack));
                }
            }
        }
    }
}
