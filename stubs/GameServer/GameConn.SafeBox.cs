// Stands in for the game server's safe box (2/31) and for billing's recharge notice (3/5 Result 3).
// 保险箱余额是币种2 ("存款"); 保险箱的第一个密码是登录密码 (md5), 改过后存在 boxPwd.
using System;
using System.Collections.Generic;

partial class GameConn
{
    static readonly Dictionary<int, string> boxPwd = new Dictionary<int, string>();

    static string BoxPwd(Account a)
    {
        string p;
        return boxPwd.TryGetValue(a.Uid, out p) ? p : a.PwdMd5;
    }

    // 2/31: opt b (1 开箱, 2 改密码, 3 存, 4 取), 密码md5 s32, 新密码md5 s32, 金额 i64
    // 回 opt b, ret b (0 成功, 1 密码错, 2 身上金币不足, 3 保险箱余额不足), 身上金币 i64, 保险箱 i64
    void SafeBox(MessageDate m)
    {
        byte opt = m.ReadByte(), ret = 0;
        string pwd = m.ReadUTf8String(32), newPwd = m.ReadUTf8String(32);
        long val = m.ReadInt64();
        long[] c = Acc.Coin;
        if (pwd != BoxPwd(Acc))
            ret = 1;
        else if (opt == 2)
            boxPwd[Acc.Uid] = newPwd;
        else if (opt == 3 && (val <= 0 || val > c[0]))
            ret = 2;
        else if (opt == 4 && (val <= 0 || val > c[2]))
            ret = 3;
        else if (opt == 3 || opt == 4)
        {
            long d = opt == 3 ? val : -val;
            c[0] -= d;
            c[2] += d;
        }
        MessageDate r = NewMsg(2, 31);
        r.WriteDate(opt);
        r.WriteDate(ret);
        r.WriteDate(c[0]);
        r.WriteDate(c[2]);
        Send(r);
    }

    // 3/5 用户信息 (result 3: 充值到账)
    public void Send3_5(Account a, byte result)
    {
        MessageDate r = NewMsg(3, 5);
        r.WriteDate((int)result);
        r.WriteDate((byte)0);       // opt
        r.WriteDate((byte)0);       // paytype
        r.WriteDate(0L);            // paycoin
        r.WriteDate((byte)a.SiteId);
        r.WriteDate((int)DateTimeOffset.UtcNow.ToUnixTimeSeconds());
        r.WriteDate(0);             // gameid
        r.WriteDate(a.Uid);
        r.WriteDate(a.ChatLevel);
        r.WriteDate(a.PlayerType);
        r.WriteDate(a.DiBao);
        r.WriteDate((byte)0);       // isMatched
        r.WriteDate(0);             // matchNum
        r.WriteDate(a.GameWinNum);
        r.WriteDate(a.GameLoseNum);
        r.WriteDate(a.WinNum);
        r.WriteDate(a.LoseNum);
        for (int i = 0; i < 7; i++)
            r.WriteDate(a.Coin[i]);
        r.WriteDate(a.Title);
        r.WriteDate(a.Coin[2]);     // 保险箱总额
        r.WriteDate((byte)0);
        Send(r);
    }

    // 只有测试调用: 把一笔充值 (元, 套餐之一) 记为已付, 金币进保险箱, 赠送进其币种, 在线则发 3/5 Result 3
    public static void MarkPaid(int uid, int money)
    {
        lock (Sync)
        {
            Account a = Accounts.ByUid(uid);
            int[] p = Array.Find(LoginConn.Packages, x => x[0] == money);
            a.Coin[2] += (long)p[4] * LoginConn.InputMoneyRate / 100;
            a.Coin[p[2]] += p[3];
            if (a.Game != null)
                a.Game.Send3_5(a, 3);
        }
    }
}
