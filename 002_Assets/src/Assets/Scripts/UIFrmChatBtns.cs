/*
 * Holds the chat and chat-list buttons and the scrolling chat history. Init always subscribes to
 * the chat and clear-game events, and to login only when not on a pad and UIFrmChatBtns_Enable is
 * set; in that case the bar appears after a successful login. The clear-game event hides the bar.
 * AddChat routes incoming chat into seat bubbles, phrase sounds, the roll-text ticker and the
 * history list, while the Return key and btnChat toggle the Chat window. Each time the bar is
 * shown, the history panel starts collapsed.
 */
using System;
using UnityEngine;

public class UIFrmChatBtns : UIWindows
{
    private const string color_myNick = "58cf64";
    private const string color_otherNick = "5aaec9";

    /// <summary>
    /// Static so that SetChatListVisible and other code can reach the bar's widgets without an
    /// instance.
    /// </summary>
    public static GameObject btnChatInput;
    public static GameObject btnChatList;
    private bool IsInit = false;
    public static UITextList ChatList;
    public static UIPanel ChatListPanel;

	public UIFrmChatBtns()
	{
	}

    private void Init()
    {
        if (!IsInit)
        {
            if (!GameSDK.IsPad() && HallConfig.UIFrmChatBtns_Enable)
            {
                MessageLogic.event_LoginGame += MessageLogic_event_LoginGame;
            }

            MessageLogic.event_ClearGame += MessageLogic_event_ClearGame;
            MessageLogic.event_Chat += MessageLogic_event_Chat;
            btnChatInput = transform.FindChild("btnChat").gameObject;
            UIEventListener listener = UIEventListener.Get(btnChatInput);
            listener.onClick = btnChatInput_OnClick;

            btnChatList = transform.FindChild("btnChatList").gameObject;
            listener = UIEventListener.Get(btnChatList);
            listener.onClick = btnChatList_OnClick;

            ChatListPanel = transform.FindChild("chatList").GetComponent<UIPanel>();
            ChatList = ChatListPanel.transform.FindChild("textList").GetComponent<UITextList>();

            listener = UIEventListener.Get(ChatList.gameObject);
            listener.onDrag = ChatList_onDrag;
            IsInit = true;
        }
    }

    public override void OnAwake()
	{
        base.OnAwake();
        Init();
        // Starts hidden until the login event or another caller shows it.
        SetVisible(false,false);
	}

	public override void SetVisible(bool Show,bool IsShowBack)
	{
        base.SetVisible(Show, IsShowBack);

        if (Show)
        {
            // Showing the bar always collapses the history panel.
            Init();
            ChatListPanel.gameObject.SetActiveRecursively(false);
        }
	}

    private void MessageLogic_event_Chat(int type, int type2, int siteIndex, int frmId, string msg)
    {
        AddChat(type, type2, siteIndex, frmId, msg);
    }

    private void MessageLogic_event_ClearGame()
    {
        SetVisible(false, false);
    }

    private void MessageLogic_event_LoginGame(int ret, Player p)
    {
        if (ret == 1)
        {
            SetVisible(true, true);
        }
    }


    void Update()
    {
        // Return toggles the Chat window only when chat is enabled, the player is logged in, the
        // device is not a pad, and the SafeBox window is not open.
        if (!HallConfig.UIFrmChat_Enable || MessageLogic.m_LoginState != LogInState.LogIned || GameSDK.IsPad())
        {
            return;
        }

        if (Input.GetKeyUp(KeyCode.Return))
        {
            if (!UIWindows.ListWindows["SafeBox"].IsVisible)
            {
                SetWindowsVisible("Chat", !ListWindows["Chat"].IsVisible);
            }
        }
    }

    private void btnChatInput_OnClick(GameObject obj)
    {
        if (!HallConfig.UIFrmChat_Enable)
        {
            return;
        }
        SetWindowsVisible("Chat", !ListWindows["Chat"].IsVisible);
    }

    private void btnChatList_OnClick(GameObject obj)
    {
        // Toggles the panel's active state and keeps the UIPanel enabled flag in step with it;
        // when opened, the list is selected so it receives input.
        ChatListPanel.gameObject.SetActiveRecursively(!ChatListPanel.gameObject.active);
        ChatListPanel.enabled = ChatListPanel.gameObject.active;

        if (ChatListPanel.enabled)
        {
            UICamera.selectedObject = ChatList.gameObject;
            ChatList.SendMessage("OnSelect", true);
        }
    }

