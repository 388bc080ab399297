/*
 * Lets the player create a desk in one of up to three rooms. Each room slot can be selected, have
 * its base-stake multiplier cycled, and send a create request through MessageLogic.SendMsg_2_11.
 * Init looks up the controls lazily on the first SetVisible(true) and subscribes to
 * MessageLogic.event_Desk once. Each showing resets the multipliers, stacks the creatable rooms
 * vertically and dims those Desk.Players[0] cannot enter. isCreateing ties a create click to the
 * next desk event, so only that reply closes the window with the desk password.
 */
using UnityEngine; 
 
 
public class UIFrmCreateDesk : UIWindows  
{    
    /// <summary>
    /// Background colours double as selection state: a slot counts as selected when its back colour
    /// equals selectsprite exactly.
    /// </summary>
    static private Color selectsprite = new Color(1, 1, 1); 
    static private Color defaultsprite = new Color(0.8f, 0.8f, 0.8f); 
    static private Color dissprite = new Color(0.4f, 0.4f, 0.4f); 
    private const int DeskRoomNum = 3; 
    /// <summary>
    /// Vertical layout: the nth shown room goes at y = bposy - n*spacey, which gives 10, -115 and
    /// -240.
    /// </summary>
    const int bposy = 10; 
    const int spacey = 125; 
    private static Transform tranf = null; 
    /// <summary>
    /// Inspector text whose '*' is replaced by the desk password; OnAwake copies it to
    /// StaticDesc_Create for the static handlers.
    /// </summary>
    public string Desc_Create; 
    static private bool isCreateing=false; 
	
	static public bool IsInit=false; 
	
    static private GameObject[] DeskRoomType = new GameObject[DeskRoomNum]; 
    static private UISprite[] roomBack = new UISprite[DeskRoomNum]; 
    static private GameObject[] btnCreate = new GameObject[DeskRoomNum]; 
    static private GameObject[] btnAdd = new GameObject[DeskRoomNum]; 
    static private UILabel[] LabelDiJing= new UILabel[DeskRoomNum]; 
    static private UILabel[] LabelDesc= new UILabel[DeskRoomNum]; 
    /// <summary>
    /// Per-room multiplier from 1 to the room's max_Dijing, reset to 1 each time the window is
    /// shown.
    /// </summary>
    static private int[] maxAdd=new int[DeskRoomNum]; 
     
    static private GameObject btn_close=null; 
    static private UILabel LabelDesc_Create = null; 
    static private string StaticDesc_Create; 
    public static UIFrmCreateDesk self=null;  
 
    public override void OnAwake() 
    {     
	
        base.OnAwake(); 
        self = this; 
        tranf = this.gameObject.transform; 
        StaticDesc_Create = Desc_Create; 
		
		// Hiding here means Init does not run until the window is first shown.
		SetVisible(false,false); 
    } 
    static private void Init() 
    { 
        if(!IsInit) 
        { 
            MessageLogic.event_Desk += MessageLogic_event_Desk; 
            btn_close = tranf.FindChild("btn_close").gameObject; 
            UIEventListener.Get(btn_close).onClick = btn_close_OnClick; 
            LabelDesc_Create = tranf.FindChild("LabelDesc").GetComponent<UILabel>(); 
            LabelDesc_Create.text = ""; 
 
            Transform roomTrans; 
            for(int i=0 ; i< DeskRoomNum ; i++) 
            { 
                roomTrans= tranf.FindChild("btnRoom"+i); 
                if (roomTrans!=null) 
                { 
                    DeskRoomType[i] = roomTrans.gameObject; 
                    UIEventListener.Get(DeskRoomType[i]).onClick = DeskRoomType_OnClick; 
 
                    roomBack[i] = roomTrans.FindChild("back").GetComponent<UISprite>(); 
 
                    btnCreate[i] = roomTrans.FindChild("btnCreate").gameObject; 
                    UIEventListener.Get(btnCreate[i]).onClick = btnCreate_OnClick; 
 
                    btnAdd[i] = roomTrans.FindChild("btnAdd").gameObject; 
                    UIEventListener.Get(btnAdd[i]).onClick = btnAdd_OnClick; 
 
                    LabelDiJing[i]=roomTrans.FindChild("LabelDijing").GetComponent<UILabel>(); 
 
                    LabelDesc[i] = roomTrans.FindChild("LabelDesc").GetComponent<UILabel>(); 
                } 
            } 
            IsInit = true; 
        } 
    } 
 
 
    /// <summary>
    /// Type 1 shows the password message and closes the window only when a create is pending and
    /// Desk.DeskPwd is above 0. Type 100 shows desc. Both types end the pending state.
    /// </summary>
    static private void MessageLogic_event_Desk(int type, string desc) 
    { 
        switch(type) 
        { 
           case 1: 
                if(Desk.DeskPwd > 0 && isCreateing) 
                { 
                    HallMsgBox.ShowMsxBox(StaticDesc_Create.Replace("*",Desk.DeskPwd.ToString()),null); 
                    self.SetVisible(false,false); 
                } 
                isCreateing = false; 
            break; 
           case 100: 
                HallMsgBox.ShowMsxBox(desc,null); 
                isCreateing = false; 
            break; 
        } 
    } 
 
