/*
 * Drives an award window with two mutually exclusive panels. In the first, the player enters an
 * amount twice plus the six-digit check code shown on screen, and a make request goes out as
 * message 2/70. In the second, the player asks for a check on a code, or submits a code with a
 * password, both as message 2/71. OnAwake stores the root object, subscribes to message and
 * player-change events and calls Init, which caches the controls in static fields; the static
 * handlers and ShowAward therefore depend on OnAwake having run first. Server replies reach
 * MessageLogic_event_MessageArrivaled, which routes them to the two decoders that update the same
 * labels and inputs.
 */
using UnityEngine; 
using System; 
using System.Security.Cryptography; 
 
 
public class UIFrmCoinAward : UIWindows 
{ 
 
    /// <summary>
    /// Codes with at least this many characters are submitted without matching the on-screen check
    /// text; shorter ones must match it, and that includes the eight-digit number the search panel
    /// pre-fills (see btnSubmit_OnClick).
    /// </summary>
    private const int Real_CoinAward_Len = 9; 
    /// <summary>
    /// Minimum number of seconds between two check requests sent by LabelGetCheck_OnClick.
    /// </summary>
    private const int GetCheckMa_Time = 10; 
 
    /// <summary>
    /// Whole-second Time.time of the last accepted check request. Because it starts at 0, no
    /// request passes until Time.time reaches 10. The cast truncates, so a request at 25.7 s allows
    /// the next one from 35.0 s.
    /// </summary>
    private static int LastGetCheckMa_Time = 0; 
 
 
    /// <summary>
    /// Set once Init has cached the controls; since the cache is static, the lookup happens once,
    /// not once per window instance.
    /// </summary>
    private static bool IsInit = false; 
    private static GameObject static_gameobj = null; 
    private static UILabel LabelName = null; 
    private static UILabel LabelType = null; 
    private static UILabel LabelCoin = null; 
    private static UILabel LabelDesc = null; 
    private static UILabel LabelCoin6 = null; 
    private static UITexture imgAward = null; 
    /// <summary>
    /// Original material of imgAward; its mainTexture is the fallback when an award has no image.
    /// </summary>
    private static Material mat = null; 
 
    private static GameObject btnMake = null; 
    private static GameObject btnSalvage = null; 
 
    private static GameObject pinfo2 = null; 
    private static GameObject btnSearch = null; 
    private static GameObject SearchMore = null; 
    private static GameObject btnSubmit = null; 
    private static UITexture img_box; 
    private static UIInput InputGetCoin0; 
    private static UIInput InputGetPwd; 
    private static UILabel LabelGetCheck=null; 
    private static UILabel LabelGetErr=null; 
    private static UILabel LabelGetResult=null; 
    private static UILabel LabelGetTip=null; 
    private static UILabel LabelCoinInfo=null; 
    private static UILabel LabelGetDesc = null; 
 
 
 
    private static GameObject pinfo1 = null; 
    private static GameObject btnDrop = null; 
    private static UIInput InputCoin0; 
    private static UIInput InputCoin1; 
    private static UIInput InputPwd; 
    private static UILabel LabelMakeTip2 = null; 
    private static UILabel LabelMakeCheck = null; 
    private static UILabel LabelMakeTip = null; 
    private static UILabel LabelMakeResult = null; 
    private static UILabel LabelMakeErr = null; 
    /// <summary>
    /// Designer-set texts read in Init and kept as templates, so the '*' in them can be replaced
    /// with values from server replies each time.
    /// </summary>
    private static string str_LabelMakeResult = String.Empty;  
    private static string str_LabelMakeTip2 = String.Empty; 
 
 
    private static GameObject btnClose = null; 
 
    private static GameAwards m_Award = null; 
 
 
     
