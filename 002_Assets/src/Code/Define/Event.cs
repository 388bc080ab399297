/*
 * Declares delegate signatures for desk and player events, score and prize notices, chat, socket
 * closes, web loads, startup and update hooks, and sound settings, plus a parameterless function
 * type; no code here raises or subscribes to them.
 */
using UnityEngine;
//--------委托定义---------
public delegate void Event_NewPlayer_EnterDesk(Player p);
public delegate void Event_Player_ExitDesk(Player p);
public delegate void Event_Player_Change(Player p, int type);
public delegate void Event_PlayerChange(Player p, int type, long ovalue, long nvalue, string nick);
public delegate void Event_Score(bool boo);
public delegate void Event_Prize(int type, int num);
public delegate void Event_SHow();
public delegate void Event_Socket_Close(int type);
public delegate void Event_MoreChat(int type, int type2, int siteIndex, int frmId, int uid, string msg);
/// <summary>
/// Receives the finished UnityEngine WWW request along with an int result and an object payload.
/// </summary>
public delegate void Event_WWW_LoadFinish(int ret, object obj, WWW www);
public delegate void Event_OnStart();
public delegate void Event_OnUpdate();
public delegate void Event_SetSound(int type, bool On_Off, float value);

//----------函数原型定义----------------
public delegate void ExeFunction();
