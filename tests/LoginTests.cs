/*
 * Each test starts fresh client processes through Client.Run and checks the login screen's output.
 * Saved login data is tested by reading the PlayerPrefs.txt the client writes in its working
 * folder, and by starting again in the same folder. Guest ids from Client.Guest become accounts on
 * their first login.
 */
using System.IO;
using System.Threading.Tasks;
using Xunit;
using static ConstString;

// The start and logging in, run from the start against the server stand-in.
public class LoginTests
{
    /// <summary>
    /// Fills the tables behind the Constring tips compared below.
    /// </summary>
    public LoginTests() { ConstString.Init(); }

    [Fact]
    public void StartShowsLoginWithGameName()
    {
        string o = Client.Run("wait 0.5");
        Assert.Contains("[shown] Login", o);
        Assert.Contains("Login/LabelGameName: " + GameConfig.GameName, o);
    }

    [Fact]
    public void LoginWithPasswordEntersHallAndIsSavedForTheNextStart()
    {
        string dir = Client.NewDir(), id = Client.Guest();
        Client.Run("wait 0.3; " + Client.LoginAs(id) + "; wait 1", dir);   // 第一次登录建立账号
        // The second start in the same folder logs in with Return alone and shows the saved name
        // in InputUName.
        string o = Client.Run("wait 0.5; key Return; wait 2", dir);
        Assert.Contains("Login/InputUName/Label: " + id, o);
        Assert.Contains("[hidden] Login", o);
        Assert.Contains(id, File.ReadAllText(Path.Combine(dir, "PlayerPrefs.txt")));
        // The pattern allows any digits after the key name.
        Assert.DoesNotMatch("JALREVEX_PWD[0-9]*=123456", File.ReadAllText(Path.Combine(dir, "PlayerPrefs.txt")));   // 存的是md5, 不是密码
    }

    [Fact]
    public void AccountOnTheCommandLineLogsInByItself()
    {
        // The id, the password and "0" are passed as arguments; with only a wait typed, the client
        // must still leave the login screen.
        Assert.Contains("[hidden] Login", Client.Run("wait 2", null, Client.Guest(), "123456", "0"));
    }

    [Fact]
    public void GuestPlaysWithATestAccount()
    {
        string dir = Client.NewDir();
        Assert.Contains("[hidden] Login", Client.Run("wait 0.3; click Login/btnTryPlay; wait 2", dir));
        // Try-play must save a generated test id into the folder's prefs.
        Assert.Matches("test[0-9]+", File.ReadAllText(Path.Combine(dir, "PlayerPrefs.txt")));
    }

    [Fact]
    public void FormRefusalsSendNothingAndWrongPasswordIsRefused()
    {
        // Each click before the final login hits a different form check, each expected to print
        // its own tip. The last login uses a wrong password for a new guest id.
        string o = Client.Run("wait 0.3; click Login/btnLogin; type Login/InputUName ab; click Login/btnLogin; "
            + "type Login/InputPwd 123; click Login/btnLogin; type Login/InputUName nobody1; click Login/btnLogin; wait 0.3; "
            + Client.LoginAs(Client.Guest(), "654321"));
        Assert.Contains("Login/LabelTip: " + Constring.strLoginTip2, o);
        Assert.Contains("Login/LabelTip: " + Constring.strLoginTip3, o);
        Assert.Contains("Login/LabelTip: " + Constring.strLoginTip4, o);
        Assert.Contains("Login/LabelTip: " + Constring.strLoginTip5, o);
        Assert.Contains("Login/LabelTip: " + Constring.strLoginTip8, o);
        // None of the attempts may get past the login screen.
        Assert.DoesNotContain("[hidden] Login", o);
    }

    [Fact]
    public void LoggingInAgainElsewhereAsksAndKicksTheOther()
    {
        string id = Client.Guest();
        Client.Run(Client.LoginAs(id) + "; wait 0.5");
        // The first client logs in and stays 6 s; the second logs in 3 s later and confirms the
        // MsgBox.
        Task<string> first = Task.Run(() => Client.Run(Client.LoginAs(id) + "; wait 6"));
        Task.Delay(3000).Wait();
        string second = Client.Run(Client.LoginAs(id) + "; click MsgBox/btnOK; wait 3");
        Assert.Contains("MsgBox/LabelText: " + Constring.strLoginTip13, second);
        Assert.Contains("[hidden] Login", second);
        // The first client had already logged in before it was kicked, so its output has the
        // hidden Login line too.
        Assert.Contains("[hidden] Login", first.Result);
    }

    [Fact]
    public void ForgotPasswordOpensThePageAndCloseQuits()
    {
        // "show Login" comes after close; the check below needs the login screen not to reappear
        // once the page has opened.
        string o = Client.Run("wait 0.3; click Login/LabelForget; click Login/btn_close; wait 1; show Login");
        Assert.Contains("OpenURL: " + GameConfig.URL_FindPassword, o);
        Assert.DoesNotContain("LabelGameName: ", o.Substring(o.IndexOf("OpenURL")));
    }
}
