/*
 * Runs clients for the login prize, the game prize and achievements, the prize catalogue with its
 * redeem forms, and coin drops. Each test checks the printed output and the balances on the
 * Account objects held by the server in this process. Most tests send a fixed command list through
 * Client.Run. The drop test needs check codes the client prints at random, so Live reads its
 * output while still sending commands.
 */
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;
using RMatch = System.Text.RegularExpressions.Match;
using static ConstString;

// Prizes and achievements: the login prize, the play-N-games prize and achievements after a hand, the prize catalogue
// and redeem (web), coin drops (2/70, 2/71).
public class PrizeTests
{
    /// <summary>
    /// Accounts are created with Md5Pwd but log in with Pwd, so the two must be changed together.
    /// </summary>
    const string Pwd = "abc123", Md5Pwd = "e99a18c428cb38d5f260853678922e03";
    /// <summary>
    /// Path prefixes joined with field names in the commands and the expected lines.
    /// </summary>
    const string More = "AwardMore/", Coin = "AwardCoin/PInfo1/", Get = "AwardCoin/PInfo2/SearchMore/";

    public PrizeTests() { ConstString.Init(); }

    static Account Player(long coin5, long coin0 = 10000)
    {
        // Sets the balances in currency slots 5 and 0; slot 5 is the one printed with CoinName[5].
        return Client.Player("prize", Md5Pwd, a => { a.Coin[5] = coin5; a.Coin[0] = coin0; });
    }

    [Fact]
    public void TheDailyLoginPrizeShowsAndFloatsItsValueWhenClosed()
    {
        // Clicking btnQuery closes the login prize, which floats its value.
        string o = Client.Run("click Login/btnTryPlay; wait 3; click LoginPrize/btnQuery; wait 1");
        Assert.Contains("LoginPrize/LabelDesc: 连续登录1天, 获得5" + CoinName[5], o);
        Assert.Contains("LoginPrize/LabelDesc1: 明天登录可得10" + CoinName[5], o);
        Assert.Contains("ShowLable/New Game Object/Label: +5" + CoinName[5], o);
        Assert.Contains("[hidden] LoginPrize", o);
    }

    [Fact]
    public void AHandCountsTowardTheGamePrizeAndTheAchievements()
    {
        // Lowered so one hand completes the game prize ("0/1" then "1/1"); the finally puts back
        // 10 for the other tests.
        LoginConn.CostPlayGame = 1;
        try
        {
            string o = Client.Run("click Login/btnTryPlay; wait 3; click Teach/btnLogin; click LoginPrize/btnQuery; click roomList/btnRoom0; wait 10; "
                + "click NoopChuPai/keypos/Paizu(Clone); wait 0.5; click Chuapai/lanes/btnChupai; wait 65; click GamePrize/btnQuery; wait 1; "
                + "click Prize/btn_Close; wait 1; click ButtomRight/PanelBtns/btnPlayer; click PlayerInfo/btnAchieve; click Achieve/btnPageDown");
            Assert.Contains("TimePrize/Label: 0/1局 送奖券", o);
            Assert.Contains("TimePrize/Label: 1/1局 送奖券", o);
            Assert.Contains("GamePrize/LabelDesc: 获得10" + CoinName[5], o);
            Assert.Contains("GamePrize/LabelDesc2: 完成1局, 获得10" + CoinName[5], o);
            Assert.Contains("Prize/LabelName: 初出茅庐", o);
            Assert.Contains("Prize/LabelPrize: 5" + CoinName[5], o);
            Assert.Contains("ShowLable/New Game Object/Label: +5" + CoinName[5], o);
            Assert.Contains("Achieve/ach0/LabelDesc: 累计对局[fff000]1[-]局", o);
            Assert.Contains("Achieve/ach1/LabelName: 常胜将军", o);
            Assert.Contains("Achieve/LabelPage: 2/2", o);
        }
        finally { LoginConn.CostPlayGame = 10; }
    }

    /// <summary>
    /// kv holds field and value pairs, so it must have an even length or kv[i + 1] throws. Every
    /// call ends by clicking btnAward and waiting.
    /// </summary>
    static string Form(string panel, params string[] kv)
    {
        string s = "";
        for (int i = 0; i < kv.Length; i += 2)
            s += "type " + More + panel + "/" + kv[i] + " " + kv[i + 1] + "; ";
        return s + "click " + More + "btnAward; wait 0.5; ";
    }

