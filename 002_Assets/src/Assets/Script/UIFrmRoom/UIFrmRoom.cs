/*
 * Runs the room-selection window. Init runs once. It caches static references to the window's
 * widgets and hooks up click, hover and MessageLogic event handlers. InitRoomList stores the room
 * list and player and fills up to three room buttons. ShowRoomState then styles each button as
 * enterable or greyed out. SetBtn_DiBaoState switches between the desk create/find buttons and the
 * four fallback buttons that appear when no room is open. Clicking an enterable room sends the
 * 2/11 enter request through ApplyEnterRoom. Its reply may hide the hall, reopen this window or
 * the money input window, or show an error box. All state is static and shared, so Init must run
 * before anything touches the widgets. UIBtnRoom groups one room button's widgets with its tip
 * text.
 */
using UnityEngine;
using System.Collections.Generic;
using static ConstString;

public class UIFrmRoom : UIWindows
{
	/// <summary>
	/// Set true at the end of Init, so event subscription and widget lookup happen only once;
	/// subscribing again would make each handler run twice per message.
	/// </summary>
	public static bool IsInitTransform = false;
	/// <summary>
	/// The list handed to InitRoomList, held by reference. It is null before then and after Clear,
	/// and ShowRoomState treats null as "disable every room button".
	/// </summary>
	private static List<RoomType> roomList = null;
	/// <summary>
	/// Three slots, filled in order from the rooms whose RoomState is nonnegative.
	/// </summary>
	private static UIBtnRoom [] btnRoom;
    /// <summary>
    /// The player whose balances and limits are checked against each room.
    /// </summary>
    private static Player EnterPlayer;
    private static GameObject UIRoomGameObject;
	private static UILabel RoomTip;
	private static UIImageButton btnDeskCreate;
	private static UIImageButton btnDeskFind;
	private static UICheckbox checkWin;
	/// <summary>
	/// Fallback buttons btn_0..btn_3 for when no room can be entered. Per their handlers: 0 sends
	/// 2_30, 1 opens InputMoney, 2 opens Regeist, 3 opens SafeBox.
	/// </summary>
	private static GameObject [] btnFun = new GameObject[4];	
	/// <summary>
	/// Holds the normal, hover, pressed and disabled sprite names, in that order, taken from the
	/// first room button during Init.
	/// </summary>
	private static string [] RoomSpriteName = new string[4];
	
