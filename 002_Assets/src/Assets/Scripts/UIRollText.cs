/*
 * Queues announcement texts and shows each one for five seconds in turn. AddText starts a Roll
 * only when none is running and the window has awoken. Texts added during a roll join the same
 * loop, which hides the window once the queue is empty. Text added before OnAwake waits for a
 * later AddText.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 滚动公告：依次显示收到的文字
/// </summary>
public class UIRollText : UIWindows
{
    private const float ShowTime = 5f;
    private static UIRollText self;
    private static Queue<string> texts = new Queue<string>();
    private static bool IsRolling = false;
    private UILabel LabelText;

    public override void OnAwake()
    {
        base.OnAwake();
        self = this;
        LabelText = transform.FindChild("Label").GetComponent<UILabel>();
        SetVisible(false, false);
    }

    public static void AddText(string text)
    {
        texts.Enqueue(text);
        if (!IsRolling && self != null)
        {
            IsRolling = true;
            self.SetVisible(true, false);
            self.StartCoroutine(self.Roll());
        }
    }

    IEnumerator Roll()
    {
        while (texts.Count > 0)
        {
            LabelText.text = texts.Dequeue();
            yield return new WaitForSeconds(ShowTime);
        }
        IsRolling = false;
        SetVisible(false, false);
    }
}
