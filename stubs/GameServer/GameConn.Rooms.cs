// Stands in for the game server's rooms and desks: 2/3 full-screen choice, 2/10 room list, 2/11 enter/leave a room,
// 2/12 room descriptions, 2/13 find a private desk, 2/30 relief coins, 2/99 where a returning player sits,
// 3/1 sit down/stand up, 3/3 desk info, 3/5 player info (to the player and the others at the desk).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

// 房间: 底金, 携带金币上下限 (0 不限), 能否建私人桌, 私人桌底金最多几倍
class GameRoom
{
    public int Index, DiJin, Min, Max, Power = 1, MaxDijing = 1;
    public byte FengDing = 1;
    public bool IsCreate;
    public string Name;
    public readonly List<Desk> Desks = new List<Desk>();
    public readonly List<Account> In = new List<Account>();

    public string Limit { get { return Max > 0 ? Min + "-" + Max : Min + "以上"; } }
    public bool CanEnter(Account a) { return a.Coin[0] >= Min && (Max == 0 || a.Coin[0] <= Max); }
}

// 桌子: 4个座位, 没人的座位坐机器人; 私人桌有密码 (Pwd > 0)
class Desk
{
    public const int BotUid = 2000000000;   // 客户端 Player.Uid: 大于它的是机器人
    static int nextId = 1, nextBot = 1;
    public int Id = nextId++, Pwd, Rate, Owner;
    public GameRoom Room;
    public readonly Account[] Seats = new Account[4];
    public readonly int[] State = new int[4];   // 1 坐下未准备, 2 已准备

    public Desk(GameRoom room)
    {
        Room = room;
        Rate = room.DiJin;
        for (int i = 0; i < 4; i++)
            Bot(i);
    }

    public static bool IsBot(Account a) { return a.Uid > BotUid; }
    public IEnumerable<Account> Humans { get { return Seats.Where(s => !IsBot(s)); } }

    public void Bot(int site)
    {
        int n = nextBot++;
        Account b = new Account { Uid = BotUid + n, UserId = "bot" + n, Nick = "电脑" + n, Sex = (byte)(n % 2 + 1), Head = n % 4 + 1 };
        b.Coin[0] = Room.Max > 0 ? (Room.Min + Room.Max) / 2 : Room.Min * 2;
        Seats[site] = b;
        State[site] = 2;
    }
}

partial class GameConn
{
    public static readonly List<GameRoom> Rooms = new List<GameRoom>
    {
        new GameRoom { Index = 1, Name = "新手场", DiJin = 10, Min = 1000, Max = 100000, IsCreate = true, MaxDijing = 5 },
        new GameRoom { Index = 2, Name = "中级场", DiJin = 100, Min = 20000, Max = 1000000, IsCreate = true, MaxDijing = 5 },
        new GameRoom { Index = 3, Name = "高级场", DiJin = 1000, Min = 200000, Power = 2, FengDing = 0 },
    };
    public const long ReliefCoin = 1000;   // 一张奖券领一次救济
    byte createMult;                       // 2/11 要建私人桌: 底金倍数, 3/1 坐下时建
    Desk left;                             // 刚离开的桌子: 换桌换到别的桌

    static GameRoom RoomOf(Account a) { return Rooms.Find(r => r.Index == a.RoomIndex); }
    static Desk DeskOf(Account a) { GameRoom r = RoomOf(a); return r == null ? null : r.Desks.Find(d => d.Id == a.DeskId); }
    static Desk DeskByPwd(int pwd) { return pwd <= 0 ? null : Rooms.SelectMany(r => r.Desks).FirstOrDefault(d => d.Pwd == pwd); }

    // 2/3: opt b (1), val i32 (0 全屏, 1 窗口)
    void ScreenOpt(MessageDate m)
    {
        if (m.ReadByte() == 1)
            Acc.ScreenOpt = (byte)m.ReadInt32();
    }

