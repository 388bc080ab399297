// Stands in for the game server's prizes: the play-N-games prize (2/50 opt 2), each account's achievements (2/60) and
// their prizes (2/50 opt = achievement id), coin drops behind a code (2/70 drop, 2/71 look up and claim).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

partial class GameConn
{
    public const int PrizeCoin = 5, GamePrizeVal = 10;     // 玩满 CostPlayGame 局送 10 奖券; 成就奖励也是奖券
    // 成就 id 3..10 (与客户端 AchieveConfig 同表): 达成所需的值, 奖券
    static readonly int[] achNeed = { 1, 50, 20, 1, 1, 1, 3, 3 }, achPrize = { 5, 10, 10, 20, 10, 20, 5, 20 };

    class Stats { public int Played, Streak; public int[] Ach = new int[8]; }
    static readonly Dictionary<int, Stats> stats = new Dictionary<int, Stats>();
    class Drop { public byte Type; public int Val, Pwd; }
    static readonly Dictionary<int, Drop> drops = new Dictionary<int, Drop>();   // 红包编号 -> 红包

    static Stats StatsOf(Account a)
    {
        Stats s;
        if (!stats.TryGetValue(a.Uid, out s))
            stats[a.Uid] = s = new Stats();
        return s;
    }

    static MessageDate Msg2_50(byte opt, int coinType, int val)
    {
        MessageDate r = NewMsg(2, 50);
        r.WriteDate(opt);
        r.WriteDate((byte)1);
        for (int i = 0; i < 7; i++)
            r.WriteDate(i == coinType ? val : 0);
        return r;
    }

    // 算分后每个真人: 局数, 胜局, 打枪, 全垒打, 铁支/同花顺/葫芦, 最高连胜; 刚达成的成就发奖 (2/50 opt = id)
    static void Count(Desk d, Hand h)
    {
        foreach (Account a in d.Humans)
        {
            Stats st = StatsOf(a);
            int s = a.SiteId, shot = Enumerable.Range(0, Hand.Seats).Count(t => h.Shoot[s, t] > 0);
            byte[] types = h.Lanes[s].Select(Hand.Type).ToArray();
            st.Played++;
            st.Streak = h.Points[s] > 0 ? st.Streak + 1 : 0;
            int[] add = { 1, h.Points[s] > 0 ? 1 : 0, shot, shot == Hand.Seats - 1 ? 1 : 0, types.Count(t => t == Hand.SHIT),
                types.Count(t => t == Hand.TONGHS), types.Count(t => t == Hand.HUL), 0 };
            for (int i = 0; i < 8; i++)
            {
                int was = st.Ach[i];
                st.Ach[i] = i == 7 ? Math.Max(was, st.Streak) : was + add[i];
                if (was < achNeed[i] && st.Ach[i] >= achNeed[i])
                {
                    a.Coin[PrizeCoin] += achPrize[i];
                    if (a.Game != null)
                        a.Game.Send(Msg2_50((byte)(i + 3), PrizeCoin, achPrize[i]));
                }
            }
        }
    }

    // 2/50: opt b (2 领对局奖) -> opt b, ret b (1 发奖), 7 个币种的奖励 i32
    void GamePrize(MessageDate m)
    {
        byte opt = m.ReadByte();
        Stats st = StatsOf(Acc);
        if (opt != 2 || LoginConn.CostPlayGame == 0 || st.Played < LoginConn.CostPlayGame)
        {
            MessageDate r = NewMsg(2, 50);
            r.WriteDate(opt);
            r.WriteDate((byte)0);
            Send(r);
            return;
        }
        st.Played -= LoginConn.CostPlayGame;
        Acc.Coin[PrizeCoin] += GamePrizeVal;
        Send(Msg2_50(2, PrizeCoin, GamePrizeVal));
    }

    // 2/60: opt b, uid i32 (0 = 自己), siteid b -> 同样三项, 成就 3..10 的值 i32 x8
    void Achieves(MessageDate m)
    {
        byte opt = m.ReadByte();
        int uid = m.ReadInt32();
        byte site = m.ReadByte();
        Account a = uid == 0 ? Acc : Accounts.ByUid(uid);
        MessageDate r = NewMsg(2, 60);
        r.WriteDate(a == null ? (byte)0 : opt);
        r.WriteDate(uid);
        r.WriteDate(site);
        if (a != null)
            foreach (int v in StatsOf(a).Ach)
                r.WriteDate(v);
        Send(r);
    }

    static void WriteText(MessageDate r, string s)
    {
        r.WriteDate(s, Encoding.UTF8.GetByteCount(s));
    }

    // 2/70 存红包: opt b, 币种 b, 金额 i32, pwd i32 -> 1, 编号 u32, 余额 u32, 币种 b, 金额 u32, 说明; 或 0, 错误
    void DropCoins(MessageDate m)
    {
        m.ReadByte();
        byte type = m.ReadByte();
        int val = m.ReadInt32();
        MessageDate r = NewMsg(2, 70);
        if (type > 6 || val <= 0 || Acc.Coin[type] < val)
        {
            r.WriteDate((byte)0);
            WriteText(r, val <= 0 ? "金额错误" : "余额不足");
            Send(r);
            return;
        }
        int id;
        do id = Random.Shared.Next(100000000, 1000000000); while (drops.ContainsKey(id));
        Drop d = new Drop { Type = type, Val = val, Pwd = Random.Shared.Next(100000, 1000000) };
        drops[id] = d;
        Acc.Coin[type] -= val;
        r.WriteDate((byte)1);
        r.WriteDate(id);
        r.WriteDate((int)Acc.Coin[type]);
        r.WriteDate(type);
        r.WriteDate(val);
        WriteText(r, "红包编号 " + id + " 密码 " + d.Pwd);
        Send(r);
    }

    // 2/71: opt b (1 查, 2 领), 编号 i32, 密码 i32 -> 1, opt, 1, 币种 b, 金额 u32; 或 0, opt, 错误
    void ClaimCoins(MessageDate m)
    {
        byte opt = m.ReadByte();
        int id = m.ReadInt32(), pwd = m.ReadInt32();
        Drop d;
        string err = !drops.TryGetValue(id, out d) ? "该编号不存在" : opt == 2 && pwd != d.Pwd ? "密码错误" : null;
        MessageDate r = NewMsg(2, 71);
        r.WriteDate((byte)(err == null ? 1 : 0));
        r.WriteDate(opt);
        if (err != null)
            WriteText(r, err);
        else
        {
            if (opt == 2)
            {
                drops.Remove(id);
                Acc.Coin[d.Type] += d.Val;
            }
            r.WriteDate((byte)1);
            r.WriteDate(d.Type);
            r.WriteDate(d.Val);
        }
        Send(r);
    }
}
