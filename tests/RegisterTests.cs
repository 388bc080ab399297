/*
 * Drives the client through registration scripts passed to Client.Run, then checks the returned
 * log for panel show and hide lines and label texts, and checks the stored account through
 * Accounts. Each test builds one command string from wait, click and type steps. Random phone
 * numbers and nicknames give each run fresh values. The e-mail test swaps the /reg/update handler
 * in Web.Paths to count its calls, and restores the original in a finally block so later tests see
 * the usual handler.
 */
using System;
using System.IO;
using Xunit;
using static ConstString;

// Registration by phone and by e-mail, then sex and head, run from the start against the web stand-in.
public class RegisterTests
{
    /// <summary>
    /// Path prefixes for the phone panel, the e-mail panel and the head panel; H is also used with
    /// its trailing slash trimmed, to match the head panel's own show line.
    /// </summary>
    const string P = "Regeist/PanelPhoneReg/", E = "Regeist/PanelEmailReg/", H = "Regeist/PanelRegHead/";
    static readonly Random rnd = new Random();
    /// <summary>
    /// "138" plus eight digits from Random.Next(10000000, 99999999), whose upper bound is excluded,
    /// gives an 11-digit number.
    /// </summary>
    static string Tel() { return "138" + rnd.Next(10000000, 99999999); }
    /// <summary>
    /// The nickname is "p" plus seven digits, so it starts with a letter, unlike the digit-first
    /// "1abcde" refused in PhoneRefusalsShowTheirTips.
    /// </summary>
    static string Nick() { return "p" + rnd.Next(1000000, 9999999); }
    /// <summary>
    /// Each step ends in "; " so results can be joined straight into a script; T(P + "InputPwd",
    /// "x") gives "type Regeist/PanelPhoneReg/InputPwd x; ".
    /// </summary>
    static string T(string input, string text) { return "type " + input + " " + text + "; "; }

    public RegisterTests() { ConstString.Init(); }

    /// <summary>
    /// Passes when each expected line occurs at or after the previous match; other log lines may
    /// sit between them.
    /// </summary>
    static void InOrder(string o, params string[] lines)
    {
        // Holds the start index of the last match, which is where the search for the next line
        // begins.
        int at = 0;
        foreach (string l in lines)
        {
            // IndexOf returns -1 when the line is absent, and the assert stops the test before -1
            // is used as the next start.
            at = o.IndexOf(l, at);
            Assert.True(at >= 0, l + " missing in order:\n" + o);
        }
    }

    [Fact]
    public void RegisterWindowOpensFromLoginSwitchesTypeAndGoesBack()
    {
        // Opens registration from login, switches to the e-mail type and back, then returns to
        // login; the short waits let each switch reach the log.
        string o = Client.Run("wait 0.3; click Login/btnRegiest; click Regeist/btnRegType2; wait 0.2; click Regeist/btnRegType1; wait 0.2; click Regeist/btnReturnLogin; wait 0.2");
        InOrder(o, "[hidden] Login", "[shown] Regeist", "[shown] Regeist/PanelPhoneReg", "[hidden] Regeist/PanelPhoneReg", "[shown] Regeist/PanelEmailReg",
            "[shown] Regeist/PanelPhoneReg", "[hidden] Regeist/PanelEmailReg", "[hidden] Regeist", "[shown] Login");
        string g = Client.Guest();   // 金币不足的试玩帐号: 房间列表上的注册按钮
        // The account is created under the guest id with zero coin 0, and the following run logs
        // in with it.
        Accounts.Create(g, "e10adc3949ba59abbe56e057f20f883e", g, 1, 1).Coin[0] = 0;
        InOrder(Client.Run(Client.LoginAs(g) + "; click roomList/btn_2; wait 0.3"), "roomList/RoomTip: " + Constring.strRoomTip1, "[shown] Regeist", "[hidden] roomList");
    }

    [Fact]
    public void RegisterByPhoneWithTheSmsCode()
    {
        // Web.Code is read before the client asks for a code, and the same value is typed into
        // InputPhoneCode later in the script.
        string tel = Tel(), nick = Nick(), code = Web.Code(tel);   // 短信: 服务器把验证码打在它的控制台上
        // The 2-second wait after btnGetCode gives the countdown label time to reach the log
        // before the code is typed.
        string o = Client.Run("wait 0.3; click Login/btnRegiest; " + T(P + "InputUName", tel) + T(P + "InputNick", nick) + "wait 1; click " + P + "btnGetCode; wait 2; "
            + T(P + "InputPhoneCode", code) + T(P + "InputPwd", "abc123") + T(P + "InputPwd2", "abc123") + "click " + P + "btn_Reg; wait 1.5");
        // The countdown starts at 59 followed by strMiao. Success then hides the phone panel and
        // shows the head panel under H without its slash.
        InOrder(o, P + "LabelTip6: " + Constring.RegTip3, P + "LabelcutDown: 59" + Constring.strMiao, "[hidden] Regeist/PanelPhoneReg", "[shown] " + H.TrimEnd('/'));
        // Finding the account by the typed number shows it was stored under that number, with the
        // nickname that was typed.
        Account a = Accounts.Find(tel);
        Assert.Equal(nick, a.Nick);
        Assert.Equal("e99a18c428cb38d5f260853678922e03", a.PwdMd5);   // md5("abc123"), as 1/1 sends it
    }

