// Stands in for the game server's hand at a desk (cmd 4): ready, deal, arrange, submit, compare, shoot, settle, reconnect.
using System;
using System.Collections.Generic;
using System.Linq;

partial class GameConn
{
    public const byte ArrangeSeconds = 30;
    static readonly Dictionary<Desk, Hand> Hands = new Dictionary<Desk, Hand>();
    static readonly HashSet<int> Znkaig = new HashSet<int>();     // 开通了智能理牌的账号

    static void ToDesk(Desk d, Func<Account, MessageDate> make)
    {
        foreach (Account h in d.Humans)
            if (h.Game != null)
                h.Game.Send(make(h));
    }

    static MessageDate Msg4(ushort scmd, params byte[] b)
    {
        MessageDate r = NewMsg(4, scmd);
        foreach (byte x in b)
            r.WriteDate(x);
        return r;
    }

    static void WriteCards(MessageDate r, List<int> cards)
    {
        r.WriteDate((byte)cards.Count);
        foreach (int c in cards)
            r.WriteDate(c);
    }

    // 4/1: 状态 b (2 准备) -> 桌上每人: 座位 b, 状态 b; 四人都准备了就发牌. 牌局中再准备的是重连进来的: 4/60
    void Ready(MessageDate m)
    {
        Desk d = DeskOf(Acc);
        Hand h;
        if (d == null)
            return;
        if (Hands.TryGetValue(d, out h))
        {
            Reconnect(h);
            return;
        }
        d.State[Acc.SiteId] = m.ReadByte();
        ToDesk(d, a => Msg4(1, (byte)Acc.SiteId, (byte)d.State[Acc.SiteId]));
        if (d.State.All(s => s == 2))
            Deal(d);
    }

    // 发牌 4/10: 张数 b, 牌 i32...; 4/12: 这一局每分的金币
    static void Deal(Desk d)
    {
        Hand h = new Hand();
        h.Deal();
        Hands[d] = h;
        ToDesk(d, a => { MessageDate r = NewMsg(4, 10); WriteCards(r, h.Cards[a.SiteId]); return r; });
        ToDesk(d, a => { MessageDate r = NewMsg(4, 12); r.WriteDate(d.Rate); return r; });
    }

    // 4/10: 发牌动画完了 -> 4/11 理牌倒计时 b; 机器人理好牌
    void Dealt(MessageDate m)
    {
        Desk d = DeskOf(Acc);
        Hand h;
        if (d == null || !Hands.TryGetValue(d, out h))
            return;
        Send(Msg4(11, ArrangeSeconds));
        BotsPlay(d, h);
    }

    // 牌局中有人站起, 坐回来的机器人替他出牌
    static void SeatLeft(Desk d)
    {
        Hand h;
        if (Hands.TryGetValue(d, out h))
            BotsPlay(d, h);
    }

    static void BotsPlay(Desk d, Hand h)
    {
        for (int s = 0; s < Hand.Seats; s++)
            if (Desk.IsBot(d.Seats[s]) && h.Lanes[s] == null)
            {
                h.Lanes[s] = Hand.Arrange(h.Cards[s]);
                ToDesk(d, a => Msg4(21, (byte)s, 1));
            }
        if (h.AllIn)
            Settle(d, h);
    }

    // 4/21: 三道, 每道: 牌型 b, 张数 b, 牌 i32... -> 桌上每人: 座位 b, 1; 不合规则只回自己: 座位 b, 0
    void Submit(MessageDate m)
    {
        Desk d = DeskOf(Acc);
        Hand h;
        if (d == null || !Hands.TryGetValue(d, out h) || h.Lanes[Acc.SiteId] != null)
            return;
        List<int>[] lanes = new List<int>[3];
        for (int l = 0; l < 3; l++)
        {
            m.ReadByte();
            lanes[l] = new List<int>();
            for (int n = m.ReadByte(); n > 0; n--)
                lanes[l].Add(m.ReadInt32());
        }
        if (!h.Valid(Acc.SiteId, lanes))
        {
            Send(Msg4(21, (byte)Acc.SiteId, 0));
            return;
        }
        h.Lanes[Acc.SiteId] = lanes;
        ToDesk(d, a => Msg4(21, (byte)Acc.SiteId, 1));
        BotsPlay(d, h);
    }

