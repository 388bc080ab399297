/*
 * Binds the hall's right-side login area: one button opens the "Login" window, and the other logs
 * straight in with a generated demo account.
 */
using UnityEngine;


/// <summary>
/// 大厅右侧登录按钮部分
/// </summary>
public class UIFrmRightLogin : UIWindows {

    public override void OnAwake()
    {
        UIEventListener.Get(transform.FindChild("btnLogin").gameObject).onClick = delegate { btnLogin_OnClick(); };
        UIEventListener.Get(transform.FindChild("GameDemos").gameObject).onClick = delegate { GameDemos_Onclick(); };
    }

    private void btnLogin_OnClick()
    {
        UIWindows.SetWindowsVisible("Login", true);
    }

    private void GameDemos_Onclick()
    {
        // Random.Range with int arguments excludes the upper bound, so names run from test100 to
        // test9998, and two players can draw the same name.
        string userid = "test" + UnityEngine.Random.Range(100, 9999).ToString();
        string userpwd = "123456";
        MessageLogic.Login_server(userid, userpwd);
    }
}