    // 2/10: 房间数 b, 每个: 序号 i32, 类型 b, 币种 b, 底金 i32, 会员等级 i32, 人数 i32, 倍率 i32, 可建桌 b, 状态 b, 封顶 b,
    // 名字 s36, 限制币种数 b, 各币种下限 i32..., 上限 i32...
    void RoomList(MessageDate m)
    {
        MessageDate r = NewMsg(2, 10);
        r.WriteDate((byte)Rooms.Count);
        foreach (GameRoom g in Rooms)
        {
            r.WriteDate(g.Index);
            r.WriteDate((byte)0);
            r.WriteDate((byte)0);
            r.WriteDate(g.DiJin);
            r.WriteDate(0);
            r.WriteDate(g.In.Count);
            r.WriteDate(g.Power);
            r.WriteDate((byte)(g.IsCreate ? 1 : 0));
            r.WriteDate((byte)0);
            r.WriteDate(g.FengDing);
            r.WriteDate(g.Name, 36);
            r.WriteDate((byte)1);
            r.WriteDate(g.Min);
            r.WriteDate(g.Max);
        }
        Send(r);
    }

    // 2/12: 序号 i32 -> 序号 i32, 私人桌最大倍数 b, 8字节保留, 能进时的提示 s128, 不能进时的提示 s128, 建桌说明 s128
    void RoomDesc(MessageDate m)
    {
        GameRoom g = Rooms.Find(x => x.Index == m.ReadInt32());
        if (g == null)
            return;
        MessageDate r = NewMsg(2, 12);
        r.WriteDate(g.Index);
        r.WriteDate((byte)g.MaxDijing);
        r.MessageSize += 8;
        r.WriteDate(g.Name + " 底金" + g.DiJin + "，" + g.Limit + "金币可进，" + g.In.Count + "人在玩", 128);
        r.WriteDate("进入" + g.Name + "须携带" + g.Limit + "金币", 128);
        r.WriteDate("在" + g.Name + "建私人桌，底金" + g.DiJin + "，可加到" + g.MaxDijing + "倍", 128);
        Send(r);
    }

    // 2/11: opt b (1 进, 2 出), 序号 i32, roomId i32, 比赛 b, 比赛类型 b, bsIndex i32, 建桌倍数 b, 桌子密码 i32
    // 进: 1, 1, 序号 i32, 比赛类型 b, bsIndex i32, matchId i32, 币种 b, 底金 i32, 比赛 b, 比赛类型 b, 要坐的私人桌密码 i32
    // 出: 1, 2; 不让进: 2, 原因
    void EnterRoom(MessageDate m)
    {
        byte opt = m.ReadByte();
        int index = m.ReadInt32();
        m.ReadInt32();
        byte isMatch = m.ReadByte();
        m.ReadByte();
        m.ReadInt32();
        byte mult = m.ReadByte();
        int pwd = m.ReadInt32();
        if (opt != 1)
        {
            LeaveRoom();
            return;
        }
        GameRoom g = Rooms.Find(x => x.Index == index);
        Desk d = DeskByPwd(pwd);
        string no = g == null || isMatch != 0 ? "没有这个房间"
            : Acc.Coin[0] < g.Min ? "您的金币不足" + g.Min + "，不能进入" + g.Name
            : !g.CanEnter(Acc) ? "您的金币超过" + g.Max + "，不能进入" + g.Name
            : mult > 0 && !g.IsCreate ? g.Name + "不能建私人桌"
            : pwd > 0 && (d == null || d.Room != g) ? "没有密码为" + pwd + "的桌子"
            : d != null && !d.Seats.Any(Desk.IsBot) ? "桌子已经坐满" : null;
        if (no != null)
        {
            No(2, 11, 2, no);
            return;
        }
        if (RoomOf(Acc) != null)
            LeaveRoom();
        createMult = (byte)Math.Min(mult, g.MaxDijing);
        Acc.RoomIndex = g.Index;
        g.In.Add(Acc);
        MessageDate r = NewMsg(2, 11);
        r.WriteDate((byte)1);
        r.WriteDate((byte)1);
        r.WriteDate(g.Index);
        r.WriteDate((byte)0);
        r.WriteDate(0);
        r.WriteDate(0);
        r.WriteDate((byte)0);
        r.WriteDate(g.DiJin);
        r.WriteDate((byte)0);
        r.WriteDate((byte)0);
        r.WriteDate(pwd);           // >0: 客户端用 3/1(3, 0, pwd) 坐到这张桌子
        Send(r);
    }

    // 不行: 码 b, 原因 (到消息尾)
    void No(ushort cmd, ushort scmd, byte code, string why)
    {
        MessageDate r = NewMsg(cmd, scmd);
        r.WriteDate(code);
        r.WriteDate(why, Encoding.UTF8.GetByteCount(why));
        Send(r);
    }

