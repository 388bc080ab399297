/*
 * Runs clients into the match list, applies and plays match hands, and checks the printed details,
 * refusals, notices and rankings. Tests that need a match of their own swap the server's list
 * through With. With saves GameConn.Matches under Conn.Sync, runs the client, then restores the
 * list with every time moved forward by the elapsed seconds. Player makes accounts with a chosen
 * coin amount that skip the tutorial.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xunit;
using static ConstString;

// Matches in the hall: the list by type with a match's details, applying (and its refusals), the start notice, the hand
// at the match's desk and the ranking with its prize.
public class MatchTests
{
    /// <summary>
    /// Ends in "; " so more commands can follow directly.
    /// </summary>
    const string List = "click RightGame/btnMatch; wait 1; ";
    /// <summary>
    /// A try-play guest that dismisses the tutorial and opens the match list.
    /// </summary>
    const string Try = "click Login/btnTryPlay; wait 3; click Teach/btnLogin; " + List;

    public MatchTests() { ConstString.Init(); }

    static int Now { get { return (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds(); } }

    // 服务器的比赛换成这个测试自己的 (own), 测完换回来, 时间顺延 (测试期间像停了钟)
    static string With(Match own, Func<string> run)
    {
        Program.Start();
        int start = Now;
        List<Match> saved;
        lock (Conn.Sync)
        {
            GameConn.MatchesInit();
            saved = GameConn.Matches.ToList();
            GameConn.Matches.Clear();
            if (own != null) GameConn.Matches.Add(own);
        }
        // The finally restores the server list even when run or its asserts throw.
        try { return run(); }
        finally
        {
            lock (Conn.Sync)
            {
                foreach (Match m in saved)
                {
                    // For example, a run that took 40 s moves ApplyTime 40 s later.
                    m.ApplyTime += Now - start;
                    // BTime of int.MaxValue is left as it is, since adding to it would overflow.
                    if (m.BTime != int.MaxValue) { m.BTime += Now - start; m.ETime += Now - start; }
                }
                GameConn.Matches.Clear();
                GameConn.Matches.AddRange(saved);
            }
        }
    }

    static Account Player(long coin)
    {
        // GameLoseNum 1 skips the tutorial; Coin[0] is the balance that the room and fee checks
        // read.
        return Client.Player("match", "e10adc3949ba59abbe56e057f20f883e", a => { a.Coin[0] = coin; a.GameLoseNum = 1; });
    }

    [Fact]
    public void BrowseMatchesByTypeAndSeeTheFirstOnesDetails()
    {
        string o = Client.Run(Try + "click matchListRoot/btnMatch2; wait 0.5");
        Assert.Contains("matchListRoot/matchRoot/MatchWidget(Clone)/LabelName: 新手积分赛", o);
        Assert.Contains("matchListRoot/matchRoot/MatchWidget(Clone)/LabelName: 定时赛", o);
        Assert.Contains("matchListRoot/matchMore/LabelMatchName: 奖券赛", o);
        Assert.Contains("matchListRoot/matchMore/LabelApplyMoney: 10" + CoinName[5], o);
        Assert.Contains("matchListRoot/matchMore/LabelPrizeDes: 冠军:3500金币\n亚军:1500金币\n季军:1000金币", o);
        Assert.Contains("matchListRoot/matchMore/LabelRule: 十张奖券报名，定时开赛，打一局", o);
        Assert.Contains("matchListRoot/matchMore/btnApply/Label: " + Constring.strBaoMingBiSai, o);
        Assert.DoesNotContain("Exception", o);
    }

    [Fact]
    public void ApplyStartPlayTheHandAndGetTheRankingAndPrize()
    {
        // After applying, the 23 s wait covers the countdown to the start; the hand is then played
        // and the ranking shown.
        string o = Client.Run(Try + "click matchListRoot/btnMatch3; wait 0.5; click matchListRoot/matchMore/btnApply; wait 23; "
            + "click ZNkaig/btnZnkaig; wait 1; click NoopChuPai/keypos/Paizu(Clone); wait 0.5; click Chuapai/lanes/btnChupai; wait 4");
        Assert.Contains("UserInfo/user0/coin: 9900", o);
        Assert.Contains("MatchTips1/title: 四人赛", o);
        Assert.Contains(Constring.strMatchTip16, o);
        Assert.Contains("MatchTips1/lbAward0: 700金币", o);
        Assert.Contains("MatchTips1/lbtime: 5秒", o);
        Assert.Contains("MsgBox/LabelText: 四人赛", o);
        Assert.Contains(Constring.strMatchTip12, o);
        Assert.Contains("UserInfo/user3/name: 电脑", o);
        Assert.Matches("MatchTips3/lbuser0: .+\nMatchTips3/lbAward0: 700金币", o);
        Assert.Matches("MatchTips3/lbDes1: 您获得第[1-4]名|MatchTips3/lbDes2: ", o);
        Assert.DoesNotContain("Exception", o);
    }

    [Fact]
    public void ApplyRefusalsForTheRoomTheFeeAndPlayingElsewhere()
    {
        // The first apply is refused for the 200000 balance; after MsgBox/btnOK, type 2 is refused
        // for its fee.
        string o = Client.Run(Client.LoginAs(Player(200000).UserId) + "; " + List + "click matchListRoot/matchMore/btnApply; click MsgBox/btnOK; "
            + "click matchListRoot/btnMatch2; wait 0.5; click matchListRoot/matchMore/btnApply");
        Assert.Contains("MsgBox/LabelText: " + Constring.strMatchTip13, o);   // 20万进不了新手场
        Assert.Contains("MsgBox/LabelText: " + Constring.strMatchTip10, o);   // 没有奖券
        // This player first sits in room 1 and gets dealt in, then applies from the list.
        o = Client.Run(Client.LoginAs(Player(50000).UserId) + "; click roomList/btnRoom1; wait 3; " + List + "click matchListRoot/matchMore/btnApply");
        Assert.Contains("GameRun/hand0/Pai(Clone)/face: ", o);
        Assert.Contains("MsgBox/LabelText: " + Constring.strMatchTip11, o);   // 在中级场打牌时报新手场的房间赛
    }

    [Fact]
    public void ReconnectingToAnAppliedRoomMatchRemindsWhenItStarts()
    {
        string id = Client.Guest();
        string o = With(new Match { Type = 2, Name = "重连赛", Wait = 25, Desc = "打一局" }.Next(Now), () =>
        {
            // The first client applies and stays 20 s; the second logs in 6 s later, confirms, and
            // waits 22 s so the match's 25 s wait runs out.
            Task<string> first = Task.Run(() => Client.Run(Client.LoginAs(id) + "; " + List + "click matchListRoot/matchMore/btnApply; wait 20"));
            Task.Delay(6000).Wait();
            string second = Client.Run(Client.LoginAs(id) + "; click MsgBox/btnOK; wait 22");
            Assert.Contains("UserInfo/user0/coin: ", first.Result);
            return second;
        });
        Assert.Matches("MsgBox/LabelText: 重连赛\\d+场" + Constring.strMatchTip12, o);
        Assert.Contains("[shown] MatchTips2", o);   // 开赛时的积分榜
        Assert.Contains("MatchTips2/LabelMyRank: ", o);
    }

    [Fact]
    public void AMatchPostedAfterLoginShowsWhenTheListsRefresh()
    {
        // Counts to about two seconds past the first 50-second mark after the match is added, 4 s
        // in. With Now = 1006: (1010)%50 = 10, so wait = 46 and the wait ends at 1052, just after
        // the mark at 1050. When (Now+4)%50 is 0, wait = 56, which still reaches the next mark.
        int wait = 50 - (Now + 4) % 50 + 6;   // 服务器时钟每到 50 秒整, 列表空的或有过期比赛的类型再要一次 (2/20)
        string o = With(null, () =>
        {
            // The list starts empty because With was given null.
            Task<string> t = Task.Run(() => Client.Run("click Login/btnTryPlay; wait " + wait + "; " + List));
            Task.Delay(4000).Wait();
            // Added under the lock while the client is still waiting.
            lock (Conn.Sync) GameConn.Matches.Add(new Match { Type = 2, Name = "新开赛", Wait = 300, Desc = "打一局" }.Next(Now));
            return t.Result;
        });
        Assert.Contains("matchListRoot/matchRoot/MatchWidget(Clone)/LabelName: 新开赛", o);
    }
}