    private void ChatList_onDrag(GameObject obj, Vector2 vec)
    {
        // Drag distance is scaled by 0.1 before scrolling, so a 50-pixel vertical drag scrolls by
        // 5.
        ChatList.SendMessage("OnScroll", vec.y * 0.1f);
    }

    /// <summary>
    /// chatIndex is 1-based into DuanYuList.duanyu. The sound key joins the speaker's SoundID,
    /// psoundType and the phrase's sound name with underscores: SoundID 2, type 3 and sound name
    /// "x" give "2_3_x".
    /// </summary>
    private void PlayChatSound(int chatIndex, int siteIndex, int psoundType)
    {
        int soundID = Desk.Players[siteIndex].SoundID;
        string chatSound = soundID.ToString() + "_" + psoundType + "_" + ConstString.DuanYuList.duanyu[chatIndex - 1].duanyuSound;
        SoundHelper.Self.PlayChatSound(chatSound, SoundType.chatSound);
    }

    /// <summary>
    /// Type 1 and 2 messages skip the seat handling. For type 3 with type2 1 or 3, the text after
    /// the first "[-]" is the spoken part. It is shown as a bubble for a seat on the desk when
    /// frmid is 0, and for type2 3 it is matched against the phrase popup to play that phrase's
    /// sound.
    /// </summary>
    private void AddChat(int type, int type2, int siteIndex, int frmid, string msg)
    {
        if (type == 1 || type == 2)
        {
        }
        else if (type == 3)
        {
            if (type2 == 1 || type2 == 3)
            {
                int index = msg.IndexOf("[-]");
                // The spoken text starts 3 characters after "[-]"; for "[5aaec9]Nick:[-]hi" it is
                // "hi".
                string str = msg.Substring(index + 3, msg.Length - (index + 3));

                if (siteIndex < Desk.DeskPlayerNum && frmid == 0)
                {
                    ChatBoxex.ShowChatBox(siteIndex, str);
                }

                if (type2 == 3 && siteIndex < Desk.DeskPlayerNum)
                {
                    int selectionIndex = UIFrmChat.GetPopupListIndex(str);
                    if (selectionIndex >= 0)
                    {
                        // GetPopupListIndex is 0-based while PlayChatSound expects a 1-based
                        // index, hence the +1.
                        PlayChatSound(selectionIndex + 1, siteIndex, 3);
                    }
                }
            }
        }

        // When frmid has bit value 2 set, a copy goes to the roll text, prefixed by strChatTip1
        // for type 1 and by strChatTip2 otherwise.
        if ((frmid & 2) > 0)
        {
            string tipChatMsg = msg;
            if (type == 1)
            {
                tipChatMsg = ConstString.Constring.strChatTip1 + msg;
            }
            else
            {
                tipChatMsg = ConstString.Constring.strChatTip2 + msg;
            }
            UIRollText.AddText(tipChatMsg);
        }

        // Type 3 messages with type2 2 stop here and never reach the history list.
        if (type == 3 && type2 == 2)
        {
            return;
        }

        string str1 = msg;
        // For the local seat's own messages, the other-nick colour in the prefix is swapped for
        // color_myNick, so they look different in the history.
        if (type == 3 && siteIndex == 0)
        {
            int index = msg.IndexOf("[-]");
            string str = msg.Substring(index + 3, msg.Length - (index + 3));

            string left = msg.Substring(0, index).Replace(color_otherNick, color_myNick);
            str1 = left + "[-]" + str;
        }

        // With bit value 2 set in frmid, the history line becomes the raw msg with the tip prefix,
        // replacing any recolouring above.
        if ((frmid & 2) > 0)
        {
            if (type == 1)
            {
                str1 = ConstString.Constring.strChatTip1 + msg;
            }
            else
            {
                str1 = ConstString.Constring.strChatTip2 + msg;
            }
        }

        ChatList.Add(str1);
    }

    /// <summary>
    /// Works like the list button but sets an explicit state instead of toggling.
    /// </summary>
    public static void SetChatListVisible(bool show)
    {
        ChatListPanel.gameObject.SetActiveRecursively(show);
        ChatListPanel.enabled = ChatListPanel.gameObject.active;

        if (ChatListPanel.enabled)
        {
            UICamera.selectedObject = ChatList.gameObject;
            ChatList.SendMessage("OnSelect", true);
        }
    }
}
