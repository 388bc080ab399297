/*
 * Runs the head-picking step after registration, keeping all its state in static fields so that
 * the static ShowSelectHead can fill them from UIFrmRegEmail. Awake must run first: it stores this
 * object and, while IsInit is false, finds the head sprite and binds the five buttons. Left and
 * right step through five head images for the chosen sex, and the sex buttons reset to the first
 * head. Confirming sends sex and head to the server; on success it logs in with the saved
 * credentials and hides the register window.
 */
using UnityEngine;


public class UIFrmRegHead : MonoBehaviour
{
    static UISprite UISpriteHead;
    static GameObject btnLeft;
    static GameObject btnRight;
    static GameObject btnMan;
    static GameObject btnWoman;
    static GameObject btnQuery;
    static bool IsInit = false;
    /// <summary>
    /// Both arrays have five entries, so an index that is valid for one is valid for the other.
    /// </summary>
    static readonly string[] headNameMan = new string[] { "m1", "m2", "m3", "m4", "m5" };
    static readonly string[] headNameWoman = new string[] { "f1", "f2", "f3", "f4", "f5" };

    /// <summary>
    /// Sex 1 selects the male array and any other value the female one; head is a zero-based index
    /// into that array.
    /// </summary>
    static int sex = 1;
    static int head = 0;

    static GameObject static_gameobj;

    /// <summary>
    /// Blocks a second confirm while a request is pending.
    /// </summary>
    static bool IsQuery = false;
    static string m_userid;
    static string m_pwd;
    static int m_sp;
    static string m_nick;
    void Awake()
    {
        static_gameobj = this.gameObject;
        Init();
    }

    void Init()
    {
        if (!IsInit)
        {
            static_gameobj = this.gameObject;
            UISpriteHead = this.transform.FindChild("imgHead").GetComponent<UISprite>();
            btnLeft = this.transform.FindChild("btnLeft").gameObject;
            UIEventListener btnlisten = UIEventListener.Get(btnLeft);
            btnlisten.onClick = btnLeft_OnClick;

            btnRight = this.transform.FindChild("btnRight").gameObject;
            btnlisten = UIEventListener.Get(btnRight);
            btnlisten.onClick = btnRight_OnClick;

            btnMan = this.transform.FindChild("btnMan").gameObject;
            btnlisten = UIEventListener.Get(btnMan);
            btnlisten.onClick = btnMan_OnClick;

            btnWoman = this.transform.FindChild("btnWoman").gameObject;
            btnlisten = UIEventListener.Get(btnWoman);
            btnlisten.onClick = btnWoman_OnClick;

            btnQuery = this.transform.FindChild("btnQuery").gameObject;
            btnlisten = UIEventListener.Get(btnQuery);
            btnlisten.onClick = btnQuery_OnClick;

            IsInit = true;
        }
    }

    void btnLeft_OnClick(GameObject obj)
    {
        // C#'s remainder keeps the sign, so from head 0 this gives -1 and the next check wraps it
        // to 4; from 3 it gives 2.
        head = (head - 1) % headNameMan.Length;
        if (head < 0)
        {
            head = headNameMan.Length - 1;
        }
        if (sex == 1)
        {
            UISpriteHead.spriteName = headNameMan[head];
        }
        else
        {
            UISpriteHead.spriteName = headNameWoman[head];
        }
    }

    void btnRight_OnClick(GameObject obj)
    {
        // From 4, (4+1)%5 gives 0, wrapping back to the first head.
        head = (head + 1) % headNameMan.Length;
        if (sex == 1)
        {
            UISpriteHead.spriteName = headNameMan[head];
        }
        else
        {
            UISpriteHead.spriteName = headNameWoman[head];
        }
    }

    void btnMan_OnClick(GameObject obj)
    {
        sex = 1;
        head = 0;
        UISpriteHead.spriteName = headNameMan[head];
    }

    void btnWoman_OnClick(GameObject obj)
    {
        sex = 2;
        head = 0;
        UISpriteHead.spriteName = headNameWoman[head];
    }

    public static void HiddenGameobject()
    {
        if (static_gameobj != null)
        {
            static_gameobj.SetActiveRecursively(false);
        }
    }

    /// <summary>
    /// Needs Awake to have run, since it uses static_gameobj and UISpriteHead. Each call resets the
    /// choice to the first male head.
    /// </summary>
    public static void ShowSelectHead(string userid, string pwd, string nick, int sp)
    {
        m_userid = userid;
        m_pwd = pwd;
        m_sp = sp;
        m_nick = nick;
        UIFrmReg.SetRegPanelVisible(false);
        static_gameobj.SetActiveRecursively(true);
        static_gameobj.GetComponent<UIPanel>().enabled = true;
        sex = 1;
        head = 0;
        UISpriteHead.spriteName = headNameMan[head];
    }

    void btnQuery_OnClick(GameObject obj)
    {
        if (IsQuery)
            return;
        IsQuery = true;
        // Heads are sent 1-based: index 0 goes as 1 and index 4 as 5.
        StartSetSexAndHead(m_userid, m_sp, sex, head + 1, m_nick, m_pwd);
    }

    void StartSetSexAndHead(string userid, int sp, int sex, int head, string nick, string pwd)
    {
        UIHall.static_UIHall.StartCoroutine(Regest.IESetSexAndHead(userid, sp, sex, head, nick, pwd, RegCallBack));
    }
    void RegCallBack(Reg_Type regtype, int result)
    {
        if (result == 0)
        {
            MessageLogic.Login_server_sp(m_userid, m_pwd, m_nick, m_sp);
            UIWindows.SetWindowsVisible("Regeist", false);
        }
        // Cleared on every result, so after a failed request the user can confirm again.
        IsQuery = false;
    }
}
