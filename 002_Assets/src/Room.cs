/*
 * Holds the room catalogue and the player's current room as static state, and decides whether a
 * Player meets a room's level and coin limits. RoomType describes one room and its Limit_RoomCoin
 * bounds. CurrRoomInfo records the room and match the player is in, with roomIndex -1 meaning
 * none. The text helpers format limits and base amounts for display. GameMatchInfo uses
 * checkCanEnterRoom and GetRoomTypeByRoomIndex when applying to type-2 matches.
 */
using System;
using System.Collections.Generic;
public static class Room
{
    
    public static List<RoomType> RoomList = new List<RoomType>();
    public static CurrRoomInfo currRoomInfo = new CurrRoomInfo();

    public static bool checkCanEnterRoom(Player p, RoomType room)
    {
        return Room.checkCanEnterRoom(p, room, false);
    }
    /// <summary>
    /// Fails when chatLevel is below Limit_Level, then checks every coin limit. Entries with both
    /// bounds at 0 are ignored, a positive limitMin is a floor, and a positive limitMax is a
    /// ceiling. With IsSafeBox, coin type 0 also counts the balance of coin type 2. Example:
    /// limitMin 1000 and limitMax 0 fail a player with 500 coins and pass one with 5000.
    /// </summary>
    public static bool checkCanEnterRoom(Player p, RoomType room,bool IsSafeBox)
    {

        if (p.chatLevel < room.Limit_Level)
        {
            return false;
        }
       
        for (int i = 0; i < room.LimitCoin.Count; i++)
        {
            if (room.LimitCoin[i].limitMin == 0 && room.LimitCoin[i].limitMax == 0)
            {
                continue;
            }
            byte cointype = room.LimitCoin[i].type;
            long coin=p.GetCoin(cointype);
            if (IsSafeBox && cointype==0)
            {
                coin += p.GetCoin(2);
            }
            if (room.LimitCoin[i].limitMin > 0 && coin < room.LimitCoin[i].limitMin)
            {
                return false;
            }
            if (room.LimitCoin[i].limitMax > 0 && coin > room.LimitCoin[i].limitMax)
            {
                return false;
            }
            
        }
        return true;

    }
    /// <summary>
    /// Works like checkCanEnterRoom without IsSafeBox, but only the floor applies, so a player
    /// above limitMax still passes.
    /// </summary>
    public static bool checkCanPlayGame(Player p, RoomType room)
    {

        if (p.chatLevel < room.Limit_Level)
        {
            return false;
        }
        for (int i = 0; i < room.LimitCoin.Count; i++)
        {
            if (room.LimitCoin[i].limitMin == 0 && room.LimitCoin[i].limitMax == 0)
            {
                continue;
            }
            byte cointype = room.LimitCoin[i].type;
            long coin = p.GetCoin(cointype);
            if (room.LimitCoin[i].limitMin > 0 && coin < room.LimitCoin[i].limitMin)
            {
                return false;
            }
        }
        return true;
    }
    /// <summary>
    /// Joins the level requirement and, for each active coin limit, either "min-max" or just the
    /// minimum, each followed by the coin name, with no separator between parts.
    /// </summary>
    public static string GetLimitDesc(RoomType room)
    {
        string _desc=string.Empty;
        if (room.Limit_Level > 0)
        {
            _desc = _desc + room.Limit_Level.ToString()+ConstString.Constring.strHuiYuan+ConstString.Constring.strYiShang;
        }

        for (int i = 0; i < room.LimitCoin.Count; i++)
        {
            if (room.LimitCoin[i].limitMin == 0 && room.LimitCoin[i].limitMax == 0)
            {
                continue;
            }
            if (room.LimitCoin[i].limitMax > 0)
            {
                string cointypestr = ConstString.CoinName[room.LimitCoin[i].type];
                _desc = _desc + Room.GetCoinNumStr(room.LimitCoin[i].limitMin) + "-" + Room.GetCoinNumStr(room.LimitCoin[i].limitMax) + cointypestr;
            }
            else
            {
                string cointypestr = ConstString.CoinName[room.LimitCoin[i].type];
                _desc = _desc + Room.GetCoinNumStr(room.LimitCoin[i].limitMin)  + cointypestr;
            }
       }
       return _desc;
    }
    public static string GetRoomDiJingDes(RoomType room)
    {
        string s = string.Empty;
        string coinname = string.Empty;
        // Coin type 0 takes its name from ConstString.Constring.strJin instead of the CoinName
        // entry.
        if (room.CoinType == 0)
        {
            coinname = ConstString.Constring.strJin;
        }
        else
        {
            coinname = ConstString.CoinName[room.CoinType];
        }
        s = Room.GetCoinNumStr(room.DiJin) + " "+ coinname;
        return s;
    }
  
