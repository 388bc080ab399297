// The chat: its window, whose panel the scene keeps off until the chat button opens it (UIWindows.IsVisible starts false),
// with the ranges to speak to; the chat bubbles over the desk's seats, hidden until a line comes.
using UnityEngine;

public static partial class Scene
{
    static void Chat(UIFrmChat w)
    {
        w.GetComponent<UIPanel>().enabled = false;
        UIPopupList level = w.transform.FindChild("PopupLevel").GetComponent<UIPopupList>();
        level.items.AddRange(new[] { "本桌", "本房间", "各房间" });
        level.selection = level.items[0];
    }

    static void ChatBoxes()
    {
        GameObject boxes = new GameObject("ChatBoxex");
        boxes.SetActive(false);     // 先填好检视面板的字段再 Awake
        UIGameTip[] tips = new UIGameTip[4];
        Transform run = Engine.Find("GameRun").transform;
        for (int i = 0; i < 4; i++)
        {
            tips[i] = run.FindChild("chat" + i).gameObject.AddComponent<UIGameTip>();
            tips[i].gameObject.SetActiveRecursively(false);
        }
        boxes.AddComponent<ChatBoxex>().ChatBox = tips;
        boxes.SetActive(true);
    }
}
