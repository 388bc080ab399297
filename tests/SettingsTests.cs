/*
 * Mixes scripted client runs, which are checked through the log of shown panels and label texts,
 * with tests that build GameObjects and components directly and step them with Engine.Frame and
 * Engine.RunFor. The direct tests call Engine.Reset at their end. Two tests reach the server while
 * a run is going: one marks a payment during the profile run, the other fetches the payment URL
 * the client opened. The constructor calls ConstString.Init so the Constring, LevelName, coinScale
 * and CoinName texts are set before the asserts use them.
 */
using System.Net.Http;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;
using static ConstString;

// Profile, settings, rules, recharge, the first-game tutorial, the desk's tip panel and the floating texts.
public class SettingsTests
{
    public SettingsTests() { ConstString.Init(); }

    [Fact]
    public void ProfileShowsTheAccountKeepsCoinsCurrentAndOpensRecharge()
    {
        string id = Client.Guest();
        // The first btnPlayer shows the profile; during wait 4 the payment is marked, and the
        // second btnPlayer logs the labels again after it.
        Task<string> run = Task.Run(() => Client.Run(Client.LoginAs(id) + "; click ButtomRight/PanelBtns/btnPlayer; wait 4; "
            + "click ButtomRight/PanelBtns/btnPlayer; click PlayerInfo/btn4; wait 0.2"));
        // Blocks for 5 s so the profile has been shown before the payment is marked.
        Task.Delay(5000).Wait();
        Account a = Accounts.Find(id);
        GameConn.MarkPaid(a.Uid, 30);   // 一笔充值到账 (加送3奖券), 保险箱弹出, 再看一次资料
        string o = run.Result;
        Assert.Contains("PlayerInfo/labelUName: " + id, o);
        Assert.Contains("PlayerInfo/labelNick: " + a.Nick, o);
        Assert.Contains("PlayerInfo/labelUID: " + a.Uid, o);
        Assert.Contains("PlayerInfo/labelCoin0: 10000", o);
        Assert.Contains("PlayerInfo/labelCoin6: " + LevelName[0], o);
        // Tickets go from 5 to 8; the regex needs labelCoin5: 5 somewhere before a later
        // PlayerInfo/labelCoin5: 8.
        Assert.Matches("labelCoin5: 5\n(.*\n)*PlayerInfo/labelCoin5: 8\n", o);
        Assert.Contains("[shown] InputMoney", o);
    }

    [Fact]
    public void VipNameAndStarsFollowCoin6()
    {
        // 9000 and 10000 coin6 lie on either side of the step to LevelName[1].
        Assert.Equal(LevelName[0], GameSDK.GetLevelNameByCoin6(9000));
        Assert.Equal(LevelName[1], GameSDK.GetLevelNameByCoin6(10000));
        // The star formula level % 5 + 1 gives 1 at 10000, so that level is a multiple of 5.
        Assert.Equal(1, GameSDK.GetVIPLevel(10000) % 5 + 1);
    }

    [Fact]
    public void SettingsTurnSoundAndMusicOffAndOn()
    {
        // Clicks btnSound1 twice and btnSound2 once, slides Slider_Sound2 to 0.4, and picks desk
        // colour 3.
        string o = Client.Run("wait 0.3; click ButtomRight/PanelBtns/btnSet; click GameSet/btnSound1; click GameSet/btnSound1; "
            + "click GameSet/btnSound2; slide GameSet/Slider_Sound2 0.4; click GameSet/DeskColor/checkColor3; click GameSet/btn_close; wait 0.2");
        Assert.Contains("[shown] GameSet", o);
        // The sound label changes from strSoundON to strSoundOFF on consecutive lines, and the
        // music label does the same below.
        Assert.Contains("GameSet/btnSound1/Label: " + Constring.strSoundON + "\nGameSet/btnSound1/Label: " + Constring.strSoundOFF, o);
        Assert.Contains("GameSet/btnSound2/Label: " + Constring.strMusicON + "\nGameSet/btnSound2/Label: " + Constring.strMusicOFF, o);
        Assert.Contains("[hidden] GameSet", o);
        // No exception text appears anywhere in the log after the slide and the colour change.
        Assert.DoesNotContain("Exception", o);
    }