    void LeaveRoom()
    {
        GameRoom g = RoomOf(Acc);
        if (g == null)
            return;
        if (DeskOf(Acc) != null)
            StandUp(2);
        g.In.Remove(Acc);
        Acc.RoomIndex = 0;
        MessageDate r = NewMsg(2, 11);
        r.WriteDate((byte)1);
        r.WriteDate((byte)2);
        Send(r);
    }

    // 2/13: 密码 i32, opt b (0 查, 1 进) -> 1, 序号 i32, 桌号 i32, 密码 i32, 桌子id i32, opt b, 玩家昵称; 没有: 0, 原因
    void FindDesk(MessageDate m)
    {
        int pwd = m.ReadInt32();
        byte opt = m.ReadByte();
        Desk d = DeskByPwd(pwd);
        string no = d == null ? "没有密码为" + pwd + "的桌子" : opt == 1 && !d.Seats.Any(Desk.IsBot) ? "桌子已经坐满" : null;
        if (no != null)
        {
            No(2, 13, 0, no);
            return;
        }
        string names = string.Join("，", d.Seats.Select(s => s.Nick));
        MessageDate r = NewMsg(2, 13);
        r.WriteDate((byte)1);
        r.WriteDate(d.Room.Index);
        r.WriteDate(d.Room.Desks.IndexOf(d) + 1);
        r.WriteDate(d.Pwd);
        r.WriteDate(d.Id);
        r.WriteDate(opt);
        r.WriteDate(names, Encoding.UTF8.GetByteCount(names));
        Send(r);
    }

    // 2/30: 1, i64 -> 1, ret b (0 领到, 1 还有能进的房间, 2 没有奖券), 领到的金币 i64, 币种 b
    void Relief(MessageDate m)
    {
        byte ret = Rooms.Any(g => g.CanEnter(Acc)) ? (byte)1 : Acc.Coin[5] <= 0 ? (byte)2 : (byte)0;
        if (ret == 0)
        {
            Acc.Coin[5]--;
            Acc.Coin[0] += ReliefCoin;
        }
        MessageDate r = NewMsg(2, 30);
        r.WriteDate((byte)1);
        r.WriteDate(ret);
        r.WriteDate(ret == 0 ? ReliefCoin : 0L);
        r.WriteDate((byte)0);
        Send(r);
    }

    // 3/1: opt b (1 坐下, 2 站起, 3 按密码坐私人桌), 桌子 i32, 密码 i32, 底金 b
    // -> 1, opt b, 座位 b, 桌子 i32, 桌子密码 i32, 底金 i32; 不能坐: 0, 原因
    void Sit(MessageDate m)
    {
        byte opt = m.ReadByte();
        m.ReadInt32();
        int pwd = m.ReadInt32();
        if (opt == 2)
        {
            StandUp(2);
            return;
        }
        GameRoom g = RoomOf(Acc);
        Desk d = opt == 3 ? DeskByPwd(pwd) : null;
        string no = g == null ? "请先进入房间"
            : !g.CanEnter(Acc) ? "您的金币不符合" + g.Name + "的要求"
            : opt == 3 && (d == null || d.Room != g) ? "没有密码为" + pwd + "的桌子"
            : d != null && !d.Seats.Any(Desk.IsBot) ? "桌子已经坐满" : null;
        if (no != null)
        {
            No(3, 1, 0, no);
            return;
        }
        if (DeskOf(Acc) != null)
            StandUp(2);
        if (opt == 1 && createMult > 0)
        {
            d = new Desk(g) { Rate = g.DiJin * createMult, Owner = Acc.Uid };
            do d.Pwd = Random.Shared.Next(100000, 1000000); while (DeskByPwd(d.Pwd) != null);
            g.Desks.Add(d);
            createMult = 0;
        }
        if (d == null)
            d = g.Desks.Find(x => x.Pwd == 0 && x != left && x.Seats.Any(Desk.IsBot));
        if (d == null)
            g.Desks.Add(d = new Desk(g));
        int site = Array.FindIndex(d.Seats, Desk.IsBot);
        d.Seats[site] = Acc;
        d.State[site] = 1;
        Acc.SiteId = site;
        Acc.DeskId = d.Id;
        SendSit(opt, d);
        SendDesk(d);
    }

