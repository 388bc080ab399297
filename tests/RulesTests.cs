/*
 * Calls the game's static helpers directly, without a client run: input validators, VIP levels,
 * time texts, room stake and limit texts, room entry checks, and the hand classifier and comparer
 * of NoopChuPai. C packs a rank into the low bits and a suit flag shifted left by 5. The
 * constructor calls ConstString.Init so the texts the asserts build from are set first.
 */
using System.Collections.Generic;
using Xunit;

// The rules the jobs rest on, through the first commit's own code.
public class RulesTests
{
    public RulesTests() { ConstString.Init(); }

    [Fact]
    public void AccountAndFormValidators()
    {
        Assert.True(GameSDK.CheckUserid("test123"));
        // The address padded with spaces still passes. Too short, an inner space or 33 characters
        // fail.
        Assert.True(GameSDK.CheckUserid(" a@b.cn "));
        Assert.False(GameSDK.CheckUserid("ab"));
        Assert.False(GameSDK.CheckUserid("bad name"));
        Assert.False(GameSDK.CheckUserid(new string('a', 33)));
        // Six characters pass; five and 31 fail.
        Assert.True(GameSDK.CheckPwd("123456"));
        Assert.False(GameSDK.CheckPwd("12345"));
        Assert.False(GameSDK.CheckPwd(new string('1', 31)));
        // A number with a leading zero is refused.
        Assert.True(GameSDK.txtCheckQQ("10001"));
        Assert.False(GameSDK.txtCheckQQ("01234"));
        // Six digits pass, five fail.
        Assert.True(GameSDK.txtCheckBian("518000"));
        Assert.False(GameSDK.txtCheckBian("51800"));
        // Eleven digits starting with 13 pass; starting with 12 fails.
        Assert.True(GameSDK.txtCheckTel("13812345678"));
        Assert.False(GameSDK.txtCheckTel("12812345678"));
    }

    [Fact]
    public void VipLevelGrowsByThresholds()
    {
        // The step from level 0 to level 1 lies above 401 and at or below 800.
        Assert.Equal(0, GameSDK.GetVIPLevel(400));
        Assert.Equal(0, GameSDK.GetVIPLevel(401));
        Assert.Equal(1, GameSDK.GetVIPLevel(800));
        Assert.Equal(2, GameSDK.GetVIPLevel(1400));
        // A very large coin6 value maps to level 5.
        Assert.Equal(5, GameSDK.GetVipLevelByCoin6(long.MaxValue / 2));
        // Level 4 and level 30 pick names 0 and 5, so more than one level shares a name.
        Assert.Equal(ConstString.LevelName[0], GameSDK.GetLevelNameByLevel(4));
        Assert.Equal(ConstString.LevelName[5], GameSDK.GetLevelNameByLevel(30));
    }

    [Fact]
    public void TimeTexts()
    {
        // 3725 s = 1 h 2 min 5 s, and each part is followed by its unit text.
        Assert.Equal("1" + ConstString.Constring.strXiaoShi + "2" + ConstString.Constring.strFen + "5" + ConstString.Constring.strMiao, GameSDK.GetTime(3725));
        // 60 s gives only the minute part; the zero hours and seconds are left out.
        Assert.Equal("1" + ConstString.Constring.strFen, GameSDK.GetTime(60));
        // Colon form: 3725 gives 1:02:05, and 65 gives 01:05 with no hour part and minutes padded
        // to two digits.
        Assert.Equal("1:02:05", GameSDK.GetTime2(3725));
        Assert.Equal("01:05", GameSDK.GetTime2(65));
    }

