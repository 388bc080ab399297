/*
 * Drives three desk action buttons: begin, ready and leave. Start caches the buttons and their
 * child labels, wires the click handlers and hides every button. While the user is logged in,
 * ShowGameOper shows either the begin button or the ready and leave pair, and relabels them by
 * desk type. Each click handler sends desk or room messages that depend on the local player's
 * state in Desk.Players[0]. It then hides all buttons and the UIDaoJiShi countdown.
 */
using UnityEngine;

public class UIMainOper : MonoBehaviour {
	
	private static UIMainOper self = null;
	
	public static UIMainOper Self
	{
		get
		{
			return self;
		}
	}
	
	/// <summary>
	/// The two arrays are indexed together: 0 is begin, 1 is ready and 2 is leave, matching the
	/// order Start fills them.
	/// </summary>
	private const int cnButtonNum = 3;
	private UIImageButton[] AllBtn = new UIImageButton[cnButtonNum];
	private UILabel[] allBtnLabel = new UILabel[cnButtonNum];
	// Use this for initialization
	void Start () {
		if(self == null)
			self = this;
		
		AllBtn[0] = this.transform.FindChild("btnBegin").GetComponent<UIImageButton>();
		AllBtn[1] = this.transform.FindChild("btnReady").GetComponent<UIImageButton>();
		AllBtn[2] = this.transform.FindChild("btnLeave").GetComponent<UIImageButton>();
		UIEventListener.Get(AllBtn[0].gameObject).onClick = delegate { sm_Begin_Click(); };
		UIEventListener.Get(AllBtn[1].gameObject).onClick = delegate { sm_Ready_Click(); };
		UIEventListener.Get(AllBtn[2].gameObject).onClick = delegate { sm_Leave_Click(); };

        // index keeps each label in the same slot as its button. Every button stays hidden until
        // ShowGameOper enables it.
        int index = 0;
        foreach (UIImageButton btn in AllBtn)
        {
            allBtnLabel[index] = btn.GetComponentInChildren<UILabel>();
            btn.gameObject.SetActiveRecursively(false);
            index++;
        }
	}

    /// <summary>
    /// Type 1 shows only the begin button, and type 2 shows ready and leave. Any other type changes
    /// nothing while logged in. When not logged in, all buttons and the countdown are hidden.
    /// </summary>
    public void ShowGameOper(byte type)
    {
        if (MessageLogic.m_LoginState == LogInState.LogIned)
        {
            if (type == 1)
            {
                if (Desk.DeskType == 1)
                {
                    allBtnLabel[0].text = GameString.cnString.btn_QuitDesk;
                    
                }
                else
                {
                    allBtnLabel[0].text = GameString.cnString.btn_Start;
                }
                AllBtn[0].gameObject.SetActiveRecursively(true);
                AllBtn[1].gameObject.SetActiveRecursively(false);
                AllBtn[2].gameObject.SetActiveRecursively(false);
            }
            else if (type == 2)
            {
                AllBtn[0].gameObject.SetActiveRecursively(false);
                AllBtn[1].gameObject.SetActiveRecursively(true);
                AllBtn[2].gameObject.SetActiveRecursively(true);
                if (Desk.DeskType == 1)
                {
                    allBtnLabel[2].text = GameString.cnString.btn_QuitDesk;
                }
                else
                {
                    allBtnLabel[2].text = GameString.cnString.btn_ChangeDesk;
                }

                // The countdown is shown when DeskType is 0, or when the local player is not the
                // desk owner.
                if (Desk.DeskType == 0 || Desk.Owner != Desk.Players[0].Uid)
                {
                    UIDaoJiShi.solf.ShowOper(2, 8);
                }
            }
        }
        else
            Hide();
    }

	/// <summary>
	/// Deactivates only the buttons that are currently active, but always hides the countdown.
	/// </summary>
	public void Hide()
	{
		foreach(UIImageButton btn in AllBtn)
		{
			if(btn.gameObject.active)
			{
                btn.gameObject.SetActiveRecursively(false);
			}
		}
        UIDaoJiShi.solf.Hide();
	}

	/// <summary>
	/// A watcher sends 3_1 with 1. A seated player who is not playing sends 4_1 on desk type 0. On
	/// other desk types that player sends 3_1 with 2, then 2_11 with the current room index. A
	/// playing player sends nothing.
	/// </summary>
	void sm_Begin_Click()
	{
        if (MessageLogic.m_LoginState == LogInState.LogIned)
        {
            if (Desk.Players[0].State == PlayerState.DESK_WATCH)
            {
                MessageLogic.SendMsg_3_1(1, 0, 0);
            }
            else  if (Desk.Players[0].State != PlayerState.DESK_PLAYING)
            {
                if (Desk.DeskType == 0)
                    GameMsg.Self.SendMsg_4_1(true);
                else
                {
                    MessageLogic.SendMsg_3_1(2, 0, 0);
                    MessageLogic.SendMsg_2_11(2, Room.currRoomInfo.roomIndex, 0, 0, 0, 0);
                }
            }
        }
        Hide();
	}

    /// <summary>
    /// Same as the begin handler, except a seated, non-playing player always sends 4_1, whatever
    /// the desk type.
    /// </summary>
    void sm_Ready_Click()
    {
        if (MessageLogic.m_LoginState == LogInState.LogIned)
        {
            if (Desk.Players[0].State == PlayerState.DESK_WATCH)
            {
                MessageLogic.SendMsg_3_1(1, 0, 0);
            }
            else if (Desk.Players[0].State != PlayerState.DESK_PLAYING)
            {
                GameMsg.Self.SendMsg_4_1(true);
            }
        }
        Hide();
    }
	
	/// <summary>
	/// A non-watcher sends 3_1 with 2, then either 3_1 with 1 on desk type 0, or 2_11 with the room
	/// index on other desk types. A watcher only sends 3_1 with 1.
	/// </summary>
	void sm_Leave_Click()
	{
        if (MessageLogic.m_LoginState == LogInState.LogIned)
        {
            if (Desk.Players[0].State != PlayerState.DESK_WATCH)
            {
                MessageLogic.SendMsg_3_1(2, 0, 0);
                if (Desk.DeskType == 0)
                {
                    MessageLogic.SendMsg_3_1(1, 0, 0);
                }
                else
                {
                    MessageLogic.SendMsg_2_11(2, Room.currRoomInfo.roomIndex, 0, 0, 0, 0);
                }
            }
            else if (Desk.Players[0].State == PlayerState.DESK_WATCH)
            {
                MessageLogic.SendMsg_3_1(1, 0, 0);
            }
        }
        Hide();
	}
}
