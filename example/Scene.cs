// The scene's objects with the game's scripts, under the names the code looks them up by,
// and the inspector fields the scripts cannot run without.
using UnityEngine;

public static partial class Scene
{
    public static GameObject Hall;

    public static void Build()
    {
        new GameObject("MessageLogic").AddComponent<MessageLogic>();
        Hall = new GameObject("UIHall");
        Hall.AddComponent<UIHall>();
        new GameObject("Progress").AddComponent<UIFrmProgress>();
        new GameObject("MsgBox").AddComponent<HallMsgBox>();
        Window<UIFrmLogin>("Login", true);
        Reg(Window<UIFrmReg>("Regeist", true));
        Rooms(Window<UIFrmRoom>("roomList", true));
        Matches(Window<UIFrmMatch>("matchListRoot", true));
        SafeBox(Window<UIFrmSafeBox>("SafeBox", true));
        Window<UIFrmInputMoney>("InputMoney", true);
        Window<UIFrmGameRule>("GameRule", true);
        Window<UIFrmPlayerInfo>("PlayerInfo", true);
        Window<UIFrmRightGame>("RightGame", false);
        Window<UIFrmRightLogin>("RightLogin", false);
        Window<windowsRight>("windowsRight", false);
        Window<UIFrmButtom>("Buttom", false);
        Window<UIFrmButtomRight>("ButtomRight", false);
        Settings(Window<UIFrmGameSet>("GameSet", true));
        Chat(Window<UIFrmChat>("Chat", false));
        Window<UIFrmChatBtns>("ChatBtns", false);
        Window<UIRollText>("RollText", false);
        DeskObjects();
        ChatBoxes();
        Teach();
        Prizes();
    }

    // a window: its object, its script and, for the hall's main windows, the shared parent that makes them exclusive
    public static T Window<T>(string name, bool main) where T : UIWindows
    {
        GameObject go = new GameObject(name);
        go.AddComponent<UIPanel>();
        T w = go.AddComponent<T>();
        if (main) w.parentTransform = Hall.transform;
        return w;
    }
}