    [Fact]
    public void RoomStakeAndLimitTexts()
    {
        // The coinScale index matches the power of ten: 15500 = 1·10^4 + 5·10^3 + 500, followed by
        // strJin for coin type 0; below, 200000000 = 2·10^8, followed by CoinName[1].
        var room = new RoomType { DiJin = 15500, CoinType = 0, Limit_Level = 3 };
        Assert.Equal("1" + ConstString.coinScale[4] + "5" + ConstString.coinScale[3] + "500 " + ConstString.Constring.strJin, Room.GetRoomDiJingDes(room));
        room.DiJin = 200000000; room.CoinType = 1;
        Assert.Equal("2" + ConstString.coinScale[8] + " " + ConstString.CoinName[1], Room.GetRoomDiJingDes(room));
        // The coin-0 range 10000 to 1000000 is written as 1 and 100 with coinScale[4]; the type-1
        // entry with both bounds 0 adds nothing to the text.
        room.LimitCoin.Add(new Limit_RoomCoin { type = 0, limitMin = 10000, limitMax = 1000000 });
        room.LimitCoin.Add(new Limit_RoomCoin { type = 1, limitMin = 0, limitMax = 0 });
        // The level part comes first, then the coin range and CoinName[0].
        Assert.Equal("3" + ConstString.Constring.strHuiYuan + ConstString.Constring.strYiShang
            + "1" + ConstString.coinScale[4] + "-100" + ConstString.coinScale[4] + ConstString.CoinName[0], Room.GetLimitDesc(room));
    }

    [Fact]
    public void RoomEntryFollowsLevelAndCoinLimits()
    {
        // roomDesc1 is the tip when entry is allowed and roomDesc2 when it is not, as the
        // GetRoomTip asserts show.
        var room = new RoomType { Limit_Level = 1, roomDesc1 = "ok", roomDesc2 = "no" };
        room.LimitCoin.Add(new Limit_RoomCoin { type = 0, limitMin = 1000, limitMax = 5000 });
        var p = new Player { chatLevel = 1 };
        // m_Coin0 is still 0, below limitMin 1000.
        Assert.False(Room.checkCanEnterRoom(p, room));
        Assert.Equal("no", Room.GetRoomTip(p, room));
        p.m_Coin2 = 2000;
        // With m_Coin2 at 2000 and the third argument true, entry passes while m_Coin0 is still 0.
        Assert.True(Room.checkCanEnterRoom(p, room, true));
        p.m_Coin0 = 6000;
        // 6000 is above limitMax 5000, so entry is refused, yet checkCanPlayGame still passes.
        Assert.False(Room.checkCanEnterRoom(p, room));
        Assert.True(Room.checkCanPlayGame(p, room));
        p.m_Coin0 = 3000;
        Assert.Equal("ok", Room.GetRoomTip(p, room));
        p.chatLevel = 0;
        // chatLevel 0 is below Limit_Level 1, so entry is refused even with 3000 coins inside the
        // range.
        Assert.False(Room.checkCanEnterRoom(p, room));
    }

    // card = rank (2..14) | suit flag (1,2,4,8) << 5
    static int C(int rank, int suit) { return rank | (suit << 5); }
    static List<int> Hand(params int[] cards) { return new List<int>(cards); }

