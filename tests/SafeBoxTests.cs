/*
 * Drives the safe box window through scripted client runs, then checks its labels and the
 * account's Coin array, where index 0 holds carried coins and index 2 boxed ones. Open types the
 * box password and presses btnQuery. Query fills a panel's InputSaveMoney box, a name the save and
 * take panels both use. Tests log in with Pwd, and Player stores the matching hash. The last test
 * marks a payment from the server side while a client run goes on in another task, then reads that
 * run's log.
 */
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using Xunit;
using static ConstString;

// The safe box (2/31): open, save, take, change password, and the recharge notice (3/5 Result 3).
public class SafeBoxTests
{
    /// <summary>
    /// Box opens the safe box from the bottom bar; every test opens it before typing a password.
    /// </summary>
    const string Pwd = "abc123", Box = "click ButtomRight/PanelBtns/btnSafeBox; ";
    const string Save = "SafeBox/PanelSaveMoney/", Take = "SafeBox/PanelTakeMoney/";

    public SafeBoxTests() { ConstString.Init(); }

    // a registered player (uid > 100000) with its coins carried and in the box; md5(Pwd) as 1/1 sends it
    static Account Player(long coin0, long coin2 = 0)
    {
        // The lambda sets both balances on the created account before any login.
        return Client.Player("box", "e99a18c428cb38d5f260853678922e03", a => { a.Coin[0] = coin0; a.Coin[2] = coin2; });
    }

    /// <summary>
    /// The wait after btnQuery gives the answer time to reach the log.
    /// </summary>
    static string Open(string pwd) { return "type SafeBox/PanelInputPwd/InputPwd " + pwd + "; click SafeBox/PanelInputPwd/btnQuery; wait 0.5; "; }
    static string Query(string panel, string text) { return "type " + panel + "InputSaveMoney " + text + "; click " + panel + "btnQuery; "; }
    /// <summary>
    /// Escapes s so the slashes and brackets in panel names match literally, then counts its
    /// non-overlapping occurrences.
    /// </summary>
    static int Count(string o, string s) { return Regex.Matches(o, Regex.Escape(s)).Count; }

    [Fact]
    public void OpenWithItsPasswordShowsThePanelsAndTheirTabs()
    {
        Account a = Player(3000000);
        // Clicking checkBox1 before the box is open fails with "not on the screen". "abc" gives
        // the first error and Pwd opens the box; after closing, "wrong123" gives the second error.
        string o = Client.Run(Client.LoginAs(a.UserId, Pwd) + "; " + Box + "click SafeBox/checkBox1; " + Open("abc") + Open(Pwd)
            + "click SafeBox/checkBox1; click SafeBox/checkBox3; click SafeBox/checkBox2; click SafeBox/btn_close; " + Box + Open("wrong123"));
        Assert.Contains("SafeBox/checkBox1 is not on the screen", o);
        Assert.Equal(2, Count(o, "SafeBox/PanelInputPwd/LabelError: "));
        // The take panel shows once after the right password and once more when checkBox2 is
        // clicked after the other two tabs.
        Assert.Equal(2, Count(o, "[shown] SafeBox/PanelTakeMoney"));
        // LabelCoin0 shows the 3000000 carried coins set by Player.
        Assert.Contains(Take + "LabelCoin0: 3000000", o);
        Assert.Contains("[shown] SafeBox/PanelSaveMoney", o);
        Assert.Contains("[shown] SafeBox/PanelChangePwd", o);
    }

    [Fact]
    public void SaveMovesCoinsIntoTheBoxAndRefreshesTheBalances()
    {
        Account a = Player(3000000);
        // Saves 2000000 of 3000000, then opens the player panel to check that the carried balance
        // was refreshed.
        string o = Client.Run(Client.LoginAs(a.UserId, Pwd) + "; " + Box + Open(Pwd) + "click SafeBox/checkBox1; "
            + Query(Save, "2000000") + "wait 0.5; click ButtomRight/PanelBtns/btnPlayer; wait 0.3");
        Assert.Contains(Save + "LabelError: " + Constring.strSafeBoxTip4, o);
        Assert.Contains(Save + "LabelCoin0: 1000000", o);
        Assert.Contains(Save + "LabelCoin2: 2000000", o);
        Assert.Contains("PlayerInfo/labelCoin0: 1000000", o);
        // a.Coin[..3] is a range over the first three balances: 3000000 − 2000000 = 1000000
        // carried and 2000000 boxed.
        Assert.Equal(new long[] { 1000000, 0, 2000000 }, a.Coin[..3]);
    }

    [Fact]
    public void TakeAtLeastHalfAMillionOrAllThatIsLeft()
    {
        // 1400000 in the box and nothing carried.
        Account a = Player(0, 1400000);
        // Takes 1000000, leaving 400000, then asks for 1; the final balances show the remaining
        // 400000 came out as well: 1400000 carried and 0 boxed.
        string o = Client.Run(Client.LoginAs(a.UserId, Pwd) + "; " + Box + Open(Pwd) + Query(Take, "1000000") + "wait 0.5; " + Query(Take, "1") + "wait 0.5");
        Assert.Contains(Take + "LabelError: " + Constring.strSafeBoxTip1, o);
        Assert.Contains(Take + "LabelCoin2: 400000", o);
        Assert.Contains(Take + "LabelCoin0: 1400000", o);
        Assert.Contains(Take + "LabelCoin2: 0", o);
        Assert.Equal(new long[] { 1400000, 0, 0 }, a.Coin[..3]);
    }

