/*
 * Keeps the client's match catalogue in three static lists keyed by match type 2, 3 and 4, and
 * answers lookups against them by bsIndex or roomIndex. GameMatchInfo holds one match's schedule,
 * fees, awards and rankings. It derives its phase from MessageLogic.Time_Server, formats prize and
 * fee text, and checks and sends an application through MessageLogic depending on its type and on
 * Room.currRoomInfo. CheckUpdate is meant to be polled: it flags matches whose end time has passed
 * and asks for the list again. Clear resets the lists and both flags, so reconnect recovery can
 * run again.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
public static class GameMatchs
{
    /// <summary>
    /// There is one list per match type; the switches in the lookups map 2, 3 and 4 to these lists,
    /// and any other type has no list.
    /// </summary>
    public static List<GameMatchInfo> matchList2 = new List<GameMatchInfo>();
    public static List<GameMatchInfo> matchList3 = new List<GameMatchInfo>();
    public static List<GameMatchInfo> matchList4 = new List<GameMatchInfo>();

    public static bool IsInitMatchInfo = false;
    /// <summary>
    /// CheckReconnectMachInfo sets this to true after one successful recovery, and only Clear sets
    /// it back to false, so recovery happens at most once between calls to Clear.
    /// </summary>
    private static bool CheckReConnectMatch = false;
    /// <summary>
    /// Returns the first match in the type's list with the given bsIndex, or null when none
    /// matches; an unknown type logs an error and also returns null.
    /// </summary>
    public static GameMatchInfo GetGameMatchByTypeAndID(byte type, int bsIndex)
    {
        List<GameMatchInfo> _list = null;
        switch (type)
        { 
            case 2:
                _list = matchList2;
                break;
            case 3:
                _list = matchList3;
                break;
            case 4:
                _list = matchList4;
                break;
            default:
                UnityEngine.Debug.LogError(" not define match_type =" + type);
                break;
        }
        if (_list != null)
        {
            for (int i = 0; i < _list.Count; i++)
            {
                if (_list[i].bsIndex == bsIndex)
                {
                    return _list[i];
                }
            }
        }
        return null;
    }
    /// <summary>
    /// Returns the match to show for the room the player is in, or null when there is no room
    /// (roomIndex -1) or no match can be shown. When currRoomInfo.bsIndex is at least 2, the exact
    /// match named by currRoomInfo is tried first. Otherwise, or if that match is not showable at
    /// the current server time, the first showable match with this roomIndex is returned, searching
    /// type 2, then type 3, then type 4.
    /// </summary>
    public static GameMatchInfo GetCurrRoomMatch()
    {
        if (Room.currRoomInfo.roomIndex > -1)
        {
            if (Room.currRoomInfo.bsIndex >= 2)
            {
                int nowtime = MessageLogic.Time_Server;
                GameMatchInfo _match = GetGameMatchByTypeAndID(Room.currRoomInfo.matchType, Room.currRoomInfo.bsIndex);
                if (_match != null && _match.IsShowMatch(nowtime))
                {
                    return _match;
                }
            }
            List<GameMatchInfo> _list = GetMatchListByRoomIndex(Room.currRoomInfo.roomIndex);
            for (int i = 0; i < _list.Count; i++)
            {
                if (_list[i].IsShowMatch(MessageLogic.Time_Server))
                {
                    return _list[i];
                }
            }
        }
        return null;
    }
    /// <summary>
    /// Builds a new list on each call, so adding or removing entries does not touch the static
    /// lists. Entries come in order: all type-2 matches, then type 3, then type 4. The result is
    /// empty, never null, when nothing matches.
    /// </summary>
    public static List<GameMatchInfo> GetMatchListByRoomIndex(int roomindex)
    {
        List<GameMatchInfo> _list = new List<GameMatchInfo>();
        for (int i = 0; i < matchList2.Count; i++)
        {
            if (matchList2[i].roomIndex == roomindex)
            {
                _list.Add(matchList2[i]);
            }
        }
        for (int i = 0; i < matchList3.Count; i++)
        {

            if (matchList3[i].roomIndex == roomindex)
            {
                _list.Add(matchList3[i]);
            }
        }
        for (int i = 0; i < matchList4.Count; i++)
        {
            if (matchList4[i].roomIndex == roomindex)
            {
                _list.Add(matchList4[i]);
            }
        }
        return _list;
    }
    /// <summary>
    /// Works like GetGameMatchByTypeAndID but matches on roomIndex; if several matches of that type
    /// share a room, the earliest one in the list wins.
    /// </summary>
    public static GameMatchInfo GetGameMatchByRoomIndex(byte type, int roomIndex)
    {
        List<GameMatchInfo> _list = null;
        switch (type)
        {
            case 2:
                _list = matchList2;
                break;
            case 3:
                _list = matchList3;
                break;
            case 4:
                _list = matchList4;
                break;
            default:
                UnityEngine.Debug.LogError(" not define match_type =" + type);
                break;
        }
        if (_list != null)
        {
            for (int i = 0; i < _list.Count; i++)
            {
                if (_list[i].roomIndex == roomIndex)
                {
                    return _list[i];
                }
            }
        }
        return null;
    }
    /// <summary>
    /// Runs when the local player (Desk.Players[0]) has reconnected and currRoomInfo holds a match
    /// type of 2 or more. It marks that match as applied, which lets IsShowMatch keep showing it
    /// until its end time even after the application window has closed. If the match is not found,
    /// the flag stays false and a later call tries again.
    /// </summary>
    public static void CheckReconnectMachInfo()
    {
        if (CheckReConnectMatch == false)
        {
            if (Desk.Players[0].IsReConnect)
            { 
                //查找比赛场是否时处于低进状态
                if (Room.currRoomInfo.matchType >= 2) 
                { 
                    GameMatchInfo gameMatch = GameMatchs.GetGameMatchByTypeAndID(Room.currRoomInfo.matchType, Room.currRoomInfo.bsIndex); 
                    if (gameMatch != null) 
                    { 
                        gameMatch.PlayerState = (int)PlayerMatchState.Applyed; 
                        CheckReConnectMatch = true;     //恢复过一次就不再检查
                    } 
                }
           
            }
        }
       
    }
    /// <summary>
    /// Flags each not-yet-flagged match whose etime is already before server time, and if any was
    /// flagged, asks for that type's list again with MessageLogic.SendMsg_2_20. Example: etime 1000
    /// at server time 1001 sets IsUpdate and sends a request; on later calls that match is already
    /// flagged and does not count as newly expired.
    /// </summary>
    private static void CheckUpdateMatchListByType(byte type)
    {

        List<GameMatchInfo> _list = null;
        switch (type)
        {
            case 2:
                _list = matchList2;
                break;
            case 3:
                _list = matchList3;
                break;
            case 4:
                _list = matchList4;
                break;
            default:
                break;
        }
        bool isupdate = false;
        if (_list != null)
        {
            for (int i = 0; i < _list.Count; i++)
            {
                if (_list[i].IsUpdate == false)
                {
                    if (_list[i].etime < MessageLogic.Time_Server)
                    {
                        _list[i].IsUpdate = true;
                        isupdate = true;
                    }
                }
            }
        }
        // When nothing new has expired, a list whose entries are all flagged still sends a
        // request. An empty list also counts as all flagged (0 equals 0), so it sends on every
        // call.
        if (isupdate == false)
        {
            int t = 0;
            for (int i = 0; i < _list.Count; i++) { if (_list[i].IsUpdate) { t++; } }
            if (t == _list.Count)
            { 
                 isupdate=true; 
            }
        }
        if (isupdate)
        { 
            MessageLogic.SendMsg_2_20(type); 
        }
    }
    public static void CheckUpdate()
    {
        // Walks exactly types 2, 3 and 4, so each call sends at most one request per type.
        for (byte i = 2; i < 5; i++)
        {
           CheckUpdateMatchListByType(i);
        }
    }
    /// <summary>
    /// Empties all three lists and resets both flags, so CheckReconnectMachInfo may apply its
    /// recovery again.
    /// </summary>
    public static void Clear()
    {
        matchList2.Clear();
        matchList3.Clear();
        matchList4.Clear();
        IsInitMatchInfo = false;
        CheckReConnectMatch = false;

    }
}
/// <summary>
/// Describes one match. Its type and bsIndex pick its entry in GameMatchs, and applyTime, btime and
/// etime bound its phases. applyMoney lists the entry fees, and Award together with awardGiving and
/// extraFirstAward sets the prize for each place.
/// </summary>
public class GameMatchInfo
{
    public byte match_type;
    public int bsIndex;
    public string matchName;
    public int matchId;
    public List<MatchCoin> applyMoney = new List<MatchCoin>();
    public int applyTime;
    public int btime;
    public int etime;
    public int match_minnum;
    public int match_maxnum;
    public int applyNum;
    public int match_order;
    public int roomIndex;
    public List<MatchCoin> Award = new List<MatchCoin>();
    public List<MatchCoin> extraFirstAward = new List<MatchCoin>();
    public List<int> awardGiving = new List<int>();
    /// <summary>
    /// IsShowMatch compares this with PlayerMatchState.Applyed. ApplyMatch compares it with 0, and
    /// any non-zero value blocks a repeat application in the current room.
    /// </summary>
    public int PlayerState;
    /// <summary>
    /// GameMatchs.CheckUpdate sets this once the match has ended, so each expiry counts as new only
    /// once.
    /// </summary>
    public bool IsUpdate =false;
    private int m_matchState;
    /// <summary>
    /// A stored value above zero overrides the schedule. Otherwise the phase comes from server
    /// time: 0 before applyTime, 1 from applyTime until btime, 3 from btime until etime, and 4
    /// afterwards. Example: applyTime 100, btime 200, etime 300 and server time 250 give 3. Setting
    /// 0 or less brings back the time-based value.
    /// </summary>
    public int matchState
    {
        get
        {
            if (m_matchState > 0)
            {
                return m_matchState;
            }
            if (MessageLogic.Time_Server < applyTime)
            {
                return 0;
            }
            else if (MessageLogic.Time_Server >= applyTime && MessageLogic.Time_Server < btime)
            {
                return 1;
            }
            else if (MessageLogic.Time_Server >= btime && MessageLogic.Time_Server < etime)
            {
                return 3;
            }
            return 4;
        }
        set
        {
            m_matchState = value;
        }
    }
    
    public string MatchDesc;
    public int peopleWinNum;
    public string FirstNick;
    public int MatchAllNum;
    public int myRanking;
    public int myJiFen;
    public List<MatchRanking> matchRanking = new List<MatchRanking>();

    public string spriteICO = string.Empty;
    /// <summary>
    /// Lists each positive entry fee as amount plus coin name, one per line with a trailing
    /// newline. Zero fees are left out, and a match with no fees gives an empty string.
    /// </summary>
    public string GetApplyMoneyDesc()
    {
        string _str=string.Empty;
        for (int i = 0; i < applyMoney.Count; i++)
        {
            if (applyMoney[i].coinNum > 0)
            {
                _str = _str + applyMoney[i].coinNum + ConstString.CoinName[applyMoney[i].coinType] + '\n';
            }
        }
        return _str;
    }
    /// <summary>
    /// Returns the extra first-place amount of the first entry with this coin type, or 0 when there
    /// is no such entry.
    /// </summary>
    public long GetExtraFirstAward(byte coinType)
    {
        for (int i = 0; i < extraFirstAward.Count; i++)
        { 
            if(extraFirstAward[i].coinType==coinType)
            {
                return extraFirstAward[i].coinNum;
            }
        }
        return 0;
    }
    /// <summary>
    /// Builds the prize text for place idx, where 0 is first. Places past peopleWinNum give an
    /// empty string. Every idx from 3 upward uses awardGiving[3] shared evenly among peopleWinNum -
    /// 3 places. Each positive Award coin yields coinNum * share / 10, truncated, plus the extra
    /// first award when idx is 0, and the parts are joined by " + ". Example: coinNum 1000,
    /// awardGiving[3] 6 and peopleWinNum 6 give a share of 2 and 200 per coin type.
    /// </summary>
    public string GetMatchPrizeByIndex(int idx)
    {
        string result=string.Empty;
        float _award = 0;
        long _coinNum = 0;
        if (idx > peopleWinNum)
        {
            return result;
        }
        if (idx > 3)
        {
            idx = 3; 
        }
        if (awardGiving[idx] > 0)
        {
            _award = awardGiving[idx];
            if (idx >= 3)
            {
                _award = _award /(this.peopleWinNum-3);
            }
            if (_award > 0)
            {
                for (int i = 0; i < Award.Count; i++)
                {
                    if (Award[i].coinNum>0)
                    {
                        if (idx == 0)
                        {
                            _coinNum = (long)(Award[i].coinNum * _award / 10f) + GetExtraFirstAward(Award[i].coinType);
                        }
                        else
                        {
                            _coinNum = (long)(Award[i].coinNum * _award / 10f);
                        }

                        if (_coinNum > 0)
                        {
                            if (result != string.Empty)
                            {
                                result += " + ";
                            }
                            result = result + _coinNum.ToString() + ConstString.CoinName[Award[i].coinType];
                        }
                        
                    }
                }
            }
        }
        return result;
    }
    /// <summary>
    /// Shortens an amount to its largest unit only and drops the rest: 123456789 becomes 1 with
    /// coinScale[8], 15000 becomes 1 with coinScale[4], 1500 becomes 1 with coinScale[3], and 999
    /// stays as digits. Zero or a negative amount gives an empty string. Room's version of this
    /// method spells out every unit instead.
    /// </summary>
    public static string GetCoinNumStr(long num)
    {
        if (num >= 100000000)
        {
            long ti = num / 100000000;
            return  ti + ConstString.coinScale[8];
        }
        if (num >= 10000)
        {
            long ti = num / 10000;
            return ti + ConstString.coinScale[4];
        }
        if (num >= 1000)
        {
            long ti = num / 1000;
            return ti + ConstString.coinScale[3];
        }
        if (num > 0)
        {

            return num.ToString();
        }
        return string.Empty;
    }
    /// <summary>
    /// Joins the whole pool of positive Award coins with "+", each amount shortened by
    /// GetCoinNumStr; j counts the parts already written, so the separator only goes between them.
    /// </summary>
    public string GetAllPrizeDesc()
    {
        string _str = string.Empty;
        int j = 0;
        for (int i = 0; i < Award.Count; i++)
        {
            if (Award[i].coinNum > 0)
            {
                if (j > 0)
                    _str = _str + "+" + GetCoinNumStr(Award[i].coinNum) + ConstString.CoinName[Award[i].coinType];
                else
                    _str = _str + GetCoinNumStr(Award[i].coinNum) +ConstString.CoinName[Award[i].coinType];
                j++;
            }
        }
        return _str;
    }
    /// <summary>
    /// Produces one line per paid group of places, at most four groups: first, second, third and
    /// "4-peopleWinNum". It uses the same share arithmetic as GetMatchPrizeByIndex. A group's
    /// header is written only before its first positive amount and the newline only after it, so a
    /// group whose amounts all truncate to zero leaves nothing in the text.
    /// </summary>
    public string GetMatchPrizeDesc()
    {
        string _str = string.Empty;
        int j = 0;

        // Only index 1 is used here, as the separator between coin amounts on one line.
        string[] strSplit = { string.Empty, "+" };
        string[] strPR = new string[4];
        strPR[0] = ConstString.Constring.strGuanJun + ":";
        strPR[1] = ConstString.Constring.strYaJun + ":";
        strPR[2] = ConstString.Constring.strJiJun + ":";
        strPR[3] = "4-" + this.peopleWinNum + ConstString.Constring.strMing+":";

        long _preNum = 0;
        for (int i = 0; i <awardGiving.Count; i++)
        {
            if (i >= 4)
            {
                break;
            }
            if (awardGiving[i] > 0)
            {
                // Reset for each group, so each line gets its own header and separator handling.
                j = 0;
                float _award = awardGiving[i];
                if (i < 3)
                {
                    _award = awardGiving[i];
                }
                else
                {
                    _award = _award / (peopleWinNum - 3);
                }
                if (_award > 0)
                {
                    string _headStr = strPR[i];
                    for (int j1 = 0; j1 < Award.Count; j1++)
                    {
                        
                        if (Award[j1].coinNum > 0)
                        {
                            if (i == 0)
                            {
                                _preNum = (long)(Award[j1].coinNum * _award / 10f) + this.GetExtraFirstAward(Award[j1].coinType);
                            }
                            else
                            {
                                _preNum = (long)(Award[j1].coinNum * _award / 10f);
                            }
                            if (_preNum > 0)
                            {
                                if (j == 0)
                                {
                                    _str += _headStr;
                                }
                                if (j > 0)
                                {
                                    _str += strSplit[1];
                                }
                                _str = _str + _preNum + ConstString.CoinName[Award[j1].coinType];
                                j++;
                            }
                        }
                    }
                    if (j > 0)
                    {
                        _str += "\n";
                    }
                }

            }
        }
        return _str;
    }
    public string GetMatchRuleDesc()
    {
        return this.MatchDesc;
    }
    /// <summary>
    /// Returns true while applications are open (applyTime &lt;= nowTime &lt; btime), or for a
    /// player marked as applied up to and including etime. A matchState of 5, which only the setter
    /// can produce, hides the match in both cases.
    /// </summary>
    public bool IsShowMatch(int nowTime)
    {
        if ((nowTime >= applyTime && nowTime < btime)
            || (PlayerState == (int)PlayerMatchState.Applyed && nowTime <= etime))
        {
            if (matchState != 5)
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Returns 0 when the player may apply. It returns 1 when a type-2 match's room exists and the
    /// player fails Room.checkCanEnterRoom, and 2 when any entry fee exceeds the player's balance
    /// of that coin. The room check runs first, and a missing room skips it.
    /// </summary>
    public static int CheckApplyMatch(GameMatchInfo matchinfo, Player p)
    {
        if (matchinfo.match_type == 2)
        {
            RoomType room = Room.GetRoomTypeByRoomIndex(matchinfo.roomIndex);
            if (room != null)
            {
                if (Room.checkCanEnterRoom(p, room) == false)
                {
                    return 1;
                }
            }
        }
        for (int i = 0; i < matchinfo.applyMoney.Count; i++)
        {
            if (matchinfo.applyMoney[i].coinNum > p.GetCoin(matchinfo.applyMoney[i].coinType))
            {
                return 2;
            }
        }
        return 0;
    }
    /// <summary>
    /// Runs CheckApplyMatch and passes back any non-zero code, then sends the application by type.
    /// For type 2 in the match's own room, it sends SendMsg_2_23 unless PlayerState is set, which
    /// returns 10. In another room it sends two SendMsg_2_11 requests, unless a game is in
    /// progress, which returns 11. Outside any room it sends only the request for the match room.
    /// Types 3 and 4 send SendMsg_2_23 directly.
    /// </summary>
    public static int ApplyMatch(GameMatchInfo matchinfo, Player p)
    {
        int res=CheckApplyMatch(matchinfo,p);
        if (res != 0)
        {
            return res;
            
        }
        if (matchinfo.match_type == 2)
        {
            if (Room.currRoomInfo.roomIndex > -1)
            {
                if (matchinfo.roomIndex == Room.currRoomInfo.roomIndex)
                {
                    if (matchinfo.PlayerState == 0)
                    {
                        MessageLogic.SendMsg_2_23(1, matchinfo.match_type, matchinfo.bsIndex, matchinfo.matchId);

                    }
                    else
                    {
                        return 10;
                    }
                }
                else
                {
                    if (MessageLogic.IsInGameing == false)//防止用户正在游戏中进入报名场
                    {
                     
                        // The request for the current room (first argument 2) goes out before the
                        // one for the match's room (first argument 1), and only the second one
                        // carries the match type and bsIndex.
                        MessageLogic.SendMsg_2_11(2, Room.currRoomInfo.roomIndex, 0, 0, 0, 0);

                        MessageLogic.SendMsg_2_11(1, matchinfo.roomIndex, 0, 1, matchinfo.match_type, matchinfo.bsIndex);
                    }
                    else
                    {
                        return 11;
                    }
                }
            }
            else
            {
                MessageLogic.SendMsg_2_11(1, matchinfo.roomIndex, 0, 1, matchinfo.match_type, matchinfo.bsIndex);
            }
        }
        else if (matchinfo.match_type == 3)
        {
            MessageLogic.SendMsg_2_23(1, matchinfo.match_type, matchinfo.bsIndex,matchinfo.matchId);

        }
        else if (matchinfo.match_type == 4)
        {
            // Type 4 passes this fixed value where the other types pass bsIndex.
            MessageLogic.SendMsg_2_23(1, matchinfo.match_type, 200000000, matchinfo.matchId);
        }
        return 0;
    }
    /// <summary>
    /// Calls the event_matchInfo handlers with this match; nothing happens when no handler is
    /// attached.
    /// </summary>
    public void OnUpdateChange()
    {
        if (event_matchInfo != null)
        {
            event_matchInfo(this);
        }
    }
    public event Event_MatchInfo event_matchInfo;
}
/// <summary>
/// Holds one coin amount; coinType indexes ConstString.CoinName for display and selects the balance
/// in Player.GetCoin.
/// </summary>
public class MatchCoin
{ 
    public byte coinType;
    public int coinNum;
}


public class MatchRanking
{
    public string Nick;
    public int index;
    public int uid;
    public int JiFen;
}