    /// <summary>
    /// Spells out every unit instead of only the largest: 123456789 gives 1 with coinScale[8], 2345
    /// with coinScale[4], 6 with coinScale[3], then 789. Zero gives "0".
    /// </summary>
    static string GetCoinNumStr(long num)
    {
        string coinstr = string.Empty;
        long tnum = num;
        if (tnum >= 100000000)
        {
            long ti = tnum / 100000000;
            coinstr += ti+ConstString.coinScale[8];
            tnum -= ti * 100000000;
        }
        if (tnum >= 10000)
        {
            long ti = tnum / 10000;
            coinstr += ti+ConstString.coinScale[4];
            tnum -= ti * 10000;
        }
        if (tnum >= 1000)
        {
            long ti = tnum / 1000;
            coinstr += ti + ConstString.coinScale[3];
            tnum -= ti * 1000;
        }
        if (tnum > 0)
        {
            coinstr += tnum.ToString();
        }
        if (num == 0)
        {
            coinstr = "0";
        }
        return coinstr;
    }
    public static void Clear()
    {
        Room.RoomList.Clear();
        // A new CurrRoomInfo sets roomIndex back to -1, so code that tests roomIndex > -1 sees no
        // current room.
        Room.currRoomInfo = new CurrRoomInfo();
    }
    public static string GetRoomTip(Player p, RoomType room)
    {
        string _tip = string.Empty;
           
        if (Room.checkCanEnterRoom(p, room))
        {
            _tip = room.roomDesc1;
        }
        else
        {
            _tip = room.roomDesc2;
        }
        return _tip;
    }
    public static RoomType GetCurrRoomType()
    {
        int _roomindex=currRoomInfo.roomIndex;
        for (int i = 0; i < RoomList.Count; i++)
        {
            if (RoomList[i].RoomIndex == _roomindex)
            {
                return RoomList[i];
            }
        }
        return null;
    }
    public static RoomType GetRoomTypeByRoomIndex(int roomindex)
    {
        for (int i = 0; i < RoomList.Count; i++)
        {
            if (RoomList[i].RoomIndex == roomindex)
            {
                return RoomList[i];
            }
        }
        return null;
    }
    /// <summary>
    /// Returns the position within RoomList, not the room itself, or -1 when the room is absent.
    /// </summary>
    public static int GetIndesByRoomIndex(int roomindex)
    {
        for (int i = 0; i < RoomList.Count; i++)
        {
            if (RoomList[i].RoomIndex == roomindex)
            {
                return i;
            }
        }
        return -1;
    }

    
}
public class RoomType
{
    public int RoomIndex;
    public int RoomId;
    public byte roomtype;
    public int CoinType;
    public string RoomName;
    public Int64 DiJin;
    public int CurrNum;
    public int RoomPower;
    public bool IsCreate;
    public byte IsFengDing;
    public byte RoomState;
    public int max_Dijing = 1;
    public int Limit_Level;
    public string roomDesc1 = string.Empty;
    public string roomDesc2 = string.Empty;
    public string roomDesc3 = string.Empty;
    public List<Limit_RoomCoin> LimitCoin = new List<Limit_RoomCoin>(); 
}
public class Limit_RoomCoin
{
    public byte type;
    public int limitMin;
    public int limitMax;
}
public class CurrRoomInfo
{
    public byte matchType;
    public int bsIndex;
    public int matchId;
    /// <summary>
    /// -1 means the player is in no room; GameMatchs and ApplyMatch test roomIndex &gt; -1 before
    /// using it.
    /// </summary>
    public int roomIndex = -1;
    public byte coinType;
    public int diJin;

    public byte IsInMatch ;
}
