/*
 * Drives a phone-number registration form made of NGUI widgets. It finds its child inputs, labels
 * and buttons once and checks each field when that field loses focus. It also asks the server
 * whether the phone account and the nickname already exist. A verification code can be requested
 * only after the account check succeeds, and requests are limited by a 60-second cooldown that a
 * countdown label displays. Submitting repeats every local check, compares the typed code with the
 * one passed to GetPhoneCodeCallBack, and then starts the registration coroutine. Network work
 * runs as coroutines on the hall object and reports back through the callbacks here.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

public class UIFrmRegPhone : MonoBehaviour
{
    /// <summary>
    /// One label per tip slot, found as LabelTip1 to LabelTip6. Slot 0 is the user id, 1 the
    /// password, 2 the repeated password, 3 the nickname, 4 connection or general errors and 5 the
    /// verification code.
    /// </summary>
    private static UILabel[] uiLabelTip = new UILabel[6];

    private static UIInput uiInputUName;
    private static UIInput uiInputPhoneCode;
    private static UIInput uiInputPwd;
    private static UIInput uiInputPwd2;
    private static UIInput uiInputNick;
    /// <summary>
    /// Tab order of the five inputs. It is filled only in InitPhone, so the IsInit guard keeps it
    /// from collecting duplicate entries.
    /// </summary>
    private static List<GameObject> selextObjs = new List<GameObject>();
    private static int SelectObjIndex = 0;

    /// <summary>
    /// Time.time of the last code request. It is set to -GetPhoneCodeTime whenever no cooldown
    /// should apply, so Time.time minus it is at least 60 and a request is allowed at once. For
    /// example, at Time.time 5 the gap is 5 - (-60) = 65.
    /// </summary>
    private static float LastCodeTime = 0f;
    private const float GetPhoneCodeTime = 60f;
    private static UILabel LabelCutDown;
    private static GameObject btnGetCode;


    private int reg_sp;
    /// <summary>
    /// Holds the phone number a code was sent to, and later the number being registered.
    /// btnReg_OnClick compares it with the typed number to decide whether to check the code
    /// locally.
    /// </summary>
    string reg_Userid = string.Empty;
    string reg_Pwd = string.Empty;
    string reg_Nick = string.Empty;
    /// <summary>
    /// Code passed back by GetPhoneCodeCallBack on success; it stays empty until then.
    /// </summary>
    string regCode = string.Empty;

    /// <summary>
    /// True only after the most recent account-existence check returned 0. Until then
    /// btnGetCode_OnClick ignores clicks.
    /// </summary>
    private static bool IsCheckPhone = false;
    private static GameObject static_gameobj = null;
    /// <summary>
    /// Static, so the lookups and handler wiring in InitPhone happen once even if Awake runs again.
    /// </summary>
    private static bool IsInit = false;
    void Awake()
    {
        // Must be set before InitPhone, which reads this object's transform through it.
        static_gameobj = this.gameObject;
        InitPhone();
    }

    void InitPhone()
    {
        if (!IsInit)
        {
            Transform trans = static_gameobj.transform;
            uiInputUName = trans.FindChild("InputUName").GetComponent<UIInput>();
            uiInputPhoneCode = trans.FindChild("InputPhoneCode").GetComponent<UIInput>();
            uiInputPwd = trans.FindChild("InputPwd").GetComponent<UIInput>();
            uiInputPwd2 = trans.FindChild("InputPwd2").GetComponent<UIInput>();
            uiInputNick = trans.FindChild("InputNick").GetComponent<UIInput>();
            // Start with no cooldown, so the first code request is allowed immediately.
            LastCodeTime = -GetPhoneCodeTime;

            for (int i = 0; i < uiLabelTip.Length; i++)
            {
                // Child names are one-based, so i = 0 finds "LabelTip1".
                uiLabelTip[i] = trans.FindChild("LabelTip" + (i + 1).ToString()).GetComponent<UILabel>();
                uiLabelTip[i].text = string.Empty;
            }

            LabelCutDown = trans.FindChild("LabelcutDown").GetComponent<UILabel>();
            LabelCutDown.text = string.Empty;

            GameObject btnObj = trans.FindChild("btn_Reg").gameObject;
            UIEventListener listen = UIEventListener.Get(btnObj);
            listen.onClick = btnReg_OnClick;

            btnGetCode = trans.FindChild("btnGetCode").gameObject;
            listen = UIEventListener.Get(btnGetCode);
            listen.onClick = btnGetCode_OnClick;

            selextObjs.Add(uiInputUName.gameObject);
            selextObjs.Add(uiInputPhoneCode.gameObject);
            selextObjs.Add(uiInputPwd.gameObject);
            selextObjs.Add(uiInputPwd2.gameObject);
            selextObjs.Add(uiInputNick.gameObject);
            for (int i = 0; i < selextObjs.Count; i++)
            {
                listen = UIEventListener.Get(selextObjs[i]);
                // onSelect also fires with selected false when focus leaves an input, and
                // OnSelectFouce uses that moment to validate.
                listen.onSelect = OnSelectFouce;
            }
            IsInit = true;
        }
    }
    // Use this for initialization
    void Start()
    {

    }

    void Update()
    {
        if (this.gameObject.active)
        {
            // Tab cycles through the inputs only when GameSDK.IsPad() is false.
            if (!GameSDK.IsPad() && Input.GetKeyDown(KeyCode.Tab))
            {
                Table_NextSelect();
            }
            if (Input.GetKeyDown(KeyCode.Return))
            {
                // Return submits the form. The null sender is harmless because btnReg_OnClick
                // never reads its argument.
                btnReg_OnClick(null);
            }
        }
    }

    /// <summary>
    /// Moves focus to the next input in selextObjs, and the modulo wraps from the nickname (index
    /// 4) back to the user id (index 0). If the focused object is not one of the five inputs, focus
    /// stays where it is.
    /// </summary>
    void Table_NextSelect()
    {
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
    /// Writes tip into the slot given by index (see uiLabelTip), and string.Empty clears it. The
    /// label text is the only thing changed.
    /// </summary>
    void ShowTip(int index, string tip, bool isError)
    {
        uiLabelTip[index].text = tip;
    }

    /// <summary>
    /// Maps the registration result to a tip slot. Result 0 finishes registration; -1 and any
    /// unlisted code show RegTip19 and 1 shows RegTip14 in slot 4. Codes 2 and 3 go to the user id
    /// slot, 4 and 5 to the nickname slot, and 103 to the code slot.
    /// </summary>
    void RegCallBack(Reg_Type regtype, int result)
    {
        switch (result)
        {
            case 0:
                {
                    // Passes on the values btnReg_OnClick stored just before it sent the request.
                    UIFrmRegHead.ShowSelectHead(reg_Userid, reg_Pwd, reg_Nick, reg_sp);
                    // Hides this form and all its children after the hand-off.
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
                    ShowTip(0, ConstString.Constring.RegTip5, true);
                }
                break;
            case 3:
                {
                    ShowTip(0, ConstString.Constring.RegTip7, true);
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
            case 103:
                {
                    ShowTip(5, ConstString.Constring.RegTip13, true);
                }
                break;
            default:
                {
                    ShowTip(4, ConstString.Constring.RegTip19, true);
                }
                break;
        }
    }

    void CheckUseridCallBack(Reg_Type regtype, int result)
    {
        // Cleared first, so any non-zero result leaves code requests blocked until a later check
        // succeeds.
        IsCheckPhone = false;
        switch (result)
        {
            case 0:
                {
                    ShowTip(0, string.Empty, false);
                    // Brightens the button only when no cooldown is running. During a cooldown
                    // GetCodeCutDown restores the colour when it finishes.
                    if (Time.time - LastCodeTime > GetPhoneCodeTime)
                    {
                        btnGetCode.GetComponent<UIButtonColor>().tweenTarget.GetComponent<UISprite>().color = new Color32(255, 255, 255, 255);
                    }
                    IsCheckPhone = true;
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
                    ShowTip(0, ConstString.Constring.RegTip5, true);
                }
                break;
            case 3:
                {
                    ShowTip(0, ConstString.Constring.RegTip7, true);
                }
                break;
            default:
                {
                    ShowTip(4, ConstString.Constring.RegTip19, true);
                }
                break;
        }
    }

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

    /// <summary>
    /// On success, stores the code and the number it was sent to for btnReg_OnClick and starts the
    /// visible countdown. On failure, clears the cooldown so the user can retry at once.
    /// </summary>
    void GetPhoneCodeCallBack(Reg_Type regtype, int result, string userid, string phoneCode)
    {
        if (result == 0)
        {
            regCode = phoneCode;
            reg_Userid = userid;
            ShowTip(5, ConstString.Constring.RegTip3, false);
            // Runs on the hall's MonoBehaviour, so hiding this form's object does not stop the
            // countdown.
            UIHall.static_UIHall.StartCoroutine(GetCodeCutDown());
        }
        else
        {
            // Undoes the timestamp set in btnGetCode_OnClick, so the failed request does not use
            // up the 60 seconds.
            LastCodeTime = -GetPhoneCodeTime;
            ShowTip(5, ConstString.Constring.RegTip2, true);
        }
    }

    void btnGetCode_OnClick(GameObject obj)
    {
        // Requires a successful account-existence check from CheckUseridCallBack first.
        if (!IsCheckPhone)
        {
            return;
        }
        string userid = uiInputUName.text.Trim().ToLower();
        // With a request at Time.time 100, a click at 130 gives 30 < 60 and is ignored, while a
        // click at 161 goes through.
        if (Time.time - LastCodeTime < GetPhoneCodeTime)
        {
            return;
        }
        int result = Regest.check_userid_str_isphone(userid);
        if (result == 0)
        {
            // Stamped before the request starts, so further clicks while it is in flight are
            // ignored by the cooldown check above.
            LastCodeTime = Time.time;

            UIHall.static_UIHall.StartCoroutine(Regest.IeSetPhoneYZM(userid, 1, GetPhoneCodeCallBack));
        }
        else
        {
            if (result == 1)
            {
                ShowTip(0, ConstString.Constring.RegTip8, true);
            }
            else
            {
                ShowTip(0, ConstString.Constring.RegTip5, true);
            }
        }
    }

    /// <summary>
    /// Checks fields in a fixed order: user id format, code match, password, repeated password,
    /// equality of the two passwords, then nickname. It stops at the first failure, showing its tip
    /// in that field's slot, so only one new error appears per attempt.
    /// </summary>
    void btnReg_OnClick(GameObject obj)
    {
        int result = 0;
        string userid = uiInputUName.text.Trim().ToLower();
        string phoneCode = uiInputPhoneCode.text.Trim();
        string pwd = uiInputPwd.text.Trim();
        string pwd2 = uiInputPwd2.text.Trim();
        string nick = uiInputNick.text.Trim();
        //检查帐号格式
        result = Regest.check_userid_str_isphone(userid);
        if (result != 0)
        {
            if (result == 1)
            {
                ShowTip(0, ConstString.Constring.RegTip8, true);
            }
            else
            {
                ShowTip(0, ConstString.Constring.RegTip5, true);
            }
            return;
        }

        // The local code check applies only when the typed number matches the one the code was
        // sent to. For example, with a code "1234" sent to number A, typing "1243" for A is
        // rejected here. For any other number the check is skipped and the server's answer (103)
        // is shown through RegCallBack.
        if (userid == reg_Userid && regCode != phoneCode)
        {
            ShowTip(5, ConstString.Constring.RegTip13, true);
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
        // Equality is checked only after both passwords pass the format check, so a format error
        // takes priority.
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

        // Saved before the request so RegCallBack can hand them to the head-selection form.
        this.reg_Userid = userid;
        this.reg_Pwd = pwd;
        this.reg_Nick = nick;
        this.reg_sp = GameConfig.GameCurrSP;
        // The number is trimmed and lowercased the same way here, in btnGetCode_OnClick and in
        // OnSelectFouce, so comparisons with reg_Userid stay consistent.
        UIHall.static_UIHall.StartCoroutine(Regest.IERegistUser(Reg_Type.REG_PHONE, userid, pwd, nick, GameConfig.GameCurrSP, 2, 1, phoneCode, RegCallBack));
    }

    void OnSelectFouce(GameObject obj, bool selected)
    {
        // Validates only on focus loss. A valid user id or nickname also starts the matching
        // server existence check, whose callback updates the tips. The phone code field is not
        // checked here.
        if (!selected)
        {
            int result = 0;
            if (obj == uiInputUName.gameObject)
            {
                string userid = uiInputUName.text.Trim().ToLower();
                result = Regest.check_userid_str_isphone(userid);
                if (result != 0)
                {
                    if (result == 1)
                    {
                        ShowTip(0, ConstString.Constring.RegTip8, true);
                    }
                    else
                    {
                        ShowTip(0, ConstString.Constring.RegTip5, true);
                    }
                }
                else
                {
                    ShowTip(0, string.Empty, false);
                    UIHall.static_UIHall.StartCoroutine(Regest.IEcheck_user_is_Exist(Reg_Type.REG_PHONE, this, userid, GameConfig.GameCurrSP, CheckUseridCallBack));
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
                // A mismatch with the first password is reported before the format check, so a
                // mismatched entry shows RegTip12 even if its format is also invalid.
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
                    UIHall.static_UIHall.StartCoroutine(Regest.IEcheck_nick_is_Exist(Reg_Type.REG_PHONE, nick, GameConfig.GameCurrSP, CheckNickCallBack));
                }
            }
            else if (obj == uiInputPhoneCode.gameObject)
            {
            }
        }
    }
    /// <summary>
    /// Greys the get-code button and counts down 60 one-second steps, updating the label each step.
    /// It then clears the cooldown, hides the label and brightens the button again.
    /// </summary>
    IEnumerator GetCodeCutDown()
    {
        int count = 0;
        btnGetCode.GetComponent<UIButtonColor>().tweenTarget.GetComponent<UISprite>().color = new Color32(100, 100, 100, 255);
        LabelCutDown.text = string.Empty;
        LabelCutDown.enabled = true;
        while (count < GetPhoneCodeTime)
        {
            yield return new WaitForSeconds(1);
            count += 1;
            // After the first wait count is 1, so the label shows 59 followed by strMiao. On the
            // last step it shows 0.
            LabelCutDown.text = (GetPhoneCodeTime - count).ToString() + ConstString.Constring.strMiao;
        }
        // Ends the cooldown so the next click is allowed without waiting on Time.time.
        LastCodeTime = -GetPhoneCodeTime;
        LabelCutDown.enabled = false;
        btnGetCode.GetComponent<UIButtonColor>().tweenTarget.GetComponent<UISprite>().color = new Color32(255, 255, 255, 255);
    }

    /// <summary>
    /// Resets the form for reuse. It clears the cooldown and the user id text, hides the countdown
    /// and greys the button until an account check succeeds. The null checks let it run before
    /// Awake has found the widgets.
    /// </summary>
    public static void Init()
    {
        if (LabelCutDown != null)
        {
            LabelCutDown.enabled = false;
        }
        if (btnGetCode != null)
        {
            btnGetCode.GetComponent<UIButtonColor>().tweenTarget.GetComponent<UISprite>().color = new Color32(100, 100, 100, 255);
        }
        LastCodeTime = -GetPhoneCodeTime;
        SelectObjIndex = 0;
        if (uiInputUName != null)
        {
            uiInputUName.text = string.Empty;
        }
    }
}