    [Fact]
    public void TheCatalogueByCategoryAndPageThenRedeemWithContactDetails()
    {
        Account a = Player(12000), poor = Player(10);
        string open = Client.LoginAs(a.UserId, Pwd) + "; click ButtomRight/PanelBtns/btnAward; wait 1; ";
        // Each Form call submits once. The PInfo3 fields are filled step by step so each submit
        // shows a tip until all are given. The PInfo1 phones first differ, then match. The PInfo2
        // QQ numbers differ.
        string o = Client.Run(open + "click Award/Checkbox4; click Award/btnPageDown; click Award/btnPageUp; click Award/Checkbox2; click Award/UIAwardWidget0; "
            + Form("PInfo3", "InputName", "张") + Form("PInfo3", "InputName", "张三", "InputPhone", "123") + Form("PInfo3", "InputPhone", "13800138000", "InputAddress", "北京")
            + Form("PInfo3", "InputAddress", "北京市海淀区中关村大街1号", "InputBianma", "0123") + Form("PInfo3", "InputBianma", "100080")
            + "click AwardMore/btnBack; click Award/Checkbox4; click Award/UIAwardWidget0; " + Form("PInfo1", "InputPhone", "13800138000", "InputPhone2", "13800138001")
            + Form("PInfo1", "InputPhone2", "13800138000") + "click AwardMore/btnBack; click Award/Checkbox3; click Award/UIAwardWidget1; " + Form("PInfo2", "InputQQ", "12345", "InputQQ2", "1234"));
        Assert.Contains("Award/UIAwardWidget5/LabelCoin: 10000" + CoinName[5], o);
        Assert.Contains("Award/LabelPage: 2/2", o);
        Assert.Contains("Award/UIAwardWidget0/LabelCoin: 20000" + CoinName[5], o);
        Assert.Contains("Award/UIAwardWidget1/LabelCoin: 50000" + CoinName[5], o);
        Assert.Contains(More + "LabelType: " + AwardTypeName[2], o);
        foreach (string tip in new[] { Constring.strAwardTip5, Constring.strAwardTip6, Constring.strAwardTip7, Constring.strAwardTip8 })
            Assert.Contains(More + "PInfo3/LabelTip3: " + tip, o);
        Assert.Contains(More + "LabelAwardTip: " + Constring.strAwardTip11, o);
        Assert.Contains(More + "PInfo1/LabelTip1: " + Constring.strAwardTip1, o);
        Assert.Contains(More + "LabelAwardTip: " + Constring.strAwardTip9, o);
        Assert.Contains(More + "PInfo2/LabelTip2: " + Constring.strAwardTip2, o);
        // The balance keeps the 5 from the login prize and exactly two deductions, of 8000 and
        // 500.
        Assert.Equal(12000 + 5 - 8000 - 500, a.Coin[5]);   // 5: 登录奖励
        string p = Client.Run(Client.LoginAs(poor.UserId, Pwd) + "; click ButtomRight/PanelBtns/btnAward; wait 1; click Award/Checkbox4; click Award/UIAwardWidget0; "
            + Form("PInfo1", "InputPhone", "13800138000", "InputPhone2", "13800138000"));
        Assert.Contains(More + "LabelAwardTip: " + Constring.strAwardTip4.Replace("*", CoinName[5]), p);
        // 10 plus the 5 login prize; the refused redeem took nothing.
        Assert.Equal(15, poor.Coin[5]);
        // 收货信息留在服务器上, 下次打开奖品页时 askGetUserInfo 取回
        Assert.Contains("tel=\"13800138000\"", Encoding.UTF8.GetString(Web.Paths["/prize/userinfo"](new System.Collections.Specialized.NameValueCollection
            { { "uid", a.Uid.ToString() }, { "time", "1" }, { "ckey", System.Convert.ToHexString(System.Security.Cryptography.MD5.HashData(Encoding.UTF8.GetBytes(a.Uid + "1"))).ToLower() } })));
    }

