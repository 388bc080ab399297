/*
 * Root of the hall. Awake publishes the instance, camera, match-item prefab and background through
 * static fields and subscribes to login and room-list messages. The hall opens on the Login
 * window, and a login result of 1 closes it. A room list fills UIFrmRoom and shows roomList unless
 * the player is already at a desk.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 大厅根节点：背景、UI摄像机，登录后关闭登录窗口并显示房间列表
/// </summary>
public class UIHall : MonoBehaviour
{
    public static MonoBehaviour static_UIHall;
    public static Camera static_hallUICamera;
    public static GameObject static_pre_MatchWidget;
    public GameObject pre_MatchWidget;  //比赛列表项预设
    private static GameObject Background;

    void Awake()
    {
        static_UIHall = this;
        static_pre_MatchWidget = pre_MatchWidget;
        static_hallUICamera = transform.FindChild("Camera").GetComponent<Camera>();
        // Static so the static setters can reach it. It stays null until Awake, which
        // SetBackgroundVisible checks for.
        Background = transform.FindChild("Background").gameObject;

        MessageLogic.event_LoginGame += new Event_LoginGame(MessageLogic_event_LoginGame);
        MessageLogic.event_DecodeMsg_2_10 += new Event_DecodeMsg_2_10(MessageLogic_event_DecodeMsg_2_10);
    }

    //大厅从登录窗口开始
    void Start()
    {
        UIWindows.SetWindowsVisible("Login", true);
    }

    void MessageLogic_event_LoginGame(int ret, Player p)
    {
        if (ret == 1)
        {
            UIWindows.SetWindowsVisible("Login", false);
        }
    }

    //房间列表
    void MessageLogic_event_DecodeMsg_2_10(List<RoomType> room)
    {
        UIFrmRoom.InitRoomList(room, Desk.Players[0]);
        if (!Desk.IsInDesk())   //断线重连回到桌上时不盖住桌子
            UIWindows.SetWindowsVisible("roomList", true);
    }

    public static void SetBackgroundVisible(bool boo)
    {
        if (Background != null)
        {
            Background.SetActiveRecursively(boo);
        }
    }

    //进入房间：关闭大厅窗口
    public static void SetHallHidden()
    {
        foreach (UIWindows win in UIWindows.ListWindows.Values)
        {
            // Entries without a window or parent transform are skipped; every other window is
            // hidden.
            if (win != null && win.parentTransform != null)
            {
                win.SetVisible(false, false);
            }
        }
        SetBackgroundVisible(false);
    }
}