    /// <summary>
    /// Templates for the search panel, captured in Init before any code writes these labels;
    /// LabelGetCheck is reset to its captured text after a submit.
    /// </summary>
    private static string str_LabelGetCheck = String.Empty; 
    private static string str_LabelGetTip = String.Empty; 
    private static string str_LabelGetResult = String.Empty; 
    /// <summary>
    /// After Init this holds the '|'-separated parts of LabelCoinInfo's text. Index 1 is a template
    /// with '*' for an amount, and index 3 is shown when the search sub-panel opens or a check
    /// result is not 1.
    /// </summary>
    private static string[] str_GetCoinTip=new string[3]; 
 
 
    public override void OnAwake() 
    { 
        base.OnAwake(); 
        static_gameobj = this.gameObject; 
        Transform trans = static_gameobj.transform; 
 
        btnClose = trans.FindChild("btn_close").gameObject; 
        UIEventListener.Get(btnClose).onClick = btnClose_OnClick; 
        // Init needs static_gameobj, so it can only run after that field is set above.
        Init(); 
        // Coin-2 changes and the replies to messages 2/70 and 2/71 reach this window through these
        // two events.
        MessageLogic.event_DeskPlayerChangeInfo += MessageLogic_event_DeskPlayerChangeInfo; 
        MessageLogic.event_MessageArrivaled += MessageLogic_event_MessageArrivaled; 
    } 
 
    private void MessageLogic_event_DeskPlayerChangeInfo(Player p,int type) 
    { 
        // Only ChangeCoin2 changes on player index 0 update LabelCoin6; any other player or change
        // type is ignored.
        if (p.PlayerIndex==0) 
        switch(type) 
        { 
            case (int)DeskPlayerChangeType.ChangeCoin2: 
                LabelCoin6.text = p.m_Coin2.ToString(); 
                break; 
        } 
    } 
 
    public override void SetVisible(bool Show,bool IsShowBack) 
    { 
        base.SetVisible(Show,IsShowBack); 
        UIHall.SetBackgroundVisible(IsShowBack); 
    } 
 
