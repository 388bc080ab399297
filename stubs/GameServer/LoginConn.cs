// Stands in for the game's login server (127.0.0.1:4002): 1/1 login, 1/2 kick the online session and log in again.
using System;
using System.Net;
using System.Net.Sockets;

class LoginConn : Conn
{
    public const int Port = 4002;
    // 1/1 回复里带的设置
    public static byte InputMoneyRate = 100, InputMoney5Rate = 100, ViewFlag = 0, CostPlayGame = 10;
    public static int MinSaveMoney = 1000;
    public const int PrizeCoinType = 5;
    // 充值套餐: 元, 等级, 赠送币种, 赠送数, 金币, 说明序号
    public static readonly int[][] Packages =
    {
        new[] { 10, 0, 5, 0, 100000, 0 },
        new[] { 30, 1, 5, 3, 300000, 1 },
        new[] { 50, 2, 5, 6, 500000, 2 },
        new[] { 100, 3, 5, 15, 1000000, 3 },
        new[] { 300, 4, 5, 50, 3000000, 4 },
        new[] { 500, 5, 5, 100, 5000000, 5 },
    };

    Account pending;   // 1/1 回了3(已在线), 等客户端发1/2

    public LoginConn(Socket s) : base(s) { }

    protected override void Handle(MessageDate m)
    {
        if (m.MessageCmd == 1 && m.MessageSCmd == 1)
            Login(m);
        else if (m.MessageCmd == 1 && m.MessageSCmd == 2)
            Kick();
    }

    // 令牌的第0,1,3字节取反, 客户端收到后再取反一次 (MessageLogic "命令解析的bug")
    static int Invert(int token)
    {
        return token ^ unchecked((int)0xFF00FFFF);
    }

    void Login(MessageDate m)
    {
        string uname = m.ReadUTf8String(32).ToLower(), pwd = m.ReadUTf8String(32);
        int sp = m.ReadInt16();
        string nick = m.ReadUTf8String(32);
        m.ReadByte();
        int gameId = m.ReadInt32();

        Account a = Accounts.Find(uname);
        if (a == null && Accounts.IsGuestId(uname) && pwd == MessageDate.JalrevexPwdMd5(Accounts.GuestPwd))
            a = Accounts.Create(uname, pwd, nick == "" ? uname : nick, 1, 1);
        MessageDate r = NewMsg(1, 1);
        if (a == null)
            r.WriteDate((byte)5);
        else if (a.PwdMd5 != pwd)
            r.WriteDate((byte)6);
        else if (a.Game != null)
        {
            pending = a;
            r.WriteDate((byte)3);
        }
        else
        {
            pending = null;
            a.Token = Random.Shared.Next(1, int.MaxValue);
            int day = 0;
            if (a.LastLogin != DateTime.Today)
            {
                a.LoginDays = a.LastLogin == DateTime.Today.AddDays(-1) ? a.LoginDays + 1 : 1;
                a.LastLogin = DateTime.Today;
                day = a.LoginDays;
                a.Coin[PrizeCoinType] += Math.Min(day, 6) * 5;
            }
            int ip = BitConverter.ToInt32(((IPEndPoint)Sock.LocalEndPoint).Address.GetAddressBytes(), 0);

            r.WriteDate((byte)1);
            r.WriteDate(gameId);
            r.WriteDate(Invert(a.Token));
            r.WriteDate(a.Nick, 32);
            r.WriteDate(a.Uid);
            for (int i = 0; i < 7; i++)
                r.WriteDate(a.Coin[i]);
            r.WriteDate(a.Head);
            r.WriteDate(a.Sex);
            r.WriteDate(a.Title);
            r.WriteDate(a.ChatLevel);
            r.WriteDate(a.PlayerType);
            r.WriteDate(a.WinNum);
            r.WriteDate(a.LoseNum);
            r.WriteDate(a.GameWinNum);
            r.WriteDate(a.GameLoseNum);
            r.WriteDate(a.DiBao);
            r.WriteDate(0);             // needInviteNum
            r.WriteDate(ip);            // 游戏服务器地址两个, 端口
            r.WriteDate(ip);
            r.WriteDate(GameConn.Port);
            r.WriteDate(0);             // record
            r.WriteDate(InputMoneyRate);
            r.WriteDate(InputMoney5Rate);
            r.WriteDate(ViewFlag);
            r.WriteDate(CostPlayGame);
            r.MessageSize += 14;        // 保留
            r.WriteDate((byte)(day > 0 ? 1 : 0));
            if (day > 0)
            {
                r.WriteDate(day);
                r.WriteDate((byte)PrizeCoinType);
                r.WriteDate(Math.Min(day, 6) * 5);
            }
            r.WriteDate((byte)sp);
            r.WriteDate(MinSaveMoney);
            r.WriteDate((byte)Packages.Length);
            foreach (int[] p in Packages)
            {
                r.WriteDate((short)p[0]);
                r.WriteDate((byte)p[1]);
                r.WriteDate((byte)p[2]);
                r.WriteDate(p[3]);
                r.WriteDate(p[4]);
                r.WriteDate((byte)p[5]);
            }
        }
        Send(r);
    }

    // 1/2: 踢掉在线的那个, 字节2 = 客户端几秒后重新登录
    void Kick()
    {
        if (pending == null)
            return;
        if (pending.Game != null)
            pending.Game.Kick();
        pending = null;
        MessageDate r = NewMsg(1, 2);
        r.WriteDate((byte)1);
        r.WriteDate((byte)0);
        r.WriteDate((byte)1);
        Send(r);
    }
}
