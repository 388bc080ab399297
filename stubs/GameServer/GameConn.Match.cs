// Stands in for the game server's matches: 2/20 list, 2/21 details, 2/22 ranking, 2/23 apply, 2/24 my matches,
// 2/11 entering a match's room, 3/1(4) a seat at the match's desk; on its clock 2/26 states and 2/25 (go to your match).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

// 比赛: 类型 2 房间赛 (进房间就报名), 3 定时赛, 4 人满即开赛 (报了名 15 秒内机器人补满); 时间是服务器时钟 (unix 秒)
// 状态 (2/26): 1 报名中, 2 即将开始, 3 开始, 4 结束, 6 我已出局. 一局打完比赛就结束, 按积分排名发奖
class Match
{
    static int nextId = 1;
    public byte Type;
    public int BsIndex, Id = nextId++, ApplyTime, BTime, ETime, Room = 1, State = 1, Max = 4, Wait;
    public string Name, Desc;
    public int[] Award = new int[7], Fee = new int[7], First = new int[7];
    public byte[] Giving = { 5, 3, 2, 0 };      // 前三名各得奖池的几成
    public const int WinNum = 3;
    public Dictionary<Account, int> Score = new Dictionary<Account, int>();   // 报了名的 (开赛时补上的机器人) 和积分
    public Desk Desk;
    public Hand Hand;

    public IEnumerable<Account> Humans { get { return Score.Keys.Where(a => !global::Desk.IsBot(a)); } }
    public List<Account> Ranking { get { return Score.OrderByDescending(s => s.Value).Select(s => s.Key).ToList(); } }

    // 下一场: 同样的比赛, 现在开始报名, 这场开赛 Wait 秒后开赛
    public Match Next(int now)
    {
        Match m = (Match)MemberwiseClone();
        m.Score = new Dictionary<Account, int>();
        m.Id = nextId++;
        m.BsIndex = Type * 100 + m.Id;
        m.State = 1;
        m.Desk = null;
        m.Hand = null;
        m.ApplyTime = now;
        m.BTime = Math.Max(now, BTime) + Wait;
        m.ETime = m.BTime + 60;
        if (Type == 4)
            m.BTime = m.ETime = int.MaxValue;   // 有人报名才定开赛时间
        return m;
    }

    // 第 rank 名 (从 0 起) 得的 coinType 币: 奖池 × 成数 / 10 (第 4 名起均分), 冠军另加
    public int Prize(int rank, int c)
    {
        if (rank >= WinNum) return 0;
        float g = rank < 3 ? Giving[rank] : Giving[3] / (float)(WinNum - 3);
        return (int)(Award[c] * g / 10f) + (rank == 0 ? First[c] : 0);
    }
}