    /// <summary>
    /// Selects a room only if it can be created, and the loop stops at the matching slot. Other
    /// selected slots go back to the default colour, while dimmed slots keep theirs.
    /// </summary>
    static private void DeskRoomType_OnClick(GameObject obj) 
    { 
        for(int i=0 ; i< DeskRoomNum ; i++) 
        { 
            if(DeskRoomType[i] == obj) 
            { 
                if(Room.RoomList[i].IsCreate) 
                { 
                    roomBack[i].color = selectsprite; 
                    LabelDesc_Create.text = Room.RoomList[i].roomDesc3; 
                    for(int ii=0 ; ii < DeskRoomNum ; ii++) 
                    { 
                        if(i != ii) 
                        { 
                            if(roomBack[ii].color.Equals(selectsprite)) 
                            { 
                               roomBack[ii].color = defaultsprite; 
                            } 
                        } 
                    } 
                } 
 
                break; 
            } 
        } 
    } 
 
    /// <summary>
    /// Refused while MessageLogic.IsInGameing is set. Otherwise sends the room index and the slot's
    /// multiplier as a byte, and marks a create as pending so the next event_Desk type 1 closes the
    /// window.
    /// </summary>
    static private void btnCreate_OnClick(GameObject obj) 
    { 
        if (MessageLogic.IsInGameing) 
        { 
            HallMsgBox.ShowMsxBox(ConstString.Constring.strRoomInGameCreateFalse, null); 
            return; 
        } 
 
        for(int i=0 ; i< DeskRoomNum ; i++) 
        { 
            if (btnCreate[i] == obj) 
            { 
                if(Room.RoomList[i].IsCreate) 
                { 
                    if(Room.checkCanEnterRoom(Desk.Players[0],Room.RoomList[i])) 
                    { 
                        MessageLogic.SendMsg_2_11(1,Room.RoomList[i].RoomIndex,0,0,0,0,(byte)maxAdd[i],0); 
                        isCreateing = true; 
                    } 
                    else 
                    { 
                        HallMsgBox.ShowMsxBox(ConstString.Constring.strRoomCreateFalse,null); 
                    } 
                } 
                break; 
            } 
        } 
    } 
 
    static private void btnAdd_OnClick(GameObject obj) 
    { 
        for(int i=0 ; i< DeskRoomNum ; i++) 
        { 
            if (btnAdd[i] == obj) 
            { 
                if(Room.RoomList[i].IsCreate) 
                { 
                    // Cycles from 1 through max_Dijing: with a max of 3 the sequence is 1, 2, 3,
                    // 1. The label then shows DiJin times the multiplier, for example 100 × 2 =
                    // 200.
                    maxAdd[i] = (maxAdd[i] % Room.RoomList[i].max_Dijing)+1; 
                    LabelDiJing[i].text=(Room.RoomList[i].DiJin*maxAdd[i]).ToString(); 
                } 
 
                break; 
            } 
        } 
    } 
 
    static private void btn_close_OnClick(GameObject obj) 
    { 
        self.SetVisible(false,false); 
    } 
 
    /// <summary>
    /// On show, rooms that cannot be created are hidden and the others are placed in order. Those
    /// Desk.Players[0] cannot enter lose their collider and buttons, and the first enterable room
    /// is selected through DeskRoomType_OnClick.
    /// </summary>
    override public void SetVisible(bool Show,bool IsShowBack) 
    { 
        bool first = false; 
        base.SetVisible(Show,IsShowBack); 
        { 
            if (Show) 
            { 
				Init(); 
                int roomcount = 0; 
                for(int i=0;i<DeskRoomNum;i++) 
                { 
                    LabelDesc[i].text = Room.RoomList[i].roomDesc1; 
                    LabelDiJing[i].text = Room.RoomList[i].DiJin.ToString(); 
                    maxAdd[i] = 1; 
                    if(!Room.RoomList[i].IsCreate) 
                    { 
                        DeskRoomType[i].SetActiveRecursively(false); 
                    } 
                    else{ 
                        DeskRoomType[i].transform.localPosition = new Vector3(DeskRoomType[i].transform.localPosition.x,(bposy-roomcount*spacey),DeskRoomType[i].transform.localPosition.z); 
 
                        if(!Room.checkCanEnterRoom(Desk.Players[0],Room.RoomList[i])) 
                        { 
                            DeskRoomType[i].GetComponent<BoxCollider>().enabled = false; 
                            btnCreate[i].SetActiveRecursively(false); 
                            btnAdd[i].SetActiveRecursively(false); 
                            roomBack[i].color =  dissprite; 
                        } 
                        else 
                        { 
                            DeskRoomType[i].GetComponent<BoxCollider>().enabled = true; 
                            btnCreate[i].SetActiveRecursively(true); 
                            btnAdd[i].SetActiveRecursively(true); 
                            roomBack[i].color = defaultsprite; 
                            if(!first) 
                            { 
                                DeskRoomType_OnClick(DeskRoomType[i]); 
                                first = true;  
                            } 
                        } 
                        roomcount++; 
                    } 
                    if(roomcount >= DeskRoomNum) 
                        break; 
                }                 
            } 
        } 
    } 
} 
