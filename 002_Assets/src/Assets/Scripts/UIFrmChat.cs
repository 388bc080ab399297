/*
 * Chat input window that lets the local player type a message or pick a stock phrase, then sends
 * it through MessageLogic.SendMsg_3_10 once logged in. Init caches the widgets and builds the
 * phrase popup from ConstString.DuanYuList. NGUI calls ChatOnSubmit, OnLevelSelectionChange and
 * OnDuanYuSelectionChange by name through eventReceiver and functionName. The index selected in
 * the level popup becomes the send range; picking a level the player's chatLevel or playerType
 * does not allow resets it to the first item and shows a tip for three seconds. PopupDuanYu is
 * static so other windows can map a received phrase back to its index.
 */
using System;
using UnityEngine;
using System.Collections;

public class UIFrmChat : UIWindows
{
    /// <summary>
    /// color_otherNick is the same hex written literally into the outgoing message prefixes below.
    /// </summary>
    private const string color_myNick = "58cf64";
    private const string color_otherNick = "5aaec9";
    private GameObject btnSend;
    private GameObject btnDuanYu;
    private UIInput InputChat;
    private static UIPopupList PopupDuanYu;
    private UIPopupList PopupLevel;
    private UILabel LableChatTip;

    /// <summary>
    /// Set in OnAwake to the live window.
    /// </summary>
    public static UIFrmChat Instance = null;

    private bool IsInit = false;

	public UIFrmChat()
	{
	}

    private void Init()
    {
        if (!IsInit)
        {
            btnSend = transform.FindChild("btnSend").gameObject;
            btnDuanYu = transform.FindChild("btnDaunYu").gameObject;

            InputChat = transform.FindChild("InputChat").GetComponent<UIInput>();
            PopupDuanYu = transform.FindChild("PopupDuanYu").GetComponent<UIPopupList>();
            PopupLevel = transform.FindChild("PopupLevel").GetComponent<UIPopupList>();
            LableChatTip = transform.FindChild("LableChatTip").GetComponent<UILabel>();

            UIEventListener listener = UIEventListener.Get(btnSend);
            listener.onClick = btnSend_OnClick;

            listener = UIEventListener.Get(btnDuanYu);
            listener.onClick = btnDuanYu_OnClick;
            // The method names given here must match the handlers below, because they are looked
            // up by name.
            InputChat.eventReceiver = gameObject; InputChat.functionName = "ChatOnSubmit";
            PopupLevel.eventReceiver = gameObject; PopupLevel.functionName = "OnLevelSelectionChange";
            PopupDuanYu.eventReceiver = gameObject; PopupDuanYu.functionName = "OnDuanYuSelectionChange";

            // Rebuilt from DuanYuList so that item positions line up with duanyu entries;
            // GetPopupListIndex and the chat sound lookup rely on that ordering.
            PopupDuanYu.items.Clear();
            if (ConstString.DuanYuList != null)
            {
                for (int i = 0; i < ConstString.DuanYuList.duanyu.Count; i++)
                {
                    PopupDuanYu.items.Add(ConstString.DuanYuList.duanyu[i].duanyu);
                }
            }
            IsInit = true;
        }
    }

    public override void OnAwake()
	{
        base.OnAwake();
        
        Instance = this;
        Init();
	}

	public override void SetVisible(bool Show,bool IsShowBack)
	{
        base.SetVisible(Show, IsShowBack);
        if (Show)
        {
            LableChatTip.enabled = false;
            // Gives the text field focus so the player can type at once.
            UICamera.selectedObject = InputChat.gameObject;
        }
	}

    private void btnSend_OnClick(GameObject obj)
    {
        // Asks the input to submit its current text, the same as submitting from the field itself.
        InputChat.SendMessage("OnSubmit", SendMessageOptions.DontRequireReceiver);
    }

    private void btnDuanYu_OnClick(GameObject obj)
    {
        PopupDuanYu.gameObject.SetActiveRecursively(true);
        PopupDuanYu.SendMessage("OnSelect", true, SendMessageOptions.DontRequireReceiver);
        PopupDuanYu.SendMessage("OnClick");
    }