    /// <summary>
    /// Does nothing until OnAwake has stored static_gameobj, and runs only once after that. Lookups
    /// use exact child names: if a child is renamed, FindChild returns null and the chained call
    /// throws.
    /// </summary>
    static private void Init() 
    { 
        if(!IsInit && static_gameobj!=null) 
        { 
            Transform trans = static_gameobj.transform; 
 
            btnMake = trans.FindChild("btnMake").gameObject; 
            UIEventListener.Get(btnMake).onClick = btnMake_OnClick; 
            btnSalvage = trans.FindChild("btnSalvage").gameObject; 
            UIEventListener.Get(btnSalvage).onClick = btnSalvage_OnClick; 
 
            LabelName = trans.FindChild("LabelName").GetComponent<UILabel>(); 
            LabelType = trans.FindChild("LabelType").GetComponent<UILabel>(); 
            LabelCoin = trans.FindChild("LabelCoin").GetComponent<UILabel>(); 
            LabelDesc = trans.FindChild("LabelDesc").GetComponent<UILabel>(); 
            LabelCoin6 = trans.FindChild("LabelCoin6").GetComponent<UILabel>(); 
            LabelCoin6.text = "0"; 
            imgAward = trans.FindChild("imgAward").GetComponent<UITexture>(); 
            mat = imgAward.material; 
            // Gives imgAward its own material copy, so later texture assignments change only this
            // widget while mat keeps the original texture.
            imgAward.material = new Material(mat); 
 
 
            pinfo1 = trans.FindChild("PInfo1").gameObject; 
            // trans is reused to walk into each sub-panel and is reset to the root before PInfo2
            // is searched.
            trans=pinfo1.transform; 
            InputCoin0 = trans.FindChild("InputCoin0").GetComponent<UIInput>(); 
            InputCoin1 = trans.FindChild("InputCoin1").GetComponent<UIInput>(); 
            InputPwd = trans.FindChild("InputPwd").GetComponent<UIInput>(); 
 
            LabelMakeTip2 = trans.FindChild("LabelMakeTip2").GetComponent<UILabel>(); 
            LabelMakeCheck = trans.FindChild("LabelMakeCheck").GetComponent<UILabel>(); 
            LabelMakeTip = trans.FindChild("LabelMakeTip").GetComponent<UILabel>(); 
            LabelMakeResult = trans.FindChild("LabelMakeResult").GetComponent<UILabel>(); 
            LabelMakeErr= trans.FindChild("LabelMakeErr").GetComponent<UILabel>(); 
 
            btnDrop = trans.FindChild("btnDrop").gameObject; 
            UIEventListener.Get(btnDrop).onClick= btnDrop_OnClick; 
            UIEventListener.Get(LabelMakeCheck.gameObject).onClick= LabelMakeCheck_OnClick; 
 
 
            // Captured before anything writes these labels, so the templates keep the designer
            // text with its '*' placeholder.
            str_LabelMakeResult = LabelMakeResult.text; 
            str_LabelMakeTip2=LabelMakeTip2.text; 
 
            trans = static_gameobj.transform; 
            pinfo2 = trans.FindChild("PInfo2").gameObject; 
            trans = pinfo2.transform; 
            btnSearch=trans.FindChild("btnSearch").gameObject; 
            UIEventListener.Get(btnSearch).onClick = btnSearch_OnClick; 
            LabelGetDesc = trans.FindChild("LabelGetDesc").GetComponent<UILabel>(); 
            LabelGetResult=trans.FindChild("LabelGetResult").GetComponent<UILabel>(); 
 
            SearchMore = trans.FindChild("SearchMore").gameObject; 
            trans=SearchMore.transform; 
            btnSubmit=trans.FindChild("btnSubmit").gameObject; 
            UIEventListener.Get(btnSubmit).onClick = btnSubmit_OnClick; 
            
            img_box=trans.FindChild("img_box").GetComponent<UITexture>(); 
            InputGetCoin0 = trans.FindChild("InputGetCoin0").GetComponent<UIInput>(); 
            InputGetPwd = trans.FindChild("InputGetPwd").GetComponent<UIInput>(); 
            LabelGetCheck = trans.FindChild("LabelGetCheck").GetComponent<UILabel>(); 
            LabelGetTip = trans.FindChild("LabelGetTip").GetComponent<UILabel>(); 
            LabelCoinInfo = trans.FindChild("LabelCoinInfo").GetComponent<UILabel>(); 
            LabelGetErr=trans.FindChild("LabelGetErr").GetComponent<UILabel>(); 
 
            str_LabelGetCheck = LabelGetCheck.text; 
            str_LabelGetTip = LabelGetTip.text; 
            str_LabelGetResult = LabelGetResult.text; 
            // Splitting replaces the preallocated array; ShowSearchReault and DecodeMsg_2_71 read
            // indices 1 and 3 from the result.
            str_GetCoinTip = LabelCoinInfo.text.Split('|'); 
 
            UIEventListener.Get(LabelGetCheck.gameObject).onClick = LabelGetCheck_OnClick; 
 
            IsInit = true; 
        } 
    } 
 
 
 
 
    /// <summary>
    /// Fills in the award details and opens the window on panel 2 with its search sub-panel
    /// collapsed. ptype is 1-based: ptype 1 reads AwardTypeName[0].
    /// </summary>
    static public void ShowAward(GameAwards award) 
    { 
        Init(); 
        m_Award = award; 
        LabelName.text = m_Award.strName; 
        LabelType.text = ConstString.AwardTypeName[m_Award.ptype-1]; 
        LabelCoin.text = m_Award.strCoin; 
        LabelDesc.text = m_Award.des; 
        if (m_Award.image != null) 
        { 
            imgAward.material.mainTexture = m_Award.image; 
        } else { 
            imgAward.material.mainTexture = mat.mainTexture; 
        } 
        imgAward.MarkAsChanged(); 
        UIWindows.SetWindowsVisible("AwardCoin",true); 
        // Both panels are hidden first so that ShowPinfo2 starts from a known state.
        pinfo1.SetActiveRecursively(false); 
        pinfo2.SetActiveRecursively(false); 
        ShowPinfo2(true); 
        // img_box shares imgAward's per-window material, so it shows the same award texture.
        img_box.material = imgAward.material; 
    } 
 