partial class GameConn
{
    public static readonly List<Match> Matches = new List<Match>();
    static Timer matchClock;
    static int Now { get { return (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds(); } }

    static Match M(byte type, string name, int room, int feeType, int fee, int award, int wait, string desc)
    {
        Match m = new Match { Type = type, Name = name, Room = room, Wait = wait, Desc = desc };
        m.Fee[feeType] = fee;
        m.Award[0] = award;
        m.First[0] = award / 5;
        return m.Next(Now);
    }

    // 第一次有人问比赛时排好几场, 之后每秒看一遍时钟
    internal static void MatchesInit()
    {
        if (matchClock != null)
            return;
        Matches.Add(M(2, "新手积分赛", 1, 0, 100, 1000, 20, "进新手场即报名，开赛后打一局，按积分排名"));
        Matches.Add(M(3, "奖券赛", 1, 5, 10, 5000, 30, "十张奖券报名，定时开赛，打一局"));
        Matches.Add(M(3, "定时赛", 1, 0, 200, 2000, 30, "定时开赛，打一局，按积分排名"));
        Matches.Add(M(4, "四人赛", 1, 0, 100, 1000, 15, "报名后人满即开赛，打一局，按积分排名"));
        matchClock = new Timer(_ => { lock (Conn.Sync) MatchClock(); }, null, 1000, 1000);
    }

    static Match FindMatch(byte type, int bsIndex, int id)
    {
        return Matches.Find(m => m.Type == type && (m.BsIndex == bsIndex || type == 4 && m.Id == id));
    }

    static void ToPlayers(Match m, Func<MessageDate> make)
    {
        foreach (Account a in m.Humans.ToList())
            if (a.Game != null)
                a.Game.Send(make());
    }

    // 2/26: 房间 i32, 类型 i32, bsIndex i32, 状态 i32
    static MessageDate MatchState(Match m, int state)
    {
        MessageDate r = NewMsg(2, 26);
        r.WriteDate(m.Room);
        r.WriteDate((int)m.Type);
        r.WriteDate(m.BsIndex);
        r.WriteDate(state);
        return r;
    }

    static void MatchClock()
    {
        int now = Now;
        foreach (Match m in Matches.ToList())
        {
            if (now >= m.BTime - 10 && !Matches.Any(x => x.Name == m.Name && x.Id > m.Id))
                Matches.Add(m.Next(now));   // 开赛前 10 秒贴出下一场
            if (m.State == 1 && m.Humans.Any() && now >= m.BTime - 10)
                ToPlayers(m, () => MatchState(m, m.State = 2));
            if (m.State <= 2 && now >= m.BTime)
                MatchStart(m);
            else if (m.State == 3)
            {
                Hand h;
                if (Hands.TryGetValue(m.Desk, out h))
                    m.Hand = h;
                else if (m.Hand != null || now >= m.ETime)
                    MatchEnd(m);
            }
        }
    }

    // 开赛: 一桌四人, 空位坐机器人; 在比赛房间里的就座, 不在的叫他来 (2/25)
    static void MatchStart(Match m)
    {
        m.State = 3;
        m.BTime = Now;
        m.ETime = m.BTime + 60;
        if (!m.Humans.Any())
        {
            MatchEnd(m);
            return;
        }
        GameRoom g = Rooms.Find(x => x.Index == m.Room);
        m.Desk = new Desk(g) { Pwd = -1, Rate = 0 };   // 不按密码找, 也不给散客坐; 比积分不输赢金币
        g.Desks.Add(m.Desk);
        foreach (Account b in m.Desk.Seats.Skip(m.Humans.Count()))   // 前几个座位留给报了名的人
            m.Score[b] = 0;
        ToPlayers(m, () => MatchState(m, 3));
        foreach (Account a in m.Humans.ToList())
            CallToMatch(m, a);
    }

    static void CallToMatch(Match m, Account a)
    {
        if (a.Game == null || m.Desk.Seats.Contains(a))
            return;
        if (a.RoomIndex == m.Room && a.DeskId == 0)
            MatchSeat(m, a);
        else
        {
            MessageDate r = NewMsg(2, 25);
            r.WriteDate((byte)1);
            r.WriteDate((byte)1);
            r.WriteDate(m.Room);
            r.WriteDate(m.Type);
            r.WriteDate(m.BsIndex);
            r.WriteDate(m.Id);
            r.WriteDate(m.ETime - Now);
            r.WriteDate(m.Name + "开始了", 32);
            a.Game.Send(r);
        }
    }

    static void MatchSeat(Match m, Account a)
    {
        Desk d = m.Desk;
        int site = Array.FindIndex(d.Seats, Desk.IsBot);
        if (site < 0)
            return;
        m.Score.Remove(d.Seats[site]);
        d.Seats[site] = a;
        d.State[site] = 1;
        a.SiteId = site;
        a.DeskId = d.Id;
        a.Game.SendSit(4, d);
        SendDesk(d);
    }

    // 打完一局 (或到了结束时间): 记分, 排名发奖, 通知结束 (客户端再要 2/22 排名)
    static void MatchEnd(Match m)
    {
        if (m.Hand != null)
            for (int s = 0; s < Hand.Seats; s++)
                if (m.Score.ContainsKey(m.Desk.Seats[s]))
                    m.Score[m.Desk.Seats[s]] += m.Hand.Points[s];
        m.State = 4;
        m.ETime = Now;
        List<Account> rank = m.Ranking;
        for (int i = 0; i < rank.Count; i++)
            for (int c = 0; c < 7; c++)
                rank[i].Coin[c] += m.Prize(i, c);
        ToPlayers(m, () => MatchState(m, 4));
        ToPlayers(m, () => MatchList(m.Type));
    }

    // 2/20: 类型 b -> opt b, 场数 b, 每场: 类型 b, bsIndex i32, matchId, 报名时间, 开赛时间, 结束时间, 最少人数, 最多人数, 报名人数, 序号, 房间 (i32), 名字 s32
    void MatchList(MessageDate m)
    {
        MatchesInit();
        Send(MatchList(m.ReadByte()));
    }

    static MessageDate MatchList(byte type)
    {
        List<Match> l = Matches.Where(x => x.Type == type && (x.State < 4 || x.ETime >= Now - 5)).ToList();   // 刚结束的: 结束时间
        MessageDate r = NewMsg(2, 20);
        r.WriteDate((byte)1);
        r.WriteDate((byte)l.Count);
        foreach (Match x in l)
        {
            r.WriteDate(x.Type);
            r.WriteDate(x.BsIndex);
            r.WriteDate(x.Id);
            r.WriteDate(x.ApplyTime);
            r.WriteDate(x.BTime);
            r.WriteDate(x.ETime);
            r.WriteDate(x.Max);
            r.WriteDate(x.Max);
            r.WriteDate(x.Humans.Count());
            r.WriteDate(l.IndexOf(x) + 1);
            r.WriteDate(x.Room);
            r.WriteDate(x.Name + x.Id + "场", 32);
        }
        return r;
    }

    // 2/21: 类型 b, bsIndex i32, matchId i32 -> 同上三项, 报名人数 i32, 序号 i32, 说明 s100, 奖池 7×i32, 报名费 7×i32, 冠军另加 7×i32,
    // 前四档成数 4×b, 得奖人数 i32, 领先的人 s32
    void MatchInfo(MessageDate q)
    {
        Match m = FindMatch(q.ReadByte(), q.ReadInt32(), q.ReadInt32());
        if (m == null)
            return;
        MessageDate r = NewMsg(2, 21);
        r.WriteDate(m.Type);
        r.WriteDate(m.BsIndex);
        r.WriteDate(m.Id);
        r.WriteDate(m.Humans.Count());
        r.WriteDate(1);
        r.WriteDate(m.Desc, 100);
        foreach (int[] v in new[] { m.Award, m.Fee, m.First })
            foreach (int x in v)
                r.WriteDate(x);
        foreach (byte g in m.Giving)
            r.WriteDate(g);
        r.WriteDate(Match.WinNum);
        r.WriteDate(m.Score.Count > 0 ? m.Ranking[0].Nick : "", 32);
        Send(r);
    }

    // 2/22: 类型 b, bsIndex i32 -> 同上两项, 人数 i32, 我的名次 i32, 我的积分 i32, 前几名 i32, 每人: 昵称 s32, uid i32, 积分 i32
    void MatchRank(MessageDate q)
    {
        byte type = q.ReadByte();
        int bs = q.ReadInt32();
        Match m = FindMatch(type, bs, 0);
        if (m == null)
            return;
        List<Account> rank = m.Ranking;
        MessageDate r = NewMsg(2, 22);
        r.WriteDate(type);
        r.WriteDate(bs);
        r.WriteDate(rank.Count);
        r.WriteDate(rank.IndexOf(Acc) + 1);
        r.WriteDate(m.Score.ContainsKey(Acc) ? m.Score[Acc] : 0);
        r.WriteDate(Math.Min(rank.Count, 10));
        foreach (Account a in rank.Take(10))
        {
            r.WriteDate(a.Nick, 32);
            r.WriteDate(a.Uid);
            r.WriteDate(m.Score[a]);
        }
        Send(r);
    }

    // 2/23: opt b (1 报名), 类型 b, bsIndex i32 (类型 4 是 200000000), matchId i32 -> opt, 成功 b, 类型 b, bsIndex i32, matchId i32, 报名人数 i32
    // 报名费从账号扣, 人满赛第一个人报了名 15 秒后开赛
    void MatchApply(MessageDate q)
    {
        byte opt = q.ReadByte(), type = q.ReadByte();
        int bs = q.ReadInt32();
        Match m = FindMatch(type, bs, q.ReadInt32());
        if (m == null)
            return;
        GameRoom g = Rooms.Find(x => x.Index == m.Room);
        bool ok = m.Score.ContainsKey(Acc) || opt == 1 && m.State <= 2 && m.Humans.Count() < m.Max
            && (type != 2 || g.CanEnter(Acc)) && Enumerable.Range(0, 7).All(c => Acc.Coin[c] >= m.Fee[c]);
        if (ok && !m.Score.ContainsKey(Acc))
        {
            for (int c = 0; c < 7; c++)
                Acc.Coin[c] -= m.Fee[c];
            m.Score[Acc] = 0;
            if (type == 4 && m.BTime == int.MaxValue)
            {
                m.BTime = Now + m.Wait;
                m.ETime = m.BTime + 60;
                ToPlayers(m, () => MatchList(4));
            }
        }
        MessageDate r = NewMsg(2, 23);
        r.WriteDate(opt);
        r.WriteDate((byte)(ok ? 1 : 0));
        r.WriteDate(type);
        r.WriteDate(m.BsIndex);
        r.WriteDate(m.Id);
        r.WriteDate(m.Humans.Count());
        Send(r);
        Send3_5(Acc, 1);
    }

    // 2/24: 1 -> opt b, 场数 b, 每场: 类型 b, bsIndex i32, matchId i32, 状态 b; 开赛了还没回到比赛桌的: 2/26 开始, 叫他来
    void MyMatches(MessageDate q)
    {
        MatchesInit();
        List<Match> l = Matches.Where(m => m.State < 4 && m.Score.ContainsKey(Acc)).ToList();
        MessageDate r = NewMsg(2, 24);
        r.WriteDate((byte)1);
        r.WriteDate((byte)l.Count);
        foreach (Match m in l)
        {
            r.WriteDate(m.Type);
            r.WriteDate(m.BsIndex);
            r.WriteDate(m.Id);
            r.WriteDate((byte)m.State);
        }
        Send(r);
        foreach (Match m in l.Where(m => m.State == 3))
        {
            Send(MatchState(m, 3));
            CallToMatch(m, Acc);
        }
    }

    // 2/11 进比赛的房间 (比赛 b = 1): 房间赛谁都能进 (进了就报名), 定时赛和人满赛要报过名
    // -> 1, 1, 房间 i32, 类型 b, bsIndex i32, matchId i32, 币种 b, 底金 i32, 比赛 b 1, 类型 b, bsIndex i32 (客户端再 3/1(4) 要座位)
    void MatchEnter(MessageDate q)
    {
        q.ReadByte();
        q.ReadInt32();
        q.ReadInt32();
        q.ReadByte();
        byte type = q.ReadByte();
        Match m = FindMatch(type, q.ReadInt32(), 0);
        GameRoom g = m == null ? null : Rooms.Find(x => x.Index == m.Room);
        string no = m == null || m.State >= 4 ? "比赛已经结束"
            : type == 2 && !g.CanEnter(Acc) ? "您不满足" + g.Name + "的进入条件"
            : type != 2 && !m.Score.ContainsKey(Acc) ? "您没有报名" + m.Name : null;
        if (no != null)
        {
            No(2, 11, 2, no);
            return;
        }
        if (DeskOf(Acc) != null && DeskOf(Acc) != m.Desk)
            StandUp(2);
        if (RoomOf(Acc) != g)
        {
            LeaveRoom();
            Acc.RoomIndex = g.Index;
            g.In.Add(Acc);
        }
        MessageDate r = NewMsg(2, 11);
        r.WriteDate((byte)1);
        r.WriteDate((byte)1);
        r.WriteDate(g.Index);
        r.WriteDate(m.Type);
        r.WriteDate(m.BsIndex);
        r.WriteDate(m.Id);
        r.WriteDate((byte)0);
        r.WriteDate(0);
        r.WriteDate((byte)1);
        r.WriteDate(m.Type);
        r.WriteDate(m.BsIndex);
        Send(r);
    }

    // 3/1(4): 比赛桌的座位; 开赛前在房间里等, 开赛时就座
    void MatchSit()
    {
        Match m = Matches.Find(x => x.State == 3 && x.Room == Acc.RoomIndex && x.Score.ContainsKey(Acc));
        if (m != null && Acc.DeskId == 0)
            MatchSeat(m, Acc);
    }
}