    // 验证码是随机的: 边读边输入
    class Live
    {
        readonly Process p;
        readonly StringBuilder o = new StringBuilder();
        public Live(string dir)
        {
            Program.Start();
            var psi = new ProcessStartInfo("dotnet") { WorkingDirectory = dir, RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true };
            psi.ArgumentList.Add(Path.Combine(System.AppContext.BaseDirectory, "Example.dll"));
            p = Process.Start(psi);
            // The output and error handlers append each line under a lock on o, since they can run
            // on other threads.
            p.OutputDataReceived += (s, e) => { lock (o) o.AppendLine(e.Data); };
            p.ErrorDataReceived += (s, e) => { lock (o) o.AppendLine(e.Data); };
            p.BeginOutputReadLine();
            p.BeginErrorReadLine();
        }
        /// <summary>
        /// Sends commands without quit and flushes, so the client keeps running between calls.
        /// </summary>
        public void Do(string cmds) { p.StandardInput.Write(cmds.Replace("; ", "\n") + "\n"); p.StandardInput.Flush(); }
        public RMatch Last(string re)
        {
            // Polls up to 100 times, 100 ms apart, and returns the last match in everything
            // printed so far. On a timeout it returns RMatch.Empty, whose group values are empty
            // strings.
            for (int i = 0; i < 100; i++, Thread.Sleep(100))
            {
                MatchCollection m;
                lock (o) m = Regex.Matches(o.ToString(), re);
                if (m.Count > 0) return m[m.Count - 1];
            }
            return RMatch.Empty;
        }
        /// <summary>
        /// Waits at most 20 s for the exit before returning the text.
        /// </summary>
        public string End() { Do("quit"); p.WaitForExit(20000); lock (o) return o.ToString(); }
    }

    [Fact]
    public void DropCoinsBehindACodeThenLookThemUpAndClaimThem()
    {
        Account a = Player(0, 50000);
        Live c = new Live(Client.NewDir());
        // Check code 1 gives strCheckErr. Setting InputCoin1 to 300 then makes the next drop's two
        // amounts differ.
        c.Do(Client.LoginAs(a.UserId, Pwd) + "; click ButtomRight/PanelBtns/btnAward; wait 1; click Award/Checkbox3; click Award/UIAwardWidget2; click AwardCoin/btnMake; "
            + "type " + Coin + "InputCoin0 3000; type " + Coin + "InputCoin1 3000; type " + Coin + "InputPwd 1; click " + Coin + "btnDrop; "
            + "type " + Coin + "InputCoin1 300");
        // Reads the newest printed check code at each call, so it must be called after the output
        // that refreshes it.
        string code() => c.Last(Coin + @"LabelMakeCheck: (\d+)").Groups[1].Value;
        c.Do("type " + Coin + "InputPwd " + code() + "; click " + Coin + "btnDrop; type " + Coin + "InputCoin0 99999; type " + Coin + "InputCoin1 99999; click " + Coin + "btnDrop; wait 0.5");
        // Blocks until the balance error is printed, so the next code read is the new one.
        c.Last("余额不足");
        c.Do("type " + Coin + "InputCoin0 3000; type " + Coin + "InputCoin1 3000; type " + Coin + "InputPwd " + code() + "; click " + Coin + "btnDrop; wait 0.5");
        RMatch m = c.Last(Coin + @"LabelMakeResult: 红包编号 (\d+) 密码 (\d+)");
        // The second quick check on the unknown number gives strCheckTimeTooShort; after 10 s the
        // real number is found. A wrong password is tried before the right one.
        c.Do("wait 8; click AwardCoin/btnSalvage; click AwardCoin/PInfo2/btnSearch; type " + Get + "InputGetCoin0 123456789; click " + Get + "LabelGetCheck; wait 0.5; click " + Get + "LabelGetCheck; "
            + "wait 10; type " + Get + "InputGetCoin0 " + m.Groups[1] + "; click " + Get + "LabelGetCheck; wait 0.5; type " + Get + "InputGetPwd 111111; click " + Get + "btnSubmit; wait 0.5; "
            + "type " + Get + "InputGetCoin0 " + m.Groups[1] + "; type " + Get + "InputGetPwd " + m.Groups[2] + "; click " + Get + "btnSubmit; wait 0.5");
        c.Last("LabelGetResult: ");
        string o = c.End();
        Assert.Contains(Coin + "LabelMakeErr: " + Constring.strCheckErr, o);
        Assert.Contains(Coin + "LabelMakeErr: " + Constring.strMoneyErr, o);
        Assert.Contains(Coin + "LabelMakeErr: 余额不足", o);
        Assert.Contains(Coin + "LabelMakeTip2: 已存入红包: 3000" + CoinName[0], o);
        // 2/71 的错误文字随即被 ShowSearchReault 换回提示: 不存在的编号和错的密码都回到查询
        Assert.Equal(2, Regex.Matches(o, Regex.Escape(Get + "LabelGetTip: 请输入红包编号, 点击查询")).Count);
        Assert.Contains(Get + "LabelGetErr: " + Constring.strCheckTimeTooShort, o);
        Assert.Contains(Get + "LabelGetTip: 红包里有3000, 输入密码领取", o);
        Assert.Contains("AwardCoin/PInfo2/LabelGetResult: 成功领取3000", o);
        // The same account dropped 3000 and claimed them back, so its balance returns to 50000.
        Assert.Equal(50000, a.Coin[0]);
    }
}