    private void btnClose_OnClick(GameObject obj) 
    { 
        SetVisible(false,false); 
    } 
 
    /// <summary>
    /// Panels 1 and 2 are exclusive: showing one hides the other, and passing false only hides
    /// panel 1.
    /// </summary>
    static private void ShowPinfo1(bool val) 
    { 
        pinfo1.SetActiveRecursively(val); 
        if (val) 
        { 
            pinfo2.SetActiveRecursively(false); 
            InitPinfo1(); 
        } 
    } 
 
    /// <summary>
    /// Clears the make form and draws a new check code. Random.Range with int bounds excludes the
    /// upper bound, so codes run from 100000 to 999998 and always have six digits.
    /// </summary>
    static private void InitPinfo1() 
    { 
        LabelMakeResult.enabled = false; 
        LabelMakeErr.enabled = false; 
        LabelMakeTip2.enabled = false; 
        InputCoin0.text = String.Empty; 
        InputCoin1.text = String.Empty; 
        InputPwd.text = String.Empty; 
        LabelMakeCheck.text = UnityEngine.Random.Range(100000,999999).ToString(); 
    } 
 
 
    /// <summary>
    /// Showing panel 2 also hides panel 1, collapses the search sub-panel and clears its result and
    /// error texts.
    /// </summary>
    static private void ShowPinfo2(bool val) 
    { 
        pinfo2.SetActiveRecursively(val); 
        if (val) 
        { 
            pinfo1.SetActiveRecursively(false); 
            SearchMore.SetActiveRecursively(false); 
            LabelGetDesc.enabled = true; 
            LabelGetResult.text = String.Empty; 
            LabelGetErr.text = String.Empty; 
        } 
    } 
 
    /// <summary>
    /// Collapses the search sub-panel and the description, leaving the result label in view after a
    /// successful submit.
    /// </summary>
    static private void ShowPinfo2_result() 
    { 
        SearchMore.SetActiveRecursively(false); 
        LabelGetDesc.enabled = false; 
    } 
 
    /// <summary>
    /// Opens the search sub-panel with a fresh pre-filled code from 10000000 to 99999998, which is
    /// eight digits and so below Real_CoinAward_Len. It also clears the password and hides the
    /// error and result labels.
    /// </summary>
    static private void ShowSearchReault() 
    { 
        SearchMore.SetActiveRecursively(true); 
        LabelGetDesc.enabled = false; 
        InputGetCoin0.text = UnityEngine.Random.Range(10000000, 99999999).ToString(); 
        InputGetPwd.text = String.Empty; 
        LabelGetErr.enabled = false; 
        LabelGetResult.enabled = false; 
        LabelGetCheck.text = str_LabelGetCheck; 
        LabelGetTip.text = str_GetCoinTip[3]; 
    } 
 
    static private void btnMake_OnClick(GameObject obj) 
    { 
        ShowPinfo1(true); 
    } 
 
 
    static private void btnSalvage_OnClick(GameObject obj) 
    { 
        ShowPinfo2(true); 
    } 
     
    /// <summary>
    /// Returns true for a leading 0-9 followed by up to ten more \d digits, that is 1 to 11 digits
    /// with no sign, space or empty string. Eleven digits top out at 99999999999, which fits in a
    /// long, so callers long.Parse first and compare with int.MaxValue before calling int.Parse.
    /// </summary>
    static public bool txtNum(string str) 
    { 
        string pattern = "^[0-9]\\d{0,10}$"; 
        System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex(pattern); 
        if (regex.IsMatch(str)) 
        { 
            return true; 
        } 
        return false; 
    } 
 