    // what the settings' events do: sound off silences effects but not music; the desk colour paints the desk, the cloth's does not
    [Fact]
    public void SoundSettingDecidesWhatPlaysAndDeskColourPaintsTheDesk()
    {
        SoundHelper s = new GameObject("SoundHelper").AddComponent<SoundHelper>();
        // OnGameSoundSet(1, false, 1f) turns effects off, so the desk sound leaves lastSound null
        // while the background "bg" below is recorded.
        MessageLogic.OnGameSoundSet(1, false, 1f);
        s.PlaySound("fapai", SoundType.deskSound);
        Assert.Null(s.lastSound);
        s.PlaySound("bg", SoundType.backSound);
        // Turning 2 off and 1 back on at 0.5 means "bg2" is not recorded, so lastSound stays "bg";
        // the UI sound "win" is recorded and soundValue becomes 0.5.
        MessageLogic.OnGameSoundSet(2, false, 1f);
        MessageLogic.OnGameSoundSet(1, true, 0.5f);
        s.PlaySound("bg2", SoundType.backSound);
        Assert.Equal("bg", s.lastSound);
        s.PlaySound("win", SoundType.uiSound);
        Assert.Equal("win", s.lastSound);
        Assert.Equal(0.5f, s.soundValue);

        GameRun run = new GameObject("GameRun").AddComponent<GameRun>();
        // A new Material gives the colour change something to paint, and Engine.Frame runs a frame
        // before the events are sent.
        run.deskMian = new Material();
        Engine.Frame();
        // Sets colour 2 for target 1, then colour 0 for target 2. The material keeps the asserted
        // Color32 value, so the second call did not repaint it.
        MessageLogic.OnChangeDeskColor(1, 2);
        MessageLogic.OnChangeDeskColor(2, 0);
        // The Color32 is converted to a Color, with each byte divided by 255, before the
        // comparison.
        Assert.Equal((Color)new Color32(0x0e, 0x36, 0x54, 0xff), run.deskMian.color);
        Engine.Reset();
    }

    [Fact]
    public void RulesShowTheDataFileAndCloseBackToTheRoomList()
    {
        string o = Client.Run(Client.LoginAs(Client.Guest()) + "; click ButtomRight/PanelBtns/btnRule; wait 0.2; click GameRule/btn_close; wait 0.2");
        // The rule label shows the text of the data file right after GameRule is shown.
        Assert.Contains("[shown] GameRule\nGameRule/LabelRule: 十三水游戏规则\n一、理牌", o);
        // Closing shows the room list before GameRule is hidden.
        Assert.Matches("GameRule/LabelRule: (.*\n)*\\[shown\\] roomList\n(.*\n)*\\[hidden\\] GameRule", o);
    }

    [Fact]
    public void RechargeShowsThePackagesByPageAndOpensTheUnpaidPaymentPage()
    {
        string id = Client.Guest();
        // PageUp on page 1 stays on page 1, and two PageDowns stop at page 2 of 2; then package 4
        // is bought.
        string o = Client.Run(Client.LoginAs(id) + "; click ButtomRight/PanelBtns/btnInput; click InputMoney/btnPageUp; wait 0.2; "
            + "click InputMoney/btnPageDown; click InputMoney/btnPageDown; wait 0.2; click InputMoney/Money4/btnInputMoney; wait 0.2");
        Assert.Contains("InputMoney/Money1/LabelMoney: 10" + coinScale[4] + CoinName[0], o);
        Assert.Contains("InputMoney/Money2/LabelGive: " + Constring.strJiaSong + "3" + CoinName[5], o);
        Assert.Contains("InputMoney/Money3/btnInputMoney/Label: 50" + Constring.strYuan, o);
        // Page 1/2 comes first, then Money6 with LevelName[1] and one star, then 2/2.
        Assert.Matches("LabelPage: 1/2\n(.*\n)*InputMoney/Money6/LabelTitle: " + LevelName[1] + "1" + Constring.strXing + "\n(.*\n)*InputMoney/LabelPage: 2/2\n", o);
        // Page 0 or 3 never appears, so paging stays within 1 and 2.
        Assert.DoesNotMatch("LabelPage: [03]/2", o);
        // The expected URL has the user id, GameCurrSP, the amount 100, a key from
        // GetInputMoneyKey over id + sp + amount, and the game id.
        string url = GameConfig.URL_InputMoney + "?userid=" + id + "&sp=" + GameConfig.GameCurrSP + "&money=100&key="
            + GameSDK.GetInputMoneyKey(id + GameConfig.GameCurrSP + "100") + "&gameid=" + GameConfig.GameId;
        Assert.Contains("OpenURL: " + url, o);
        // The server answers "unpaid" for this URL, and the balances stay at 10000, 0, 0.
        Assert.Equal("unpaid", new HttpClient().GetStringAsync(url).Result);
        Assert.Equal(new long[] { 10000, 0, 0 }, Accounts.Find(id).Coin[0..3]);
    }

