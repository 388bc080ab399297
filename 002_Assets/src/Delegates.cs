/*
 * Declares the callback signatures the client uses for game-state changes, login, desk and chat
 * notices, connection results, message arrival and the decoded server messages. Each type here
 * fixes only the parameter list that a subscriber must accept and a raiser must supply.
 */
using System.Collections.Generic;

public delegate void Event_GameState(int state);

public delegate void Event_BeginLogin();

public delegate void Event_Login(int ret, Player p,string desc);
public delegate void Event_LoginGame(int ret, Player p);

public delegate void Event_Desk(int type,string desc); 


public delegate void Event_Chat(int type,int type2 ,int siteIndex,int frmId, string msg);

public delegate void Event_Function();
/// <summary>
/// Receives the finished UnityEngine.WWW request, the same request type that Regest waits on for
/// its form posts.
/// </summary>
public delegate void DownLoadCallBack(UnityEngine.WWW www);


public delegate void Event_ConnectResult(bool connected,int type);

public delegate void Event_InputConfig(List<InputInfo> inputInfo);
public delegate void Event_MessageArrivaled(MessageDate msg);
public delegate void Event_DecodeMsg_2_10(List<RoomType> room);
public delegate void Event_DecodeMsg_2_11(int ret, int opt, CurrRoomInfo roomInfo, string desc);
public delegate void Event_InputMoney();
public delegate void Event_GetUserInfo_Finish(int Result,string userid,string pwd,string nick,int sp);
/// <summary>
/// GameMatchInfo.OnUpdateChange raises its event of this type and passes the match instance itself,
/// so a handler can read every field of the updated match.
/// </summary>
public delegate void Event_MatchInfo(GameMatchInfo matchinfo);
public delegate void Event_DecodeMsg_2_20();
public delegate void Event_DecodeMsg_2_30(byte oper, byte state, long val);
public delegate void Event_DecodeMsg_2_2();
public delegate void Event_MatchState(int bs_type,int bs_index,int bs_state);
public delegate void Event_DecodeMsg_2_23(GameMatchInfo match,byte opt, string desc);
public delegate void Event_DecodeMsg_2_50(int type, List<MatchCoin> list);

public delegate void Event_Decode_1_10( byte type, int day, byte cointype, int val);
public delegate void Event_ChangeDeskColor(byte type, int index);

public delegate void Event_DecodeMsg_2_60(List<achieve> list);

public delegate void Event_DecodeMsg_2_31(int opt, int ret, long coin1, long coin2);