    /// <summary>
    /// Clicking the check code draws a new six-digit one.
    /// </summary>
    static private void LabelMakeCheck_OnClick(GameObject obj) 
    { 
        LabelMakeCheck.text = UnityEngine.Random.Range(100000,999999).ToString(); 
        LabelMakeCheck.enabled = true; 
    } 
 
 
    /// <summary>
    /// Checks run in order: the typed code equals the shown check code, the amount is digits, the
    /// repeat entry matches, and the amount fits in an int. The first failure shows its message and
    /// nothing is sent. Example: '2147483648' in both fields passes the regex and long.Parse but
    /// exceeds int.MaxValue, so strMoneyTooBig is shown.
    /// </summary>
    static private void btnDrop_OnClick(GameObject obj) 
    { 
        if (LabelMakeCheck.text.Equals(InputPwd.text)) 
        { 
            if (txtNum(InputCoin0.text)) 
            {   
                if (InputCoin0.text.Equals(InputCoin1.text)) 
                { 
                    long tempcoin = long.Parse(InputCoin0.text); 
                    if (tempcoin <= int.MaxValue) 
                    { 
                        int coin = int.Parse(InputCoin0.text); 
                        // Request kind 1 with coin type 0; the result labels stay hidden until
                        // DecodeMsg_2_70 handles the reply.
                        SendMsg_2_70(1, 0, coin, 123456); 
                        LabelMakeResult.enabled = false; 
                        LabelMakeErr.enabled = false; 
                        LabelMakeTip2.enabled = false; 
                    } else { 
                        LabelMakeErr.text = ConstString.Constring.strMoneyTooBig; 
                        LabelMakeErr.enabled=true; 
                    } 
                }else { 
                    LabelMakeErr.text = ConstString.Constring.strMoneyErr; 
                    LabelMakeErr.enabled=true; 
                } 
            } else { 
                LabelMakeErr.text = ConstString.Constring.strMoneyErr; 
                LabelMakeErr.enabled=true; 
            } 
        } else { 
            LabelMakeErr.text=ConstString.Constring.strCheckErr; 
            LabelMakeErr.enabled=true; 
        } 
    } 
 
    static private void btnSearch_OnClick(GameObject obj) 
    { 
        ShowSearchReault(); 
    } 
 
 
    /// <summary>
    /// Requests a check for the code in InputGetCoin0 as message 2/71, kind 1, with at most one
    /// accepted request per GetCheckMa_Time seconds; DecodeMsg_2_71 handles the reply.
    /// </summary>
    static private void LabelGetCheck_OnClick(GameObject obj) 
    { 
        LabelGetErr.text = String.Empty; 
        if (txtNum(InputGetCoin0.text)) 
        { 
                if (Time.time - LastGetCheckMa_Time >= GetCheckMa_Time) 
                { 
                    long tempval = long.Parse(InputGetCoin0.text); 
                    if (tempval <= int.MaxValue) 
                    { 
                        int val = int.Parse(InputGetCoin0.text); 
                        SendMsg_2_71(1, val, 123456); 
                        // The timestamp changes only when a request is actually sent, so rejected
                        // clicks do not restart the wait.
                        LastGetCheckMa_Time = (int)Time.time; 
                    } else { 
                        LabelGetErr.text = ConstString.Constring.strNoId; 
                        LabelGetErr.enabled = true; 
                    } 
 
                } else { 
                    LabelGetErr.text = ConstString.Constring.strCheckTimeTooShort; 
                    LabelGetErr.enabled = true; 
                } 
        } else { 
            LabelGetErr.text=ConstString.Constring.strIdErr; 
            LabelGetErr.enabled=true; 
        } 
    } 
 
