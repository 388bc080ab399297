/*
 * Drives the login window. OnAwake subscribes five MessageLogic events, caches the input and label
 * widgets into static fields and wires the buttons. The login button, the Enter key and the
 * try-play button then each end in MessageLogic.Login_server. Server replies come back through the
 * subscribed handlers, which hide the UIFrmProgress overlay or write a tip into lableLoginTip.
 * Because the widget fields are static, the coroutine that fills in received account data writes
 * into whichever window woke last, and the fields stay null until OnAwake has run.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using static ConstString;

/** 
 *FileName:     UIFrmLogin.cs 
 *@Description: 登录窗口界面脚本
*/

public class UIFrmLogin : UIWindows
{
    /// <summary>
    /// Static and filled in OnAwake. SetVisible and btnLogin_OnClick dereference these, so neither
    /// may run before OnAwake.
    /// </summary>
    public static UIInput uiinputUserid;	// 登录ID输入框
    public static UIInput uiinputPwd;		// 登录密码输入框
    public static UILabel lableLoginTip;	// 面板上的提示信息
    public static UILabel LabelGameName;	// 标题游戏名字
    /// <summary>
    /// Tab order for NextSelect. It holds only the user ID and password inputs, in that order.
    /// </summary>
    private List<GameObject> selectList = new List<GameObject>();
    // 继承OnAwake方法，当前脚本启动时（即挂载了该脚本的UI对象被实例一次的时候）调用一次
    public override void OnAwake()
    {
        base.OnAwake();

        // 登录通知
        MessageLogic.event_Login += new Event_Login(MessageLogic_event_Login);

        // 登录房间通知
        MessageLogic.event_LoginGame += new Event_LoginGame(MessageLogic_event_LoginGame);

        // 连接通知
        MessageLogic.event_ConnectResult += new Event_ConnectResult(MessageLogic_event_ConnectResult);

        // 开始登录通知
        MessageLogic.event_BeginLogin += new Event_BeginLogin(MessageLogic_event_BeginLogin);

        // 游客版登录数据通知
        MessageLogic.event_GetUserInfo_Finish += new Event_GetUserInfo_Finish(MessageLogic_event_GetUserInfo_Finish);


        // 查找组件
        uiinputUserid = transform.FindChild("InputUName").GetComponent<UIInput>();
        uiinputPwd = transform.FindChild("InputPwd").GetComponent<UIInput>();
        lableLoginTip = transform.FindChild("LabelTip").GetComponent<UILabel>();
        LabelGameName = transform.FindChild("LabelGameName").GetComponent<UILabel>();

        // 给按钮注册方法
        UIEventListener listener = UIEventListener.Get(transform.FindChild("btn_close").gameObject);
        // Each assignment replaces any earlier onClick delegate on that UIEventListener rather
        // than adding to it.
        listener.onClick = btn_close_OnClick;
        listener = UIEventListener.Get(transform.FindChild("btnLogin").gameObject);
        listener.onClick = btnLogin_OnClick;
        listener = UIEventListener.Get(transform.FindChild("btnRegiest").gameObject);
        listener.onClick = btnRegiest_OnClick;
        listener = UIEventListener.Get(transform.FindChild("btnTryPlay").gameObject);
        listener.onClick = btnTryPlay_OnClick;
        listener = UIEventListener.Get(transform.FindChild("LabelForget").gameObject);
        listener.onClick = LabelForget_OnClick;

        //按键顺序
        selectList.Add(uiinputUserid.gameObject);
        selectList.Add(uiinputPwd.gameObject);
    }

    //开始登录
    void MessageLogic_event_BeginLogin()
    {
        // Opened when a login attempt starts. The handlers below close it on a failed connection,
        // on a room login and on several login result codes.
        UIFrmProgress.ShowProgress(string.Empty);
    }

    // 连接通知
    void MessageLogic_event_ConnectResult(bool connected, int type)
    {
        // Only a failed connection closes the overlay here. On success it stays up until a login
        // result handler hides it.
        if (connected == false )
        {
            UIFrmProgress.HiddenProgress();
        }
    }

    // 登录房间通知
    void MessageLogic_event_LoginGame(int ret, Player p)
    {
        lableLoginTip.text = string.Empty;
        UIFrmProgress.HiddenProgress();
    }

    // 登录通知接口
    void MessageLogic_event_Login(int ret, Player p, string desc)
    {
        // Codes 1, 2 and 4 leave both the tip and the progress overlay untouched. Codes 5 and 6
        // share one tip text.
        switch (ret)
        {
            case 1:
            case 2:
                break;
            case 3:           //重复登录         
                // If re-login was already chosen, only the tip is shown. Otherwise the player
                // answers in a message box, and SetKickTrue or SetKickFalse stores the answer in
                // MessageLogic.IsKick.
                if (MessageLogic.IsKick)
                {
                    lableLoginTip.text = Constring.strLoginTip7;
                }
                else
                {
                    HallMsgBox.ShowMsxBox(Constring.strLoginTip13, SetKickTrue, SetKickFalse);
                    UIFrmProgress.HiddenProgress();
                }
                break;
            case 4:
                break;
            case 100:
                UIFrmProgress.HiddenProgress();
                break;
            case 5:
            case 6:
                lableLoginTip.text = Constring.strLoginTip8;
                UIFrmProgress.HiddenProgress();
                break;
            case 7:

                UIFrmProgress.HiddenProgress();
                break;
        }
    }