    /// <summary>
    /// Level 0 is always allowed. Level 1 needs a chatLevel above 4 and level 2 one above 6, unless
    /// playerType is above 0. For example, chatLevel 5 may use level 1 but not level 2. Any other
    /// level is refused.
    /// </summary>
    private bool CheckChat(int level)
    {
        if (level == 0)
        {
            return true;
        }

        if (level > 0)
        {
            if (level == 1)
            {
                if (Desk.Players[0].chatLevel > 4 || Desk.Players[0].playerType > 0)
                {
                    return true;
                }
            }
            if (level == 2)
            {
                if (Desk.Players[0].chatLevel > 6 || Desk.Players[0].playerType > 0)
                {
                    return true;
                }
            }
        }

        return false;
    }

    private void OnLevelSelectionChange(string str)
    {
        if (MessageLogic.m_LoginState != LogInState.LogIned)
        {
            return;
        }
        int level = SendTypeChange();
        // On refusal, the selection falls back to item 0 so the refused level is not used as the
        // send range.
        if (!CheckChat(level) && level > 0)
        {
            ShowChatErrTip();
            PopupLevel.selection = PopupLevel.items[0];
            return;
        }
    }

    private void OnDuanYuSelectionChange(string duanyu)
    {
        if (MessageLogic.m_LoginState != LogInState.LogIned)
        {
            return;
        }

        duanyu = duanyu.Trim();

        // Phrase messages carry type2 3 and range 0, and receivers split off the phrase at the
        // "[-]" after the nick.
        string str = "[5aaec9]" + Desk.Players[0].Nick + ":[-]" + duanyu;
        SendChatMsg(str, 3, 0);
    }

    /// <summary>
    /// Returns the index of the popup item equal to msg, with both sides trimmed, or -1 if none
    /// matches. Init must have run first, since PopupDuanYu is set there.
    /// </summary>
    public static int GetPopupListIndex(string msg)
    {
        string str = msg.Trim();
        for (int i = 0; i < PopupDuanYu.items.Count; i++)
        {
            if(PopupDuanYu.items[i].Trim() == str)
            {
                return i;
            }
        }
        return -1;
    }

    /// <summary>
    /// Returns the position of the current selection in PopupLevel.items, or 0 when not logged in
    /// or when no item matches.
    /// </summary>
    private int SendTypeChange()
    {
        int index = 0;

        if (MessageLogic.m_LoginState != LogInState.LogIned)
        {
            return index;
        }

        for (byte selection = 0; selection < PopupLevel.items.Count; selection++)
        {
            if (PopupLevel.selection == PopupLevel.items[selection])
            {
                index = selection;
                break;
            }
        }

        return index;
    }

    public static void SendChatMsg(string str, byte type2,int range)
    {
        // Empty text or a missing login drops the message without any tip.
        if (str == string.Empty || MessageLogic.m_LoginState != LogInState.LogIned)
        {
            return;
        }

        // Ranges 1 and 2 are sent with view ID 3, all other ranges with 0.
        int viewID = 0;
        if (range == 2 || range == 1)
        {
            viewID = 3;
        }

        MessageLogic.SendMsg_3_10(3, type2, (byte)range, viewID, str);
    }

    /// <summary>
    /// Typed messages go out with type2 1 and the level index as the range, and empty input returns
    /// false. On iPhone and Android the window closes after sending.
    /// </summary>
    public bool ChatOnSubmit(string str)
    {
        if (str == string.Empty)
        {
            return false;
        }
        string msg = "[5aaec9]" + Desk.Players[0].Nick + ":[-]" + str;
        byte range = (byte)SendTypeChange();
        SendChatMsg(msg, 1, range);

        if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
        {
            SetVisible(false,false);
        }

        return true;
    }

    private void ShowChatErrTip()
    {
        StartCoroutine(IEShowChatErrTip());
    }

    /// <summary>
    /// Shows strChatTip3 for three seconds, then hides it.
    /// </summary>
    private IEnumerator IEShowChatErrTip()
    {
        LableChatTip.text = ConstString.Constring.strChatTip3;
        LableChatTip.enabled = true;
        yield return new WaitForSeconds(3.0f);
        LableChatTip.enabled = false;
    }
}
