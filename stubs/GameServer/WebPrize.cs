// Stands in for the game's web prize shop (Award.cs): the catalogue XML per sp, the prize images, redeem, delivery info.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Security;

static class WebPrize
{
    // 奖品: pid, 名称, 币种, 价格, addrtype (0 无, 1 话费, 2 QQ, 3 邮寄, 4 红包), ptype (1 虚拟, 2 话费, 3 实物), hot
    public static readonly object[][] Prizes =
    {
        new object[] { 1, "VIP体验卡", 5, 5, 0, 1, 0 },
        new object[] { 2, "QQ会员一个月", 5, 300, 2, 1, 3 },
        new object[] { 3, "金币红包", 5, 0, 4, 1, 0 },
        new object[] { 4, "5元话费", 5, 500, 1, 2, 0 },
        new object[] { 5, "10元话费", 5, 1000, 1, 2, 2 },
        new object[] { 6, "20元话费", 5, 2000, 1, 2, 0 },
        new object[] { 7, "30元话费", 5, 3000, 1, 2, 0 },
        new object[] { 8, "50元话费", 5, 5000, 1, 2, 0 },
        new object[] { 9, "100元话费", 5, 10000, 1, 2, 0 },
        new object[] { 10, "200元话费", 5, 20000, 1, 2, 0 },
        new object[] { 11, "MP3播放器", 5, 8000, 3, 3, 0 },
        new object[] { 12, "智能手机", 5, 50000, 3, 3, 1 },
    };
    static readonly Dictionary<int, string[]> delivery = new Dictionary<int, string[]>();   // uid -> qq, telmoney, uname, bianma, addr, tel
    static readonly string[] fields = { "qq", "telmoney", "uname", "bianma", "addr", "tel" };
    // 1x1 的 PNG 占位图
    static readonly byte[] png = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mP8z8BQDwAEhQGAhKmMIQAAAABJRU5ErkJggg==");

    [ModuleInitializer]
    internal static void Add()
    {
        Web.Paths["/prize/0.xml"] = f => Web.Text(Catalogue());
        foreach (object[] p in Prizes)
            Web.Paths["/prize/img/p" + p[0] + ".png"] = f => png;
        Web.Paths["/prize/convert"] = Convert_;
        Web.Paths["/prize/userinfo"] = UserInfo;
    }

    static string Catalogue()
    {
        string s = "<?xml version=\"1.0\" encoding=\"utf-8\"?><root><urls num=\"1\"><u id=\"1\" ad=\"" + Web.Url + "prize/img/\"/></urls>"
            + "<prize num=\"" + Prizes.Length + "\">";
        for (int i = 0; i < Prizes.Length; i++)
        {
            object[] p = Prizes[i];
            s += string.Format("<p id=\"{0}\" pid=\"{1}\" name=\"{2}\" ad=\"p{1}.png\" coint=\"{3}\" val=\"{4}\" str=\"{2}, {4}奖券兑换\" addrtype=\"{5}\" ptype=\"{6}\" hot=\"{7}\" sort=\"{8}\"/>",
                i + 1, p[0], SecurityElement.Escape((string)p[1]), p[2], p[3], p[4], p[5], (int)p[6] > 0 ? p[6] : "", Prizes.Length - i);
        }
        return s + "</prize></root>";
    }

    static string Md5(string s) { return MessageDate.JalrevexPwdMd5(s); }

    // 兑换: 9 成功 (dhk = 剩下的奖券), 1 校验失败, 2 没有这个奖品, 3 余额不足, 4 收货信息不全
    static byte[] Convert_(NameValueCollection f)
    {
        Account a = Accounts.ByUid(int.Parse(f["uid"]));
        object[] p = Prizes.FirstOrDefault(x => x[0].ToString() == f["pid"]);
        int state = 9;
        if (a == null || f["ckey"] != Md5(f["uid"] + f["pid"] + f["qq"] + f["telmoney"] + f["bianma"] + f["tel"] + f["time"]))
            state = 1;
        else if (p == null || (int)p[4] == 4)
            state = 2;
        else if (a.Coin[(int)p[2]] < (int)p[3])
            state = 3;
        else if ((int)p[4] == 1 && f["telmoney"] == "" || (int)p[4] == 2 && f["qq"] == ""
            || (int)p[4] == 3 && new[] { "uname", "bianma", "addr", "tel" }.Any(k => f[k] == ""))
            state = 4;
        else
        {
            a.Coin[(int)p[2]] -= (int)p[3];
            delivery[a.Uid] = fields.Select(k => f[k]).ToArray();
        }
        return Web.Text("<user state=\"" + state + "\" dhk=\"" + (a == null ? 0 : a.Coin[GameConn.PrizeCoin]) + "\"/>");
    }

    // 上次兑换留下的收货信息: state 1 有, 0 没有
    static byte[] UserInfo(NameValueCollection f)
    {
        string[] d;
        if (f["ckey"] != Md5(f["uid"] + f["time"]) || !delivery.TryGetValue(int.Parse(f["uid"]), out d))
            return Web.Text("<userAddr state=\"0\"/>");
        return Web.Text("<userAddr state=\"1\"" + string.Concat(fields.Select((k, i) => " " + k + "=\"" + SecurityElement.Escape(d[i]) + "\"")) + "/>");
    }
}