    [Fact]
    public void HandTypes()
    {
        var n = new NoopChuPai();
        // Get_paitype takes its list by ref, so the local function passes its own parameter
        // variable.
        PaiType T(List<int> h) { return n.Get_paitype(ref h); }
        // Five nines, with suit 1 twice, make PAIX_WUX.
        Assert.Equal(PaiType.PAIX_WUX, T(Hand(C(9, 1), C(9, 2), C(9, 4), C(9, 8), C(9, 1))));
        Assert.Equal(PaiType.PAIX_TONGHS, T(Hand(C(9, 2), C(13, 2), C(12, 2), C(11, 2), C(10, 2))));
        // The ace counts low in A-2-3-4-5, both in a straight flush and below in a plain straight.
        Assert.Equal(PaiType.PAIX_TONGHS, T(Hand(C(14, 4), C(2, 4), C(3, 4), C(4, 4), C(5, 4))));
        Assert.Equal(PaiType.PAIX_SHIT, T(Hand(C(7, 1), C(7, 2), C(3, 4), C(7, 4), C(7, 8))));
        Assert.Equal(PaiType.PAIX_HUL, T(Hand(C(5, 1), C(8, 2), C(5, 4), C(8, 4), C(5, 8))));
        Assert.Equal(PaiType.PAIX_TONGH, T(Hand(C(2, 8), C(8, 8), C(5, 8), C(11, 8), C(13, 8))));
        Assert.Equal(PaiType.PAIX_SUNZ, T(Hand(C(14, 1), C(2, 2), C(3, 4), C(4, 8), C(5, 1))));
        // The ace also counts high in 10-J-Q-K-A.
        Assert.Equal(PaiType.PAIX_SUNZ, T(Hand(C(10, 1), C(11, 2), C(12, 4), C(13, 8), C(14, 1))));
        Assert.Equal(PaiType.PAIX_SANT, T(Hand(C(6, 1), C(6, 2), C(6, 4), C(13, 8), C(2, 1))));
        Assert.Equal(PaiType.PAIX_LIANGD, T(Hand(C(6, 1), C(6, 2), C(9, 4), C(9, 8), C(2, 1))));
        Assert.Equal(PaiType.PAIX_YID, T(Hand(C(6, 1), C(6, 2), C(9, 4), C(10, 8), C(2, 1))));
        Assert.Equal(PaiType.PAIX_SANP, T(Hand(C(6, 1), C(7, 2), C(9, 4), C(10, 8), C(2, 1))));
        // the head lane holds three cards
        Assert.Equal(PaiType.PAIX_SANT, T(Hand(C(4, 1), C(4, 2), C(4, 8))));
        // Three cards holding one pair.
        Assert.Equal(PaiType.PAIX_YID, T(Hand(C(4, 1), C(12, 2), C(4, 8))));
        Assert.Equal(PaiType.PAIX_SANP, T(Hand(C(4, 1), C(12, 2), C(3, 8))));
        // rank 15 is the two
        Assert.Equal(PaiType.PAIX_YID, T(Hand(C(15, 1), C(2, 2), C(9, 8))));
    }

    [Fact]
    public void SameTypeLanesCompareByRanks()
    {
        var n = new NoopChuPai();
        // 3 = first bigger, 2 = second bigger, 1 = equal
        Assert.Equal(3, n.Cont_paizu(PaiType.PAIX_HUL, Hand(C(9, 1), C(9, 2), C(9, 4), C(2, 1), C(2, 2)), Hand(C(8, 1), C(8, 2), C(8, 4), C(14, 1), C(14, 2))));
        // A pair of sixes beats a pair of fives; the fives' ace kicker does not help.
        Assert.Equal(2, n.Cont_paizu(PaiType.PAIX_YID, Hand(C(5, 1), C(5, 2), C(14, 4)), Hand(C(6, 1), C(6, 2), C(2, 4))));
        // Same ranks in different suits compare equal, so suits do not break the tie.
        Assert.Equal(1, n.Cont_paizu(PaiType.PAIX_SUNZ, Hand(C(10, 1), C(11, 2), C(12, 4), C(13, 8), C(9, 1)), Hand(C(10, 2), C(11, 1), C(12, 8), C(13, 4), C(9, 4))));
        // The ace-low straight wins against the 9-to-K straight here.
        Assert.Equal(3, n.Cont_paizu(PaiType.PAIX_SUNZ, Hand(C(14, 1), C(2, 2), C(3, 4), C(4, 8), C(5, 1)), Hand(C(13, 2), C(12, 1), C(11, 8), C(10, 4), C(9, 4))));
        // Cards compare from the highest down: the aces tie, then 10 beats 9.
        Assert.Equal(2, n.Cont_paizu(PaiType.PAIX_SANP, Hand(C(14, 1), C(9, 2), C(3, 4)), Hand(C(14, 2), C(10, 1), C(2, 8))));
    }
}