    [Fact]
    public void RegisterByEmailThenSexAndHeadLogsIn()
    {
        // dir is a new client directory, passed to Client.Run so that PlayerPrefs.txt written
        // there can be read after the run.
        string mail = Nick() + "@mail.com", dir = Client.NewDir();
        // The original handler is kept so the wrapper can pass later calls to it and the finally
        // block can put it back.
        var update = Web.Paths["/reg/update"];
        int n = 0;
        // n++ == 0 is true only on the first call, which answers "1"; the script presses btnQuery
        // twice, so the second call reaches the saved handler.
        Web.Paths["/reg/update"] = f => n++ == 0 ? Web.Text("1") : update(f);   // 第一次被拒: 不登录, 可以再点
        try
        {
            // btnWoman and two presses of btnRight give the values asserted below, Sex 2 and Head
            // 3.
            string o = Client.Run("wait 0.3; click Login/btnRegiest; click Regeist/btnRegType2; wait 0.2; " + T(E + "InputUName", mail) + T(E + "InputPwd", "abc123")
                + T(E + "InputPwd2", "abc123") + T(E + "InputNick", Nick()) + "click " + E + "btn_Reg; wait 1.5; click " + H + "btnWoman; click " + H + "btnRight; click "
                + H + "btnRight; click " + H + "btnQuery; wait 1; click " + H + "btnQuery; wait 2", dir);
            InOrder(o, "[shown] " + H.TrimEnd('/'), "[hidden] Regeist");
        }
        finally { Web.Paths["/reg/update"] = update; }
        // Two update calls: the refused one and the accepted one.
        Assert.Equal(2, n);
        Account a = Accounts.Find(mail);
        Assert.Equal(2, a.Sex);
        Assert.Equal(3, a.Head);
        // The login id is written into the client's prefs file in dir.
        Assert.Contains(mail, File.ReadAllText(Path.Combine(dir, "PlayerPrefs.txt")));
        // A fresh run logs in with the new address and password; the hidden Login panel shows the
        // login went through.
        Assert.Contains("[hidden] Login", Client.Run(Client.LoginAs(mail, "abc123")));
    }

    [Fact]
    public void PhoneRefusalsShowTheirTips()
    {
        // taken gets an account with takenNick; free has none and must still have none at the end.
        string taken = Tel(), takenNick = Nick(), free = Tel();
        Accounts.Create(taken, "", takenNick, 1, 1);
        // Picks a code that differs from the one Web expects for free: 000001 if that code is
        // 000000, otherwise 000000.
        string wrong = Web.Code(free) == "000000" ? "000001" : "000000";
        // Triggers each refusal in turn: taken phone and nickname, a three-character password, a
        // nickname with angle brackets, then the free number with the wrong code, a mismatched
        // confirmation, a digit-first nickname and a valid one. The wrong code is never corrected,
        // so the last btn_Reg is still refused.
        string o = Client.Run("wait 0.3; click Login/btnRegiest; " + T(P + "InputUName", taken) + T(P + "InputNick", takenNick) + T(P + "InputPwd", "123")
            + T(P + "InputNick", "ab<c>de") + T(P + "InputUName", free) + "wait 0.5; " + T(P + "InputPhoneCode", wrong) + T(P + "InputPwd", "abc123")
            + T(P + "InputPwd2", "abc124") + "click " + P + "btn_Reg; " + T(P + "InputPwd2", "abc123") + T(P + "InputNick", "1abcde") + "click " + P + "btn_Reg; "
            + T(P + "InputNick", Nick()) + "click " + P + "btn_Reg; wait 1.5");
        Assert.Contains(P + "LabelTip1: " + Constring.RegTip7, o);    // 帐号已被注册
        Assert.Contains(P + "LabelTip4: " + Constring.RegTip17, o);   // 昵称已被使用
        Assert.Contains(P + "LabelTip2: " + Constring.RegTip11, o);   // 密码太短
        Assert.Contains(P + "LabelTip4: " + Constring.RegTip18, o);   // 昵称含非法字符
        Assert.Contains(P + "LabelTip3: " + Constring.RegTip12, o);   // 两次密码不一致
        Assert.Contains(P + "LabelTip4: " + Constring.RegTip9, o);    // 昵称以数字开头
        Assert.Contains(P + "LabelTip6: " + Constring.RegTip13, o);   // 验证码错误
        // None of the three btn_Reg clicks created an account for free.
        Assert.Null(Accounts.Find(free));
    }
}
