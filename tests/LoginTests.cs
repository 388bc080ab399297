using System.IO;
using Xunit;

// The start and logging in, run from the start against the server stand-in.
public class LoginTests
{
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
        string o = Client.Run("wait 0.5; key Return; wait 2", dir);
        Assert.Contains("Login/InputUName/Label: " + id, o);
        Assert.Contains("[hidden] Login", o);
        Assert.Contains(id, File.ReadAllText(Path.Combine(dir, "PlayerPrefs.txt")));
    }
}
