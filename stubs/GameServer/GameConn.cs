// Stands in for the game's game server (127.0.0.1:4003): 2/1 enter, 2/2 kicked, 100/1 keep-alive.
// Handlers of other messages go in their own files (partial class GameConn) with one case line each below.
using System;
using System.Net.Sockets;

partial class GameConn : Conn
{
    public const int Port = 4003;
    public Account Acc;   // 2/1 进入后的账号

    public GameConn(Socket s) : base(s) { }

    protected override void Handle(MessageDate m)
    {
        int id = m.MessageCmd * 1000 + m.MessageSCmd;
        if (Acc == null && id != 2001)
            return;
        switch (id)
        {
            case 2001: Enter(m); break;
            case 100001: KeepLive(m); break;
            case 2003: ScreenOpt(m); break;
            case 2010: RoomList(m); break;
            case 2011: if (m.MessageValue[9] == 1) MatchEnter(m); else EnterRoom(m); break;
            case 2012: RoomDesc(m); break;
            case 2013: FindDesk(m); break;
            case 2030: Relief(m); break;
            case 3001: if (m.MessageValue[0] == 4) MatchSit(); else Sit(m); break;
            case 3003: DeskAsk(m); break;
            case 3005: PlayerInfo(m); break;
            case 3010: Chat(m); break;
            case 2031: SafeBox(m); break;
            case 2050: GamePrize(m); break;
            case 2060: Achieves(m); break;
            case 2070: DropCoins(m); break;
            case 2071: ClaimCoins(m); break;
            case 2020: MatchList(m); break;
            case 2021: MatchInfo(m); break;
            case 2022: MatchRank(m); break;
            case 2023: MatchApply(m); break;
            case 2024: MyMatches(m); break;
            case 4001: Ready(m); break;
            case 4010: Dealt(m); break;
            case 4021: Submit(m); break;
            case 4040: ZnkaigAsk(m); break;
            case 4041: ZnkaigOpen(m); break;
            case 4100: BackHall(m); break;
        }
    }

    protected override void Closed()
    {
        if (Acc != null && Acc.Game == this)
        {
            LeaveRoom();
            Acc.Game = null;
        }
    }

    // 2/2: 同一账号在别处登录, 通知后断开
    public void Kick()
    {
        Send(NewMsg(2, 2));
        Close();
        Acc.Game = null;
        Acc = null;
    }

    // 2/1: 消息头带 uid 和登录服务器给的令牌; 体: sp i32, gameid i32, 账号 s32, 密码md5 s32, isRelogin i32, platform b
    void Enter(MessageDate m)
    {
        m.ReadInt32();
        m.ReadInt32();
        string uname = m.ReadUTf8String(32).ToLower(), pwd = m.ReadUTf8String(32);
        Account a = Accounts.ByUid(m.MessageUid);
        MessageDate r = NewMsg(2, 1);
        if (a == null || a.Token != m.MessageToken || a.UserId != uname || a.PwdMd5 != pwd)
        {
            r.WriteDate((byte)0);
            Send(r);
            return;
        }
        if (a.Game != null && a.Game != this)
            a.Game.Kick();
        a.Game = this;
        Acc = a;

        r.WriteDate((byte)1);
        r.WriteDate(a.Token);
        r.WriteDate(a.Nick, 32);
        r.WriteDate(a.Uid);
        r.WriteDate(a.Head);
        r.WriteDate(a.Sex);
        for (int i = 0; i < 7; i++)
            r.WriteDate(a.Coin[i]);
        r.WriteDate(a.WinNum);
        r.WriteDate(a.LoseNum);
        r.WriteDate(0L);            // abilityValue
        r.WriteDate(0L);            // cost_coin
        r.WriteDate(a.GameWinNum);
        r.WriteDate(a.GameLoseNum);
        r.WriteDate(0);             // reserved
        r.WriteDate(a.ChatLevel);
        r.WriteDate(a.PlayerType);
        r.WriteDate((byte)a.SiteId);
        r.WriteDate(a.DeskId);
        r.WriteDate(a.RoomIndex);   // >0: 断线重连
        r.WriteDate(a.ScreenOpt);
        Send(r);
        Resume();
    }

    // 100/1: 回 客户端的计数, 服务器时钟(unix秒, 比赛时间和网页签名用同一时钟)
    void KeepLive(MessageDate m)
    {
        MessageDate r = NewMsg(100, 1);
        r.WriteDate(m.ReadInt32());
        r.WriteDate((int)DateTimeOffset.UtcNow.ToUnixTimeSeconds());
        Send(r);
    }
}
