/*
 * Lets a player look up a private desk by its numeric password and ask to join it. The two buttons
 * parse the input box and send a command 2/13 request, with option 0 to query or 1 to enter. The
 * server's 2/13 reply comes back through MessageLogic's message event. It either fills the info
 * label from a template captured during the first Init, or, when the desk is open, sends a 2/11
 * join request. All widget references and the init flag are static and are bound lazily by Init
 * through the instance kept in self, so OnAwake must have run before any show or reply reaches
 * Init.
 */
using UnityEngine;

/// <summary>
/// 按私密房间密码查房间
/// </summary>
public class UIFrmFindDesk : UIWindows
{
    /// <summary>
    /// Set in OnAwake; the static handlers reach the window instance only through this field.
    /// </summary>
    public static UIFrmFindDesk self;
    //初始化窗口界面，绑定变量
    private static bool IsInit = false;
    public override void OnAwake()
    {
        base.OnAwake();
        self = this;
        // Hiding does not call Init, so widgets stay unbound until the first show.
        SetVisible(false, false);
    }

    private static void Init()
    {
        if(!IsInit)
        {
            // The reply handler is attached only here, so 2/13 replies are processed only after
            // Init has run once through a first SetVisible(true).
            MessageLogic.event_MessageArrivaled += new Event_MessageArrivaled(MessageLogic_event_MessageArrivaled);
            MessageLogic.event_Desk += new Event_Desk(MessageLogic_event_Desk);
            Transform ts = self.transform;

            btnClose = ts.FindChild("btnClose").gameObject;
            UIEventListener ue = UIEventListener.Get(btnClose);
            ue.onClick = new UIEventListener.VoidDelegate(btnClose_OnClick);

            btnFind = ts.FindChild("btnFind").gameObject;
            ue = UIEventListener.Get(btnFind);
            ue.onClick = new UIEventListener.VoidDelegate(btnFind_OnClick);

            btnEnter = ts.FindChild("btnEnter").gameObject;
            ue = UIEventListener.Get(btnEnter);
            ue.onClick = new UIEventListener.VoidDelegate(btnEnter_OnClick);

            Input_DeskPwd = ts.FindChild("Input_DeskPwd").GetComponent<UIInput>();
            Input_DeskPwd.text = string.Empty;
            LabelDeskInfo = ts.FindChild("LabelDeskInfo").GetComponent<UILabel>();
            // The label's design-time text is kept as a template with '#', '%' and '&'
            // placeholders before the label is cleared.
            deskinfoStr = LabelDeskInfo.text;
            LabelDeskInfo.text = string.Empty;
            IsInit = true;
        }
    }

    private static void MessageLogic_event_Desk(int type, string desc)
    {
        // A desk event of type 1 closes the window; self is checked because this static handler
        // can fire before OnAwake.
        if (type == 1 && self != null)
        {
            self.SetVisible(false, false);
        }
    }
    //-----------------------------
    private static GameObject btnClose;
    private static GameObject btnFind;
    private static GameObject btnEnter;

    // 房间密码输入框
    private static UIInput Input_DeskPwd;
    // 房间信息显示label
    private static UILabel LabelDeskInfo;

    private static string deskinfoStr;