    // 登录收到结果回调方法
    private void MessageLogic_event_GetUserInfo_Finish(int Result, string userid, string pwd, string nick, int sp)
    {
        // Only result 2 fills the input boxes; every other result is ignored.
        if (Result == 2)
        {
            StartCoroutine(ReadLocalUserInfo(Result, userid, pwd,nick,sp));
        }
    }

    // 读取本地账号信息
    IEnumerator ReadLocalUserInfo(int Result, string userid, string pwd, string nick, int sp)
    {
        if (uiinputUserid == null || uiinputPwd != null)
        {
            yield return null;
        }
        // Copies the received account into the static input fields so the player can log in with
        // it.
        uiinputUserid.text = userid;
        uiinputPwd.text = pwd;
        yield break;
    }

    // 继承Update，每帧更新的时候调用一次
    private void Update()
    {
        // Keys are handled only while this window's panel is enabled and its object is active, so
        // Enter and Tab do nothing while the window is hidden.
        if (panel != null && panel.enabled == true && gameObject.active)
        {
            // 如果是回车
            if (Input.GetKeyUp(KeyCode.Return))
            {
                // Enter runs the same validation and login path as clicking the login button.
                btnLogin_OnClick(gameObject);
            }
            // 如果是Tab键
            else if (Input.GetKeyUp(KeyCode.Tab))
            {
                NextSelect();
            }
        }

    }

    private void NextSelect()
    {
        if (panel != null && panel.enabled == true)
        {
            // Focus moves only when the selected object is in selectList; if anything else is
            // selected, nothing changes. Example with two entries: the password at index 1 gives
            // (1 + 1) % 2 = 0, which wraps focus back to the user ID.
            int next = 0;
            for (int i=0; i< selectList.Count ;i++)
            {
                if(UICamera.selectedObject == selectList[i])
                {
                    next = (i + 1) % selectList.Count;
                    UICamera.selectedObject = selectList[next];
                    return;
                }
            }
        }
    }

    /// 踢人是否重新登录
    void SetKickTrue()
    {
        MessageLogic.IsKick = true;
        // Sends the re-login through MessageLogic with 0.1f as its argument. Since IsKick is now
        // true, the next duplicate-login reply only shows the tip.
        MessageLogic.Start_SendReLogin(0.1f);
    }
    void SetKickFalse()
    {
        MessageLogic.IsKick = false;
    }

    // 游戏登录按钮回调方法
    void btnLogin_OnClick(GameObject obj)
    {
        string id = uiinputUserid.text;
        string pwd = uiinputPwd.text;

        // Only the ID is lowercased and trimmed. The password is sent exactly as typed, spaces
        // included.
        id = id.ToLower().Trim();

        // Checks run in this order: empty ID, empty password, ID format, password format. The
        // first failure writes its tip, moves focus to the offending input on non-pad devices, and
        // returns without contacting the server.
        if (id.Length < 1)
        {
            lableLoginTip.text = Constring.strLoginTip2;
            if(!GameSDK.IsPad())
                UICamera.selectedObject = uiinputUserid.gameObject;
            return;
        }

        if (pwd.Length < 1)
        {
            lableLoginTip.text = Constring.strLoginTip3;
            if (!GameSDK.IsPad())
                UICamera.selectedObject = uiinputPwd.gameObject;
            return;
        }
        if (GameSDK.CheckUserid(id) == false)
        {
            lableLoginTip.text = Constring.strLoginTip4;
            if (!GameSDK.IsPad())
                UICamera.selectedObject = uiinputUserid.gameObject;
            return;
        }
        if (GameSDK.CheckPwd(pwd) == false)
        {
            lableLoginTip.text = Constring.strLoginTip5;
            if (!GameSDK.IsPad())
                UICamera.selectedObject = uiinputPwd.gameObject;
            return;
        }
        MessageLogic.Login_server(id, pwd);
        // The tip is set after the request goes out, so a result handler that changes or clears it
        // later overwrites this text.
        lableLoginTip.text = Constring.strLoginTip6 ;
    }

    // 打开注册窗口
    void btnRegiest_OnClick(GameObject obj)
    {
        // Registration opens only when m_LoginState is 0 or 100; in any other state the click is
        // ignored.
        if (MessageLogic.m_LoginState != 0 && MessageLogic.m_LoginState != 100)
        {
            return;
        }

        SetWindowsVisible("Regeist", true);
    }

    //试玩
    void btnTryPlay_OnClick(GameObject obj)
    {
        // Unity's integer Random.Range excludes its upper bound, so the ID is "test" followed by
        // 100 to 9998. This path skips the format checks done in btnLogin_OnClick.
        string id = "test" + Random.Range(100, 9999);
        string pwd = "123456";
        MessageLogic.Login_server(id, pwd);
    }


    //忘记密码
    void LabelForget_OnClick(GameObject obj)
    {
        GameSDK.OpenNewURL(GameConfig.URL_FindPassword);
    }

    /// 关闭游戏回调方法
    void btn_close_OnClick(GameObject obj)
    {
        GameSDK.ExitApp();
    }

    /// <summary>
    /// 这个脚本的继承方法
    /// </summary>
    public override void SetVisible(bool Show, bool IsShowBack)
    {
        base.SetVisible(Show, IsShowBack);
        // The hall background follows IsShowBack. When shown, the title is refreshed from
        // GameConfig.GameName and, on non-pad devices, focus goes to the user ID input.
        UIHall.SetBackgroundVisible(IsShowBack);
        if (Show && LabelGameName != null)
        {
            LabelGameName.text = GameConfig.GameName;
        }
        if(Show && !GameSDK.IsPad())
            UICamera.selectedObject = uiinputUserid.gameObject;
    }
}