    /// <summary>
    /// Submits code and password as message 2/71, kind 2. Codes of nine or more digits are sent as
    /// typed if they fit in an int; shorter codes are sent only when the password equals
    /// LabelGetCheck's text. Any failed check calls btnSearch_OnClick, which refills the code with
    /// a new random number and clears the password. Example: a pre-filled '12345678' has 8 digits,
    /// so the password must match the shown check text.
    /// </summary>
    static private void btnSubmit_OnClick(GameObject obj) 
    { 
        LabelGetErr.text = String.Empty; 
        if (txtNum(InputGetCoin0.text)) 
        { 
            // The && keeps long.Parse from running on a password that failed txtNum.
            if (txtNum(InputGetPwd.text) && long.Parse(InputGetPwd.text) <= int.MaxValue) 
            { 
                if (InputGetCoin0.text.Length >= Real_CoinAward_Len) 
                { 
                    long tempval = long.Parse(InputGetCoin0.text); 
                    if (tempval <= int.MaxValue) 
                    { 
                        int val = int.Parse(InputGetCoin0.text); 
                        SendMsg_2_71(2, int.Parse(InputGetCoin0.text), int.Parse(InputGetPwd.text)); 
                    } else { 
                        btnSearch_OnClick(null); 
                    } 
                }else { 
                    if (InputGetPwd.text.Equals(LabelGetCheck.text)) 
                    { 
                        int val = int.Parse(InputGetCoin0.text); 
                        SendMsg_2_71(2, int.Parse(InputGetCoin0.text), int.Parse(InputGetPwd.text)); 
                    } else { 
                        btnSearch_OnClick(null); 
                    } 
                } 
            }else { 
                btnSearch_OnClick(null); 
            } 
        }else { 
            btnSearch_OnClick(null); 
        } 
    } 
 
    /// <summary>
    /// Only command 2 with subcommand 70 or 71 is handled; other messages are ignored.
    /// </summary>
    static private void MessageLogic_event_MessageArrivaled(MessageDate msg) 
    { 
        switch(msg.MessageCmd) 
        { 
            case 2: 
                switch(msg.MessageSCmd) 
                { 
                    case 70: 
                        DecodeMsg_2_70(msg); 
                        break; 
                    case 71: 
                        DecodeMsg_2_71(msg); 
                        break; 
                } 
                break; 
        } 
    } 
 
 
 
    /// <summary>
    /// After the 2/70 header, writes the fields in the order opt, coin type, amount, pwd, and
    /// returns MessageManage.SendMessage's result. DecodeMsg_2_70 handles the reply.
    /// </summary>
    static public int SendMsg_2_70(byte opt,byte cointype,int coinval,int pwd) 
    { 
        MessageDate msg = new MessageDate(); 
        MessageManage.InitMessageHead(msg,2,70);//消息类型 
        msg.WriteDate(opt); 
        msg.WriteDate(cointype); 
        msg.WriteDate(coinval); 
        msg.WriteDate(pwd); 
        return MessageManage.SendMessage(msg); 
    } 
 
    /// <summary>
    /// After the 2/71 header, writes the fields in the order opt, code, pwd; opt 1 asks for a check
    /// and opt 2 submits, and the reply echoes it.
    /// </summary>
    static public int SendMsg_2_71(byte opt,int pid,int pwd) 
    { 
        MessageDate msg = new MessageDate(); 
        MessageManage.InitMessageHead(msg,2,71);//消息类型 
        msg.WriteDate(opt); 
        msg.WriteDate(pid); 
        msg.WriteDate(pwd); 
        return MessageManage.SendMessage(msg); 
    } 
 
    /// <summary>
    /// A first byte of 1 means success: four fixed fields follow, then a UTF-8 text that fills the
    /// rest of the message. Any other value means the rest of the message is an error text. Both
    /// paths clear the form and draw a new check code.
    /// </summary>
    static private void DecodeMsg_2_70(MessageDate msg) 
    { 
        uint cmdResult=0; 
        uint newval1=0; 
        uint cointype=0; 
        uint coinval=0; 
        string des=string.Empty; 
 
        int result=msg.ReadByte(); 
        if (result==1) 
        { 
            cmdResult=msg.ReadUInt32(); 
            newval1=msg.ReadUInt32(); 
            cointype = msg.ReadByte(); 
            coinval = msg.ReadUInt32(); 
            // The text length is MessageSize minus the 14 bytes already read: 1 status byte + 4 +
            // 4 + 1 coin-type byte + 4.
            int leans=msg.MessageSize-14; 
            string val = msg.ReadUTf8String(leans); 
            LabelMakeResult.text = val; 
			LabelMakeResult.enabled=true; 
            // Example: template 'Got *', coinval 500 and CoinName[cointype] 'X' give 'Got 500X'.
            LabelMakeTip2.text = str_LabelMakeTip2.Replace("*",coinval.ToString()+ConstString.CoinName[cointype]); 
            LabelMakeTip2.enabled = true; 
            MessageLogic.SendMsg_3_5(1); 
 
            InputCoin0.text = String.Empty; 
            InputCoin1.text = String.Empty; 
            InputPwd.text = String.Empty; 
            LabelMakeCheck.text = UnityEngine.Random.Range(100000,999999).ToString(); 
        } else { 
            // One status byte has been read, so the error text spans MessageSize - 1 bytes.
            des=msg.ReadUTf8String(msg.MessageSize-1); 
            LabelMakeErr.text = des; 
            LabelMakeErr.enabled = true; 
 
            InputCoin0.text = String.Empty; 
            InputCoin1.text = String.Empty; 
            InputPwd.text = String.Empty; 
            LabelMakeCheck.text = UnityEngine.Random.Range(100000,999999).ToString(); 
        } 
    } 
 