    void SendSit(byte opt, Desk d)
    {
        MessageDate r = NewMsg(3, 1);
        r.WriteDate((byte)1);
        r.WriteDate(opt);
        r.WriteDate((byte)Acc.SiteId);
        r.WriteDate(d.Id);
        r.WriteDate(d.Pwd);
        r.WriteDate(d.Rate);
        Send(r);
    }

    // 站起: 机器人坐回这个座位 (牌局中替他出牌), 桌上没人了就撤桌
    void StandUp(byte opt)
    {
        Desk d = DeskOf(Acc);
        if (d != null)
        {
            d.Bot(Acc.SiteId);
            SeatLeft(d);
            left = d;
            if (d.Humans.Any())
                SendDesk(d);
            else
                d.Room.Desks.Remove(d);
            SendSit(opt, d);
        }
        Acc.SiteId = 0;
        Acc.DeskId = 0;
    }

    // 3/3 发给桌上每个人: 桌子 i32, 底金 i32, 倍率 i32, 桌主 i32, 类型 b, 状态 b, 人数 b, 每人 122 字节
    static void SendDesk(Desk d)
    {
        foreach (Account h in d.Humans)
            if (h.Game != null)
                h.Game.Send(DeskInfo(d));
    }

    static MessageDate DeskInfo(Desk d)
    {
        MessageDate r = NewMsg(3, 3);
        r.WriteDate(d.Id);
        r.WriteDate(d.Rate);
        r.WriteDate(d.Room.Power);
        r.WriteDate(d.Owner);
        r.WriteDate((byte)(d.Pwd > 0 ? 1 : 0));
        r.WriteDate((byte)0);
        r.WriteDate((byte)4);
        for (int i = 0; i < 4; i++)
        {
            Account a = d.Seats[i];
            r.WriteDate((byte)i);
            r.WriteDate(0);             // rank
            r.WriteDate(d.State[i]);
            r.WriteDate(a.Uid);
            r.WriteDate(a.Nick, 32);
            r.WriteDate(a.Head);
            r.WriteDate(a.Sex);
            r.WriteDate(a.Title);
            r.WriteDate(a.ChatLevel);
            r.WriteDate(a.PlayerType);
            r.WriteDate(a.Coin[0]);
            r.WriteDate(a.Coin[5]);
            r.WriteDate(a.Coin[3]);
            r.WriteDate(a.Coin[6]);
            r.WriteDate(a.GameWinNum);
            r.WriteDate(a.GameLoseNum);
            r.WriteDate(a.Coin[7]);
            r.WriteDate(0);             // ip
            r.WriteDate((byte)0);       // platform
            r.MessageSize += 7;
        }
        return r;
    }

    // 3/3: uid i32 -> 这张桌子的信息
    void DeskAsk(MessageDate m)
    {
        Desk d = DeskOf(Acc);
        if (d != null)
            Send(DeskInfo(d));
    }

    // 3/5: type i32 -> 自己的信息
    void PlayerInfo(MessageDate m)
    {
        InfoToDesk(Acc);
    }

    // 玩家信息 (3/5) 发给他自己和同桌的人
    public static void InfoToDesk(Account a)
    {
        Desk d = DeskOf(a);
        foreach (Account h in d == null ? new[] { a } : d.Humans)
            if (h.Game != null)
                h.Game.Send3_5(a, 1);
    }

    // 2/99: 被顶号后重新登录, 还在桌上: 房间 i32, 比赛类型 b, bsIndex i32, matchId i32, 币种 b, 底金 i32, 比赛 b, 座位 b, 桌子 i32, 随机数 i32
    void Resume()
    {
        GameRoom g = RoomOf(Acc);
        Desk d = DeskOf(Acc);
        if (g == null)
            return;
        Match m = Matches.Find(x => x.State < 4 && x.Room == g.Index && x.Score.ContainsKey(Acc));   // 报了名的房间赛
        MessageDate r = NewMsg(2, 99);
        r.WriteDate(g.Index);
        r.WriteDate(m == null ? (byte)0 : m.Type);
        r.WriteDate(m == null ? 0 : m.BsIndex);
        r.WriteDate(m == null ? 0 : m.Id);
        r.WriteDate((byte)0);
        r.WriteDate(g.DiJin);
        r.WriteDate((byte)(m == null ? 0 : 1));
        r.WriteDate((byte)Acc.SiteId);
        r.WriteDate(Acc.DeskId);
        r.WriteDate(Random.Shared.Next());
        Send(r);
        if (d != null)
            Send(DeskInfo(d));
    }
}
