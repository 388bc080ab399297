using System;
using Xunit;
using static ConstString;

// Matches in the hall: the list by type with a match's details, applying (and its refusals), the start notice, the hand
// at the match's desk and the ranking with its prize.
public class MatchTests
{
    const string List = "click RightGame/btnMatch; wait 1; ";
    const string Try = "click Login/btnTryPlay; wait 3; click Teach/btnLogin; " + List;

    public MatchTests() { ConstString.Init(); }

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
}
