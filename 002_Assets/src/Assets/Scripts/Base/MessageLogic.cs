/*
 * Runs the client's network session as one persistent component: it connects to a login server,
 * then to a game server whose addresses come back in the login reply, writes outgoing packets and
 * decodes incoming ones by command and subcommand. Incoming messages arrive through
 * MessageManage's event in OnDateArrivaled and pass through DecodeGameMsg's two-level switch to a
 * DecodeMsg_x_y method. That method updates shared static state (Desk.Players[0],
 * Room.currRoomInfo, GameMatchs, MyGameInfo) and raises a static event for UI code. Login moves
 * m_LoginState from 1 (login request sent) to 2 (login server accepted, socket closed), then
 * through Load_Level, LoginGame and SendMsg_2_1 to LogIned, which starts the timers and the first
 * data requests. Socket closes are recorded in a field and reported from Update; subclasses hook
 * in through OnStart and OnUpdate.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// Meant to exist once per app: Awake publishes the component as instance, and the static helpers
/// that start coroutines or use invoke timers go through that reference.
/// </summary>
public class MessageLogic : MonoBehaviour {
	/// <summary>
	/// Assigned in Awake. Start_SendReLogin, WWWLoadRes and Load_Level start coroutines on it, so
	/// these calls need the component to have woken first.
	/// </summary>
	public static MessageLogic instance ;
    /// <summary>
    /// Sequence number written into each keep-alive packet and incremented after the send. Being a
    /// ushort, it wraps from 65535 back to 0. Clear resets it.
    /// </summary>
    private ushort KeepLiveCount;
    /// <summary>
    /// 0 means nothing to report, 1 means a close before game login, 2 means a close while LogIned.
    /// OnSocket_Close only records the value; Update raises event_Socket_Close once with it and
    /// resets it to 0.
    /// </summary>
    private int socket_Close_Type = 0;
    /// <summary>
    /// Time.time of the last message handled by OnDateArrivaled. A value of 0 means none yet, and
    /// that disables the 25-second idle check in Timer_Onsecond.
    /// </summary>
    private float LastRevMsgTime = 0f;
    /// <summary>
    /// Game server port taken from the login reply (1_1) and used by Load_Level when it calls
    /// LoginGame.
    /// </summary>
    private int GamePort;
    /// <summary>
    /// Two game server addresses in int form, read from the 1_1 reply. Load_Level converts each one
    /// with GameZXMath.IP2String, and LoginGame tries them in array order.
    /// </summary>
    private int[] GameIP = new int[2];
    /// <summary>
    /// Shared session record. Login_server_sp fills userid/pwd/sp/nick, OnLogin adds
    /// nick/token/uid/sp after the login server accepts, and SendMsg_2_1, relogin and chongzhi read
    /// them back.
    /// </summary>
    public static MyInifo MyGameInfo = new MyInifo();
    public static string SpMyHeadURL = string.Empty;
    /// <summary>
    /// Byte values from the 1_1 reply; DecodeMsg_1_1 forces anything outside 1..100 back to 100.
    /// </summary>
    public static int inputMoneyRate = 100;
    public static int inputmoney5Rate = 100;
    public static int MinSaveMoney = 1000000;
    /// <summary>
    /// Values this class uses: 0 idle, 1 login request in flight, 2 login server accepted,
    /// LogInState.LogIned after game login, 100 failed. Login_server_sp only starts from 0 or 100,
    /// and SendMsg_2_1 only sends in state 2.
    /// </summary>
    public static int m_LoginState = 0;

    /// <summary>
    /// Every event here is static and is raised only after a null check. A static event keeps its
    /// handlers' targets referenced, so a destroyed subscriber has to remove its own handler.
    /// </summary>
    public static event Event_OnStart event_OnStart;
    public static event Event_OnUpdate event_OnUpdate;
    public static event Event_Function event_ClearGame;
    public static event Event_GetUserInfo_Finish event_GetUserInfo_Finish;
    public static event Event_Login event_Login;
    public static event Event_BeginLogin event_BeginLogin;
    public static event Event_LoginGame event_LoginGame;

    public static event Event_DecodeMsg_2_2 event_DecodeMsg_2_2;

    public static event Event_ConnectResult event_ConnectResult;
    public static event Event_Socket_Close event_Socket_Close;
    public static event Event_MessageArrivaled event_MessageArrivaled;

    public static event Event_Player_Change event_DeskPlayerChangeInfo;
    public static event Event_Desk event_Desk;
    public static event Event_Chat event_Chat;
    public static event Event_MoreChat event_MoreChat;
    public static event Event_InputMoney event_InputMoney;
    public static event Event_InputConfig event_InputConfig;



    public static event Event_Decode_1_10 event_Decode_1_10;
    public static event Event_DecodeMsg_2_30 event_DecodeMsg_2_30;
    public static event Event_DecodeMsg_2_10 event_DecodeMsg_2_10;
    public static event Event_DecodeMsg_2_11 event_DecodeMsg_2_11;
    public static event Event_DecodeMsg_2_20 event_DecodeMsg_2_20;
    public static event Event_DecodeMsg_2_31 event_DecodeMsg_2_31;
    public static event Event_DecodeMsg_2_23 event_DecodeMsg_2_23;

    

    public static event Event_DecodeMsg_2_50 event_DecodeMsg_2_50;
    public static event Event_DecodeMsg_2_60 event_DecodeMsg_2_60;

    public static event Event_MatchInfo event_AddMatinfo;
    public static event Event_Score event_Score;
    public static event Event_SetSound event_SetSound;
    public static event Event_ChangeDeskColor event_ChangeDeskColor;
    public static event Event_Prize event_Prize;
    public static event Event_GameState event_GameState;
    public static event Event_MatchState event_MatchState;
    /// <summary>
    /// Server time from command 100/1. Timer_Onsecond advances it by one each second, but only once
    /// it is above 0. Start and Clear set it back to 0.
    /// </summary>
    public static int Time_Server = 0;

    public static bool IsKick = false;
    /// <summary>
    /// Holds the opt of the most recent 3_1 leave reply (2, 7, 8 or 9) and is set back to 0 by a
    /// successful sit. Outside code reads it through G_SuanFenOverState.
    /// </summary>
    private static int SuanFenOverSend3_1 = 0;
    public static int G_SuanFenOverState 
    {
        get { return SuanFenOverSend3_1; }
    }

    public static bool IsInSuanFen = false;
    /// <summary>
    /// Makes sure scene 1 is loaded additively only once. Clear does not reset it, so a later login
    /// in the same run skips the scene load.
    /// </summary>
    private static bool IsLoadLevel = false;
    public static bool IsInGameing = false;
    /// <summary>
    /// Counts settlements for the per-game prize event. It resets when it reaches
    /// GameConfig.Cost_PlayGame, on a 2_50 reply with opt 2, and in Clear.
    /// </summary>
    private static int PlayGameNum = 0;

    /// <summary>
    /// Set from bits of the viewFlag byte in the 1_1 reply. Nothing in this class sets them back to
    /// false, so once set they stay set for the run.
    /// </summary>
    public static bool IsHidden_InputPanel = false;
    public static bool IsHidden_AwardPanel = false;



    void Awake()
    {
        // Assigned in Awake so that other components' Start methods can already call getInstance.
        instance = this;

        // Config and string tables are prepared here, before Start. Start and the code it reaches
        // read GameConfig.
        GameConfig.InitGameConfig();
        InitChineseString();
    }



    public static MessageLogic getInstance()
    {
        return instance;
    }

    void Start()
    {
        // Keeps this object alive across scene loads, so the connection, timers and event hookups
        // survive Load_Level and any other scene change.
        DontDestroyOnLoad(gameObject);

        // Hooked in Start and never removed by this class. The object lives for the whole run, so
        // the handlers stay valid.
        MessageManage.event_MessageArrivaled += OnDateArrivaled;
        MessageManage.event_Socket_Close += OnSocket_Close;

        Desk.event_Desk += OnDeskChange;
        Desk.event_DeskPlayerChangeInfo += OnDeskPlayerChangeInfo;
        // Desk players exist before event_OnStart fires, so start listeners can read Desk.Players.
        Desk.InitDeskPlayer();

        Time_Server = 0;
        Award.mon = this;

        if (event_OnStart != null)
        {
            event_OnStart();
        }

        // Only non-pad builds download the logo resource.
        if (!GameSDK.IsPad())
        {
            HallResHelper.DownLoadRes(GameConfig.LogoResPath, this, null);
        }

        // GetStartArg can start a login right away, from launch arguments, or ask the web page for
        // credentials. The subclass hook OnStart runs after that request has been issued.
        GetStartArg();
        OnStart();
    }

    /// <summary>
    /// Resets per-connection state and stops the one-second timer. The SendKeepLive repeat is not
    /// cancelled here; it cancels itself on its next tick once MessageManage reports no connection.
    /// </summary>
    void Clear()
    {
        SpMyHeadURL = string.Empty;

        m_LoginState = 0;
        Time_Server = 0;
        KeepLiveCount = 0;
        socket_Close_Type = 0;
        LastRevMsgTime = 0f;
        PlayGameNum = 0;

        for (int i = 0; i < GameIP.Length; i++)
        {
            GameIP[i] = 0;
        }
        GamePort = 0;

        CancelInvoke("Timer_Onsecond");
    }

    /// <summary>
    /// Full reset: this component's fields plus the shared static stores for player info,
    /// messaging, message boxes, matches, desk and rooms.
    /// </summary>
    void ClearGloble()
    {
        Clear();
        MyGameInfo.Clear();
        MessageManage.Clear();
        HallMsgBox.Clear();
        GameMatchs.Clear();
        Desk.Clear();
        Room.Clear();
    }

    /// <summary>
    /// Order matters. The socket closes first so no further messages refill the stores, then
    /// everything is cleared, then listeners are told and see the empty state.
    /// </summary>
    public void OnClearGameInfo()
    {
        CloseSocket();
        ClearGloble();

        if (event_ClearGame != null)
        {
            event_ClearGame();
        }
    }

    void Update()
    {
        // Incoming data is polled only while MessageManage reports a connection.
        if (MessageManage.IsConnected)
        {
            MessageManage.pre_Decode();
        }

        // Delivers a close recorded by OnSocket_Close from the frame loop, exactly once, then
        // clears the flag so the next frame does not repeat it.
        if (socket_Close_Type > 0)
        {
            if (event_Socket_Close != null)
            {
                event_Socket_Close(socket_Close_Type);
            }

            socket_Close_Type = 0;
        }

        if (event_OnUpdate != null)
        {
            event_OnUpdate();
        }

        //需要保留更新的话 使用父类的OnUpate方法或者在子类里面调用instance.OnUpdate()
        OnUpdate();

        // On pad builds, the Escape or Menu key opens an exit confirmation, and GameSDK.ExitApp is
        // passed as its confirm action.
        if (GameSDK.IsPad())
        {
            if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Menu))
            {
                HallMsgBox.ShowMsxBox(ConstString.Constring.strTipExitApp, GameSDK.ExitApp, null);
            }
        }
    }

    /// <summary>
    /// Override point for subclasses, called at the end of Start after the start arguments are
    /// handled. OnUpdate below is called every frame after event_OnUpdate.
    /// </summary>
    public virtual void OnStart ()
    {

	}
	
	public virtual void OnUpdate ()
    {
	}

    /// <summary>
    /// Runs every second after a successful game login; OnLoginGame starts it. Time_Server only
    /// moves once the server has sent a nonzero time.
    /// </summary>
    void Timer_Onsecond()
    {
        if (Time_Server > 0)
        {
            Time_Server++;
        }

        // Before any server time arrives, Time_Server is 0 and 0 % 50 is 0, so CheckUpdate runs on
        // every tick. After syncing, for example to 1000, the ticks go 1001 through 1050 and the
        // check runs at 1050, which is once every 50 seconds.
        if (Time_Server % 50 == 0)
        {
            GameMatchs.CheckUpdate();
        }

        if (MessageManage.IsConnected)
        {
            // Idle watchdog. Keep-alives go out every 15 seconds, so more than 25 seconds without
            // any incoming message closes the socket, and the close then goes through
            // OnSocket_Close.
            if (LastRevMsgTime > 0 && (Time.time - LastRevMsgTime) > 25)
            {
                CloseSocket();
            }
        }
    }

    /// <summary>
    /// Desk player changes are passed on only while connected, so updates made while the connection
    /// is down do not reach listeners.
    /// </summary>
    static void OnDeskPlayerChangeInfo(Player p, int type)
    {
        if (!MessageManage.IsConnected)
        {
            return;
        }

        if (event_DeskPlayerChangeInfo != null)
        {
            event_DeskPlayerChangeInfo(p, type);
        }
    }

    /// <summary>
    /// Same gate for desk events. Note that DecodeMsg_3_1 calls this directly as well as through
    /// Desk.event_Desk.
    /// </summary>
    void OnDeskChange(int type, string errDesc)
    {
        if (!MessageManage.IsConnected)
        {
            return;
        }

        if (event_Desk != null)
        {
            event_Desk(type, errDesc);
        }
    }

    /// <summary>
    /// Decoding runs before the timestamp and the generic event, so event_MessageArrivaled
    /// subscribers see state already updated by the specific handler. The timestamp is refreshed
    /// even for commands DecodeGameMsg ignores.
    /// </summary>
    void OnDateArrivaled(MessageDate msg)
    {
        DecodeGameMsg(msg);
        LastRevMsgTime = Time.time;

        //发消息
        if (event_MessageArrivaled != null)
        {
            event_MessageArrivaled(msg);
        }
    }

    void OnSocket_Close(int type)
    {
        // A close is reported as 2 only when m_LoginState is LogIned. A close while the state is
        // still 2, between the login reply and game login, is reported as 1.
        socket_Close_Type = 1;

        if (m_LoginState == LogInState.LogIned)
        {
            socket_Close_Type = 2;
        }
    }

    /// <summary>
    /// Handles the login server reply. Results 1 and 2 copy the player's identity into MyGameInfo,
    /// register token and uid with MessageManage and close the login socket. Result 3 either
    /// answers with 1_2 (when IsKick is set) or closes. Result 4 closes and retries the login one
    /// second later. Results 5, 6, 7 and 100 close. event_Login fires after the socket handling,
    /// and the game scene loads last.
    /// </summary>
    void OnLogin(int ret, Player p, string desc)
    {
        if (ret != 1 || ret == 2)
        {
            m_LoginState = 100;
        }

        if (ret == 1 || ret == 2)
        {
            m_LoginState = 2;
 			
			MyGameInfo.nick = p.Nick;
            MyGameInfo.token = p.Token;
            MyGameInfo.uid = p.Uid;
            MyGameInfo.IsLogin = true;
            MyGameInfo.sp = p.sp;


            // Credentials are stored locally through GameSDK only for uids above 10000.
            // GetUserInfoFrom_Local reads them back on a later start.
            if (MyGameInfo.uid > 10000)
            {
                GameSDK.SavePlayerInfo(GameConfig.GameId, MyGameInfo.userid, MyGameInfo.pwd, MyGameInfo.sp);
            }

            MessageManage.SetMessageToken(p.Token);
            MessageManage.SetMessageUid(p.Uid);

            // The login server connection is closed here. The game server connection is opened
            // later by LoginGame, after Load_Level.
            CloseSocket();
        }
        else if (ret == 3)
        {
            if (IsKick)
            {
                SendMsg_1_2();
            }
            else
            {
                CloseSocket();
            }
        }
        else if (ret == 4)
        {
            CloseSocket();
            Start_SendReLogin(1);
        }
        else if (ret == 5 || ret == 6)
        {
            CloseSocket();
        }
        else if (ret == 7)
        {
            CloseSocket();
        }
        else if (ret == 100)
        {
            CloseSocket();
        }

        if (event_Login != null)
        {
            event_Login(ret, p, desc);
        }

        // The scene load and the game server connect start only after event_Login listeners have
        // run.
        if (ret == 1 || ret == 2)
        {
           LoadGameScreen();
        }
    }

    /// <summary>
    /// Relays the outcome of credential lookup (Result 1 launch args, 2 local store, 0 none) to
    /// listeners.
    /// </summary>
    void OnGetUserInfo_Finish(  int Result, string userid, string pwd, string nick , int sp  )
    {
        if (event_GetUserInfo_Finish != null)
        {
            event_GetUserInfo_Finish(Result, userid, pwd, nick, sp);
        }
    }

    /// <summary>
    /// Handles the game server login reply. The event fires first, then the state is set. On
    /// success the first keep-alive goes out, the one-second timer is restarted (cancelling first
    /// so repeated logins do not stack timers), and the first data requests are sent.
    /// </summary>
    void OnLoginGame(int ret, Player logMyinfo)
    {
        if (event_LoginGame != null)
        {
            event_LoginGame(ret, logMyinfo);
        }

        if (ret != 1)
        {
            m_LoginState = 100;
        }

        if (ret == 1)
        {
            m_LoginState = LogInState.LogIned;
            logMyinfo.LoginState = 2;

            SendMsg_KeepLive();
            CancelInvoke("Timer_Onsecond");
            InvokeRepeating("Timer_Onsecond", 0.0f, 1.0f);
            
            
            SendMsg_2_33(1);				//月签信息请求
            SendMsg_2_32(1);				//手机号绑定信息请求
            SendMsg_2_10();						//房间信息请求
            // Sends one 2_20 request for every byte value from GameMatchType_2 through
            // GameMatchType_4 inclusive.
            for (byte i = (byte)GameMatchType.GameMatchType_2; i <= (byte)GameMatchType.GameMatchType_4; i++)
            {
                SendMsg_2_20(i);				//比赛信息请求
            }
            SendMsg_2_24();                        //玩家已经参加的比赛信息
            // KeepLive's repeat starts with no delay, so together with the call above two
            // keep-alives go out at login, carrying counters n and n+1.
            KeepLive();

            SendMsg_3_5(1);						//用户信息请求
            SendMsg_2_60(1, 0, 0);				//成就信息请求
            // The award XML is requested once per run, and not at all when the login reply hid the
            // award panel.
            if (!IsHidden_AwardPanel && !Award.IsLoadXml)
                StartCoroutine(Award.askAwardXml());
        }
    }

    /// <summary>
    /// These three static relays let other code raise score, desk colour and sound events without a
    /// reference to this component.
    /// </summary>
    public static void OnShowScore(bool boo)
    {
        if (event_Score !=null) {
            event_Score(boo);
        }
    }

    public static void OnChangeDeskColor(byte type,int index) {
        if (event_ChangeDeskColor != null) {
            event_ChangeDeskColor(type, index);
        }
    }

    public static void OnGameSoundSet(int type, bool On_Off, float value) {
        if (event_SetSound != null) {
            event_SetSound(type,On_Off,value);
        }
    }

    void LoadGameScreen()
    {
        // Runs as a coroutine on this component because the scene load is asynchronous.
        StartCoroutine(Load_Level());
    }

    private IEnumerator Load_Level() {
        // Scene 1 is loaded additively only when the build has more than one scene and it has not
        // been loaded before. Otherwise the coroutine just waits one frame, since yielding a plain
        // value resumes on the next frame.
        if (Application.levelCount > 1 && !IsLoadLevel)    //游戏场景只叠加载入一次
        {
            IsLoadLevel = true;
            AsyncOperation async = Application.LoadLevelAdditiveAsync(1);
            yield return async;
        }
        else {
            yield return 1;
        }

        // Runs after the load finishes, so the game scene exists before the game server connection
        // and its replies.
        string[] ipstring = new string[GameIP.Length];
        for (int i = 0; i < GameIP.Length; i++)
        {
            ipstring[i] = GameZXMath.IP2String(GameIP[i]);
        }
        instance.LoginGame(ipstring, GamePort);
    }

    void OnApplicationQuit()
    {
        // Closes the socket when the application quits.
        CloseSocket();

    }


    /// <summary>
    /// Marks the local player as in a game and raises game state 1. It always returns 0.
    /// </summary>
    public static int OnGameStart() {
        IsInSuanFen = false;
        IsInGameing = true;
        Desk.Players[0].State = (int)EPlayerState.Gameing;
       
        if (event_GameState !=null) {
            event_GameState(1);
        }
        return 0;
    }

    /// <summary>
    /// Called at settlement. It counts the game, raises the prize event when per-game prizes are
    /// configured, marks the player not ready, and asks for a desk refresh (3_3) and for
    /// achievements (2_60) before raising state 2.
    /// </summary>
    public static int OnGameSuanFen()
    {
        IsInSuanFen = true;
        PlayGameNum++;
        
        Desk.Players[0].IsReConnect = false;
        //玩家数量满足对局数量时 进行对局奖励玩家获取操作
        if (GameConfig.Cost_PlayGame > 0)
        {
            if (event_Prize != null)
            {
                event_Prize(2, PlayGameNum);
            }
        }
        //自身状态设为未准备
        Desk.Players[0].State = (int)EPlayerState.NoReady;
        SendMsg_3_3(Desk.Players[0].Uid);

        SendMsg_2_60(1, 0, 0);

        if (event_GameState != null)
        {
            event_GameState(2);
        }

        // With Cost_PlayGame 3, the prize events carry counts 1, 2 and 3, and the counter then
        // drops back to 0. With Cost_PlayGame 0, no prize event fires and the counter is never
        // reset here, because it is at least 1 after the increment.
        if (PlayGameNum == GameConfig.Cost_PlayGame)
        {
            PlayGameNum = 0;
        }
        
        return 0;
    }

    /// <summary>
    /// For rooms below MatchType3, it checks whether the player can still afford to play. If not,
    /// it leaves the desk (if seated) and the room and returns 1 without raising state 3. Otherwise
    /// it raises state 3 and returns 0.
    /// </summary>
    public static int OnGameOver() {
        IsInGameing = false;
        Desk.Players[0].IsReConnect = false;

        if (Room.currRoomInfo.matchType < (int)RoomMatchType.MatchType3)
        {
            RoomType currRoomType = Room.GetCurrRoomType();
            if (!Room.checkCanPlayGame(Desk.Players[0], currRoomType))
            {
                if (Desk.Deskid > 0)
                {
                    SendMsg_3_1(2, Desk.Deskid, 0);
                }

                SendMsg_2_11(2, currRoomType.RoomIndex, currRoomType.RoomId, 0, 0, 0);
                return 1;
            }
        }

        if (event_GameState != null)
        {
            event_GameState(3);
        }

        return 0;
    }

    /// <summary>
    /// Same end-of-game handling without the eligibility check or any leave requests, so the player
    /// stays at the desk.
    /// </summary>
    public static int OnGameOver_NoTick()
    {
        IsInGameing = false;
        Desk.Players[0].IsReConnect = false;
        
        if (event_GameState != null)
        {
            event_GameState(3);
        }
        return 0;
    }

    /// <summary>
    /// Clears the settlement and in-game flags without raising an event.
    /// </summary>
    public static void OnSuanFenOver()
    {
        Desk.Players[0].IsReConnect = false;
        IsInSuanFen = false;
        IsInGameing = false;
    }

    void OnAddMatinfo(GameMatchInfo match)
    {
        if (event_AddMatinfo != null)
        {
            event_AddMatinfo(match);
        }
    }
 
    /// <summary>
    /// Tries each address in order with the same port, and stops at the first connect that
    /// succeeds. Exceptions from one address are swallowed so the next one is still tried.
    /// connect_ret ends up as the result of the last attempt made. event_ConnectResult reports
    /// stage 2, and on success the game login 2_1 is sent.
    /// </summary>
    public void LoginGame(string[] ip, int sport)
    {
        bool connect_ret = false;
        for (int i = 0, ci = ip.Length; i < ci; i++)
        {
            MessageManage.SetNewConnect(ip[i], sport, 1);
			try{
				connect_ret = MessageManage.ConnectServer();
	            if (connect_ret)
	            {
	                break;
	            }
			}catch(Exception){
			
			}
        }

        if (event_ConnectResult != null)
        {
            event_ConnectResult(connect_ret, 2);
        }

        if (connect_ret)
        {
            SendMsg_2_1(MyGameInfo.token, MyGameInfo.uid, MyGameInfo.sp, GameConfig.GameId, MyGameInfo.userid, MyGameInfo.pwd);
        }
    }

    /// <summary>
    /// Both wrappers pass the password through unchanged, with an empty nick and
    /// GameConfig.GameCurrSP. SendMsg_1_1 treats a 32-character password as an already-hashed
    /// value, which is how the md5 variant gets its meaning.
    /// </summary>
    public static int Login_server(string id, string pw)
    {
        int sp = GameConfig.GameCurrSP;
        return Login_server_sp(id, pw, string.Empty, sp );
    }

    public static int Login_server_md5(string id, string pw)
    {
        int sp = GameConfig.GameCurrSP;
        return Login_server_sp(id, pw, string.Empty, sp);
    }

    /// <summary>
    /// Returns -2 when a login is already in progress or done, -1 when the login server connect
    /// fails (state becomes 100), and 0 once the 1_1 request is sent. Credentials go into
    /// MyGameInfo only after the connect succeeds, so a failed connect leaves the previous ones in
    /// place.
    /// </summary>
    public static int Login_server_sp(string id, string pw,string nick,int sp)
    {
        if (m_LoginState != 0 && m_LoginState != 100)
        {
            return -2;
        }

        if (event_BeginLogin != null)
        {
            event_BeginLogin();
        }

        m_LoginState = 1;

        bool ConnectServer_ret = connectLoginServer();

        //连接login服务结果
        if (event_ConnectResult != null)
        {
            event_ConnectResult(ConnectServer_ret, 1);
        }

        if (!ConnectServer_ret)
        {
            m_LoginState = 100;
            return -1;
        }

        MyGameInfo.userid = id;
        MyGameInfo.pwd = pw;
        MyGameInfo.sp = sp;
        MyGameInfo.nick = nick;

        m_LoginState = 1;
        SendMsg_1_1(id, pw, nick, sp, GameConfig.GameId, GameConfig.VersionId, (byte)Application.platform);
        return 0;
    }

    static bool connectLoginServer()
    {
        // Passes the primary and backup login addresses from GameConfig together with the fixed
        // value 4002.
        return MessageManage.connectLoginServer(GameConfig.LoginIP, GameConfig.LoginIPBak, 4002);
    }

    /// <summary>
    /// Returns 0 whatever SendMsg_2_11 returns.
    /// </summary>
    public static int applyEnterRoom(byte opt, int roomIndex, int roomID, byte ismatch)
    {
        SendMsg_2_11(opt, roomIndex, roomID, ismatch, 0, 0);
        return 0;
    }

    /// <summary>
    /// The credentials are captured as coroutine arguments at call time, not when the delay ends.
    /// The retry still goes through Login_server_sp's state check, so it only proceeds if
    /// m_LoginState is 0 or 100 by then.
    /// </summary>
    public static void Start_SendReLogin(float t)
    {
        instance.StartCoroutine(instance.DelaySendReLogin(MyGameInfo.userid, MyGameInfo.pwd, MyGameInfo.nick, MyGameInfo.sp, t));
    }

    IEnumerator DelaySendReLogin(string id, string pw, string nick, int sp, float delTime)
    {
        yield return new WaitForSeconds(delTime);

        Login_server_sp(id, pw, nick, sp);
    }

    /// <summary>
    /// Repeats every 15 seconds after KeepLive starts it, and cancels its own repeat once the
    /// connection is gone. A later game login starts it again.
    /// </summary>
    private void SendKeepLive()
    {
        if ( MessageManage.IsConnected)
        {
            SendMsg_KeepLive();
        }
        else
        {
            instance.CancelInvoke("SendKeepLive");
        }
    }

    void KeepLive()
    {
        // Cancelling before InvokeRepeating keeps one keep-alive schedule even when login succeeds
        // more than once.
        CancelInvoke("SendKeepLive");
        InvokeRepeating("SendKeepLive", 0.0f, 15.0f);
	}
    
    /// <summary>
    /// Prepares the string tables used by message boxes and tips. It runs from Awake.
    /// </summary>
    void InitChineseString()
    {
        ConstString.Init();
        GameTip.Init();
    }

    /// <summary>
    /// Picks a host prefix at random: Random.Range(0, 100) with int arguments returns 0 to 99, and
    /// that is taken modulo the host count. With three hosts, a roll of 57 gives index 0. An empty
    /// host array would make the modulo throw.
    /// </summary>
    public static void WWWLoadRes(string url, object savedate, Event_WWW_LoadFinish evt)
    {
        string[] host = GameConfig.URLSP_Head;
        int index = UnityEngine.Random.Range(0, 100) % host.Length;
        url = host[index] + url;
        instance.StartCoroutine(instance.Download(url, savedate, evt));
    }

    /// <summary>
    /// ret is always 0 here. The callback receives the WWW object whether or not the download
    /// failed, so callers must check the WWW result themselves.
    /// </summary>
    IEnumerator Download(string url, object savedate, Event_WWW_LoadFinish evt)
    {
        int ret = 0;
        WWW www = new WWW(url);
        yield return www;
        if (evt != null)
        {
            evt(ret, savedate, www);
        }
    }

    /// <summary>
    /// Shared close used by every path that drops the connection; the resulting close notification
    /// goes through OnSocket_Close.
    /// </summary>
    public static void CloseSocket()
    {
        MessageManage.CloseSocket();
    }

    /// <summary>
    /// In a web player, credentials are requested from the page by name, and the answer arrives
    /// asynchronously in WebLogin_Callback. Elsewhere, launch arguments win and trigger an
    /// immediate login (Result 1). Locally saved credentials (Result 2) only raise
    /// event_GetUserInfo_Finish and leave starting the login to listeners. With neither, nothing is
    /// raised.
    /// </summary>
    void GetStartArg()
    {
        bool ret = false;
        if (GameSDK.IsWebPlayer())
        {
			Application.ExternalCall( "Getuinfo", this.gameObject.name, "WebLogin_Callback" );
        }
        else
        {
            string userid = string.Empty;
            string pwd = string.Empty;
            string nick = string.Empty;
            int sp = 0;
            int gameid = GameConfig.GameId;

            int Result = 0;

            ret = GetUserInfo_FromExternal(ref userid, ref pwd, ref nick, ref sp, ref gameid );

            if (ret)
            {
                Result = 1;
            }
            else
            {
                if (!GameSDK.IsWebPlayer())
                {
                    ret = GetUserInfoFrom_Local(ref userid, ref pwd, ref nick, ref sp);

                    if (ret)
                    {
                        Result = 2;
                    }
                }
            }

            if (Result == 2)
            {
                OnGetUserInfo_Finish(Result, userid, pwd, nick, sp);
            }

            if (Result == 1)
            {
                Login_server_sp(userid, pwd, nick, sp);
            }
        }
    }

    /// <summary>
    /// The nick is always set to the user id; gameid is passed in but GameSDK.GetLauchArg does not
    /// receive it.
    /// </summary>
    bool GetUserInfo_FromExternal(ref string userid, ref string pwd, ref string nick, ref int sp, ref int gameid)
    {
        bool ret = false;
        ret = GameSDK.GetLauchArg(ref userid, ref pwd, ref sp);
        nick = userid;
        return ret;
    }

    /// <summary>
    /// Expects exactly five newline-separated fields: user id, nick, sp, game id and head image
    /// URL. Any other count leaves Result at 0, while int.Parse throws on non-numeric sp or game
    /// id. event_GetUserInfo_Finish fires in every case that gets past parsing, and the login
    /// starts only for Result 1.
    /// </summary>
    void WebLogin_Callback(string msg)
    {
        string userid = string.Empty;
        string pwd = string.Empty;
        string nick = string.Empty;
        int sp = 0;
        int gameid = GameConfig.GameId;

        int Result = 0;
        string[] arrString = msg.Split('\n');

        if (arrString.Length == 5)
        {
            userid = arrString[0];
            nick = arrString[1];
            sp = int.Parse(arrString[2]);
            gameid = int.Parse(arrString[3]);
            SpMyHeadURL = arrString[4];

            // When sp is 0, the second field is the password and the nick stays empty.
            if (sp == 0)
            {
                pwd = nick;
                nick = string.Empty;
            }
            else
            {
                // Otherwise the password is built from the user id, padded with '0' to at least 6
                // characters, then followed by sp. User id "abc" with sp 7 gives "abc000" then
                // "abc0007", and nick "Tom" becomes "7Tom".
                pwd = userid;
                int len = pwd.Length;
                for (int i = len; i < 6; i++)
                {
                    pwd += "0";
                }
                pwd += sp.ToString();

                nick = sp.ToString() + nick;
            }

            Result = 1;
        }

        OnGetUserInfo_Finish(Result, userid, pwd, nick, sp);

        if (Result == 1)
        {
            Login_server_sp(userid, pwd, nick, sp);
        }
    }

    /// <summary>
    /// Reads credentials saved by OnLogin through GameSDK.SavePlayerInfo for the same GameId.
    /// </summary>
    bool GetUserInfoFrom_Local(ref string userid, ref string pwd, ref string nick, ref int sp)
    {
        return GameSDK.GetPlayerInfo(GameConfig.GameId, ref userid, ref pwd, ref sp);
    }

    #region 报文解析

    /// <summary>
    /// First level selects the command group and second level the subcommand. Unknown pairs are
    /// ignored, and 0 is returned in every case.
    /// </summary>
    private int DecodeGameMsg(MessageDate Msg)
    {
        switch (Msg.MessageCmd)
        {
            case 1:					//登录相关 
                switch (Msg.MessageSCmd)
                {
                    case 1:
                        DecodeMsg_1_1(Msg);
                        break;
                    case 2:
                        DecodeMsg_1_2(Msg);
                        break;

                    default:
                        break;
                }
                break;
            case 2:					//游戏相关
                switch (Msg.MessageSCmd)
                {
                    case 1:
                        DecodeMsg_2_1(Msg);
                        break;

                    case 2:
                        DecodeMsg_2_2(Msg);
                        break;

                    case 10:
                        DecodeMsg_2_10(Msg);
                        break;

                    case 11:
                        DecodeMsg_2_11(Msg);
                        break;

                    case 20:
                        DecodeMsg_2_20(Msg);
                        break;
                    case 21:
                        DecodeMsg_2_21(Msg);
                        break;
                    case 22:
                        DecodeMsg_2_22(Msg);
                        break;
                    case 23:
                        DecodeMsg_2_23(Msg);
                        break;
                    case 24:
                        DecodeMsg_2_24(Msg);
                        break;
                    case 25:
                        DecodeMsg_2_25(Msg);
                        break;
                    case 26:
                        DecodeMsg_2_26(Msg);
                        break;

                    case 30:
                        DecodeMsg_2_30(Msg);
                        break;
                    case 31:
                        DecodeMsg_2_31(Msg);
                        break;
                    case 32:
                        DecodeMsg_2_32(Msg);
                        break;
                    case 33:
                        DecodeMsg_2_33(Msg);
                        break;
                    case 50:
                        DecodeMsg_2_50(Msg);
                        break;
                    case 60:
                        DecodeMsg_2_60(Msg);
                        break;
                    case 99:
                        DecodeMsg_2_99(Msg);
                        break;

                    default:
                        break;
                }
                break;
            case 3:					//桌子相关
                switch (Msg.MessageSCmd)
                {
                    case 1:
                        DecodeMsg_3_1(Msg);
                        break;

                    case 3:
                        DecodeMsg_3_3(Msg);
                        break;
                    case 5:
                        DecodeMsg_3_5(Msg);
                        break;
                    case 6:
                        DecodeMsg_3_6(Msg);
                        break;

                    case 10:
                        DecodeMsg_3_10(Msg);
                        break;
                    default:
                        break;
                }
                break;
            case 4:
                switch (Msg.MessageSCmd)
                {
                    case 1:
                        DecodeMsg_4_1(Msg);
                        break;
                    default:
                        break;
                }
                break;
            case 100:
                switch (Msg.MessageSCmd)
                {
                    case 1:
                        // The first Int32 of 100/1 is skipped; the second becomes the server time
                        // that Timer_Onsecond then advances.
                        Msg.ReadInt32();
                        Time_Server = Msg.ReadInt32();
                        break;

                    default:
                        break;
                }
                break;

            default:
                break;
        }

        return 0;
    }

    #endregion
  
    /// <summary>
    /// Thin wrappers so the static send builders go through MessageManage in one place.
    /// </summary>
    private static int SendMessage(MessageDate msg)
    {
        return MessageManage.SendMessage(msg);
    }

    private static void InitMessageHead(MessageDate Msg, ushort cmd, ushort scmd)
    {
        MessageManage.InitMessageHead(Msg, cmd, scmd);
    }

    #region 公用方法 报文解析

    /// <summary>
    /// Reads one fixed-layout player record from a raw buffer with BitConverter, in the platform's
    /// byte order. It returns the number of bytes consumed, which is always 122:
    /// 1+4+4+4+32+4+1+4+4+4+8+8+8+8+4+4+8+4+1 fields plus 7 padding bytes. DecodeMsg_3_3 uses that
    /// return to step to the next record.
    /// </summary>
    public static int Bytes2PlayerInfo(byte[] data, int startIndex, Player player)
    {
        int index = startIndex;

        //Byte
        player.Siteid = data[index];
        ++index;

        //int
        int Rank = BitConverter.ToInt32(data, index);
        index += 4;

        //int
        player.State = BitConverter.ToInt32(data, index);
        index += 4;

        //int
        player.m_Uid = BitConverter.ToInt32(data, index);
        index += 4;

        //unit 32 string
        player.Nick = Encoding.UTF8.GetString(data, index, 32);
        index += 32;

        //int
        player.TouX = BitConverter.ToInt32(data, index);
        index += 4;

        //Byte
        player.Usex = data[index];
        ++index;
        
        //Int32
        player.Title = BitConverter.ToInt32(data, index);
        index += 4;

        //Int32
        player.chatLevel = BitConverter.ToInt32(data, index);
        index += 4;

        //Int32
        player.playerType = BitConverter.ToInt32(data, index);
        index += 4;
        
        //in64
        player.m_Coin0 = BitConverter.ToInt64(data, index);
        index += 8;

        //in64
        player.m_Coin5 = BitConverter.ToInt64(data, index);
        index += 8;

        //in64
        player.m_Coin3 = BitConverter.ToInt64(data, index);
        index += 8;

        //in64
        player.m_Coin6 = BitConverter.ToInt64(data, index);
        index += 8;


        //int
        player.GameWinNum = BitConverter.ToInt32(data, index);
        index += 4;

        //int
        player.GameLoseNum = BitConverter.ToInt32(data, index);
        index += 4;

        //in64
        player.m_Coin7 = BitConverter.ToInt64(data, index);
        index += 8;

        player.Ip = BitConverter.ToInt32(data, index);
        index += 4;

        player.PlatformType = data[index];
        ++index;
        // The 7 bytes after PlatformType are skipped so the record length stays 122.
        index += 7;

        return (index - startIndex);
    }

    #endregion

    #region 发消息

    /// <summary>
    /// Short form that fills nick, game id, version and platform from config.
    /// </summary>
    public static int SendMsg_1_1(string uname, string pwd,int sp)
    {
        return SendMsg_1_1(uname, pwd, string.Empty, sp, GameConfig.GameId, GameConfig.VersionId, (byte)Application.platform);
    }

    /// <summary>
    /// Builds the login request by hand at fixed offsets: name 32 bytes, password hash 32, sp 2,
    /// nick 32, platform 1, GameId 4, VersionId 4, four flag bytes 1,0,0,0, then a zero Int32, for
    /// 115 bytes in total. It returns -1 for a name over 32 UTF-8 bytes and -2 for a password over
    /// 32 characters, both before anything is written.
    /// </summary>
    public static int SendMsg_1_1(string uname, string pwd,string nick,int sp,int GameId, int VersionId, byte platform)
    {
        MessageDate Msg = new MessageDate();

        int index = 0;

        if (UTF8Encoding.UTF8.GetByteCount(uname) > 32)
        {
            return -1;
        }

        if (pwd.Length > 32)
        {
            return -2;
        }

        InitMessageHead(Msg, 1, 1);

        // Lowercased the same way as in SendMsg_2_1, so both servers receive the same form of the
        // name.
        uname = uname.ToLower();
        byte[] uname_byte = UTF8Encoding.UTF8.GetBytes(uname);
        Array.Copy(uname_byte, 0, Msg.MessageValue, index, uname_byte.Length);
        index += 32;

        string pwdMd5 = string.Empty;
        // A 32-character password is sent as it is, treated as an existing hash. Anything shorter
        // is hashed with MessageDate.JalrevexPwdMd5 first.
        if (pwd.Length == 32) {
            pwdMd5 = pwd;
        } else {
            pwdMd5 = MessageDate.JalrevexPwdMd5(pwd);
        }

        byte[] pwd_byte = UTF8Encoding.UTF8.GetBytes(pwdMd5);
        Array.Copy(pwd_byte,0,Msg.MessageValue,index,pwd_byte.Length);
        index += 32;

        // sp is narrowed to Int16, so values above 32767 wrap.
        GameZXMath.Short16ToBytes((Int16)sp, Msg.MessageValue, index);
        index += 2;

        byte[] nick_byte = UTF8Encoding.UTF8.GetBytes(nick);
        int nick_Len = nick_byte.Length;
        // At most 31 nick bytes are copied into the 32-byte field.
        if (nick_Len > 31) {
            nick_Len = 31;
        }
        Array.Copy(nick_byte, 0, Msg.MessageValue, index, nick_Len);
        index += 32;
        Msg.MessageValue[index] = platform;
        ++index;

        GameZXMath.Int32ToBytes(GameId, Msg.MessageValue, index);
        index += 4;

        GameZXMath.Int32ToBytes(VersionId, Msg.MessageValue, index);
        index += 4;

        Msg.MessageValue[index] = 1;
        ++index;

        Msg.MessageValue[index] = 0;
        ++index;

        Msg.MessageValue[index] = 0;
        ++index;

        Msg.MessageValue[index] = 0;
        ++index;

        GameZXMath.Int32ToBytes(0, Msg.MessageValue, index);
        index += 4;

        // MessageSize is the payload length built above, 115.
        Msg.MessageSize = (ushort)index;

        SendMessage(Msg);
        return 0;
    }

    /// <summary>
    /// One-byte reply (value 1) sent from OnLogin when the login result is 3 and IsKick is set.
    /// </summary>
    public static int SendMsg_1_2()
    {   
        MessageDate Msg = new MessageDate();
        int index = 0;
        InitMessageHead(Msg, 1, 2);
        Msg.MessageValue[index] = 1;
        ++index;
        Msg.MessageSize = (ushort)index;
        SendMessage(Msg);
        return 0;
    }
    
    /// <summary>
    /// Game server login. It returns -1 or -2 on the same length limits as SendMsg_1_1, and -3
    /// unless m_LoginState is 2, meaning the login server accepted. Payload: sp 4, gameid 4, name
    /// 32, password hash 32, relogin flag 4 (always 0), platform 1, for 77 bytes.
    /// </summary>
    public static int SendMsg_2_1(int token, int uid, int sp, int gameid, string uname, string pwd)
    {
        MessageDate Msg = new MessageDate();

        string pwdMd5 = string.Empty;

        int index = 0;

        int isRelogin = 0;
        if (UTF8Encoding.UTF8.GetByteCount(uname) > 32)
        {
            return -1;
        }

        if (pwd.Length > 32)
        {
            return -2;
        }

        if (m_LoginState != 2)
        {
            return -3;
        }

        InitMessageHead(Msg, 2, 1);

        GameZXMath.Int32ToBytes(sp, Msg.MessageValue, index);
        index += 4;
        GameZXMath.Int32ToBytes(gameid, Msg.MessageValue, index);
        index += 4;
        uname = uname.ToLower();
        byte[] uname_byte = UTF8Encoding.UTF8.GetBytes(uname);
        Array.Copy(uname_byte, 0, Msg.MessageValue, index, uname_byte.Length);
        // Writes a terminator after the name. For a 32-byte name this lands on the first password
        // byte, which the password copy below then overwrites.
        Msg.MessageValue[index + uname_byte.Length] = 0;
        index += 32;

        if (pwd.Length == 32) {
            pwdMd5 = pwd;
        } else {
            pwdMd5 = MessageDate.JalrevexPwdMd5(pwd);
        }
        byte[] pwd_byte = UTF8Encoding.UTF8.GetBytes(pwdMd5);
        Array.Copy(pwd_byte,0,Msg.MessageValue,index,pwd_byte.Length);
        index += 32;

        GameZXMath.Int32ToBytes(isRelogin, Msg.MessageValue, index);
        index += 4;

        Msg.MessageValue[index] = (byte)Application.platform;
        ++index;

        Msg.MessageSize = (ushort)index;
        SendMessage(Msg);
        return 0;
    }

    public static int SendMsg_2_3(byte opt, int val)
    {
        MessageDate Msg = new MessageDate();
        InitMessageHead(Msg, 2, 3);
        Msg.WriteDate(opt);
        Msg.WriteDate(val);
        SendMessage(Msg);
        return 0;
    }

    /// <summary>
    /// Asks for the room list; the reply is handled by DecodeMsg_2_10.
    /// </summary>
    public static int SendMsg_2_10()
    {
        MessageDate Msg = new MessageDate();
        InitMessageHead(Msg, 2, 10);
        Msg.MessageValue[0] = 1;
        Msg.MessageSize = 1;
        SendMessage(Msg);
        return 0;
    }

    public static int SendMsg_2_11(byte opt, int roomIndex, int roomId, byte isMatch, byte matchtype, int bsIndex)
    {
       return SendMsg_2_11(opt, roomIndex, roomId, isMatch, matchtype, bsIndex, 0, 0);
    }

    /// <summary>
    /// Before entering a room (opt 1), it leaves the current desk (3_1 opt 2) and the current room
    /// (2_11 opt 2) when there is one. roomIndex -1 is the "no room" value set by DecodeMsg_2_11.
    /// The nested leave call uses opt 2, so it does not recurse further. Unlike most builders, this
    /// returns SendMessage's result.
    /// </summary>
    public static int SendMsg_2_11(byte opt, int roomIndex, int roomId, byte isMatch, byte matchtype, int bsIndex, byte createflag, int pwd)
    {
        if (opt == 1)
        {
            if (Desk.IsInDesk())
            {
                SendMsg_3_1(2, Desk.Deskid, 0);
            }

            if (Room.currRoomInfo.roomIndex != -1)
            {
                SendMsg_2_11(2, Room.currRoomInfo.roomIndex, 0, 0, 0, 0);
            }
        }

        MessageDate Msg = new MessageDate();
        InitMessageHead(Msg, 2, 11);
        Msg.WriteDate(opt);
        Msg.WriteDate(roomIndex);
        Msg.WriteDate(roomId);
        Msg.WriteDate(isMatch);
        Msg.WriteDate(matchtype);

        Msg.WriteDate(bsIndex);
        Msg.WriteDate(createflag);
        Msg.WriteDate(pwd);

        return SendMessage(Msg);
    }

    public static int SendMsg_2_12(int roomIndex)
    {
        MessageDate Msg = new MessageDate();
        InitMessageHead(Msg, 2, 12);
        Msg.WriteDate(roomIndex);
        SendMessage(Msg);

        return 0;
    }

    /// <summary>
    /// One request per match type; OnLoginGame sends types 2 to 4.
    /// </summary>
    public static int SendMsg_2_20(byte type)
    {
        MessageDate Msg = new MessageDate();
        InitMessageHead(Msg, 2, 20);
        Msg.WriteDate(type);
        return SendMessage(Msg);
    }

    /// <summary>
    /// Requests one match's details. DecodeMsg_2_20 sends this for newly seen matches, and
    /// DecodeMsg_2_26 sends it when a registered match reaches state 3.
    /// </summary>
    public static int SendMsg_2_21(byte matchType, int bsIndex, int Matchid)
    {
        MessageDate Msg = new MessageDate();
        InitMessageHead(Msg, 2, 21);
        Msg.WriteDate(matchType);
        Msg.WriteDate(bsIndex);
        Msg.WriteDate(Matchid);
        return SendMessage(Msg);
    }

    public static int SendMsg_2_22(byte matchType, int bsIndex)
    {
        MessageDate Msg = new MessageDate();
        InitMessageHead(Msg, 2, 22);
        Msg.WriteDate(matchType);
        Msg.WriteDate(bsIndex);
        return SendMessage(Msg);
    }

    /// <summary>
    /// Match registration. DecodeMsg_2_11 sends opt 1 when the player enters a type 2 match room
    /// without being registered.
    /// </summary>
    public static int SendMsg_2_23(byte opt, byte matchType, int bsIndex, int Matchid)
    {
        MessageDate Msg = new MessageDate();
        InitMessageHead(Msg, 2, 23);
        Msg.WriteDate(opt);
        Msg.WriteDate(matchType);
        Msg.WriteDate(bsIndex);
        Msg.WriteDate(Matchid);
        return SendMessage(Msg);
    }

    /// <summary>
    /// Asks which matches the player has already joined; the reply is handled by DecodeMsg_2_24.
    /// </summary>
    public static int SendMsg_2_24()
    {
        MessageDate Msg = new MessageDate();
        InitMessageHead(Msg, 2, 24);
        Msg.WriteDate((byte)1);
        return SendMessage(Msg);
    }

    public static int SendMsg_2_25(byte opt, int roomIndex, byte matchType, int bsIndex, int matchID)
    {
        MessageDate Msg = new MessageDate();
        InitMessageHead(Msg, 2, 25);
        Msg.WriteDate(opt);
        Msg.WriteDate(roomIndex);

        Msg.WriteDate(matchType);
        Msg.WriteDate(bsIndex);
        Msg.WriteDate(matchID);

        return SendMessage(Msg);
    }

    public static int SendMsg_2_30()
    {
        MessageDate Msg = new MessageDate();
        InitMessageHead(Msg, 2, 30);
        Msg.WriteDate((byte)1);
        Msg.WriteDate((Int64)0);
        return SendMessage(Msg);
    }

    /// <summary>
    /// Both hashes go into fixed 32-byte fields through WriteDate's length argument.
    /// </summary>
    public static int SendMsg_2_31(byte opt, string pwd_md5,string new_pwd_md5, Int64 val)
    {
        MessageDate Msg = new MessageDate();
        InitMessageHead(Msg, 2, 31);
        Msg.WriteDate(opt);
        Msg.WriteDate(pwd_md5, 32);
        Msg.WriteDate(new_pwd_md5, 32);
        Msg.WriteDate(val);
        return SendMessage(Msg);
    }

    public static int SendMsg_2_32(byte opt)
    {
        MessageDate Msg = new MessageDate();
        InitMessageHead(Msg, 2, 32);
        Msg.WriteDate(opt);
        return SendMessage(Msg);
    }

    public static int SendMsg_2_33(byte opt)
    {
        MessageDate Msg = new MessageDate();
        InitMessageHead(Msg, 2, 33);
        Msg.WriteDate(opt);
        return SendMessage(Msg);
    }

    public static int SendMsg_2_50(byte opt)
    {
        MessageDate msg = new MessageDate();
        InitMessageHead(msg, 2, 50);
        msg.WriteDate(opt);
        return SendMessage(msg);
    }

    /// <summary>
    /// Called with opt 1 and zero uid and siteid wherever this class refreshes the local player's
    /// achievements.
    /// </summary>
    public static int SendMsg_2_60(byte opt, int uid, byte siteid)
    {
        MessageDate msg = new MessageDate();
        InitMessageHead(msg, 2, 60);
        msg.WriteDate(opt);
        msg.WriteDate(uid);
        msg.WriteDate(siteid);
        return SendMessage(msg);
    }

    /// <summary>
    /// User info request. Many replies (2_26, 2_30, 2_50) follow up with this to refresh coin
    /// totals.
    /// </summary>
    public static int SendMsg_3_5(int type)
    {
        MessageDate Msg = new MessageDate();
        InitMessageHead(Msg, 3, 5);
        Msg.WriteDate(type);
        SendMessage(Msg);
        return 0;
    }

    public static int SendMsg_3_1(byte opt, int deskid, int pwd)
    {
        return SendMsg_3_1(opt, deskid, pwd, 0);
    }

    /// <summary>
    /// Sit requests (opt 1, 3 or 4) are checked first against the current room's entry limits. If
    /// the player no longer qualifies, it leaves the desk and room instead and returns 0 without
    /// sending the sit request. Payload: opt 1, desk id 4, password 4, dijin 1, for 10 bytes.
    /// </summary>
    public static int SendMsg_3_1(byte opt, int deskid, int pwd,byte dijin)
    {
        RoomType currRoomType = Room.GetCurrRoomType();

        if (currRoomType != null) {
            if (opt == 1 || opt == 3 || opt == 4) {
                if (!Room.checkCanEnterRoom(Desk.Players[0], currRoomType)) {
                    if (Desk.IsInDesk()) {
                        // Uses opt 2, which skips the eligibility check, so this nested call does
                        // not loop.
                        SendMsg_3_1(2, Desk.Deskid, 0);
                    }

                    SendMsg_2_11(2,currRoomType.RoomIndex,0,0,0,0);
                    return 0;
                }
            }
        }


        MessageDate Msg = new MessageDate();

        int index = 0;
        InitMessageHead(Msg, 3, 1);
        Msg.MessageValue[index] = opt;
        ++index;
        GameZXMath.Int32ToBytes(deskid, Msg.MessageValue, index);
        index += 4;
        GameZXMath.Int32ToBytes(pwd, Msg.MessageValue, index);
        index += 4;
        Msg.MessageValue[index] = dijin;
        ++index;
        Msg.MessageSize = (ushort)index;
        SendMessage(Msg);
        return 0;
    }

    /// <summary>
    /// Asks for the full desk state for a uid; the reply is parsed by DecodeMsg_3_3.
    /// </summary>
    public static int SendMsg_3_3(int uid)
    {
        MessageDate Msg = new MessageDate();
        int index = 0;
        InitMessageHead(Msg, 3, 3);
        GameZXMath.Int32ToBytes(uid, Msg.MessageValue, index);
        index += 4;
        Msg.MessageSize = (ushort)index;
        SendMessage(Msg);
        return 0;
    }

    public static int SendMsg_3_10(byte type1, byte bype2, byte range, string str)
    {
        return SendMsg_3_10(type1,bype2,range,0,str);
    }

    /// <summary>
    /// Chat payload: three type bytes, then frmID in the low byte only of a 4-byte slot (values
    /// above 255 are truncated), three zeroed 4-byte slots, the text length plus one as a ushort in
    /// a 4-byte slot, the sender's site id, then the UTF-8 text. For "hi": strLen is 2, the length
    /// field holds 3, and MessageSize is 3+16+4+1+2 = 26.
    /// </summary>
    public static int SendMsg_3_10(byte type1, byte bype2, byte range, int frmID ,string str)
    {
        MessageDate Msg = new MessageDate();
        int index = 0;
        InitMessageHead(Msg, 3, 10);
        Msg.MessageValue[index] = type1;
        ++index;
        Msg.MessageValue[index] = bype2;
        ++index;
        Msg.MessageValue[index] = range;
        ++index;
        Msg.MessageValue[index] = (byte)frmID;
        index += 4;
        Msg.MessageValue[index] = 0;
        index += 4;
        Msg.MessageValue[index] = 0;
        index += 4;
        Msg.MessageValue[index] = 0;
        index += 4;
        ushort strLen = (ushort)System.Text.Encoding.UTF8.GetByteCount(str);
        GameZXMath.Ushort16ToBytes((ushort)(strLen + 1), Msg.MessageValue, index);
        index += 4;
        Msg.MessageValue[index] = Desk.Players[0].Siteid;
        ++index;
        byte[] Utf8Str = System.Text.Encoding.UTF8.GetBytes(str);
        Array.Copy(Utf8Str, 0, Msg.MessageValue, index, Utf8Str.Length);
        Msg.MessageValue[index + Utf8Str.Length] = 0;
        index += Utf8Str.Length;
        Msg.MessageSize = (ushort)index;
        SendMessage(Msg);
        return 0;
    }
    
    public static int SendMsg_4_1(byte opt)
    {
        MessageDate Msg = new MessageDate();
        InitMessageHead(Msg, 4, 1);
        Msg.WriteDate(opt);
        return SendMessage(Msg);
    }

    /// <summary>
    /// Keep-alive payload is the ushort counter in a 4-byte slot. The counter is incremented after
    /// sending, so the first packet after Clear carries 0.
    /// </summary>
    private int SendMsg_KeepLive()
    {
        MessageDate Msg = new MessageDate();
        int index = 0;
        InitMessageHead(Msg, 100, 1);
        GameZXMath.Ushort16ToBytes(KeepLiveCount, Msg.MessageValue, index);
        index += 4;
        Msg.MessageSize = (ushort)index;
        SendMessage(Msg);
        KeepLiveCount++;
        return 0;
    }

    #endregion
    
	
    #region 收消

	/// <summary>
	/// Uids above 100000 count as regular accounts. 100000 itself returns true, 100001 returns
	/// false.
	/// </summary>
	public static bool IsTryPlayer()
	{
		if (Desk.Players[0].Uid > 100000)
		{
            return false;
		}
        return true;
    }

    /// <summary>
    /// Login server reply. The first byte is the result. For results 1 and 2, every field is read
    /// in wire order, including ones discarded into locals, because each read advances the message
    /// cursor. Results 7 and 100 carry a description string. OnLogin runs for every result.
    /// </summary>
    private int DecodeMsg_1_1(MessageDate Msg)
    {
        Player player = Desk.Players[0];
        int index = 0;
        string autoLoginString = string.Empty;
        byte ret = Msg.ReadByte();
        index++;
        if (ret == 1 || ret == 2)
        {
            player.Gameid = Msg.ReadInt32();
            player.Token = Msg.ReadInt32();

            player.Nick = Msg.ReadUTf8String(32);

            player.m_Uid = Msg.ReadInt32();

            player.m_Coin0 = Msg.ReadInt64();
            player.m_Coin1 = Msg.ReadInt64();
            player.m_Coin2 = Msg.ReadInt64();
            player.m_Coin3 = Msg.ReadInt64();
            player.m_Coin4 = Msg.ReadInt64();
            player.m_Coin5 = Msg.ReadInt64();
            player.m_Coin6 = Msg.ReadInt64();

            player.TouX = Msg.ReadInt32();

            player.Usex = Msg.ReadByte();

            player.Title = Msg.ReadInt32();

            player.chatLevel = Msg.ReadInt32();
            player.playerType = Msg.ReadInt32();


            player.WinNun = Msg.ReadInt64();
            player.LoseNum = Msg.ReadInt64();

            int winGmaeNum = Msg.ReadInt32();
            int loseGameNum = Msg.ReadInt32();
            player.DiBao = Msg.ReadInt64();

            int needInviteNum = Msg.ReadInt32();

            // Game server addresses and port that Load_Level later hands to LoginGame.
            GameIP[0] = Msg.ReadInt32();
            GameIP[1] = Msg.ReadInt32();
            GamePort = Msg.ReadInt32();
            
            int record = Msg.ReadInt32();
            
            //充值比例 即补单比例
            inputMoneyRate = Msg.ReadByte();
            inputmoney5Rate = Msg.ReadByte();
            
            if (inputMoneyRate <= 0 || inputMoneyRate > 100)
            {
                inputMoneyRate = 100;
            }

            if (inputmoney5Rate <= 0 || inputmoney5Rate > 100)
            {
                inputmoney5Rate = 100;
            }

            byte viewFlag = Msg.ReadByte();
            // Bit 0 hides the input panel and bit 1 hides the award panel, so a value of 3 hides
            // both.
            if ((viewFlag & 1) > 0) {
                IsHidden_InputPanel = true;
            }
            if ((viewFlag & 2) > 0) {
                IsHidden_AwardPanel = true;
            }

            GameConfig.Cost_PlayGame = Msg.ReadByte();

            //剩余字段数量
            for (int i = 0; i < 14; i++)
            {
                Msg.ReadByte();
            }

            byte record1 = Msg.ReadByte();
            // The 9-byte recharge record (Int32, byte, Int32) is present only when this flag byte
            // is 1, and event_Decode_1_10 fires only then.
            if (record1 == 1)
            {
                int result = Msg.ReadInt32();
                byte cli_py = Msg.ReadByte();
                int pay_money = Msg.ReadInt32();

                if (event_Decode_1_10 != null)
                {
                    event_Decode_1_10(record1, result, cli_py, pay_money);
                }

            }

            player.sp = Msg.ReadByte();
            MinSaveMoney = Msg.ReadInt32();
            // The entry count is one byte. Each input entry is 13 bytes: Int16 money, level byte,
            // give type byte, Int32 give value, Int32 coin, desc index byte.
            int num = Msg.ReadByte();
            List<InputInfo> listInput = new List<InputInfo>();
            for(int i =0;i < num;i++) {
                InputInfo input_info = new InputInfo();
                input_info.money = Msg.ReadInt16();
                input_info.level = Msg.ReadByte();
                input_info.givetype = Msg.ReadByte();
                input_info.givevalue = Msg.ReadInt32();
                input_info.coin = Msg.ReadInt32();
                input_info.descindex = Msg.ReadByte();;
                listInput.Add(input_info);
            }

            if (event_InputConfig != null) {
                event_InputConfig(listInput);
            }


            #region 制作token

            // Bytes 0, 1 and 3 of the 4-byte form produced by Int32ToBytes are inverted and byte 2
            // is kept; for example, a byte 0x12 becomes 0xED. The result, read back with
            // BitConverter, is the token used from here on, including what OnLogin copies into
            // MyGameInfo.
            byte[] temp_value = new byte[4];
            GameZXMath.Int32ToBytes(player.Token, temp_value);

            //命令解析的bug 需要取反
            temp_value[0] = (byte)(~temp_value[0]);
            temp_value[1] = (byte)(~temp_value[1]);
            temp_value[3] = (byte)(~temp_value[3]);

            player.Token = BitConverter.ToInt32(temp_value, 0);


            #endregion

            MessageManage.SetMessageToken(player.Token);
            MessageManage.SetMessageUid(player.Uid);
        }
        else if (ret == 7 || ret == 100)
        {
            autoLoginString = Msg.ReadString(Encoding.UTF8);
        }
        OnLogin(ret, player, autoLoginString);
        return ret;
    }

    /// <summary>
    /// The byte at payload offset 2 is used as the relogin delay in seconds, so a value of 5 closes
    /// the socket and logs in again 5 seconds later with the stored credentials.
    /// </summary>
    private int DecodeMsg_1_2(MessageDate Msg)
    {
        int index = 0;
        index = 0 + 2;

        int time = Msg.MessageValue[index];
        CloseSocket();
        Start_SendReLogin(time);
        return 0;
    }

    /// <summary>
    /// Game server login reply. Only result 1 carries the profile, and OnLoginGame runs for every
    /// result so failures also set state 100.
    /// </summary>
    private int DecodeMsg_2_1(MessageDate Msg)
    {
        int index = 0;
        
        Player player = Desk.Players[0];

        byte ret = Msg.ReadByte();

        index++;

        if (ret == 1)
        {
            player.Token = Msg.ReadInt32();

            player.Nick = Msg.ReadUTf8String(32);

            player.m_Uid = Msg.ReadInt32();

            player.TouX = Msg.ReadInt32();

            player.Usex = Msg.ReadByte();

            player.m_Coin0 = Msg.ReadInt64();
            player.m_Coin1 = Msg.ReadInt64();
            player.m_Coin2 = Msg.ReadInt64();
            player.m_Coin3 = Msg.ReadInt64();
            player.m_Coin4 = Msg.ReadInt64();
            player.m_Coin5 = Msg.ReadInt64();
            player.m_Coin6 = Msg.ReadInt64();

            player.WinNun = Msg.ReadInt64();
            player.LoseNum = Msg.ReadInt64();

            Int64 m_Abilityvalue = Msg.ReadInt64();
            Int64 cost_coin = Msg.ReadInt64();

            player.GameWinNum = Msg.ReadInt32();
            player.GameLoseNum = Msg.ReadInt32();

            int reserved = Msg.ReadInt32();

            player.chatLevel = Msg.ReadInt32();
            player.playerType = Msg.ReadInt32();

            player.Siteid = Msg.ReadByte();
            player.Deskid = Msg.ReadInt32();
            player.RoomIndex = Msg.ReadInt32();

            // IsFull is true when this byte is 0.
            player.IsFull = Msg.ReadByte() == 0;

            player.Enable = true;
            // A nonzero room index at login marks the player as reconnecting into an unfinished
            // game.
            if (player.RoomIndex > 0) {
                player.IsReConnect = true;
            }
        }




        OnLoginGame(ret, player);
        return 0;
    }

    //被T
    private int DecodeMsg_2_2(MessageDate Msg)
    {
        // The socket closes before the event, so listeners already see the disconnected state.
        CloseSocket();

        if (event_DecodeMsg_2_2 != null)
        {
            event_DecodeMsg_2_2();
        }

        return 0;
    }

    /// <summary>
    /// Builds the room list once; a reply that arrives while the list is non-empty is ignored until
    /// Room.Clear. After the event, a 2_12 request goes out for every room in the list.
    /// </summary>
    private int DecodeMsg_2_10(MessageDate Msg)
    {
        RoomType roomInfo;
        int LimitNum = 0;
        if (Room.RoomList.Count > 0)
        {
            return 0;
        }

        int roomnum = Msg.ReadByte();//房间数量

        for (int n = 0; n < roomnum; n++)
        {
            roomInfo = new RoomType();

            //房间信息
            roomInfo.RoomIndex = Msg.ReadInt32();//房间序号
            roomInfo.roomtype = Msg.ReadByte();//房间类型
            roomInfo.CoinType = Msg.ReadByte();//房间币种
            roomInfo.DiJin = Msg.ReadInt32();
            roomInfo.Limit_Level = Msg.ReadInt32();
            roomInfo.CurrNum = Msg.ReadInt32();
            roomInfo.RoomPower = Msg.ReadInt32();
            roomInfo.IsCreate = (Msg.ReadByte() == 1) ? true : false;//是否自建
            roomInfo.RoomState = Msg.ReadByte();//房间状态
            roomInfo.IsFengDing = Msg.ReadByte();//是否封顶
            roomInfo.RoomName = Msg.ReadUTf8String(36);

            // Limits are sent as all minimums first and then all maximums, with the coin type
            // given by position. With LimitNum 2, the wire order is min0, min1, max0, max1, which
            // is why two passes are needed.
            LimitNum = Msg.ReadByte();//限制币种数量
            int i = 0;
            Limit_RoomCoin[] limitcoin = new Limit_RoomCoin[LimitNum];
            for (i = 0; i < LimitNum; i++)
            {
                limitcoin[i] = new Limit_RoomCoin();
                limitcoin[i].type = (byte)i;//币种类型
                limitcoin[i].limitMin = Msg.ReadInt32(); //最小携带进入
                roomInfo.LimitCoin.Add(limitcoin[i]);
            }
            for (i = 0; i < LimitNum; i++)
            {
                limitcoin[i].limitMax = Msg.ReadInt32(); //最大携带进入
            }

            Room.RoomList.Add(roomInfo);
        }

        if (event_DecodeMsg_2_10 != null)
        {
            event_DecodeMsg_2_10(Room.RoomList);
        }

        for (int i = 0, ci = Room.RoomList.Count; i < ci; i++) {
            SendMsg_2_12(Room.RoomList[i].RoomIndex);
        }


        return 0;
    }

    /// <summary>
    /// Room enter or leave reply. For opt 1 with ret 1, the current room is stored and, if the
    /// player is not seated, a sit request is chosen. matchtype 0 with bsIndex 0 sends 3_1 opt 1.
    /// matchtype 0 with a nonzero bsIndex sends opt 3, passing bsIndex as the password. Any other
    /// matchtype sends opt 4 with matchtype as dijin. ret 2 marks no current room with -1.
    /// </summary>
    private int DecodeMsg_2_11(MessageDate Msg)
    {
        int opt = Msg.ReadByte();
        byte ret = 0;
        string desc = string.Empty;
        byte ismatch = 0;
        byte matchtype = 0;
        int bsIndex = 0;
        if (opt == 1)
        {
            ret = Msg.ReadByte();
            if (ret == 1)
            {
                Room.currRoomInfo.roomIndex = Msg.ReadInt32();
                Room.currRoomInfo.matchType = Msg.ReadByte();
                Room.currRoomInfo.bsIndex = Msg.ReadInt32();
                Room.currRoomInfo.matchId = Msg.ReadInt32();
                Room.currRoomInfo.coinType = Msg.ReadByte();
                Room.currRoomInfo.diJin = Msg.ReadInt32();
                ismatch = Msg.ReadByte();
                matchtype = Msg.ReadByte();
                bsIndex = Msg.ReadInt32();

                if (!Desk.IsInDesk())
                {
                    if (matchtype == 0)
                    {
                        if (bsIndex == 0)
                        {
                            SendMsg_3_1(1, 0, bsIndex);
                        }
                        else {
                            SendMsg_3_1(3, 0, bsIndex);
                        }
                    }
                    else {
                        SendMsg_3_1(4, 0, 0, matchtype);
                    }
                }
            }
            else if (ret == 2)
            {
                Room.currRoomInfo.roomIndex = -1;
            }
        }
        else
        {
            desc = Msg.ReadString(Encoding.UTF8);
        }

        if (event_DecodeMsg_2_11 != null)
        {
            event_DecodeMsg_2_11(opt, ret, Room.currRoomInfo, desc);
        }

        // After entering a type 2 match room with the match flag set, an unregistered player
        // (PlayerState 0) is registered automatically with 2_23 opt 1; otherwise an error is
        // logged.
        if (ret == 1 && ismatch == 1 && Room.currRoomInfo.matchType == 2)
        {
            GameMatchInfo match_Info = GameMatchs.GetGameMatchByTypeAndID(2, Room.currRoomInfo.bsIndex);
            if (match_Info !=null && match_Info.PlayerState == 0)
            {
                SendMsg_2_23(1, match_Info.match_type, match_Info.bsIndex, match_Info.matchId);
            }
            else
            {
                Debug.LogError("errr: not find match where roonIndex=" + Room.currRoomInfo.roomIndex);
            }
        }
        return 0;
    }

    /// <summary>
    /// Match list reply. Each entry is a type byte and a bsIndex, followed by nine Int32 values and
    /// a 32-byte name. Known types update the stored entry or create one, and new entries trigger a
    /// 2_21 detail request. After the loop come the reconnect check and the event, and
    /// IsInitMatchInfo is set last.
    /// </summary>
    private int DecodeMsg_2_20(MessageDate Msg)
    {
        byte opt = Msg.ReadByte();
        byte num = Msg.ReadByte();

        bool isMatchExit = false;
        List<GameMatchInfo> listMatch = null;
        for (int i = 0; i < num; i++)
        {
            byte matchtype = Msg.ReadByte();
            int bsIndex = Msg.ReadInt32();

            listMatch = null;
            switch (matchtype)
            {
                case (byte)GameMatchType.GameMatchType_2:
                    listMatch = GameMatchs.matchList2;
                    break;
                case (byte)GameMatchType.GameMatchType_3:
                    listMatch = GameMatchs.matchList3;
                    break;
                case (byte)GameMatchType.GameMatchType_4:
                    listMatch = GameMatchs.matchList4;
                    break;
                default:
                    Debug.LogError(" not define match_type =" + matchtype);
                    // Skips the same 9 Int32 values and 32-byte name the known branch reads, so
                    // the following entries stay aligned.
                    for (int k = 0; k < 9; k++) Msg.ReadInt32();    //跳过这一项: matchId .. roomIndex, 名字
                    Msg.ReadUTf8String(32);
                    break;
            }

            if (listMatch != null)
            {
                GameMatchInfo matchInfo = GameMatchs.GetGameMatchByTypeAndID(matchtype, bsIndex);
                if (matchInfo == null)
                {
                    matchInfo = new GameMatchInfo();
                    listMatch.Add(matchInfo);
                    isMatchExit = false;
                }else
                {
                    isMatchExit = true;
                }

                matchInfo.match_type = matchtype;
                matchInfo.bsIndex = bsIndex;

                matchInfo.matchId = Msg.ReadInt32();
                matchInfo.applyTime = Msg.ReadInt32();
                matchInfo.btime = Msg.ReadInt32();
                matchInfo.etime = Msg.ReadInt32();
                matchInfo.match_minnum = Msg.ReadInt32();
                matchInfo.match_maxnum = Msg.ReadInt32();
                matchInfo.applyNum = Msg.ReadInt32();
                matchInfo.match_order = Msg.ReadInt32();
                matchInfo.roomIndex = Msg.ReadInt32();
                matchInfo.matchName = Msg.ReadUTf8String(32);

                if (!isMatchExit)
                {
                    SendMsg_2_21(matchInfo.match_type, matchInfo.bsIndex, matchInfo.matchId);
                }
            }
        }
        
        GameMatchs.CheckReconnectMachInfo();

        if (event_DecodeMsg_2_20 != null)
        {
            event_DecodeMsg_2_20();
        }

        GameMatchs.IsInitMatchInfo = true;
        return 0;
    }

    /// <summary>
    /// Match details. An unknown match logs an error and returns early. The award, entry fee and
    /// extra first-place award each come as 7 Int32 values indexed by coin type, and only positive
    /// amounts are kept. For example, [0,500,0,0,0,0,0] keeps one coin of type 1 worth 500.
    /// </summary>
    private int DecodeMsg_2_21(MessageDate Msg)
    {
        byte matchType = Msg.ReadByte();
        int bsIndex = Msg.ReadInt32();
        int Matchid = Msg.ReadInt32();
        
        GameMatchInfo matchInfo = GameMatchs.GetGameMatchByTypeAndID(matchType, bsIndex);
        if (matchInfo == null)
        {
            Debug.LogError(" not find match : matchtype=" + matchType + "  bsIndex=" + bsIndex);
            return 0;
        }

        matchInfo.bsIndex = bsIndex;
        matchInfo.applyNum = Msg.ReadInt32();
        matchInfo.match_order = Msg.ReadInt32();
        matchInfo.MatchDesc = Msg.ReadUTf8String(100);
        
        int allCoinNum = 0;

        matchInfo.Award.Clear();
        for (byte i = 0; i < 7; i++)
        {
            allCoinNum = Msg.ReadInt32();
            if (allCoinNum > 0)
            {
                MatchCoin mCoin = new MatchCoin();
                mCoin.coinNum = allCoinNum;
                mCoin.coinType = i;
                matchInfo.Award.Add(mCoin);
            }            
        }

        matchInfo.applyMoney.Clear();
        for (byte i = 0; i < 7; i++)
        {
            allCoinNum = Msg.ReadInt32();
            if (allCoinNum > 0)
            {
                MatchCoin mCoin = new MatchCoin();
                mCoin.coinNum = allCoinNum;
                mCoin.coinType = i;
                matchInfo.applyMoney.Add(mCoin);
            }
        }

        matchInfo.extraFirstAward.Clear();
        for (byte i = 0; i < 7; i++)
        {
            allCoinNum = Msg.ReadInt32();
            if (allCoinNum > 0)
            {
                MatchCoin mCoin = new MatchCoin();
                mCoin.coinNum = allCoinNum;
                mCoin.coinType = i;
                matchInfo.extraFirstAward.Add(mCoin);
            }
        }

        matchInfo.awardGiving.Clear();
        for (byte i = 0; i < 4; i++)
        {
            matchInfo.awardGiving.Add(Msg.ReadByte());
        }

        matchInfo.peopleWinNum = Msg.ReadInt32();

        matchInfo.FirstNick = Msg.ReadUTf8String(32);

        matchInfo.OnUpdateChange();

        return 0;
    }

    /// <summary>
    /// Ranking reply. Each ranking's index is its position in the message, starting at 0, and the
    /// previous list is replaced.
    /// </summary>
    private int DecodeMsg_2_22(MessageDate Msg)
    {
        byte matchType = Msg.ReadByte();
        int bsIndex = Msg.ReadInt32();

        GameMatchInfo matchInfo = GameMatchs.GetGameMatchByTypeAndID(matchType, bsIndex);
        if (matchInfo ==null ) {
            Debug.LogError(" not find match : matchtype=" + matchType +"  bsIndex=" + bsIndex );
            return 0;
        }
        matchInfo.MatchAllNum = Msg.ReadInt32();
        matchInfo.myRanking = Msg.ReadInt32();
        matchInfo.myJiFen = Msg.ReadInt32();
        int topnum = Msg.ReadInt32();
        matchInfo.matchRanking.Clear();
        MatchRanking matchRank = null;
        for (int i = 0; i < topnum; i++) {
            matchRank = new MatchRanking();
            matchRank.index = i;
            matchRank.Nick = Msg.ReadUTf8String(32);
            matchRank.uid = Msg.ReadInt32();
            matchRank.JiFen = Msg.ReadInt32();
            matchInfo.matchRanking.Add(matchRank);
        }

        matchInfo.OnUpdateChange();
        return 0;
    }

    /// <summary>
    /// Registration reply. For opt 1, the match is marked registered (1) on ret 1 and unregistered
    /// (0) otherwise. The event fires even when the match is unknown, passing null. Other opts
    /// carry a description instead.
    /// </summary>
    private int DecodeMsg_2_23(MessageDate Msg)
    {
        string desc = string.Empty;
        byte opt = Msg.ReadByte();

        byte ret = 0;
        byte matchtype = 0;
        int bsIndex = 0;
        int matchid = 0;
        int applyNum = 0;

        ret = Msg.ReadByte();

        if (opt == 1)
        {
            matchtype = Msg.ReadByte();
            bsIndex = Msg.ReadInt32();
            matchid = Msg.ReadInt32();
            applyNum = Msg.ReadInt32();

            GameMatchInfo match_Info = GameMatchs.GetGameMatchByTypeAndID(matchtype, bsIndex);
            if (match_Info !=null) {
                if (ret == 1)
                {
                    match_Info.PlayerState = 1;
                }
                else
                {
                    match_Info.PlayerState = 0;
                }
                match_Info.OnUpdateChange();
            }
            if (event_DecodeMsg_2_23 != null)
            {
                event_DecodeMsg_2_23(match_Info, ret, string.Empty);
            }
        }
        else
        {
            desc = Msg.ReadString(Encoding.UTF8);
            if (event_DecodeMsg_2_23 != null)
            {
                event_DecodeMsg_2_23(null, ret, desc);
            }
        }


        return 0;
    }

    /// <summary>
    /// 玩家正在参与比赛信息
    /// </summary>
    /// <param name="Msg"></param>
    /// <returns></returns>
    private int DecodeMsg_2_24(MessageDate Msg)
    {
        // Marks every listed match as joined. Matches not yet in GameMatchs are skipped, so this
        // depends on the 2_20 replies being decoded first; OnLoginGame sends the 2_20 requests
        // before the 2_24 request.
        byte opt = Msg.ReadByte();
        byte num = Msg.ReadByte();
        for (int i = 0; i < num; i++)
        {
            byte matchtype = Msg.ReadByte();
            int bsIndex = Msg.ReadInt32();
            int matchid = Msg.ReadInt32();
            byte matchstate = Msg.ReadByte();

            GameMatchInfo match_Info = GameMatchs.GetGameMatchByTypeAndID(matchtype, bsIndex);
            if (match_Info != null) {
                match_Info.PlayerState = 1;
            }
        }

        return 0;
    }

    /// <summary>
    /// For opt 1, ret 1 or ret 2 both enter the given room as a match room (isMatch 1) with the
    /// reported match type and bsIndex.
    /// </summary>
    private int DecodeMsg_2_25(MessageDate Msg)
    {
        byte opt = Msg.ReadByte();
        byte ret = Msg.ReadByte();
        int roomIndex = Msg.ReadInt32();
        byte matchtype = Msg.ReadByte();
        int bsIndex = Msg.ReadInt32();
        int matchid = Msg.ReadInt32();

        int timeout = Msg.ReadInt32();

        string desc = Msg.ReadString(Encoding.UTF8);

        if (opt == 1)
        {
            if (ret == 1)
            {
                SendMsg_2_11(1, roomIndex, 0, 1, matchtype, bsIndex);
            }
            else if (ret == 2)
            {
                SendMsg_2_11(1, roomIndex, 0, 1, matchtype, bsIndex);
            }
        }
        return 0;
    }

    /// <summary>
    /// Match state change. State 3 on a registered match re-requests its details, and state 6 moves
    /// a registered match's PlayerState to 100. States other than 6 are stored as matchState.
    /// States 3 and 4 refresh user info. The event fires in every case.
    /// </summary>
    private int DecodeMsg_2_26(MessageDate Msg)
    {
        int roomIndex = Msg.ReadInt32();

        int type = Msg.ReadInt32();
        int bsIndex = Msg.ReadInt32();
        int state = Msg.ReadInt32();

        GameMatchInfo match_Info = GameMatchs.GetGameMatchByTypeAndID((byte)type, bsIndex);
        if (match_Info !=null && state == 3 && match_Info.PlayerState == 1)
        {
            SendMsg_2_21(match_Info.match_type, match_Info.bsIndex, match_Info.matchId);
        }
        if (match_Info !=null && match_Info.PlayerState == 1 && state == 6)
        {
            match_Info.PlayerState = 100;
        }
        if (match_Info!= null && state != 6)
        {
            match_Info.matchState = state;
        }

        if (state == 3 || state ==4)
        {
            SendMsg_3_5(1);
        }

        if (event_MatchState != null)
        {
            event_MatchState(type, bsIndex, state);
        }
        return 0;
    }












    /// <summary>
    /// When a request-type reply (optype 1) returns 0, user info is refreshed.
    /// </summary>
    private int DecodeMsg_2_30(MessageDate Msg)
    {
        byte optype = Msg.ReadByte();//1：请求   2返回
        byte ret = Msg.ReadByte();
        Int64 val = Msg.ReadInt64();
        byte windtype = Msg.ReadByte();

        if (event_DecodeMsg_2_30 != null)
        {
            event_DecodeMsg_2_30(optype, ret, val);
        }

        if (optype == 1 && ret == 0)
        {
            SendMsg_3_5(1);
        }
        return 0;
    }

    private int DecodeMsg_2_31(MessageDate Msg)
    {
        byte optype = Msg.ReadByte();//1：请求   2返回
        byte ret = Msg.ReadByte();
        Int64 val = Msg.ReadInt64();
        Int64 val2 = Msg.ReadInt64();

        if (event_DecodeMsg_2_31 != null)
        {
            event_DecodeMsg_2_31(optype, ret, val, val2);
        }
        return 0;
    }

    /// <summary>
    /// The phone number is the decimal form of a UInt64, and identity binding counts as true only
    /// for a byte value of 1.
    /// </summary>
    private int DecodeMsg_2_32(MessageDate Msg)
    {
        MyGameInfo.PhoneNum = Msg.ReadUInt64().ToString();
        MyGameInfo.flgBindIdentity = (Msg.ReadByte() == 1) ? true : false;
        return 0;
    }
    
    /// <summary>
    /// Only money type 1 stores a value, the first Int64, in GameInfo.DiBaoMoney.
    /// </summary>
    private int DecodeMsg_2_33(MessageDate Msg)
    {
        byte opt = Msg.ReadByte();
        if (opt == 1)
        {
            byte moneyType = Msg.ReadByte();
            Int64 baoxiang = Msg.ReadInt64();
            Int64 baoxiang2 = Msg.ReadInt64();
            if (moneyType == 1)
            {
                GameInfo.DiBaoMoney = baoxiang;
            }
        }

        return 0;
    }

    /// <summary>
    /// For ret 1, seven coin amounts are read, one per coin type with zeros kept, and the event is
    /// raised. Every opt from 1 up is then followed by a user info refresh. Opt above 2 also
    /// refreshes achievements, and opt 2 resets the per-game prize counter.
    /// </summary>
    private int DecodeMsg_2_50(MessageDate Msg)
    {
        byte opt = Msg.ReadByte();
        byte ret = Msg.ReadByte();
        List<MatchCoin> listCoin = new List<MatchCoin>();
        if (ret == 1)
        {
            MatchCoin mCoin = null;
            for (byte i = 0; i < 7; i++)
            {
                mCoin = new MatchCoin();
                mCoin.coinType = i;
                mCoin.coinNum = Msg.ReadInt32();
                listCoin.Add(mCoin);
            }

            if (event_DecodeMsg_2_50 !=null) {
                event_DecodeMsg_2_50(opt, listCoin);
            }

            if (opt > 2) {
                SendMsg_2_60(1, 0, 0);
                SendMsg_3_5(1);
            }

            if (opt == 1) {
                SendMsg_3_5(1);
            }
            
            
            if (opt == 2) {
                PlayGameNum = 0;
                SendMsg_3_5(1);
            }
        }

        return 0;
    }

    /// <summary>
    /// For opt 1, eight Int32 achievement values replace the local player's list, taking ids 3
    /// through 10 in order.
    /// </summary>
    private int DecodeMsg_2_60(MessageDate Msg)
    {
        byte opt = Msg.ReadByte();
        Int32 uid = Msg.ReadInt32();
        byte siteid = Msg.ReadByte();
        if (opt == 1) {
            Desk.Players[0].achieve.Clear();
            achieve achi = null;
            for (byte i = 0;i < 8;i++) {
                achi = new achieve();
                achi.id = (byte)(i+3);
                achi.val = Msg.ReadInt32();
                Desk.Players[0].achieve.Add(achi);
            }
            if (event_DecodeMsg_2_60 !=null) {
                event_DecodeMsg_2_60(Desk.Players[0].achieve);
            }
        }
        return 0;
    }

    /// <summary>
    /// Restores room and seat placement: room, match and coin fields go into Room.currRoomInfo, and
    /// site and desk ids go onto the local player.
    /// </summary>
    private int DecodeMsg_2_99(MessageDate Msg)
    {
        Room.currRoomInfo.roomIndex = Msg.ReadInt32();
        Room.currRoomInfo.matchType = Msg.ReadByte();
        Room.currRoomInfo.bsIndex = Msg.ReadInt32();
        Room.currRoomInfo.matchId = Msg.ReadInt32();
        Room.currRoomInfo.coinType = Msg.ReadByte();
        Room.currRoomInfo.diJin = Msg.ReadInt32();
        Room.currRoomInfo.IsInMatch = Msg.ReadByte();

        Desk.Players[0].Siteid = Msg.ReadByte();
        Desk.Players[0].Deskid = Msg.ReadInt32();
        int randnum = Msg.ReadInt32();

        return 0;
    }

    /// <summary>
    /// Chat is parsed at fixed offsets that mirror SendMsg_3_10. The header ends at offset 23. Only
    /// type 3 carries a site id byte, which is mapped to a player index; other types keep index 0.
    /// The text runs from the current offset to MessageSize, starting at 24 for type 3.
    /// </summary>
    private int DecodeMsg_3_10(MessageDate Msg)
    {
        int index = 0  ;
        byte siteid = 0;
        int playerIndex = 0;
        string str = string.Empty;
        Int32 type = Msg.MessageValue[index];
        index++;
        Int32 type2 = Msg.MessageValue[index];
        index++;
        Int32 range = Msg.MessageValue[index];
        index++;
        Int32 frmId = BitConverter.ToInt32(Msg.MessageValue, index);
        index += 4;
        Int32 isVip = BitConverter.ToInt32(Msg.MessageValue, index);
        index += 4;
        Int32 critReports = BitConverter.ToInt32(Msg.MessageValue, index);
        index += 4;
        Int32 lossReports = BitConverter.ToInt32(Msg.MessageValue, index);
        index += 4;
        Int32 strLen = BitConverter.ToInt32(Msg.MessageValue, index);
        index += 4;
        if (type == 3)
        {
            siteid = Msg.MessageValue[index];
            ++index;
            playerIndex = Desk.GetPlayerIndexBySiteId(siteid);
        }
        str = Encoding.UTF8.GetString(Msg.MessageValue, index, Msg.MessageSize - index);

        if (event_Chat != null)
        {
            event_Chat(type, type2, playerIndex, frmId, str);
        }

        if (event_MoreChat != null)
        {
            event_MoreChat(type, type2, playerIndex, frmId, critReports, str);
        }
        return 0;
    }

    //用户信息请求
    private int DecodeMsg_3_5(MessageDate Msg)
    {
        // Identifies the player by uid: the local player first, otherwise the seated player at the
        // site index. Slot 0 is excluded there because it is the local player's. With no match, an
        // error is logged and the rest of the message is left unread.
        Player msgp = null;
        int Result = Msg.ReadInt32();
        int opt = Msg.ReadByte();
        int paytype = Msg.ReadByte();
        Int64 paycoin = Msg.ReadInt64();
        byte siteid = Msg.ReadByte();
        int timeun = Msg.ReadInt32();
        int gameid = Msg.ReadInt32();
        int uid = Msg.ReadInt32();

        int sIndex = Desk.GetSiteIndexBySiteId(siteid);
        if (uid == Desk.Players[0].Uid)
        {
            msgp = Desk.Players[0];
        }
        else if (sIndex != 0 && sIndex < Desk.DeskPlayerNum && Desk.Players[sIndex].Uid == uid)
        {
            msgp = Desk.Players[sIndex];
        }

        if (msgp == null) {
            Debug.LogError(" not find uid=" + uid  + " player uid=" +Desk.Players[0].Uid + "  sIndex="+sIndex + " siteid="  +siteid);
            return 0;
        }


        msgp.chatLevel = Msg.ReadInt32();
        msgp.playerType = Msg.ReadInt32();
        msgp.DiBao = Msg.ReadInt64();
        byte isMached = Msg.ReadByte();
        int matchNum = Msg.ReadInt32();

        msgp.GameWinNum = Msg.ReadInt32();
        msgp.GameLoseNum = Msg.ReadInt32();
        msgp.WinNun = Msg.ReadInt64();
        msgp.LoseNum = Msg.ReadInt64();

        msgp.m_Coin0 = Msg.ReadInt64();
        msgp.m_Coin1 = Msg.ReadInt64();
        msgp.m_Coin2 = Msg.ReadInt64();
        msgp.m_Coin3 = Msg.ReadInt64();
        msgp.m_Coin4 = Msg.ReadInt64();
        msgp.m_Coin5 = Msg.ReadInt64();
        msgp.m_Coin6 = Msg.ReadInt64();

        msgp.Title = Msg.ReadInt32();

        //保险柜总金额
        Int64 bxg_Coin = Msg.ReadInt64();

        byte reult = Msg.ReadByte();

        // Result 3 shows a recharge-success chat line and raises event_InputMoney.
        if (Result == 3)
        {
            if (event_Chat != null)
            {
                event_Chat(1, 1, 0, 3, ConstString.Constring.strCongzhiOK );
            }

            if (event_InputMoney != null) {
                event_InputMoney();
            }
        }

        return 0;
    }

    /// <summary>
    /// Reads the win fields to advance the cursor; nothing is stored.
    /// </summary>
    private int DecodeMsg_3_6(MessageDate Msg)
    {
        int uid = Msg.ReadInt32();
        byte winType = Msg.ReadByte();
        byte hardType = Msg.ReadByte();
        Int64 winCoin = Msg.ReadInt64();
        Int64 danrenCoin = Msg.ReadInt64();
        return 0;
	}

    /// <summary>
    /// Sit or leave reply. Sit opts 1, 3, 4 and 6 store the seat and desk, marking the player not
    /// ready when the desk id is positive and setting DeskType 1 for a passworded desk. A seat and
    /// desk of both 0 raise EDESKERRTYPE_5, anything else raises EDESKERRTYPE_1. Leave opts 2, 7, 8
    /// and 9 raise EDESKERRTYPE_4 before the desk fields are cleared, so listeners still see the
    /// old desk.
    /// </summary>
    private int DecodeMsg_3_1(MessageDate Msg)
    {
        byte siteid = 0;
        int deskid = 0;
        int deskpwd = 0;
        byte opt = 0;

        byte ret = Msg.ReadByte();
        string desc = string.Empty;
        if (ret == 1)
        {
            opt = Msg.ReadByte();
            siteid = Msg.ReadByte();
            deskid = Msg.ReadInt32();

            deskpwd = Msg.ReadInt32();
            int desk_rate = Msg.ReadInt32();

            if (opt == 1 || opt == 3 || opt == 4 || opt == 6)
            {
                Desk.Players[0].Siteid = siteid;
                Desk.Players[0].Deskid = deskid;
                Desk.Deskid = deskid;
                Desk.DeskPwd = deskpwd;
                Desk.BaseRate = desk_rate;

                if (Desk.Players[0].Deskid > 0)
                {
                    Desk.Players[0].State = (int)EPlayerState.NoReady;//此行请求台子状态置为已坐下
                }

                if (deskpwd > 0)
                {
                    Desk.DeskType = 1;
                }
                else
                {
                    Desk.DeskType = 0;
                }


                if (siteid == 0 && deskid == 0)
                {
                    OnDeskChange((int)EDeskErrType.EDESKERRTYPE_5, string.Empty);
                }
                else
                {
                    OnDeskChange((int)EDeskErrType.EDESKERRTYPE_1, string.Empty);

                    SuanFenOverSend3_1 = 0;
                }

            }
            else if (opt == 2 || opt == 7 || opt == 8 || opt == 9)
            {
                SuanFenOverSend3_1 = opt;
                Desk.DeskType = 0;
                //保留result触发 设置状态为未进入房间

     
                OnDeskChange((int)EDeskErrType.EDESKERRTYPE_4, string.Empty);

                Desk.Players[0].State = (int)EPlayerState.None;
                Desk.Deskid = 0;
                Desk.Players[0].Siteid = 0;
                Desk.Players[0].Deskid = 0;
                Desk.DeskPwd = 0;

                // All-false flags tell Update_deskPlayer that no seat is occupied after leaving.
                bool[] flg = new bool[Desk.DeskPlayerNum];
                for (int i = 0; i < flg.Length; i++)
                {
                    flg[i] = false;
                }

                Desk.Update_deskPlayer(flg);

            }


        }
        else
        {
            desc = Msg.ReadString(Encoding.UTF8);
            OnDeskChange((int)EDeskErrType.EDESKERTYPE_ERR, desc);
        }

        return 0;
    }

    /// <summary>
    /// Full desk state. A 19-byte header (four Int32 values and three bytes) is followed by
    /// playerSize records of 122 bytes each, whose first byte is the site id. That byte is peeked
    /// to pick the slot and then read again by Bytes2PlayerInfo. Slots not listed stay false, and
    /// with playerSize 0 every slot is reported empty.
    /// </summary>
    private int DecodeMsg_3_3(MessageDate Msg)
    {
        int index = 0;
        int copy_Size;
        Player[] mydesk = Desk.Players;
        int[] sItemindex = new int[Desk.DeskPlayerNum];
        bool[] itemFlg = new bool[Desk.DeskPlayerNum];
        Desk.Deskid = BitConverter.ToInt32(Msg.MessageValue, index);
        index += 4;
        Desk.BaseRate = BitConverter.ToInt32(Msg.MessageValue, index);
        index += 4;
        Desk.CoinRate = BitConverter.ToInt32(Msg.MessageValue, index);
        index += 4;
        Desk.Owner = BitConverter.ToInt32(Msg.MessageValue, index);
        index += 4;
        byte deskType = Msg.MessageValue[index];
        ++index;
        byte deskState = Msg.MessageValue[index];
        ++index;
        byte playerSize = Msg.MessageValue[index];
        ++index;
        if (playerSize > 0)
        {
            for (int i = 0; i < sItemindex.Length; i++)
            {
                sItemindex[i] = 0xFF;
                itemFlg[i] = false;
            }
            for (int i = 0; i < playerSize; i++)
            {
                byte sid = Msg.MessageValue[index];
                sItemindex[i] = Desk.GetSiteIndexBySiteId(sid);
                itemFlg[sItemindex[i]] = true;
                copy_Size = Bytes2PlayerInfo(Msg.MessageValue, index, mydesk[sItemindex[i]]);
                index += copy_Size;
            }
        }
        Desk.Update_deskPlayer(itemFlg);
        return 0;
    }

    /// <summary>
    /// Reads the result and operation bytes; nothing further is done with them here.
    /// </summary>
    private int DecodeMsg_4_1(MessageDate Msg)
    {
        int index = 0;
        int ret = Msg.MessageValue[index];
        index++;
        int caozuoType = Msg.MessageValue[index];
        index++;

        return 0;
    }

   
    #region 业务逻辑处理

    /// <summary>
    /// Returns 1 when not logged in. The key comes from GameSDK over the concatenation of user id,
    /// sp and amount: user "abc", sp 2 and money 10 hash "abc210". Web players hand off to a page
    /// function and get 0. Other platforms open the recharge URL with the same values as query
    /// parameters and get -1.
    /// </summary>
    public static int chongzhi(int money) 
    {
        if (!MyGameInfo.IsLogin) {
            return 1;
        }
        string key = GameSDK.GetInputMoneyKey(MyGameInfo.userid + MyGameInfo.sp.ToString() + money.ToString());

        if ( GameSDK.IsWebPlayer())
        {
            Application.ExternalCall("inputmoney", MyGameInfo.userid, MyGameInfo.sp, money, key, GameConfig.GameId);
            return 0;
        }
        else
        {
            GameSDK.OpenNewURL(GameConfig.URL_InputMoney + "?userid=" + MyGameInfo.userid + "&sp=" + MyGameInfo.sp + "&money=" + money + "&key=" + key + "&gameid=" + GameConfig.GameId);
        }
        return -1;
    }

    #endregion

    #endregion
}