    /// <summary>
    /// Reply layout: a status byte, then the echoed kind (1 for check, 2 for submit). On status 1 a
    /// result byte, a coin-type byte and an amount follow; otherwise the remaining bytes are an
    /// error text.
    /// </summary>
    static private void DecodeMsg_2_71(MessageDate msg) 
    { 
        uint result=0; 
        uint cointype=0; 
        uint coinval=0; 
        int opt = 0; 
        string err=string.Empty; 
        int outval = msg.ReadByte(); 
        opt = msg.ReadByte(); 
				if (outval==1) 
				{ 
            result = msg.ReadByte(); 
            cointype = msg.ReadByte(); 
            coinval = msg.ReadUInt32(); 
            // For kind 1, result 1 shows tip index 1 with the amount, and any other result shows
            // tip index 3. Either way a new six-digit value goes into LabelGetCheck and the
            // password is cleared, so a short code must then be submitted with that new value.
            if (opt == 1) 
            {   
                if (result==1) 
                { 
                    LabelGetTip.text = str_GetCoinTip[1].Replace("*", coinval.ToString()); 
                    LabelGetTip.enabled = true; 
                    LabelGetCheck.text = UnityEngine.Random.Range(100000, 999999).ToString(); 
                    InputGetPwd.text = String.Empty; 
                }else { 
                    LabelGetTip.text=str_GetCoinTip[3]; 
                    LabelGetTip.enabled=true; 
                    LabelGetCheck.text = UnityEngine.Random.Range(100000, 999999).ToString(); 
                    InputGetPwd.text = String.Empty; 
 
                } 
            }else if (opt == 2) 
            { 
                // For kind 2 success, the result label shows the amount, the inputs and check text
                // are reset, and ShowPinfo2_result collapses the search sub-panel.
                LabelGetResult.text = str_LabelGetResult.Replace("*", coinval.ToString()); 
                LabelGetResult.enabled = true; 
                InputGetCoin0.text = String.Empty; 
                InputGetPwd.text = String.Empty; 
                LabelGetCheck.text = str_LabelGetCheck; 
                LabelGetErr.text = String.Empty; 
                MessageLogic.SendMsg_3_5(1); 
 
                ShowPinfo2_result(); 
            } 
        } else { 
            // Two bytes were read before the error text, hence MessageSize - 2.
            err=msg.ReadUTf8String(msg.MessageSize-2); 
            LabelGetTip.text = err; 
            LabelGetTip.enabled = true; 
            LabelGetErr.text = String.Empty; 
            LabelGetCheck.text = UnityEngine.Random.Range(100000, 999999).ToString(); 
            if (opt == 2) 
            { 
                MessageLogic.SendMsg_3_5(1); 
                InputGetCoin0.text = String.Empty; 
                InputGetPwd.text = String.Empty; 
                LabelGetCheck.text = str_LabelGetCheck; 
            } 
            ShowSearchReault(); 
        } 
    } 
} 