    [Fact]
    public void SaveAndTakeRefuseBadAmounts()
    {
        Account a = Player(3000000, 2000000);
        // Save is tried with text, with more than is carried (5000000 > 3000000) and with 1500.
        // Take is tried with 100000, with more than is boxed (9000000 > 2000000) and with text.
        // Each case has its own error text.
        string o = Client.Run(Client.LoginAs(a.UserId, Pwd) + "; " + Box + Open(Pwd) + "click SafeBox/checkBox1; "
            + Query(Save, "abc") + Query(Save, "5000000") + Query(Save, "1500") + "click SafeBox/checkBox2; "
            + Query(Take, "100000") + Query(Take, "9000000") + Query(Take, "x") + "wait 0.5");
        Assert.Contains(Save + "LabelError: " + Constring.strSafeBoxTip6, o);
        Assert.Contains(Save + "LabelError: " + Constring.strSafeBoxTip7, o);
        Assert.Contains(Save + "LabelError: " + Constring.strSafeBoxTip13.Replace("*", "1" + coinScale[3]), o);
        Assert.Contains(Take + "LabelError: " + Constring.strSafeBoxTip16, o);
        Assert.Contains(Take + "LabelError: " + Constring.strSafeBoxTip2, o);
        Assert.Contains(Take + "LabelError: " + Constring.strSafeBoxTip3, o);
        // The balances are unchanged, so none of the six amounts went through.
        Assert.Equal(new long[] { 3000000, 0, 2000000 }, a.Coin[..3]);
    }

    [Fact]
    public void TrialPlayerAndPlayerInAGameAreRefused()
    {
        // A guest opens the box with 123456; both save and take answer strSafeBoxTip14.
        string o = Client.Run(Client.LoginAs(Client.Guest()) + "; " + Box + Open("123456") + "click SafeBox/checkBox1; "
            + Query(Save, "1000") + "click SafeBox/checkBox2; " + Query(Take, "1000") + "wait 0.3");
        Assert.Contains(Save + "LabelError: " + Constring.strSafeBoxTip14, o);
        Assert.Contains(Take + "LabelError: " + Constring.strSafeBoxTip14, o);
        Account a = Player(10000);
        // This player skips the tutorial and sits at a room-0 desk first, and saving during the
        // game gives strSafeBoxTip15.
        o = Client.Run(Client.LoginAs(a.UserId, Pwd) + "; click Teach/btnLogin; click roomList/btnRoom0; wait 2; " + Box + Open(Pwd) + "click SafeBox/checkBox1; " + Query(Save, "1000") + "wait 0.3");
        Assert.Contains(Save + "LabelError: " + Constring.strSafeBoxTip15, o);
    }

    [Fact]
    public void ChangePasswordThenOnlyTheNewOneOpens()
    {
        Account a = Player(0);
        // "12" is refused as a new password and "newpass1" accepted. The box is then closed, and
        // reopening tries the old password before the new one.
        string o = Client.Run(Client.LoginAs(a.UserId, Pwd) + "; " + Box + Open(Pwd) + "click SafeBox/checkBox3; "
            + "type SafeBox/PanelChangePwd/InputPwd 12; click SafeBox/PanelChangePwd/btnQuery; "
            + "type SafeBox/PanelChangePwd/InputPwd newpass1; click SafeBox/PanelChangePwd/btnQuery; wait 0.5; "
            + "click SafeBox/btn_close; " + Box + Open(Pwd) + Open("newpass1"));
        Assert.Contains("SafeBox/PanelChangePwd/LabelError: ", o);
        Assert.Contains("SafeBox/PanelChangePwd/LabelOK: ", o);
        // Only one error, from the old Pwd; newpass1 opens the box.
        Assert.Equal(1, Count(o, "SafeBox/PanelInputPwd/LabelError: "));
        // The take panel appears on the first opening and on the opening with newpass1.
        Assert.Equal(2, Count(o, "[shown] SafeBox/PanelTakeMoney"));
    }

    [Fact]
    public void PaidRechargeOpensTheBoxWithItsTip()
    {
        Account a = Player(0);
        // Runs the client in the background so the test can mark the payment while it is still
        // logged in.
        Task<string> run = Task.Run(() => Client.Run(Client.LoginAs(a.UserId, Pwd) + "; wait 1; " + Open(Pwd)));
        // Waits up to about 10 s for a.Game to become non-null.
        for (int i = 0; i < 100 && a.Game == null; i++) Thread.Sleep(100);
        Thread.Sleep(1000);   // 大厅先显示完
        // A payment of 10 for this uid, which the take panel then shows as 100000 in LabelCoin2.
        GameConn.MarkPaid(a.Uid, 10);
        // Result blocks until the client run finishes.
        string o = run.Result;
        Assert.Contains("SafeBox/PanelInputPwd/LabelInputTip: ", o);
        Assert.Contains(Constring.strCongzhiOK, o);
        Assert.Contains(Take + "LabelCoin2: 100000", o);
    }
}
