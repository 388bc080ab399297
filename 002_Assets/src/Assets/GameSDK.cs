/*
 * Platform and utility helpers for the game client. They handle browser-versus-standalone
 * behaviour (closing, opening URLs, refreshing), screen sizing, launch arguments, and saving
 * stored login data in `PlayerPrefs`. The rest is input validation by regular expression,
 * timestamp and duration formatting, and VIP level calculation from a point total. When running as
 * a web player, calls are routed to functions on the hosting page through
 * `Application.ExternalCall`. Otherwise the standalone Unity API is used.
 */
using UnityEngine;
using System.Text;
using System;

public static class GameSDK
{
    #region//WebClose
    /// <summary>
    /// Asks the hosting page's JavaScript to close its window.
    /// </summary>
    static void WebClose()
    {
        Application.ExternalCall("zx_closewindows");
    }
    #endregion
    #region //ExitApp
    /// <summary>
    /// ExitApp
    /// </summary>
    public static void ExitApp()
    {
        if (IsWebPlayer())
        {
            WebClose();
        }
        else
        {
            Application.Quit();
        }
    }
    #endregion
    #region //GetInputMoneyKey
    /// <summary>
    /// Appends the fixed key to the input and returns the MD5 hash from `GameMath.getMd5Hash`.
    /// </summary>
    public static string GetInputMoneyKey(string str)
    {
        string key = "YOUR_INPUT_MONEY_KEY";
        return GameMath.getMd5Hash(str + key);
    }
    #endregion
    #region//open new url
    public static void OpenNewURL(string url)
    {
        if (IsWebPlayer())
        {
            Application.ExternalCall("OpenNewURL", url);
        }
        else
        {
            Application.OpenURL(url);
        }
    }
    #endregion
    #region//OpenUpdate
    /// <summary>
    /// The query string carries the sp, the numeric `RuntimePlatform` value as mid, the game id and
    /// the client version.
    /// </summary>
    public static void OpenUpdate()
    {
        string url = GameConfig.URL_UpdateVer + "?sp=" + GameConfig.GameCurrSP + "&mid=" +
        (int)Application.platform + "&gameid=" + GameConfig.GameId + "&ver=" + GameConfig.VersionId;
        OpenNewURL(url);
    }
    #endregion
    #region //RefreshWeb
    public static void RefreshWeb()
    {
        if (IsWebPlayer())
        {
            Application.ExternalCall("RefreshWeb");
        }
    }
    #endregion
    #region //GetMaxResolution
    /// <summary>
    /// Takes the last entry of the resolution list and crops one side to fit the requested
    /// width/height ratio. For example, 1920x1200 with a rate of 16/9: 1.6 is below 1.778, so
    /// height becomes 1920 / 1.778 = 1080.
    /// </summary>
    public static Resolution GetMaxResolution(float WAndHRate)
    {
        Resolution[] reslos = Screen.GetResolution;
        Resolution max = new Resolution();
        int index = reslos.Length - 1;
        max.width = reslos[index].width;
        max.height = reslos[index].height;
        float realReSolResult = (float)max.width / max.height;
        if (realReSolResult != WAndHRate)
        {
            if (realReSolResult < WAndHRate)
            {
                max.height = (int)(max.width / WAndHRate);
            }
            else
            {
                max.width = (int)(max.height * WAndHRate);
            }
        }
        return max;
    }
    #endregion
    #region //GetLauchArg
    /// <summary>
    /// Index 0 is the executable, so user, password and sp are arguments 1 to 3. A non-numeric sp
    /// makes `Int32.Parse` throw.
    /// </summary>
    public static bool GetLauchArg(ref string userid, ref string pwd, ref int sp)
    {
        System.String[] arg = System.Environment.GetCommandLineArgs();
        if (arg.Length >= 4)
        {
            userid = arg[1];
            pwd = arg[2];
            sp = Int32.Parse(arg[3]);
            return true;
        }
        return false;
    }
    #endregion
    #region //LocalSaveLogin
    public static void SavePlayerInfo(int Gameid,string userid, string pwd, int sp)
    {
        PlayerPrefs.SetString("JALREVEX_UID_" + Gameid, userid);
        // A 32-character password is taken as an already-hashed value and stored as is. Anything
        // else is hashed first. The key prefixes must stay identical to those read in
        // `GetPlayerInfo`.
        PlayerPrefs.SetString("JALREVEX_PWD" + Gameid, pwd.Length == 32 ? pwd : MessageDate.JalrevexPwdMd5(pwd));   //只存密码的md5, 1/1 原样发送
        PlayerPrefs.SetInt("JALREVEX_SP" + Gameid, sp);
        PlayerPrefs.Save();
    }
    /// <summary>
    /// Keys that are absent leave the caller's ref values unchanged. The result is true only when
    /// both user id and password are non-empty. sp does not affect the result.
    /// </summary>
    public static bool GetPlayerInfo(int Gameid,ref string userid, ref string pwd, ref int sp)
    {
        if(PlayerPrefs.HasKey("JALREVEX_UID_" + Gameid))
        {
            userid = PlayerPrefs.GetString("JALREVEX_UID_" + Gameid);
        }
        if(PlayerPrefs.HasKey("JALREVEX_PWD" + Gameid))
        {
            pwd = PlayerPrefs.GetString("JALREVEX_PWD" + Gameid);
        }
        if(PlayerPrefs.HasKey("JALREVEX_SP" + Gameid))
        {
            sp = PlayerPrefs.GetInt("JALREVEX_SP" + Gameid);
        }
        if (userid != string.Empty && pwd != string.Empty)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
    #endregion
    #region //IsAccountOK
    /// <summary>
    /// Trims, then accepts 3 to 32 letters, digits, `_`, `@` or `.`.
    /// </summary>
    public static bool CheckUserid(string userid)
    {
        string newUserid;
        string pattern = "^[_a-zA-Z0-9@.]{3,32}$";
        newUserid = userid.Trim();
       
        if (newUserid.Length < 3 || newUserid.Length > 32)
        {
            return false;
        }
        System.Text.RegularExpressions.Match result = System.Text.RegularExpressions.Regex.Match(newUserid, pattern);
        return result.Success;
    }

    public static bool CheckPwd(string pwd)
    {
        // `&&` binds tighter than `||`, so lengths 6 to 30 pass, and so does exactly 32 (a stored
        // hash). For example, 31 is rejected.
        if (pwd.Length < 6 || pwd.Length > 30 && pwd.Length != 32)    //32位的是存下的md5
        {
            return false;
        }
        return true;
    }
    #endregion
    #region //Get Nor TimeStamp
    /// <summary>
    /// The input is a count of seconds since 1970. Appending seven zeros turns it into
    /// 100-nanosecond ticks. For example, "60" becomes 600000000 ticks, which is 60 s. The result
    /// is added to the epoch converted to local time.
    /// </summary>
    public static DateTime GetNoralTime(string now)
    {
        DateTime dtStart = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
        long lTime = long.Parse(now + "0000000");
        TimeSpan toNow = new TimeSpan(lTime);
        DateTime dtResult = dtStart.Add(toNow);
        return dtResult;
    }

    /// <summary>
    /// Prefixes the time with the today string when t falls on the same day as now, or the tomorrow
    /// string when it falls on the next day. Otherwise it uses a "M-dd" date. " H:mm" is always
    /// appended.
    /// </summary>
    public static string GetDateTimeString(string now, string t)
    {
        string time = string.Empty;
        DateTime datanow = GetNoralTime(now);
        DateTime datet = GetNoralTime(t);
        if (datanow.Year == datet.Year && datanow.Month == datet.Month && datanow.Day == datet.Day)
            time = ConstString.Constring.strJinTian;
        else
        {
            DateTime mtian = datanow.AddDays(1);
            if (mtian.Year == datet.Year && mtian.Month == datet.Month && mtian.Day == datet.Day)
                time = ConstString.Constring.strMingTian;
            else
                time = datet.ToString("M-dd");
        }
        return  time + datet.ToString(" H:mm");
    }
    #endregion
    #region 检测QQ
    public static bool txtCheckQQ(string str)
    {
        // Accepts 5 to 14 digits with no leading zero.
        string pattern = "^[1-9]\\d{4,13}$";
        System.Text.RegularExpressions.Regex rgex = new System.Text.RegularExpressions.Regex(pattern);
        if (rgex.IsMatch(str))
        {
            return true;
        }
        else
        {
            return false;
        }
    }
    #endregion
    #region 检测邮编
    public static bool txtCheckBian(string str)
    {
        // Accepts exactly six digits with no leading zero.
        string pattern = "^[1-9]\\d{5}$";
        System.Text.RegularExpressions.Regex rgex = new System.Text.RegularExpressions.Regex(pattern);
        if (rgex.IsMatch(str))
        {
            return true;
        }
        else
        {
            return false;
        }
    }
    #endregion
    #region 检测电话弹出信息
    public static bool txtCheckTel(string str)
    {
        // Accepts 11 digits beginning with 13, 15 or 18.
        string pattern = @"^(13([0-9])|15([0-9])|18([0-9]))\d{8}$";
        System.Text.RegularExpressions.Regex rgex = new System.Text.RegularExpressions.Regex(pattern);
        if (rgex.IsMatch(str))
        {
            return true;
        }
        else
        {
            return false;
        }
    }
    #endregion

    #region//VipLevel
    /// <summary>
    /// The threshold starts at 400 and grows by a factor of 1.87 each time it is passed. The level
    /// is the count of passes minus one. For example, 800 passes 400 and 748, then stops at
    /// 1398.76, so the level is 1. Any value of 400 or less gives 0.
    /// </summary>
    public static int GetVIPLevel(long cpoint)
    {
        double levelm = 400;
        int level = 0;
        while (cpoint > levelm)
        {
            levelm *= 1.87f;
            level++;
        }
        return level > 0 ? level - 1 : 0;
    }
    #endregion
    #region//GetLevelNameByCoin6
    /// <summary>
    /// Groups levels in fives, with a cap. For example, level 12 gives 2, and any level above 29
    /// gives 5, so results range over 0 to 5.
    /// </summary>
    public static int GetVipLevelByCoin6(long Coin6)
    {
        int i = GetVIPLevel(Coin6);
        return i > 29 ? 5 : i / 5;
    }
    public static string GetLevelNameByLevel(int level)
    {
        int index = level > 29 ? 5 : level / 5;
        return ConstString.LevelName[index];
    }
    public static string GetLevelNameByCoin6(long Coin6)
    {
        int i = GetVIPLevel(Coin6);
        int index = i > 29 ? 5 : i / 5;
        return ConstString.LevelName[index];
    }
    #endregion
    #region//GetShortNick
    /// <summary>
    /// The nick is shortened only when it exceeds len + 2. With len 5, a 7-character nick stays
    /// whole, and an 8-character one becomes 5 characters plus "..".
    /// </summary>
    public static string GetShortNick(string nick,int len)
    {
        string shortnick = nick;
        if(nick.Length > len + 2)
        {
            shortnick = nick.Substring(0, len) + "..";
        }
        return shortnick;
    }
    #endregion
    #region//GetTime
    /// <summary>
    /// Splits seconds into hours, minutes and seconds and leaves out zero parts. For example, 3725
    /// gives 1 hour, 2 minutes and 5 seconds, and 0 gives an empty string.
    /// </summary>
    public static string GetTime(int tim)
    {
        string s = string.Empty;
        int xiaoshi = tim / 3600;
        tim -= xiaoshi * 3600;
        int fen = tim / 60;
        int miao = tim % 60;
        if( xiaoshi > 0)
        {
            s = s + xiaoshi + ConstString.Constring.strXiaoShi;
        }
        if(fen > 0)
        {
            s = s + fen + ConstString.Constring.strFen;
        }
        if(miao > 0)
        {
            s = s + miao + ConstString.Constring.strMiao;
        }
        return s;
    }
    #endregion
    #region //GetTime2
    /// <summary>
    /// Minutes and seconds are always zero-padded, and hours appear only when non-zero. For
    /// example, 3725 gives "1:02:05" and 65 gives "01:05".
    /// </summary>
    public static string GetTime2(int tim)
    {
        string s = string.Empty;
        int xiaoshi = tim / 3600;
        tim -= xiaoshi * 3600;
        int fen = tim / 60;
        int miao = tim % 60;
        if (xiaoshi > 0)
        {
            s = s + xiaoshi + ":";
        }
        s = s + fen.ToString("00") + ":";
        {
            s += miao.ToString("00");
        }
        return s;
    }
    #endregion
    #region //runtimePlayform
    public static bool IsWebPlayer()
    {
        if (Application.platform == RuntimePlatform.WindowsWebPlayer || Application.platform == RuntimePlatform.OSXWebPlayer)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Treats any iOS or Android player as a pad.
    /// </summary>
    public static bool IsPad()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
        {
            return true;
        }
        return false;
    }
    #endregion
}
