// Stands in for the game's web service (http://127.0.0.1:4080/): the registration pages Regest.cs posts to.
// Each page is a path in Paths: form (query and posted fields) -> reply bytes.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Web;

static class Web
{
    public const string Url = "http://127.0.0.1:4080/";
    public static readonly Dictionary<string, Func<NameValueCollection, byte[]>> Paths = new Dictionary<string, Func<NameValueCollection, byte[]>>
    {
        { "/reg/check_userid", f => Text(f["skey"] != Md5(f["uname"] + f["sp"]) ? "1" : UseridState(f["uname"])) },
        { "/reg/check_nick", f => Text(NickState(f["nick"])) },
        { "/reg/get_phone_code", PhoneCode },
        { "/reg/regist", Register },
        { "/reg/update", Update },
        { "/pay/inputmoney", Pay.InputMoney },
    };
    static readonly Dictionary<string, string> codes = new Dictionary<string, string>();   // 手机号 -> 短信验证码

    public static void Start()
    {
        HttpListener l = new HttpListener();
        l.Prefixes.Add(Url);
        l.Start();
        new Thread(() => { while (true) Serve(l.GetContext()); }) { IsBackground = true }.Start();
    }

    static void Serve(HttpListenerContext c)
    {
        NameValueCollection f = new NameValueCollection(c.Request.QueryString);
        using (StreamReader r = new StreamReader(c.Request.InputStream))
            f.Add(HttpUtility.ParseQueryString(r.ReadToEnd()));
        Func<NameValueCollection, byte[]> page;
        byte[] reply = null;
        if (!Paths.TryGetValue(c.Request.Url.AbsolutePath, out page))
            c.Response.StatusCode = 404;
        else
            try { lock (Conn.Sync) reply = page(f); }
            catch (Exception) { c.Response.StatusCode = 400; }   // 缺字段
        if (reply != null)
            c.Response.OutputStream.Write(reply, 0, reply.Length);
        c.Response.Close();
    }

    public static byte[] Text(string s) { return Encoding.UTF8.GetBytes(s); }
    static string Md5(string s) { return MessageDate.JalrevexPwdMd5(s); }
    static bool IsPhone(string id) { return Regex.IsMatch(id, @"^1[3458]\d{9}$"); }

    // 0 可以注册, 2 帐号不是手机号也不是邮箱, 3 已被注册
    static string UseridState(string id)
    {
        if (!IsPhone(id) && !Regex.IsMatch(id, @"^\w+@\w+\.\w+$"))
            return "2";
        return Accounts.Find(id) != null ? "3" : "0";
    }

    // 0 可以用, 4 已被使用, 5 含非法字符
    static string NickState(string nick)
    {
        if (Regex.IsMatch(nick, @"\W"))
            return "5";
        return Accounts.NickUsed(nick) ? "4" : "0";
    }

    // 没有短信设备: 每个号码一个验证码, 直到注册成功; 回复 6位验证码 + ',' + 11位号码 (Regest 这样拆)
    internal static string Code(string tel)
    {
        string code;
        if (!codes.TryGetValue(tel, out code))
        {
            codes[tel] = code = Random.Shared.Next(1000000).ToString("D6");
            Console.WriteLine("SMS " + tel + ": " + code);
        }
        return code;
    }

    static byte[] PhoneCode(NameValueCollection f)
    {
        string tel = f["tel"];
        if (f["skey"] != Md5(tel + f["sp"] + f["opt"]))
            return Text("1");
        return Text(IsPhone(tel) ? Code(tel) + "," + tel : "2");
    }

    // 0 成功, 1 校验失败, 2/3 帐号格式/已注册, 4/5 昵称已被使用/非法; pwd 是密码的md5, 登录时比较的就是它
    static byte[] Register(NameValueCollection f)
    {
        string id = f["uname"], pwd = f["pwd"], nick = f["nick"];
        if (f["skey"] != Md5(id + f["sp"] + pwd + f["sex"] + f["head"]))
            return Text("1");
        string r = UseridState(id);
        if (r == "0")
            r = NickState(nick);
        if (r == "0")
        {
            Accounts.Create(id, pwd, nick, byte.Parse(f["sex"]), int.Parse(f["head"]));
            codes.Remove(id);
        }
        return Text(r);
    }

    // 注册后选的性别和头像: 0 成功, 1 校验失败, 2 没有这个帐号
    static byte[] Update(NameValueCollection f)
    {
        Account a = Accounts.Find(f["uname"]);
        if (f["skey"] != Md5(f["uname"] + f["sp"] + f["sex"] + f["head"]))
            return Text("1");
        if (a == null)
            return Text("2");
        a.Sex = byte.Parse(f["sex"]);
        a.Head = int.Parse(f["head"]);
        return Text("0");
    }
}