    /// <summary>
    /// 消息处理
    /// </summary>
    /// <param name="msg"></param>
    private static void MessageLogic_event_MessageArrivaled(MessageDate msg)
    {
        // Only replies to command 2, sub-command 13 are handled here.
        if (msg.MessageCmd == 2 && msg.MessageSCmd == 13)
        {
            Init();
            // The first byte is the result; 1 means a desk was found, and anything else means the
            // rest of the body is error text.
            byte type = msg.ReadByte();
            if (1 == type) // 会话动作类型，成功
            {
                int roomId = msg.ReadInt32(); // 桌子所在房间的索引
                int deskNo = msg.ReadInt32(); // 桌子号
                int deskpwd = msg.ReadInt32(); // 桌子密码
                int deskIndex = msg.ReadInt32();// 桌子唯一ID

                int status = msg.ReadByte(); // 桌子状态
                // 18 is the fixed part already read: 1 result byte, four 4-byte ints and 1 status
                // byte (1 + 16 + 1). The remaining bytes are the players' names.
                string names = msg.ReadUTf8String(msg.MessageSize - 18); // 桌子内玩家信息

                RoomType rt = Room.GetRoomTypeByRoomIndex(roomId);
                // Status 0 only shows the desk. For example, index 57 in a room whose roomDesc1 is
                // "A" turns "#/%/&" into "57/A/names". The room part stays empty when the room
                // type is unknown.
                if (0 == status)  // 房间状态，需要密码但是没输入，显示信息。
                {
                    string roomname = string.Empty;
                    if (rt != null)
                    {
                        roomname = rt.roomDesc1;
                    }
                    LabelDeskInfo.text = deskinfoStr
                        .Replace("#", deskIndex.ToString())
                        .Replace("%", roomname)
                        .Replace("&", names);
                }
                else if (1 == status) // 已经密码，且密码正确，//向服务器发消息 进入房间
                {
                    // When the returned password is positive and equals Desk.DeskPwd, no join
                    // request is sent and the window just closes.
                    if (deskpwd > 0 && deskpwd == Desk.DeskPwd)
                    {
                        if (self != null)
                        {
                            self.SetVisible(false, false);
                        }
                        return;
                    }
					// 密码正确 进入房间
                    if (Room.checkCanEnterRoom(Desk.Players[0], rt))
                    {
                        // The join request carries the room index and the desk password; the other
                        // arguments are sent as zero.
                        MessageLogic.SendMsg_2_11(1, roomId, 0, 0, 0, 0, 0, deskpwd);
                    }
                    else
                    {
                        HallMsgBox.ShowMsxBox(ConstString.Constring.strRoomEnterFalse,null);
                    }
                }
            }
            else
            {
                // On failure, everything after the single result byte is a UTF-8 message that is
                // shown in a box.
                string msgDesc = msg.ReadUTf8String(msg.MessageSize - 1);
                HallMsgBox.ShowMsxBox(msgDesc,null);
            }
        }
    }

    public override void SetVisible(bool Show, bool IsShowBack)
    {
        base.SetVisible(Show, IsShowBack);

        if (Show)
        {
            Init();
            // Every show starts with an empty label and input; focus goes to the input box except
            // on a pad.
            LabelDeskInfo.text = string.Empty;
            Input_DeskPwd.text = string.Empty;
            if (!GameSDK.IsPad())
            {
                UICamera.selectedObject = Input_DeskPwd.gameObject;
            }
        }
    }



    #region UI事件
    /// <summary>
    /// 关闭按钮事件
    /// </summary>
    /// <param name="obj"></param>
    private static void btnClose_OnClick(GameObject obj)
    {
        self.SetVisible(false, false);
    }

    /// <summary>
    /// 查询房间
    /// </summary>
    /// <param name="obj"></param>
    private static void btnFind_OnClick(GameObject obj)
    {
        // Non-numeric text such as "abc" clears the box and sends nothing; "0" or a negative
        // number is silently ignored.
        int pwd = 0;
        try
        {
            // 从输入框取得房间密码
            pwd = int.Parse(Input_DeskPwd.text);
        }
        catch (System.Exception e)
        {
            Input_DeskPwd.text = string.Empty;
            return;
        }

        if (pwd > 0)
        {
            // 查询桌子
            SendMsg_2_13(pwd, 0);
        }
    }

    /// <summary>
    /// 进入该查询到的房间
    /// </summary>
    /// <param name="obj"></param>
    private static void btnEnter_OnClick(GameObject obj)
    {
        // Entering is refused while a game is in progress, before the input is even parsed.
        if (MessageLogic.IsInGameing)
        {
            HallMsgBox.ShowMsxBox(ConstString.Constring.strRoomInGameEnterFalse, null);
            return;
        }

        int pwd = 0;
        try
        {
            pwd = int.Parse(Input_DeskPwd.text);
        }
        catch (System.Exception e)
        {
            Input_DeskPwd.text = string.Empty;
            return;
        }
        if (pwd > 0)
        {
            // 发送进入桌子的消息
            SendMsg_2_13(pwd, 1);
        }
    }
    #endregion

    /// <summary>
    /// 按桌子密码查桌子消息
    /// </summary>
    /// <returns></returns>
    private static void SendMsg_2_13(int pwd, byte opt)
    {
        // The request body is the int password followed by the option byte: 0 to query, 1 to
        // enter.
        MessageDate msg = new MessageDate();
        MessageManage.InitMessageHead(msg, 2, 13);
        msg.WriteDate(pwd);
        msg.WriteDate(opt);
        MessageManage.SendMessage(msg);
    }
}
