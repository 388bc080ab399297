// Stands in for the game servers' account store (in memory).
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

class Account
{
    public int Uid;
    public string UserId, PwdMd5, Nick;
    public byte Sex = 1;            // <2 男
    public int Head = 1;            // 头像号 (m1, f1 ...)
    public int Title, ChatLevel = 1, PlayerType;
    public long[] Coin = new long[8];
    public long DiBao, WinNum, LoseNum;
    public int GameWinNum, GameLoseNum;
    public byte ScreenOpt = 1;      // 2/3: 0 全屏, 1 窗口
    public int SiteId, DeskId, RoomIndex;
    public DateTime LastLogin;      // 连续登录天数 -> 登录奖励
    public int LoginDays;
    public int Token;               // 本次登录的令牌 (消息头里的)
    public GameConn Game;           // 在游戏服务器上的连接, null = 不在线
}

static class Accounts
{
    public const string GuestPwd = "123456";
    public const long StartCoin = 10000;
    static readonly Dictionary<string, Account> byId = new Dictionary<string, Account>();
    static readonly Dictionary<int, Account> byUid = new Dictionary<int, Account>();
    static int nextGuest = 10001, nextUser = 100001;   // 试玩账号 uid <= 100000 (MessageLogic.IsTryPlayer)

    public static Account Find(string userid)
    {
        Account a;
        byId.TryGetValue(userid.ToLower(), out a);
        return a;
    }

    public static Account ByUid(int uid)
    {
        Account a;
        byUid.TryGetValue(uid, out a);
        return a;
    }

    public static bool NickUsed(string nick)
    {
        foreach (Account a in byId.Values)
            if (a.Nick == nick)
                return true;
        return false;
    }

    public static bool IsGuestId(string userid)
    {
        return Regex.IsMatch(userid, "^test[0-9]+$");
    }

    public static Account Create(string userid, string pwdMd5, string nick, byte sex, int head)
    {
        Account a = new Account { UserId = userid.ToLower(), PwdMd5 = pwdMd5, Nick = nick, Sex = sex, Head = head };
        a.Uid = IsGuestId(a.UserId) ? nextGuest++ : nextUser++;
        a.Coin[0] = StartCoin;
        byId[a.UserId] = a;
        byUid[a.Uid] = a;
        return a;
    }
}