    [Fact]
    public void TutorialShowsAtTheFirstGameAndEnterClosesIt()
    {
        // The tutorial opens at the first game: btnNext and btnLast page through it, btnLogin
        // closes it, and the final btnNext finds no button on screen.
        string o = Client.Run(Client.LoginAs(Client.Guest()) + "; click roomList/btnRoom0; wait 2; click Teach/btnNext; click Teach/btnLast; click Teach/btnLogin; wait 0.2; click Teach/btnNext");
        Assert.Contains("[shown] Teach/Pages", o);
        Assert.Contains("UserInfo/user3/name: ", o);
        Assert.DoesNotContain("GameRun/hand0", o);   // 教程中桌上不发准备
        Assert.Matches("\\[hidden\\] Teach/Pages\n(.*\n)*Teach/btnNext is not on the screen", o);
    }

    [Fact]
    public void TutorialPagesSlideWithinTheFivePages()
    {
        // The hall UI camera gets a UICamera; the end of the test checks that this camera is
        // enabled again after the tutorial closes.
        UIHall.static_hallUICamera = new GameObject("Camera").AddComponent<Camera>();
        UIHall.static_hallUICamera.gameObject.AddComponent<UICamera>();
        Now_Teach t = new GameObject("Teach").AddComponent<Now_Teach>();
        // The fields are set by hand: the panel, its five pages, and tran holding the panel.
        t.panel = t.transform.FindChild("Panel");
        t.page = new Transform[5];
        for (int i = 0; i < 5; i++) t.page[i] = t.panel.FindChild("page" + i);
        t.tran = new[] { t.panel };
        new GameObject("GameRun").AddComponent<GameRun>();
        Engine.Frame();
        t.Show();
        // One step back from page 0 stays at 0; five steps forward stop at 4; the last step back
        // lands on 3. The panel therefore ends at x = −3 × 550 = −1650.
        foreach (string page in new[] { "lastpage_click", "nextpage_click", "nextpage_click", "nextpage_click", "nextpage_click", "nextpage_click", "lastpage_click" })
        {
            t.SendMessage(page);
            // Each click gets 0.5 s so the move finishes before the next one.
            Engine.RunFor(0.5f);
        }
        Assert.Equal(new Vector3(-3 * 550, 15, 0), t.panel.localPosition);
        // The current page, 3, is scaled to 17 on every axis.
        Assert.Equal(new Vector3(17, 17, 17), t.page[3].localScale);
        t.SendMessage("GameLongin_click");
        // GameLongin_click hides the panel and turns the hall camera back on.
        Assert.False(t.panel.gameObject.active);
        Assert.True(UIHall.static_hallUICamera.enabled);
        Engine.Reset();
    }

    [Fact]
    public void TipPanelAndFloatingText()
    {
        GameState g = new GameObject("GameState").AddComponent<GameState>();
        // tran holds the five children tishi0 to tishi4; after one frame the first of them is
        // inactive.
        g.tran = new Transform[5];
        for (int i = 0; i < 5; i++) g.tran[i] = g.transform.FindChild("tishi" + i);
        Engine.Frame();
        Assert.False(g.tran[0].gameObject.active);
        g.Showtishi();
        // Showtishi shows all five except tran[1].
        Assert.Equal(new[] { true, false, true, true, true }, System.Array.ConvertAll(g.tran, x => x.gameObject.active));
        g.Hide();
        Assert.False(g.tran[4].gameObject.active);

        GameObject f = new GameObject("ShowLable");
        // The object stays inactive while the fields are set and is only activated afterwards, so
        // the component wakes with m_from, m_to and lbStyle in place.
        f.SetActive(false);
        UIShowLable s = f.AddComponent<UIShowLable>();
        s.m_from = f.transform.FindChild("from");
        s.m_to = f.transform.FindChild("to");
        s.m_to.localPosition = new Vector3(0, 100, 0);
        s.lbStyle = f.transform.FindChild("style").GetComponent<UILabel>();
        f.SetActive(true);
        // CreateLable returns an object that is cast to UILabel, holding the text and both
        // colours.
        UILabel l = (UILabel)UIShowLable.CreateLable("+5", new Color(1, 0, 0, 1), new Color(0, 0, 1, 1));
        Assert.Equal("+5", l.text);
        Assert.Equal((new Color(1, 0, 0, 1), new Color(0, 0, 1, 1)), (l.bColor, l.eColor));
        Engine.RunFor(0.5f);
        // After 0.5 s its parent is between 40 and 60 on y, about halfway toward m_to at y 100.
        Assert.InRange(l.transform.parent.localPosition.y, 40, 60);
        Engine.RunFor(0.6f);
        // After 1.1 s in all the label has been destroyed, and the engine's == null is true for a
        // destroyed object.
        Assert.True(l == null);
        Engine.Reset();
    }
}
