/*
 * Holds the client-side state of one card table: a `Player` record per seat, the logged-in account
 * details in `MyInifo`, and the static `Desk` that owns four `Player` slots. `Desk.InitDeskPlayer`
 * must run before the other `Desk` members, because it fills the `Players` array and hooks the
 * shared static `Player.event_PlayerChange`. After that, every tracked `Player` setter that raises
 * that event is forwarded to `Desk.event_DeskPlayerChangeInfo` with only the player and the change
 * type. `Update_deskPlayer` turns a per-seat occupancy array into sit-down and stand-up
 * notifications and desk-level events.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One seat's player data. Most setters raise the static `event_PlayerChange` only when the value
/// actually changes, so listeners are not flooded by repeated server updates.
/// </summary>
public class Player
{
    public int RoomIndex = -1;
    /// <summary>
    /// Looked up by `GetAchieveByID`.
    /// </summary>
    public List<achieve> achieve = new List<achieve>();

    /// <summary>
    /// Static, so it is shared by all `Player` instances. The handler gets the player in its first
    /// argument to tell the seats apart.
    /// </summary>
    public static event Event_PlayerChange event_PlayerChange;
    /// <summary>
    /// Linear search that returns the first entry whose id matches, or null when the list holds
    /// none.
    /// </summary>
    public achieve GetAchieveByID(int id)
    {
        for (int i = 0; i < achieve.Count; i++)
        {
            if (achieve[i].id == id)
                return achieve[i];
        }
        return null;
    }
    public int Gameid;
    public int Deskid;
    public int Token;
    public int sp;

    public int LoginState;
    public int m_State;
    public int Ip;
    public int GameIP;
    public int GamePort;

    public int m_Uid;
    private int m_TouX;
    public int chatLevel;
    public int playerType;
    public long WinNun;
    public long LoseNum;
    public long DiBao;
    public int PlatformType;

    /// <summary>
    /// Size of `m_Coin`. It is also the bound checked by `GetCoin`, and `m_Coin0`..`m_Coin7` each
    /// cover one of its slots.
    /// </summary>
    private const int CoinTypeNum = 8;
    public bool Enable;
    public bool IsReConnect;
    public bool IsFull;
    private byte m_sex;

    /// <summary>
    /// 255 means no index has been given yet. `Desk.InitDeskPlayer` sets 0..3, and `Desk` treats
    /// index 0 as the local player.
    /// </summary>
    public byte PlayerIndex = 255;

    private long[] m_Coin = new long[CoinTypeNum];

    public UserDefPlayer UserPlayer = new UserDefPlayer();

    /// <summary>
    /// Any coinType of 8 or more returns 0 instead of reading past the array.
    /// </summary>
    public long GetCoin(int coinType)
    {
        if (coinType >= CoinTypeNum)
        {
            return 0;
        }
        return m_Coin[coinType];
    }

    private string m_Nick;
    private long m_GameWinNum;
    private long m_GameLoseNum;

    /// <summary>
    /// Just another name for `State`.
    /// </summary>
    public int IsReady
    {
        get { return State; }
    }

    /// <summary>
    /// Picks a row of `GameConfig.PlayerSoundIndex` from the sex byte (0 or 1 gives row 0, anything
    /// else row 1) and a column from the seat. For example, sex 2 at Siteid 5 reads [1, 1].
    /// </summary>
    public int SoundID
    {
        get
        {
            if (m_sex < 2) return GameConfig.PlayerSoundIndex[0, Siteid % 4];
            else return GameConfig.PlayerSoundIndex[1, Siteid % 4];
        }
    }
    public int TouX
    {
        get
        {
            return m_TouX;
        }
        set
        {
            m_TouX = value;
        }
    }

    /// <summary>
    /// Builds the image name from a letter chosen by the same sex test as `SoundID`, plus the
    /// `TouX` number. For example, sex 0 with `TouX` 3 gives "m3", and sex 2 with `TouX` 3 gives
    /// "f3".
    /// </summary>
    public string HeadImgName
    {
        get
        {
            if (m_sex < 2) return "m" + TouX.ToString();
            else return "f" + TouX.ToString();
        }

    }
    /// <summary>
    /// Raw ids above 2000000000 are remapped using the current `Desk.Deskid`. For example,
    /// 2000000005 at desk 3 gives 5 + 11110000 + 3 = 11110008. Smaller ids are returned unchanged.
    /// </summary>
    public int Uid
    {
        get
        {
            if (m_Uid > 2000000000)
                return m_Uid - 2000000000 + 11110000 + Desk.Deskid;
            else
                return m_Uid;
        }
    }



    public long m_Coin0
    {
        get { return m_Coin[0]; }
        set
        {
            // Unlike the other coin setters, assigning 0 here raises `ChangeCoin` even when the
            // stored value is already 0. So `Clear` always produces this notification.
            if (value == 0 || m_Coin[0] != value)
            {
                m_Coin[0] = value;
                if (event_PlayerChange != null)
                {
                    // Both value arguments carry the new amount, because the old one has already
                    // been overwritten.
                    event_PlayerChange(this, (int)DeskPlayerChangeType.ChangeCoin, m_Coin[0], m_Coin[0], string.Empty);
                }
            }
        }
    }

    public long m_Coin1
    {
        get { return m_Coin[1]; }
        set
        {
            if (m_Coin[1] != value)
            {
                m_Coin[1] = value;
                if (event_PlayerChange != null)
                {
                    event_PlayerChange(this, (int)DeskPlayerChangeType.ChangeCoin1, m_Coin[1], m_Coin[1], string.Empty);
                }
            }
        }
    }
    public long m_Coin2
    {
        get { return m_Coin[2]; }
        set
        {
            if (m_Coin[2] != value)
            {
                m_Coin[2] = value;
                if (event_PlayerChange != null)
                {
                    event_PlayerChange(this, (int)DeskPlayerChangeType.ChangeCoin2, m_Coin[2], m_Coin[2], string.Empty);
                }
            }
        }
    }
    public long m_Coin3
    {
        get { return m_Coin[3]; }
        set
        {
            if (m_Coin[3] != value)
            {
                m_Coin[3] = value;
                if (event_PlayerChange != null)
                {
                    event_PlayerChange(this, (int)DeskPlayerChangeType.ChangeCoin3, m_Coin[3], m_Coin[3], string.Empty);
                }
            }
        }
    }
    public long m_Coin4
    {
        get { return m_Coin[4]; }
        set
        {
            if (m_Coin[4] != value)
            {
                m_Coin[4] = value;
                if (event_PlayerChange != null)
                {
                    event_PlayerChange(this, (int)DeskPlayerChangeType.ChangeCoin4, m_Coin[4], m_Coin[4], string.Empty);
                }
            }
        }
    }
    public long m_Coin5
    {
        get { return m_Coin[5]; }
        set
        {
            if (m_Coin[5] != value)
            {
                m_Coin[5] = value;
                if (event_PlayerChange != null)
                {
                    event_PlayerChange(this, (int)DeskPlayerChangeType.ChangeCoin5, m_Coin[5], m_Coin[5], string.Empty);
                }
            }
        }
    }
    public long m_Coin6
    {
        get { return m_Coin[6]; }
        set
        {
            if (m_Coin[6] != value)
            {
                m_Coin[6] = value;
                if (event_PlayerChange != null)
                {
                    event_PlayerChange(this, (int)DeskPlayerChangeType.ChangeCoin6, m_Coin[6], m_Coin[6], string.Empty);
                }
            }
        }
    }
    public long m_Coin7
    {
        get { return m_Coin[7]; }
        set
        {
            if (m_Coin[7] != value)
            {
                m_Coin[7] = value;
                if (event_PlayerChange != null)
                {
                    event_PlayerChange(this, (int)DeskPlayerChangeType.ChangeCoin7, m_Coin[7], m_Coin[7], string.Empty);
                }
            }
        }
    }
    public int State
    {
        get { return m_State; }
        set
        {
            if (m_State != value)
            {
                m_State = value;
                if (event_PlayerChange != null)
                {
                    // `m_State` has already been assigned, so both value arguments are the new
                    // state.
                    event_PlayerChange(this, (int)DeskPlayerChangeType.IsReady, m_State, value, string.Empty);
                }
            }
        }
    }
    
    public byte Siteid
    {
        get { return m_Siteid; }
        set
        {
            if (m_Siteid != value)
            {
                m_Siteid = value;
                if (event_PlayerChange != null)
                {
                    event_PlayerChange(this, (int)DeskPlayerChangeType.SiteID, m_Siteid, value, string.Empty);
                }
            }
        }
    }
    public string Nick
    {
        get
        {
            return m_Nick;
        }
        set
        {
            // The text is cut at the first NUL character, which strips any padding after it.
            // `shortNick` is recomputed from the cut text, with a 5-character limit passed to
            // `GameSDK.GetShortNick`.
            if (m_Nick != value)
            {
                int position = value.IndexOf('\0', 0);
                if (position >= 0)
                {
                    m_Nick = value.Substring(0, position);
                }
                else
                {
                    m_Nick = value;
                }
                shortNick = GameSDK.GetShortNick(m_Nick, 5);
                if (event_PlayerChange != null)
                {
                    // The nickname travels in the string argument, and the numeric arguments are
                    // unused.
                    event_PlayerChange(this, (int)DeskPlayerChangeType.Nick, 0, 0, m_Nick);
                }
            }
        }
    }
    public string shortNick;
    public long GameWinNum
    {
        get { return m_GameWinNum; }
        set
        {
            if (m_GameWinNum != value)
            {
                m_GameWinNum = value;
                if (event_PlayerChange != null)
                {
                    event_PlayerChange(this, (int)DeskPlayerChangeType.WinNum, m_GameWinNum, value, string.Empty);
                }
            }
        }
    }
    public long GameLoseNum
    {
        get { return m_GameLoseNum; }
        set
        {
            if (m_GameLoseNum != value)
            {
                m_GameLoseNum = value;
                if (event_PlayerChange != null)
                {
                    event_PlayerChange(this, (int)DeskPlayerChangeType.LoseNum, m_GameLoseNum, value, string.Empty);
                }
            }
        }
    }
    /// <summary>
    /// This setter has no equality check, so every assignment raises a `Sex` change event.
    /// </summary>
    public byte Usex
    {
        get { return m_sex; }
        set
        {
            m_sex = value;
            if (event_PlayerChange != null)
            {
                event_PlayerChange(this, (int)DeskPlayerChangeType.Sex, m_sex, value, string.Empty);
            }
        }
    }
    public int Title
    {
        set
        {
            if (m_Title != value)
            {
                m_Title = value;
                if (event_PlayerChange != null)
                {
                    event_PlayerChange(this, (int)DeskPlayerChangeType.Titile, m_Title, value, string.Empty);
                }
            }
        }
        get
        {
            return m_Title;
        }
    }
    private byte m_Siteid;
    private int m_Title;

    /// <summary>
    /// Resets the player for reuse. `m_State` is zeroed directly first, so the later `State = 0`
    /// sees no change and raises no `IsReady` event. The coin, seat, nick, win/loss, sex and title
    /// setters can still raise change events. `TouX`, `IsFull`, `PlatformType`, `PlayerIndex` and
    /// the `achieve` list are left untouched.
    /// </summary>
    public void Clear()
    {
        Gameid = 0;
        Deskid = 0;
        Token = 0;
        sp = 0;

        LoginState = 0;
        m_State = 0;
        Ip = 0;
        GameIP = 0;
        GamePort = 0;
        m_Uid = 0;
        chatLevel = 0;
        playerType = 0;
        WinNun = 0;
        LoseNum = 0;
        DiBao = 0;
        Enable = false;
        IsReConnect = false;

        RoomIndex = -1;

        UserPlayer.Clear();
        m_Coin0 = 0;
        m_Coin1 = 0;
        m_Coin2 = 0;
        m_Coin3 = 0;
        m_Coin4 = 0;
        m_Coin5 = 0;
        m_Coin6 = 0;
        m_Coin7 = 0;

        State = 0;
        Siteid = 0;
        Nick = string.Empty;
        GameWinNum = 0;
        GameLoseNum = 0;
        Usex = 0;
        Title = 0;
    }
}

/// <summary>
/// Account data for the logged-in user: credentials, game server address and login flags.
/// </summary>
public class MyInifo
{
    public string PhoneNum = string.Empty;

    public int gameid;
    public string userid;
    public string pwd;
    public string nick;
    public int token;
    public int uid;
    public int sp;

    public int ChatLevel;
    public string GameIP;
    public int GamePort;
    public bool IsLogin;
    public bool flgBindIdentity;//是否绑定了身份验证

    /// <summary>
    /// Strings are reset to empty rather than null, so comparisons against `string.Empty` keep
    /// working after a clear.
    /// </summary>
    public void Clear()
    {
        gameid = 0;
        userid = string.Empty;
        pwd = string.Empty;
        nick = string.Empty;
        token = 0;
        uid = 0;
        sp = 0;

        ChatLevel = 0;
        GameIP = string.Empty;
        GamePort = 0;
        IsLogin = false;
        PhoneNum = string.Empty;
        flgBindIdentity = false;
    }
}

/// <summary>
/// The four seats of the current table. `Players[0]` is the local player, and the seat helpers
/// measure positions relative to its `Siteid`.
/// </summary>
public static class Desk
{
    public const int DeskPlayerNum = 4;
    public const int DeskMinPlayerNum = 4;//游戏开始人数
    public const bool IsAutoReady = true;//游戏是否准备开始
    public static int Deskid;
    public static int BaseRate;
    public static int CoinRate;
    public static int Owner;
    public static int DeskType = 0;
    public static int DeskPwd = 0;
    public static byte DiZhuSiteID = 0;
    public static UserDefDesk UserDesk = new UserDefDesk();

    public static Player[] Players = new Player[DeskPlayerNum];
    public static event Event_Player_Change event_DeskPlayerChangeInfo;
    public static event Event_Desk event_Desk;

    /// <summary>
    /// Creates a fresh `Player` in every slot and numbers it by slot. It then subscribes the
    /// forwarding handler to the static player event. The handler is attached again on every call.
    /// </summary>
    public static void InitDeskPlayer()
    {
        for (int i = 0; i < Players.Length; i++)
        {
            Players[i] = new Player();
            Players[i].PlayerIndex = (byte)i;
        }
        Player.event_PlayerChange += new Event_PlayerChange(Player_event_PlayerChange);
    }

    /// <summary>
    /// Forwards only the player and the change type. The old value, new value and nick are dropped.
    /// </summary>
    static void Player_event_PlayerChange(Player p, int type, long ovalue, long nvalue, string nick)
    {
        if (event_DeskPlayerChangeInfo != null)
        {
            event_DeskPlayerChangeInfo(p, type);
        }
    }

    /// <summary>
    /// `siteEnable[i]` is matched with `Players[i]`, so the array must not be longer than four. A
    /// newly enabled seat raises `PlayerSitDown` after `Enable` is set. A vacated seat raises
    /// `PlayerStandUp` while the player is still enabled, so handlers can still read its data.
    /// `isChange` tracks departures only.
    /// </summary>
    public static void Update_deskPlayer(bool[] siteEnable)
    {
        int oldnum = currDeskPlayerNum;
        bool isChange = false;
        for (int i = 0; i < siteEnable.Length; i++)
        {
            if (siteEnable[i] && !Players[i].Enable)
            {
                Players[i].Enable = true;
                if (event_DeskPlayerChangeInfo != null)
                {
                    event_DeskPlayerChangeInfo(Players[i], (int)DeskPlayerChangeType.PlayerSitDown);
                }
            }
            if (!siteEnable[i] && Players[i].Enable)
            {
                isChange = true;
                if (event_DeskPlayerChangeInfo != null)
                {
                    event_DeskPlayerChangeInfo(Players[i], (int)DeskPlayerChangeType.PlayerStandUp);
                }
                Players[i].Enable = false;
            }
        }

        int newnum = currDeskPlayerNum;
        // `AllSeated` fires only on the call where the count reaches four from fewer than four, so
        // it does not repeat while the table stays full.
        if ( newnum == DeskPlayerNum && oldnum < DeskPlayerNum && event_Desk != null)
        {
            event_Desk(DeskOpType.AllSeated, string.Empty);
        }

        if (isChange && event_Desk != null)
        {
            event_Desk(DeskOpType.PlayUpdated, string.Empty);
        }
    }


    /// <summary>
    /// Returns the enabled player sitting at `siteid`. Slot 0 is checked even when disabled.
    /// Returns null when nothing matches.
    /// </summary>
    public static Player GetPlayerBySiteId(byte siteid)
    {
        for (int i = 0; i < DeskPlayerNum; i++)
        {
            if (Players[i] != null)
            {
                if (Players[i].Enable || i == 0)//0为自己，永远显示
                {
                    if (Players[i].Siteid == siteid)
                        return Players[i];
                }
            }
        }

        return null;
    }

    /// <summary>
    /// Unlike `GetPlayerBySiteId`, slot 0 must also be enabled here. Returns 255 when no enabled
    /// player sits at `siteid`.
    /// </summary>
    public static byte GetPlayerIndexBySiteId(byte siteid)
    {
        if (Players != null)
        {
            for (byte i = 0; i < DeskPlayerNum; i++)
            {
                if (Players[i] != null)
                {
                    if (Players[i].Enable)
                    {
                        if (Players[i].Siteid == siteid)
                            return i;
                    }
                }
            }
        }
        return 255;
    }

    /// <summary>
    /// Gives the seat's distance from the local player's seat, counted forward with wraparound. For
    /// example, with own Siteid 2 and target 0, it steps 2 → 3 → 0 and returns 2. Any siteid of 4
    /// or more is never reached, so it returns 255.
    /// </summary>
    public static byte GetSiteIndexBySiteId(byte siteid)
    {
        if (Players != null)
        {
            byte site = Players[0].Siteid;
            for (byte i = 0; i < DeskPlayerNum; i++)
            {
                if (siteid == site)
                    return i;
                else
                    site = NextSite(site);
            }
        }
        return 255;
    }


    public static byte GetMySiteID()
    {
        return Players[0].Siteid;
    }
  
    /// <summary>
    /// The index mapping is the identity, so this returns the player index, or 255 when the seat is
    /// empty.
    /// </summary>
    public static byte GetPukeHelperIndexBySite(byte siteid)
    {
        byte index = GetPlayerIndexBySiteId(siteid);
        return DeskIndex2PukeHelperIndex(index);
    }

    /// <summary>
    /// Reports not-in-desk only when the local player's Deskid and Siteid are both zero.
    /// </summary>
    public static bool IsInDesk()
    {
        if (Players[0].Deskid == 0 && Players[0].Siteid == 0)
        {
            return false;
        }
        return true;
    }

   
   

    /// <summary>
    /// Wraps from the last seat back to 0, so 3 → 0.
    /// </summary>
    public static byte NextSite(byte site)
    {
        return (byte)((site + 1) % DeskPlayerNum);
    }

    public static byte currDeskPlayerNum
    {
        get
        {
            byte num = 0;
            if (Players != null)
            {
                for (int i = 0; i < DeskPlayerNum; i++)
                {
                    if (Players[i] != null && Players[i].Enable)
                    {
                        num++;
                    }
                }
            }
            return num;
        }
    }

    public static byte DeskIndex2PukeHelperIndex(byte index)
    {
        return index;
    }
    /// <summary>
    /// Resets table values and every player. It expects `InitDeskPlayer` to have filled all slots.
    /// `DeskType` and `DeskPwd` keep their values.
    /// </summary>
    public static void Clear()
    {
        Deskid = 0;
        BaseRate = 0;
        CoinRate = 0;
        Owner = 0;

        DiZhuSiteID = 0;

        UserDesk.Clear();

        for (int i = 0; i < Players.Length; i++)
        {
            Players[i].Clear();
        }
    }
}

public class achieve
{
    public int id;
    public long val;
}


public class UserDefPlayer
{
    public void Clear()
    {
    }
}
public class UserDefDesk
{
    public void Clear()
    {
    }
}
