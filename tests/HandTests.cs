/*
 * Plays whole hands through the example program and checks its printed paths, relying on fixed
 * waits for dealing, arranging and scoring. It also calls the server's Hand rules directly on card
 * lists built by C. Scene components are driven with Engine frames and timed runs, between
 * Engine.Reset calls.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

// A hand at the desk, run from the start against the server stand-in; the rules the server's hand rests on.
public class HandTests
{
    /// <summary>
    /// The rank is the index in the string, so "2" is 2 and "A" is 14; the suit number is shifted
    /// left by 5. For example, "A8" is 14 | 8&lt;&lt;5 = 270.
    /// </summary>
    static List<int> C(params string[] cards)   // "A8" = ace, suit flag 8
    {
        return cards.Select(c => "..23456789TJQKA".IndexOf(c[0]) | int.Parse(c.Substring(1)) << 5).ToList();
    }

    /// <summary>
    /// The hand test compares button labels with GameString.cnString.
    /// </summary>
    public HandTests() { GameString.Init(); }

    [Fact]
    public void AWholeHandFromReadyToSettlementAndTheNextReady()
    {
        // Three hand cards are clicked into the front lane between two btnTd clicks, ZNkaig picks
        // an arrangement, and the hand is played. The 60 s wait covers comparing and scoring.
        string o = Client.Run("click Login/btnTryPlay; wait 3; click Teach/btnLogin; click roomList/btnRoom0; wait 10; click Chuapai/lanes/btnTd; "
            + "click GameRun/hand0/Pai(Clone)#0; click GameRun/hand0/Pai(Clone)#1; click GameRun/hand0/Pai(Clone)#2; click Chuapai/lanes/btnTd; "
            + "click ZNkaig/btnZnkaig; wait 1; click NoopChuPai/keypos/Paizu(Clone); wait 0.5; click Chuapai/lanes/btnChupai; wait 60; "
            + "click MainOper/btnBegin; wait 12");   // 8 秒没准备就离开了桌子: 开始 再坐下
        // user3 having a name shows all four seats were filled.
        Assert.Contains("UserInfo/user3/name: ", o);
        Assert.Contains("Fanjiandj/fanjdj: 10", o);   // 新手场底金
        Assert.Contains("Fanjiandj/caifu: 10", o);
        Assert.Contains("GameRun/hand0/Pai(Clone)/face: ", o);
        string[] lines = o.Split('\n');
        // Both sides are sorted, so the lane need not keep the order in which the cards were
        // clicked.
        Assert.Equal(lines.Where(l => l.StartsWith("GameRun/hand0/Pai(Clone)/face: ")).Take(3).Select(l => l.Split(' ')[1]).OrderBy(f => f),
            lines.Where(l => l.StartsWith("Chuapai/lanes/Chupai/Chupai_0/")).Take(3).Select(l => l.Split(' ')[1]).OrderBy(f => f));   // 点的三张进了头墩
        Assert.Contains("NoopChuPai/keypos/Paizu(Clone)/td: ", o);
        Assert.Contains("Chuapai/lanes/Chupai/Chupai_2/UI_puke_4/face: ", o);
        Assert.Contains("GameRun/lanes3/dun_2/pai_4/face: ", o);
        Assert.Contains("Bipai/Jiludefen/play_3/pai_2/win: ", o);
        Assert.Contains("Suanfen/play_0/coin: ", o);
        Assert.Contains("MainOper/btnLeave/Label: " + GameString.cnString.btn_ChangeDesk, o);
        Assert.Contains("MainOper/btnBegin/Label: " + GameString.cnString.btn_Start, o);
        Assert.DoesNotContain("Exception", o);
        // A hand face printed after the first score coin proves that a new deal followed.
        Assert.True(o.LastIndexOf("GameRun/hand0/Pai(Clone)/face: ") > o.IndexOf("Suanfen/play_0/coin: "));   // 下一局
    }

    [Fact]
    public void LoggingInAgainDuringAHandReconnectsIntoIt()
    {
        string id = Client.Guest();
        Client.Run(Client.LoginAs(id) + "; wait 0.5");
        // The earlier run makes sure the account exists before this field is set.
        Accounts.Find(id).GameLoseNum = 1;   // 打过牌了: 不再有新手教程
        Task<string> first = Task.Run(() => Client.Run(Client.LoginAs(id) + "; click roomList/btnRoom0; wait 25"));
        // The second login lands about 17 s into the first client's 25 s in the room, while the
        // hand is running.
        Task.Delay(17000).Wait();
        string o = Client.Run(Client.LoginAs(id) + "; click MsgBox/btnOK; wait 6");
        Assert.Contains("GameRun/hand0/Pai(Clone)/face: ", first.Result);
        Assert.Contains("GameRun/hand0/Pai(Clone)/face: ", o);
        Assert.Contains("NoopChuPai/keypos/Paizu(Clone)/td: ", o);
        Assert.Contains("DaoJiShi/zi: 20", o);   // 重连: 理牌剩 20 秒
        Assert.DoesNotContain("DaoJiShi/zi: 30", o);
        Assert.DoesNotContain("Exception", o);
    }

    [Fact]
    public void LaneTypesOrderComparisonAndShooting()
    {
        Assert.Equal(104, Hand.Pack().Distinct().Count());
        // The repeated A1 shows that Type accepts duplicate codes.
        Assert.Equal(Hand.WUX, Hand.Type(C("A1", "A2", "A4", "A8", "A1")));
        // Ace, 5, 4, 3, 2 in one suit counts as a straight flush, so the ace plays low here.
        Assert.Equal(Hand.TONGHS, Hand.Type(C("A1", "51", "41", "31", "21")));
        Assert.Equal(Hand.TONGH, Hand.Type(C("A1", "A1", "41", "31", "21")));
        Assert.Equal(Hand.SANT, Hand.Type(C("91", "92", "94")));
        Assert.True(Hand.Compare(C("A1", "52", "44", "38", "21"), C("K1", "Q2", "J4", "T8", "91")) > 0);
        Assert.True(Hand.Compare(C("A1", "A2", "K4"), C("A4", "A8", "K1", "32", "21")) < 0);   // 一样大时五张的大
        // Equal high cards are compared further down: A K 9 7 5 beats A K 9 7 4.
        Assert.True(Hand.Compare(C("A1", "K2", "94", "78", "51"), C("A2", "K4", "98", "71", "42")) > 0);
        Hand h = new Hand();
        h.Deal();
        // Each of the four seats gets 17 cards with no repeated code.
        Assert.All(h.Cards, c => Assert.Equal(17, c.Distinct().Count()));
        for (int s = 0; s < 4; s++)
        {
            h.Lanes[s] = Hand.Arrange(h.Cards[s]);
            Assert.True(h.Valid(s, h.Lanes[s]));
        }
        // A reshuffle of seat 0's arranged lanes must be refused.
        Assert.False(h.Valid(0, new[] { h.Lanes[0][1].Take(3).ToList(), h.Lanes[0][0].Concat(h.Lanes[0][2].Take(2)).ToList(), h.Lanes[0][2] }));
        h.Lanes[0] = new[] { C("A1", "A2", "A4"), C("K1", "K2", "K4", "K8", "21"), C("A1", "K1", "Q1", "J1", "T1") };
        h.Lanes[1] = new[] { C("21", "32", "54"), C("21", "32", "54", "78", "98"), C("21", "32", "54", "78", "T8") };
        // Seat 0 wins all three lanes against seat 1, so Shoot[0,1] is 3. Points over all seats
        // still add up to 0.
        h.Score();
        Assert.Equal(3, h.Shoot[0, 1]);
        Assert.Equal(0, h.Points.Sum());
    }

    // 牌堆摆在它的点周围; 算分界面没看完就离开桌子, 这一局照样结束 (不然进不了别的房间)
    [Fact]
    public void ThePileLiesAroundItsPointAndLeavingDuringTheScoresEndsTheHand()
    {
        Engine.Reset();
        // Called by reflection through GameRun's assembly so that this Desk is the one reached.
        typeof(GameRun).Assembly.GetType("Desk").GetMethod("InitDeskPlayer").Invoke(null, null);   // 服务器替身也有一个 Desk
        GameObject run = new GameObject("GameRun");
        GameObject back = new GameObject("PaiBack");
        // Kept inactive as the template for the pile.
        back.active = false;
        back.AddComponent<Pk>();
        DeskPai dp = run.AddComponent<DeskPai>();
        dp.Preset = back;
        dp.KeyPoint = new[] { run.transform.FindChild("pile") };
        dp.KeyPoint[0].position = new Vector3(5, 0, 3);
        run.AddComponent<GameRun>().deskMian = new Material();   // 它一直听着桌子颜色的事件
        UiSuanfen s = new GameObject("Suanfen").AddComponent<UiSuanfen>();
        Engine.Frame();
        // The pile's Tou lies one unit past the key point in z: (5,0,3) gives (5,0,4).
        Assert.Equal(new Vector3(5, 0, 4), dp.Tou.position);

        MessageLogic.OnGameStart();
        // Marks the score screen as open; PlaySuanf and Allplaycoininit then run with no hands to
        // show.
        GameRun.Self.issuanfen = true;
        s.SetPlayhandpai(new List<Playhandpai>());
        s.PlaySuanf();
        Engine.RunFor(1f);
        s.Allplaycoininit();
        Engine.RunFor(5f);
        // After 6 s the hand must have ended and the score flag must be cleared.
        Assert.False(MessageLogic.IsInGameing);
        Assert.False(GameRun.Self.issuanfen);
        Engine.Reset();
    }

    [Fact]
    public void ParticleEmissionRampsDownAfterItsDelay()
    {
        Engine.Reset();
        GameObject g = new GameObject("smoke");
        ParticleEmitter e = g.AddComponent<ParticleEmitter>();
        e.minEmission = e.maxEmission = 10;
        rampDownParticle p = g.AddComponent<rampDownParticle>();
        p.delayTime = 0.5f;
        // Three frames stay inside the 0.5 s delay, so emit is still off.
        Engine.Frames(3);
        Assert.False(e.emit);
        Engine.RunFor(1f);
        Assert.True(e.emit);
        // Partway through the ramp, maxEmission lies strictly between its start of 10 and 0.
        Assert.InRange(e.maxEmission, 0.1f, 9.9f);
        Engine.RunFor(1f);
        Assert.Equal(0, e.maxEmission);
    }
}