	public static void Init ()
	{
		if (!IsInitTransform) 
		{
            
			MessageLogic.event_DeskPlayerChangeInfo += new Event_Player_Change(MessageLogic_event_DeskPlayerChangeInfo);
			MessageLogic.event_DecodeMsg_2_11 += new Event_DecodeMsg_2_11(MessageLogic_event_DecodeMsg_2_11);
			MessageLogic.event_MessageArrivaled += new Event_MessageArrivaled(MessageLogic_event_MessageArrivaled);
			
			
			btnRoom = new UIBtnRoom[3];
			// The "roomList" window must already be in ListWindows; every child below is looked up
			// by exact name under it.
			Transform roomTran,frmTran = ListWindows["roomList"].transform;            
			UIRoomGameObject = frmTran.gameObject;
			
			RoomTip = frmTran.FindChild("RoomTip").GetComponent<UILabel>();			
			GameObject gobj = frmTran.FindChild("btn_close").gameObject;
			UIEventListener lister = UIEventListener.Get(gobj);
			lister.onClick = btn_close_OnClick;
			
			btnDeskCreate = frmTran.FindChild("btnDeskCreate").GetComponent<UIImageButton>();
			lister = UIEventListener.Get(btnDeskCreate.gameObject);
			lister.onClick = btnDeskCreate_OnClick;
			
			btnDeskFind = frmTran.FindChild("btnDeskFind").GetComponent<UIImageButton>();		
			lister = UIEventListener.Get(btnDeskFind.gameObject);
			lister.onClick = btnDeskFind_OnClick;

			checkWin = frmTran.FindChild("CheckboxWindows").GetComponent<UICheckbox>();
			
			GameObject rulego = frmTran.FindChild("LabelRule").gameObject;
			lister = UIEventListener.Get(rulego);
			lister.onClick = LabelRule_OnClick;   
			
			// Button i gets handler i, so the btn_ names and the handler order must stay in step.
			for (int i = 0;i < btnFun.Length;i++) 
			{
				btnFun[i] = frmTran.FindChild("btn_" + i).gameObject;
				lister = UIEventListener.Get(btnFun[i]);
				if (i == 0) 
				{
					lister.onClick = btnFun0_OnClick;					
				} 
				else if (i == 1)
				{
					lister.onClick = btnFun1_OnClick;				
				}
				else if (i == 2)
				{
					lister.onClick = btnFun2_OnClick;				
				}
                else if (i == 3)
                {
                    lister.onClick = btnFun3_OnClick;
                }
			}
			
			// The bound 3 has to match the size given to btnRoom above.
			for (int i = 0;i < 3;i++) 
			{
				btnRoom[i] = new UIBtnRoom ();
                roomTran = frmTran.FindChild("btnRoom" + i);
				btnRoom[i].roomImgBtn = roomTran.GetComponent<UIImageButton>();
				btnRoom[i].roomBoxCollider = roomTran.GetComponent<BoxCollider>();
				btnRoom[i].roomBackGround = roomTran.FindChild("Background").GetComponent<UISprite>();
				btnRoom[i].roomLable = roomTran.FindChild("Label").GetComponent<UILabel>();
				btnRoom[i].roomDesc = roomTran.FindChild("LabelDesc").GetComponent<UILabel>();
                btnRoom[i].RoomDiJin = roomTran.FindChild("LabelRoomType").GetComponent<UILabel>();
				//图标特殊处理
				btnRoom[i].roomImgBei = roomTran.FindChild("img_Bei").GetComponent<UISprite>();
				btnRoom[i].roomImgBuFengDing = roomTran.FindChild("img_buFengDing").GetComponent<UISprite>();

				lister = UIEventListener.Get(roomTran.gameObject);
				lister.onClick = Room_OnClick;
				
				// Touch platforms have no hover, so press and release drive the tip instead. Both
				// deliver (object, bool) to Room_MouseOver.
				if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android) 
				{
					lister.onPress = Room_MouseOver;				
				}
				else 
				{
					lister.onHover = Room_MouseOver;				
				}
			}
			
			// This has to run before ShowRoomState overwrites the button sprites, or the enabled
			// look could not be restored. All three buttons are assumed to share these sprites.
			RoomSpriteName[0] = btnRoom[0].roomImgBtn.normalSprite;
			RoomSpriteName[1] = btnRoom[0].roomImgBtn.hoverSprite;
			RoomSpriteName[2] = btnRoom[0].roomImgBtn.pressedSprite;		
			RoomSpriteName[3] = btnRoom[0].roomImgBtn.disEnableSprite;			
					
			IsInitTransform = true;			
		}
	}
	/// <summary>
	/// Handles message 2/12, which holds one room's descriptions and DiJing value, and stores them
	/// in Room.RoomList.
	/// </summary>
	private static void MessageLogic_event_MessageArrivaled(MessageDate Msg)
	{
		if (Msg.MessageCmd == 2 && Msg.MessageSCmd == 12)
		{
			// Reads must follow the payload layout in order: int room index, one DiJing byte, 8
			// reserved bytes, then three 128-byte UTF-8 strings. Skipping a read would shift every
			// later field.
			int RoomIndex = Msg.ReadInt32();
			byte DiJing = Msg.ReadByte();
			//预留8位字节
			for(int i=0;i<8;i++)
				Msg.ReadByte();
			string desc1 = Msg.ReadUTf8String(128);
			string desc2 = Msg.ReadUTf8String(128);
			string desc3 = Msg.ReadUTf8String(128);
			
			// A negative index means the room is not in Room.RoomList, so the message is dropped.
			int index = Room.GetIndesByRoomIndex(RoomIndex);
			
			if (index >= 0)
			{
				Room.RoomList[index].roomDesc1 = desc1;
				Room.RoomList[index].roomDesc2 = desc2;
				Room.RoomList[index].roomDesc3 = desc3;
                Room.RoomList[index].max_Dijing = DiJing;

                // The hover tip is rebuilt only once the window is initialized and a player has
                // been given.
                if (btnRoom != null && index < btnRoom.Length && EnterPlayer != null)
                {
                    btnRoom[index].RoomTip = Room.GetRoomTip(EnterPlayer, roomList[index]);
                }
			}
            
		}
	}
    /// <summary>
    /// Reply to the enter request. With ret 1 and opt 1 the hall is hidden. Otherwise opt 2 reopens
    /// a window. Otherwise ret 2 shows desc. For example, ret 2 with opt 1 fails the first two
    /// tests and shows the box, while ret 2 with opt 2 takes the opt 2 branch.
    /// </summary>
    private static void MessageLogic_event_DecodeMsg_2_11(int ret,int opt,CurrRoomInfo roomInfo,string desc)
	{
        if (ret == 1 && opt == 1)
        {
            UIHall.SetHallHidden();
        }
		else if(opt == 2)
		{
            // If some room is playable the room list reopens. Otherwise the money input window
            // opens, unless MessageLogic hides that panel.
            if (check_canEnterGame())
            {
                UIWindows.SetWindowsVisible("roomList", true);
            }
            else
            {
                if (MessageLogic.IsHidden_InputPanel)
                {
                    UIWindows.SetWindowsVisible("roomList", true);
                }
                else
                {
                    UIWindows.SetWindowsVisible("InputMoney", true);
                }
            }
		}
        else if (ret == 2)
        {
            HallMsgBox.ShowMsxBox(desc, null);
        }
	}
    /// <summary>
    /// Returns true at the first room with nonnegative state that passes Room.checkCanPlayGame, and
    /// false for an empty list. roomList must not be null here.
    /// </summary>
    private static bool check_canEnterGame()
    {
        bool result = false;
        for (int i = 0; i < roomList.Count; i++)
        {
            if (roomList[i].RoomState >= 0 && Room.checkCanPlayGame(EnterPlayer, roomList[i]))
            {
                result = true;
                break;
            }
        }
        return result;
    }
    /// <summary>
    /// Type 0 is a seat change and 1 a desk switch. Only a seat change for player index 0, while
    /// the room window is visible, refreshes the buttons.
    /// </summary>
    private static void MessageLogic_event_DeskPlayerChangeInfo(Player p, int type)
    {
        // 0座位改变，1切桌
        if (type == 0 && p.PlayerIndex == 0 && UIWindows.ListWindows["roomList"].IsVisible)
        {
            ShowRoomState();
        }
    }
	public static void InitRoomList (List<RoomType> room,Player player)
	{
		// Init first, so btnRoom and the labels exist before they are written.
		Init ();
		roomList = room;
        EnterPlayer = player;
		
		// RoomCoutn counts shown rooms, so slot k holds the k-th room with nonnegative state.
		// States [-1, 0, 2, 0] give slot0 = room1, slot1 = room2, slot2 = room3.
		int RoomCoutn = 0;
		for (int i = 0;i < room.Count;i++) 
		{
			if (room[i].RoomState >= 0) 
			{
				btnRoom[RoomCoutn].roomLable.text = room[i].RoomName;
                btnRoom[RoomCoutn].roomDesc.text = Room.GetLimitDesc(room[i]);
                btnRoom[RoomCoutn].RoomDiJin.text = Room.GetRoomDiJingDes(room[i]);
				// The Bei marker shows when RoomPower is above 1. The buFengDing marker shows when
				// IsFengDing is 0.
				btnRoom[RoomCoutn].roomImgBei.enabled = (room[i].RoomPower > 1);
				btnRoom[RoomCoutn].roomImgBuFengDing.enabled = (room[i].IsFengDing == 0);

				RoomCoutn++;
				// Filling stops at three slots. Rooms past that are not shown, and slots left
				// unfilled keep their earlier text.
				if (RoomCoutn == btnRoom.Length) 
				{
					break;
				}
			}
		}
		ShowRoomState();
	}

    /// <summary>
    /// Returns true when no shown room can be entered. result starts true and the first enterable
    /// room clears it.
    /// </summary>
    public static bool ShowRoomState()
    {
        bool result = true;
        RoomTip.text = string.Empty;
        // With no list, every button is disabled and the method returns true without calling
        // SetBtn_DiBaoState.
        if (roomList == null)
        {
            for (int i = 0; i < btnRoom.Length; i++)
            {
                btnRoom[i].roomImgBtn.IsEnable = false;
                btnRoom[i].roomBoxCollider.enabled = false;
            }
            result = true;
            return result;
        }
        int btnIndex = 0;
        for (int j = 0; j < roomList.Count; j++)
        {
            if (roomList[j].RoomState >= 0)
            {
                btnRoom[btnIndex].RoomTip = Room.GetRoomTip(EnterPlayer, roomList[j]);
                // A blocked room loses its scale and offset effects and shows the disabled sprite
                // in every state. Its collider stays on so hovering or pressing still shows its
                // tip.
                if (!Room.checkCanEnterRoom(EnterPlayer, roomList[j]))
                {
                    btnRoom[btnIndex].roomImgBtn.GetComponent<UIButtonScale>().enabled = false;
                    btnRoom[btnIndex].roomImgBtn.GetComponent<UIButtonOffset>().enabled = false;
                    btnRoom[btnIndex].roomImgBtn.target.spriteName = RoomSpriteName[3];
                    btnRoom[btnIndex].roomImgBtn.normalSprite = RoomSpriteName[3];
                    btnRoom[btnIndex].roomImgBtn.hoverSprite = RoomSpriteName[3];
                    btnRoom[btnIndex].roomImgBtn.pressedSprite = RoomSpriteName[3];
                    btnRoom[btnIndex].roomImgBtn.disEnableSprite = RoomSpriteName[3];
                    btnRoom[btnIndex].roomBoxCollider.enabled = true;
                }
                else
                {
                    btnRoom[btnIndex].roomImgBtn.GetComponent<UIButtonScale>().enabled = true;
                    btnRoom[btnIndex].roomImgBtn.GetComponent<UIButtonOffset>().enabled = true;
                    btnRoom[btnIndex].roomImgBtn.target.spriteName = RoomSpriteName[0];
                    btnRoom[btnIndex].roomImgBtn.normalSprite = RoomSpriteName[0];
                    btnRoom[btnIndex].roomImgBtn.hoverSprite = RoomSpriteName[1];
                    btnRoom[btnIndex].roomImgBtn.pressedSprite = RoomSpriteName[2];
                    btnRoom[btnIndex].roomImgBtn.disEnableSprite = RoomSpriteName[3];
                    btnRoom[btnIndex].roomImgBtn.IsEnable = true;
                    btnRoom[btnIndex].roomBoxCollider.enabled = true;
                    // One enterable room is enough to keep the fallback buttons hidden.
                    result = false;
                }
                btnIndex++;
                if (btnIndex == btnRoom.Length)
                {
                    break;
                }
            }
        }
        SetBtn_DiBaoState(result);
        return result;
    }

	/// <summary>
	/// Gets true when no room can be entered. It then shows fallback buttons and a reason in
	/// RoomTip; otherwise it shows the desk create/find buttons.
	/// </summary>
	private static void SetBtn_DiBaoState (bool noRoomOpen)
	{
		RoomTip.enabled = noRoomOpen;
		if (noRoomOpen) 
		{			
			// Try players see only btn_2 (registration) and tip 1.
			if (MessageLogic.IsTryPlayer ())
			{
				btnFun[2].SetActiveRecursively(true);
				btnFun[0].SetActiveRecursively(false);
				btnFun[1].SetActiveRecursively(false);
                btnFun[3].SetActiveRecursively(false);
                RoomTip.text = Constring.strRoomTip1;
				RoomTip.enabled = true;
			}
			else 
			{
				// True when the player has positive m_Coin2 and some shown room passes
				// checkCanEnterRoom with its extra true argument.
				bool canGetCoin = false;
				//帐户无钱不显示领地豆
				if (EnterPlayer.m_Coin2 > 0)
				{
					for (int i = 0;i < roomList.Count;i++) 
					{
						if (roomList[i].RoomState >= 0 && Room.checkCanEnterRoom (EnterPlayer,roomList[i],true)) 
						{
							canGetCoin = true;
							break;
						}
					}
				}

				// Coins are usable: SafeBox (btn_3) is shown, InputMoney (btn_1) only when the
				// input panel is not hidden, and tip 2 or tip 9 matching that.
				if (canGetCoin)
				{
					btnFun[0].SetActiveRecursively(false);					
					if (!MessageLogic.IsHidden_InputPanel)
                    {
                        btnFun[1].SetActiveRecursively(true);
                    }
                    else
                    {
                        btnFun[1].SetActiveRecursively(false);
                    }
					btnFun[2].SetActiveRecursively(false);
                    btnFun[3].SetActiveRecursively(true);
					if (!MessageLogic.IsHidden_InputPanel)
                    {
					    RoomTip.text = Constring.strRoomTip2;
                    }
                    else
                    {
                        RoomTip.text = Constring.strRoomTip9;
                    }
				} 
				else 
				{
					// No usable coins: btn_0 is shown, btn_1 follows the same rule, and tip 3 or
					// tip 10 is used.
					btnFun[0].SetActiveRecursively(true);
					if (!MessageLogic.IsHidden_InputPanel)
                    {
                        btnFun[1].SetActiveRecursively(true);
                    }
                    else
                    {
                        btnFun[1].SetActiveRecursively(false);
                    }
					btnFun[2].SetActiveRecursively(false);
                    btnFun[3].SetActiveRecursively(false);
					if (!MessageLogic.IsHidden_InputPanel)
                    {
					    RoomTip.text = Constring.strRoomTip3;
                    }
                    else
                    {
                        RoomTip.text = Constring.strRoomTip10;
                    }
				}
				RoomTip.enabled = true;
			}
			// Room colliders go off, so blocked rooms take no clicks and show no hover tips while
			// the fallback text is on screen.
			for (int i = 0;i < btnRoom.Length;i++) 
			{
				btnRoom[i].roomBoxCollider.enabled = false;
			}	
			btnDeskCreate.gameObject.SetActiveRecursively(false);
			btnDeskFind.gameObject.SetActiveRecursively(false);
		} 
		else 
		{
			btnFun[0].SetActiveRecursively(false);
			btnFun[1].SetActiveRecursively(false);
			btnFun[2].SetActiveRecursively(false);
            btnFun[3].SetActiveRecursively(false);
			// Both desk buttons are shown but enabled only when some room allows creation.
			bool canCreate = CheckShowCreateDesk ();
			btnDeskCreate.gameObject.SetActiveRecursively(true);
			btnDeskCreate.IsEnable = canCreate;
			btnDeskCreate.GetComponent<BoxCollider>().enabled = canCreate;
			btnDeskFind.gameObject.SetActiveRecursively(true);
			btnDeskFind.IsEnable = canCreate;
			
			btnDeskFind.GetComponent<BoxCollider>().enabled = canCreate;
			
		}	
	}

	/// <summary>
	/// Checks every room in the list, including those with negative RoomState.
	/// </summary>
	private static bool CheckShowCreateDesk ()
	{
		for (int i =0;i < roomList.Count;i++) 
		{
			if (roomList[i].IsCreate) 
			{
				return true;
			}
		}
		return false;
	}
    public override void SetVisible(bool Show, bool IsShowBack)
    {
        bool IsStateShow = false;
        // The hidden-to-shown change must be captured before base.SetVisible updates IsVisible.
        if (Show && !IsVisible)
        {
            IsStateShow = true;        
        }
        base.SetVisible(Show, IsShowBack);

        UIHall.SetBackgroundVisible(IsShowBack);
        
        
        if (IsStateShow)
        {
            ShowRoomState();
            // On non-pad devices the checkbox mirrors the player's stored full-screen flag; on
            // pads it is hidden.
            if (!GameSDK.IsPad())
            {
                checkWin.isChecked = Desk.Players[0].IsFull;
            }
            else
            {
                checkWin.gameObject.SetActiveRecursively(false);
            }
        }
    }

    private static void ApplyEnterRoom(byte opt, int roomIndex, int roomId)
    {
        // Sends the enter request first, then syncs the full-screen choice.
        MessageLogic.SendMsg_2_11(1, roomIndex, roomId, 0, 0, 0);

        if (!GameSDK.IsPad())
        {
            if (!Screen.fullScreen && checkWin.isChecked)
            {
                UIFrmTop.SetFull(checkWin.isChecked);
            }
            // The 2_3 message goes out only when the choice changed. Checked sends 0 and unchecked
            // sends 1, and IsFull is updated so the same choice is not sent twice.
            if (checkWin.isChecked != Desk.Players[0].IsFull)
            {
                int strType = 0;
                if (!checkWin.isChecked)
                {
                    strType = 1;
                }
                MessageLogic.SendMsg_2_3(1, strType);
                Desk.Players[0].IsFull = checkWin.isChecked;
            }
        }
    }
	/// <summary>
	/// While a game is running only tip 8 is shown. Otherwise the clicked object is matched to a
	/// slot i and roomList[i] is tested and entered.
	/// </summary>
	private static void Room_OnClick (GameObject obj)
	{		
		if (MessageLogic.IsInGameing)
		{			
			RoomTip.text = Constring.strRoomTip8;
			RoomTip.enabled = true;
			return;
		}		
		for (int i = 0;i < btnRoom.Length;i++) 
		{
			if (obj == btnRoom[i].roomImgBtn.gameObject) 
			{
				if (Room.checkCanEnterRoom (EnterPlayer, roomList[i])) 
				{
					// Resets the shown sprite to normal so the button does not stay in its pressed
					// look after the request.
					btnRoom[i].roomImgBtn.target.spriteName = btnRoom[i].roomImgBtn.normalSprite;
					ApplyEnterRoom(1, roomList[i].RoomIndex, roomList[i].RoomId);
				}
				break;
			}			
		}
	}
	
	/// <summary>
	/// Shows the slot's stored tip while hovered or pressed and hides it on exit or release.
	/// </summary>
	private static void Room_MouseOver (GameObject obj,bool IsOver)
	{		
		for (int i = 0;i < btnRoom.Length;i++) 
		{
			if (obj == btnRoom[i].roomImgBtn.gameObject) 
			{			
				if (IsOver) 
				{
					RoomTip.text = btnRoom[i].RoomTip;
					RoomTip.enabled = true;
				}
				else
				{
					RoomTip.enabled = false;
				}
				break;			
			}
		}
	}
	
	private static void btn_close_OnClick (GameObject obj)
	{
		ListWindows["roomList"].SetVisible(false,false);		
	}
	
	private static void btnFun0_OnClick (GameObject obj)
	{	
		// The 2_30 request is sent only with positive m_Coin5; otherwise tip 7 explains why.
		if (EnterPlayer.m_Coin5 > 0)
		{
			MessageLogic.SendMsg_2_30 ();
		}
		else 
		{
			RoomTip.text = Constring.strRoomTip7;
		}					
	}
	
	private static void btnFun1_OnClick (GameObject obj)
	{		
        ListWindows["InputMoney"].SetVisible(true, true);
	}
	
	private static void btnFun2_OnClick (GameObject obj)
	{
		ListWindows["Regeist"].SetVisible(true,true);
		// Opening registration also clears the current game info through MessageLogic.
		MessageLogic.instance.OnClearGameInfo ();
	}

    private static void btnFun3_OnClick(GameObject obj)
    {
        ListWindows["SafeBox"].SetVisible(true,true);
    }
	
	private static void LabelRule_OnClick (GameObject obj)
	{
		ListWindows["GameRule"].SetVisible(true,true);
	}

	//快速创建房间
	private static void btnDeskCreate_OnClick (GameObject obj)
	{
		UIFrmCreateDesk.self.SetVisible(true, true);
	}

	//快速查找桌子
	private static void btnDeskFind_OnClick (GameObject obj)
	{
        UIFrmFindDesk.self.SetVisible(true, true);
	}
	/// <summary>
	/// roomList and the caller's list are the same object, so Clear empties the caller's list too.
	/// After this, ShowRoomState disables every room button.
	/// </summary>
	public static void Clear()
	{
		if (roomList != null) 
		{
			roomList.Clear();
			roomList = null;
		}

	}		
}

/// <summary>
/// RoomTip holds the text Room_MouseOver shows for this slot; ShowRoomState and the 2/12 handler
/// refresh it.
/// </summary>
public class UIBtnRoom
{
	public UIImageButton roomImgBtn;
	public BoxCollider roomBoxCollider;
	public UISprite roomBackGround;
	public UISprite roomImgBei;
	public UISprite roomImgBuFengDing;
	
	public UILabel roomLable;
	public UILabel roomDesc;
    public UILabel RoomDiJin;
	public string RoomTip;
}
