/*
 * Loads a prize catalogue from one of several mirror URLs, downloads prize images on demand, and
 * posts prize-redemption and contact-detail requests. All of this runs in coroutines started on
 * the MonoBehaviour stored in Award.mon, which must be set before any of the start helpers run.
 * askAwardXml fills awardCurrAwardArr and GameAwards.UrlPath, and image downloads and redemptions
 * build on those entries. Contact details fetched by IEaskGetUserInfo are kept in dh_myinfo, sent
 * with each redemption and checked by GameAwards.CheckAwardUInfo. Coin balances are checked by
 * CheckAward, and a redemption with state 9 updates the local player's m_Coin5.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Collections;
using System.Xml;

public delegate void AwardCallBack(int status);

public static class Award
{
    public static MonoBehaviour mon;
    static GameAwards selectAward = null;
    /// <summary>
    /// Index 0 holds awards with hot above zero, ordered by hot. Each other index holds the awards
    /// whose ptype equals that index, ordered by sort, so one award can appear both in list 0 and
    /// in its ptype list.
    /// </summary>
    public static List<GameAwards>[] awardCurrAwardArr = new List<GameAwards>[4];

    /// <summary>
    /// Set only after the whole catalogue parses. It stays false if every mirror fails or any entry
    /// is malformed.
    /// </summary>
    public static bool IsLoadXml = false;
    public static dh_userInfo dh_myinfo = new dh_userInfo();
    public static event LoadImgFinish eventLoadImgFinish;

    /// <summary>
    /// Coroutine that tries the prize-info mirrors in shuffled order until one answers without
    /// error, then parses its XML. The lists are recreated before the request, so a failed load
    /// leaves them empty rather than holding earlier entries.
    /// </summary>
    public static IEnumerator askAwardXml()
    {
        int urlidx = 0;

        int[] index = new int[GameConfig.UrlGetPrizeInfo.Length];

        for (int i = 0; i < GameConfig.UrlGetPrizeInfo.Length; i++)
            index[i] = i;

        // Shuffles by swapping random pairs, one swap per URL. With 3 URLs, a roll of 47 picks
        // slot 47 % 3 = 2, and if both picks land on the same slot the swap changes nothing.
        for (int i = 0; i < GameConfig.UrlGetPrizeInfo.Length; i++)
        {
            int idx1 = UnityEngine.Random.Range(0, 100) % GameConfig.UrlGetPrizeInfo.Length;
            int idx2 = UnityEngine.Random.Range(0, 100) % GameConfig.UrlGetPrizeInfo.Length;
            int tmp = index[idx1];
            index[idx1] = index[idx2];
            index[idx2] = tmp;
        }

        for (int i = 0; i < Award.awardCurrAwardArr.Length; i++)
        {
            Award.awardCurrAwardArr[i] = new List<GameAwards>();
        }

        WWW www = null;
        // Stops at the first response without an error. If every mirror fails, www holds the last
        // failed request; its text then fails to parse, the exception is caught below, and
        // IsLoadXml stays false.
        while (urlidx < GameConfig.UrlGetPrizeInfo.Length)
        {
            www = new WWW(GameConfig.UrlGetPrizeInfo[index[urlidx]] + MessageLogic.MyGameInfo.sp + ".xml");
            urlidx++;
            yield return www;
            if (www.error == null)
                break;
        }

        try
        {
            XmlDocument xml = new XmlDocument();
            xml.XmlResolver = null;
            xml.LoadXml(www.text);

            XmlNode node = xml.SelectSingleNode("//urls");
            int num = Int32.Parse(node.Attributes["num"].Value);
            // Picks an image base URL id from 1 to num: for num 3 and a roll of 47, 47 % 3 + 1
            // gives id 3. A num of 0 throws, and the exception is caught.
            int rdmIdx = UnityEngine.Random.Range(0, 100) % num + 1;

            node = node.SelectSingleNode("u[@id=" + rdmIdx.ToString() + "]");
            GameAwards.UrlPath = node.Attributes["ad"].Value;

            node = xml.SelectSingleNode("//prize");
            num = Int32.Parse(node.Attributes["num"].Value);
            // Entries are looked up by id 1..num, so a missing id leaves nodechild null, and the
            // resulting exception stops parsing of the remaining entries.
            for (int i = 0; i < num; i++)
            {
                XmlNode nodechild = node.SelectSingleNode("p[@id=" + (i + 1).ToString() + "]");

                GameAwards tmpAward = new GameAwards();
                tmpAward.awardID = Int32.Parse(nodechild.Attributes["pid"].Value);
                tmpAward.strName = nodechild.Attributes["name"].Value;
                tmpAward.strUrlimg = nodechild.Attributes["ad"].Value;
                tmpAward.coinType = Int32.Parse(nodechild.Attributes["coint"].Value);
                tmpAward.coinVal = Int32.Parse(nodechild.Attributes["val"].Value);
                tmpAward.des = nodechild.Attributes["str"].Value;
                tmpAward.awardType = Int32.Parse(nodechild.Attributes["addrtype"].Value);
                tmpAward.ptype = Int32.Parse(nodechild.Attributes["ptype"].Value);
                // An empty hot or sort attribute leaves the field at 0, but an absent attribute
                // throws.
                if (nodechild.Attributes["hot"].Value != string.Empty)
                {
                    tmpAward.hot = Int32.Parse(nodechild.Attributes["hot"].Value);
                }

                if (nodechild.Attributes["sort"].Value != string.Empty)
                {
                    tmpAward.sort = Int32.Parse(nodechild.Attributes["sort"].Value);
                }

                if (tmpAward.hot > 0)
                {
                    awardCurrAwardArr[0].Add(tmpAward);
                }

                // ptype must be 0..3 to index the array, and a larger value throws and ends the
                // parse. A hot award with ptype 0 is added to list 0 twice.
                awardCurrAwardArr[tmpAward.ptype].Add(tmpAward);
            }
            IsLoadXml = true;
        }
        catch (System.Exception e)
        {
            Debug.LogError(e.Message);
        }

        // Runs even after a caught parse error, so partially filled lists are still ordered. b.hot
        // - a.hot sorts descending: with hot values 5 and 2, the 5 comes first.
        awardCurrAwardArr[0].Sort(delegate(GameAwards a, GameAwards b) { return b.hot - a.hot; });
        for (int i = 1; i < awardCurrAwardArr.Length; i++)
        {
            awardCurrAwardArr[i].Sort(delegate(GameAwards a, GameAwards b) { return b.sort - a.sort; });
        }
    }


    /// <summary>
    /// Starts a download only when no image is cached yet. The URL is the base chosen in
    /// askAwardXml plus the award's own path.
    /// </summary>
    public static void DownLoadAwardImg(GameAwards award)
    {
        if (award.image == null)
        {
            mon.StartCoroutine(loadImage(award, GameAwards.UrlPath + award.strUrlimg));
        }
    }

    public static IEnumerator loadImage(GameAwards award, string url)
    {
        WWW www = new WWW(url);

        yield return www;

        try
        {
            // A response whose byte length is exactly 2847 is not taken as the image.
            if (www.error == null && www.bytes.Length!=2847)
            {
                award.image = www.texture;
            }

            // Listeners are notified only when the award ends up with an image, so a rejected or
            // failed download raises nothing.
            if (Award.eventLoadImgFinish != null && award.image!=null)
            {
                Award.eventLoadImgFinish(award);
            }
            www.Dispose();
        }
        catch (Exception e)
        {
            www.Dispose();
            Debug.LogError("loadImage err = " + e.Message);
        }
    }


    public static void askGetPrize(GameAwards aw, AwardCallBack callback)
    {
        mon.StartCoroutine(IEaskGetPrize(aw, callback));
    }

    /// <summary>
    /// Posts the redemption form to a randomly chosen convert URL and then calls callback with the
    /// parsed state, or with 0 when nothing could be parsed.
    /// </summary>
    public static IEnumerator IEaskGetPrize(GameAwards aw, AwardCallBack callback)
    {
        int ret = 0;

        WWWForm form = new WWWForm();
        string time = MessageLogic.Time_Server.ToString();
        string uid = MessageLogic.MyGameInfo.uid.ToString();
        form.AddField("uid", uid);
        form.AddField("pid", aw.awardID);
        form.AddField("qq", dh_myinfo.QQ);
        form.AddField("telmoney", dh_myinfo.TelMoney);
        form.AddField("uname", dh_myinfo.Name);
        form.AddField("bianma", dh_myinfo.Bianma);
        form.AddField("addr", dh_myinfo.Addr);
        form.AddField("tel", dh_myinfo.Tel);
        form.AddField("time", time);
        // The check key covers uid, award id, QQ, TelMoney, Bianma, Tel and time in that order.
        // uname and addr are sent but not included, and changing the concatenation order changes
        // the key.
        string md5psw = MessageDate.JalrevexPwdMd5(uid + aw.awardID.ToString() + dh_myinfo.QQ + dh_myinfo.TelMoney + dh_myinfo.Bianma + dh_myinfo.Tel + time);
        form.AddField("ckey", md5psw);

        int urlidx = UnityEngine.Random.Range(0, 100) % GameConfig.UrlGetPrizeConvert.Length;

        WWW www = new WWW(GameConfig.UrlGetPrizeConvert[urlidx], form);
        yield return www;
        XmlDocument xml = new XmlDocument();
        xml.XmlResolver = null;
        try
        {
            xml.LoadXml(www.text);
            XmlNode node = xml.SelectSingleNode("//user");
            // If state parses but dhk does not, ret keeps the state value and the switch is
            // skipped.
            ret = Int32.Parse(node.Attributes["state"].Value);
            long dhk = Int64.Parse(node.Attributes["dhk"].Value);
            switch (ret)
            {
                // State 9 replaces the local player's m_Coin5 with the returned dhk, and no other
                // state changes anything here.
                case 9:
                    Desk.Players[0].m_Coin5 = dhk;
                    break;
                case 6:
                    break;
            }
        }
        catch (Exception e)
        {
        }
        callback(ret);
    }


    public static void askGetUserInfo()
    {
        mon.StartCoroutine(IEaskGetUserInfo());
    }
    public static IEnumerator IEaskGetUserInfo()
    {
        // Waits one frame at a time until MessageLogic.Time_Server reaches 100 before using it in
        // the form and the key.
        while(MessageLogic.Time_Server<100)
        {
            yield return 1;
        }
        WWWForm form = new WWWForm();
        string time = MessageLogic.Time_Server.ToString();
        string uid = MessageLogic.MyGameInfo.uid.ToString();
        form.AddField("uid", uid);
        form.AddField("time", time);
        string md5psw = MessageDate.JalrevexPwdMd5(uid + time);
        form.AddField("ckey", md5psw);
        int urlidx = UnityEngine.Random.Range(0, 100) % GameConfig.UrlGetUserInfo.Length;

        WWW www = new WWW(GameConfig.UrlGetUserInfo[urlidx], form);
        yield return www;
        XmlDocument xml = new XmlDocument();
        xml.XmlResolver = null;
        try
        {

            xml.LoadXml(www.text);
            XmlNode node = xml.SelectSingleNode("//userAddr");
            int ret = Int32.Parse(node.Attributes["state"].Value);
            // Only state 1 overwrites dh_myinfo. Any other state or a parse error keeps the
            // previous details.
            if (ret == 1)
            {
                dh_myinfo.QQ = node.Attributes["qq"].Value;
                dh_myinfo.TelMoney = node.Attributes["telmoney"].Value;
                dh_myinfo.Name = node.Attributes["uname"].Value;
                dh_myinfo.Bianma = node.Attributes["bianma"].Value;
                dh_myinfo.Addr = node.Attributes["addr"].Value;
                dh_myinfo.Tel = node.Attributes["tel"].Value;
            }
        }
        catch (Exception e)
        {
        }
    }

    static void Clear()
    {
    }
}

public class GameAwards
{
    /// <summary>
    /// Shared by every award and set by askAwardXml. Image URLs are this base plus strUrlimg.
    /// </summary>
    public static string UrlPath;
    public Texture image;
    public int awardID;
    public string strName;
    public string strUrlimg;
    public int coinType;
    public int coinVal;
    public string des;
    public int hot;
    public int sort;
    public int ptype;
    public int awardType;

    public string strCoin
    {
        get
        {
            // For example, coinVal 50 with coinType 2 gives 50 followed by
            // ConstString.CoinName[2]. A zero or negative coinVal gives the strMianFei text
            // instead.
            if (coinVal > 0)
            {
                return coinVal.ToString() + ConstString.CoinName[coinType];
            }
            else
            {
                return ConstString.Constring.strMianFei;
            }
        }
    }

    /// <summary>
    /// Returns 0 when the balance field checked for coinType covers coinVal, coinType + 1 when it
    /// falls short, and -1 for a coinType outside 0..7. Example: coinType 5, coinVal 100 and
    /// m_Coin5 of 80 return 6.
    /// </summary>
    public int CheckAward(Player p)
    {
        int ret = 0;
        switch (coinType)
        {
            case 0:
                if (p.m_Coin0 < coinVal)
                    ret = 1;
                break;
            case 1:
                if (p.m_Coin1 < coinVal)
                    ret = 2;
                break;
            case 2:
                if (p.m_Coin3 < coinVal)
                    ret = 3;
                break;
            case 3:
                if (p.m_Coin4 < coinVal)
                    ret = 4;
                break;
            case 4:
                if (p.m_Coin3 < coinVal)
                    ret = 5;
                break;
            case 5:
                if (p.m_Coin5 < coinVal)
                    ret = 6;

                break;
            case 6:
                if (p.m_Coin6 < coinVal)
                    ret = 7;
                break;
            case 7:
                if (p.m_Coin7 < coinVal)
                    ret = 8;
                break;
            default:
                ret = -1;
                break;
        }
        return ret;
    }

    /// <summary>
    /// Returns 0 when the dh_myinfo fields required by awardType are filled, the awardType itself
    /// when one of them is empty, and -1 for unknown types. Type 0 needs no fields, and type 3
    /// needs Name, Tel, Bianma and Addr.
    /// </summary>
    public int CheckAwardUInfo()
    {
        int ret = 0;
        switch (this.awardType)
        {
            case 0:
                break;
            case 1:
                if (Award.dh_myinfo.TelMoney == string.Empty)
                    ret = 1;
                break;
            case 2:
                if (Award.dh_myinfo.QQ == string.Empty)
                    ret = 2;
                break;
            case 3:
                if (Award.dh_myinfo.Name == string.Empty || Award.dh_myinfo.Tel == string.Empty || Award.dh_myinfo.Bianma == string.Empty || Award.dh_myinfo.Addr == string.Empty)
                    ret = 3;
                break;
            default:
                ret = -1;
                break;
        }
        return ret;
    }
}

/// <summary>
/// Every field starts empty, so CheckAwardUInfo fails for award types 1 to 3 until IEaskGetUserInfo
/// loads details with state 1.
/// </summary>
public class dh_userInfo
{
    public string QQ = string.Empty;
    public string TelMoney = string.Empty;
    public string Name = string.Empty;
    public string Bianma = string.Empty;
    public string Addr = string.Empty;
    public string Tel = string.Empty;
}