    // 全出完了: 4/49 亮牌, 4/50 每道对手和我比的输赢, 4/51 打枪, 4/52 算分, 4/100 问回大厅
    static void Settle(Desk d, Hand h)
    {
        h.Score();
        Count(d, h);
        Hands.Remove(d);
        for (int s = 0; s < Hand.Seats; s++)
        {
            Account a = d.Seats[s];
            a.Coin[0] += (long)h.Points[s] * d.Rate;
            if (h.Points[s] > 0) a.GameWinNum++;
            if (h.Points[s] < 0) a.GameLoseNum++;
            d.State[s] = Desk.IsBot(a) ? 2 : 1;
        }
        ToDesk(d, a => Show(h));
        ToDesk(d, a => Result(h, a.SiteId));
        ToDesk(d, a => Shoot(h));
        ToDesk(d, a => Points(h, d.Rate));
        ToDesk(d, a => Msg4(100, 1));
    }

    static MessageDate Show(Hand h)
    {
        MessageDate r = NewMsg(4, 49, 4096);
        r.WriteDate((byte)Hand.Seats);
        for (int s = 0; s < Hand.Seats; s++)
        {
            r.WriteDate((byte)s);
            foreach (List<int> lane in h.Lanes[s])
            {
                r.WriteDate(Hand.Type(lane));
                WriteCards(r, lane);
            }
        }
        return r;
    }

    // 每道 (PaiCheckType 1..3): 3 个对手, 每个: 座位 b, 赢我 b, 分 i32
    static MessageDate Result(Hand h, int me)
    {
        MessageDate r = NewMsg(4, 50);
        r.WriteDate((byte)3);
        for (int l = 0; l < 3; l++)
        {
            r.WriteDate((byte)(l + 1));
            r.WriteDate((byte)(Hand.Seats - 1));
            for (int s = 0; s < Hand.Seats; s++)
                if (s != me)
                {
                    r.WriteDate((byte)s);
                    r.WriteDate((byte)(h.LanePts[l, s, me] > 0 ? 1 : 0));
                    r.WriteDate(Math.Abs(h.LanePts[l, s, me]));
                }
        }
        return r;
    }

    static MessageDate Shoot(Hand h)
    {
        MessageDate r = NewMsg(4, 51);
        List<int> shooters = Enumerable.Range(0, Hand.Seats).Where(s => Enumerable.Range(0, Hand.Seats).Any(t => h.Shoot[s, t] > 0)).ToList();
        r.WriteDate((byte)shooters.Count);
        foreach (int s in shooters)
        {
            List<int> targets = Enumerable.Range(0, Hand.Seats).Where(t => h.Shoot[s, t] > 0).ToList();
            r.WriteDate((byte)s);
            r.WriteDate((byte)targets.Count);
            foreach (int t in targets)
            {
                r.WriteDate((byte)t);
                r.WriteDate(h.Shoot[s, t]);
            }
        }
        return r;
    }

    // 每人: 座位 b, 赢 b, 分 i32, 输赢的金币 i64
    static MessageDate Points(Hand h, int rate)
    {
        MessageDate r = NewMsg(4, 52);
        r.WriteDate((byte)Hand.Seats);
        for (int s = 0; s < Hand.Seats; s++)
        {
            r.WriteDate((byte)s);
            r.WriteDate((byte)(h.Points[s] > 0 ? 1 : 0));
            r.WriteDate(Math.Abs(h.Points[s]));
            r.WriteDate((long)h.Points[s] * rate);
        }
        return r;
    }

    // 4/60: 每个座位: 座位 b, 状态 b (35 理牌中, 39 出完); 我的牌
    void Reconnect(Hand h)
    {
        MessageDate r = NewMsg(4, 60);
        r.WriteDate((byte)Hand.Seats);
        for (int s = 0; s < Hand.Seats; s++)
        {
            r.WriteDate((byte)s);
            r.WriteDate(h.State(s));
        }
        WriteCards(r, h.Cards[Acc.SiteId]);
        Send(r);
    }

    // 4/100: 算分界面看完了 -> 可以回大厅/再准备
    void BackHall(MessageDate m)
    {
        Send(Msg4(100, 2));
    }

    // 4/40: 1 -> 智能理牌收费与否 b (1 收费, 要开通); 4/41: 1 开通 -> 1
    void ZnkaigAsk(MessageDate m)
    {
        Send(Msg4(40, 1));
        if (Znkaig.Contains(Acc.Uid))
            Send(Msg4(41, 1));
    }

    void ZnkaigOpen(MessageDate m)
    {
        if (m.ReadByte() == 1)
            Znkaig.Add(Acc.Uid);
        Send(Msg4(41, (byte)(Znkaig.Contains(Acc.Uid) ? 1 : 0)));
    }
}
