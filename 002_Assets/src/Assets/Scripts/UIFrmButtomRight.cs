/*
 * Runs the bottom-right function bar. On a non-pad device it wires seven panel buttons that toggle
 * hall windows or the score view, and it reveals btnFunc after a successful login. A coroutine
 * counts HiddenTime down once a second, and a click on btnFunc or a hover over any panel button
 * resets it to ShowTime. When the count reaches zero, the bar simulates a click on btnFunc if the
 * button panel is still raised. On a pad, btnFunc stays hidden and no handlers are wired.
 */
using System;
using UnityEngine;
using System.Collections;

public class UIFrmButtomRight : UIWindows {


    /// <summary>
    /// Seconds without a click or hover before the raised button panel is folded away.
    /// </summary>
    private const int ShowTime = 10;

    /// <summary>
    /// Flipped on each score click and passed to MessageLogic.OnShowScore; it starts false.
    /// </summary>
    private bool ScoreState = false;
    /// <summary>
    /// Seconds left before the auto-collapse; 0 means the countdown is idle.
    /// </summary>
    private int HiddenTime = 0;

    private GameObject btnFunc;

    /// <summary>
    /// 房间按钮
    /// </summary>
    private GameObject btnRoom;

    /// <summary>
    /// 比赛按钮
    /// </summary>
    private GameObject btnMatch;

    /// <summary>
    /// 玩家个人信息按钮
    /// </summary>
    private GameObject btnPlayer;

    /// <summary>
    /// 游戏规则按钮
    /// </summary>
    private GameObject btnRule;

    /// <summary>
    /// 现金保险箱界面按钮
    /// </summary>
    private GameObject btnSafeBox;

    /// <summary>
    /// 积分榜按钮
    /// </summary>
    private GameObject btnScore;

    /// <summary>
    /// 充值按钮
    /// </summary>
    private GameObject btnInput;

    private UIButtonTween btnTween;


	public UIFrmButtomRight()
	{
	}

    public override void OnAwake()
	{
        base.OnAwake();
        if (!GameSDK.IsPad())
        {
            MessageLogic.event_LoginGame += MessageLogic_event_LoginGame;

            btnFunc = this.transform.FindChild("btnFunc").gameObject;
            btnTween = btnFunc.GetComponent<UIButtonTween>();
            // Hidden until a successful login reveals it.
            btnFunc.SetActiveRecursively(false);
            UIEventListener listener = UIEventListener.Get(btnFunc);
            listener.onClick = btnFunc_OnClick;

            Transform panelBtns = this.transform.FindChild("PanelBtns");

            btnRoom = panelBtns.FindChild("btnRoom").gameObject;
            listener = UIEventListener.Get(btnRoom);
            listener.onClick = btnRoom_OnClick;
            listener.onHover = IsMouseIn;

            btnMatch = panelBtns.FindChild("btnMatch").gameObject;
            listener = UIEventListener.Get(btnMatch);
            listener.onClick = btnMatch_OnClick;
            listener.onHover = IsMouseIn;

            btnPlayer = panelBtns.FindChild("btnPlayer").gameObject;
            listener = UIEventListener.Get(btnPlayer);
            listener.onClick = btnPlayer_OnClick;
            listener.onHover = IsMouseIn;

            btnSafeBox = panelBtns.FindChild("btnSafeBox").gameObject;
            listener = UIEventListener.Get(btnSafeBox);
            listener.onClick = btnSafeBox_OnClick;
            listener.onHover = IsMouseIn;

            btnRule = panelBtns.FindChild("btnRule").gameObject;
            listener = UIEventListener.Get(btnRule);
            listener.onClick = btnRule_OnClick;
            listener.onHover = IsMouseIn;

            btnInput = panelBtns.FindChild("btnInput").gameObject;
            listener = UIEventListener.Get(btnInput);
            listener.onClick = btnInput_OnClick;
            listener.onHover = IsMouseIn;

            btnScore = panelBtns.FindChild("btnScore").gameObject;
            listener = UIEventListener.Get(btnScore);
            listener.onClick = btnScore_OnClick;
            listener.onHover = IsMouseIn;
        }
        else
        {
            btnFunc = transform.FindChild("btnFunc").gameObject;
            btnFunc.SetActiveRecursively(false);
        }
	}

    /// <summary>
    /// Only ret 1 counts as success. StopAllCoroutines runs before StartCoroutine so that a
    /// repeated login event leaves just one CheckState loop running.
    /// </summary>
    private void MessageLogic_event_LoginGame(int ret, Player p)
    {
        if(ret == 1)
        {
            btnFunc.SetActiveRecursively(true);
            StopAllCoroutines();
            StartCoroutine(CheckState());
        }
    }

    #region "多个按钮"
    /// <summary>
    /// Each window button toggles the current visibility of the window it names.
    /// </summary>
    private void btnRoom_OnClick(GameObject obj)
    {
        SetWindowsVisible("roomList", !ListWindows["roomList"].IsVisible);
    }

    private void btnMatch_OnClick(GameObject obj)
    {
        // The match list opens only if at least one of the three match lists has entries.
        if ((GameMatchs.matchList2.Count + GameMatchs.matchList3.Count + GameMatchs.matchList4.Count) <= 0)
        {
            return;
        }
        SetWindowsVisible("matchListRoot", !ListWindows["matchListRoot"].IsVisible);
    }

    private void btnPlayer_OnClick(GameObject obj)
    {
        SetWindowsVisible("PlayerInfo", !ListWindows["PlayerInfo"].IsVisible);
    }

    private void btnSafeBox_OnClick(GameObject obj)
    {
        SetWindowsVisible("SafeBox", !ListWindows["SafeBox"].IsVisible);
    }

    private void btnRule_OnClick(GameObject obj)
    {
        SetWindowsVisible("GameRule", !ListWindows["GameRule"].IsVisible);
    }

    private void btnInput_OnClick(GameObject obj)
    {
        SetWindowsVisible("InputMoney", !ListWindows["InputMoney"].IsVisible);
    }

    private void btnScore_OnClick(GameObject obj)
    {
        ScoreState = !ScoreState;
        MessageLogic.OnShowScore(ScoreState);
    }

    private void btnFunc_OnClick(GameObject obj)
    {
        // Restarts the countdown from ShowTime.
        HiddenTime = ShowTime;
    }

    #endregion

    /// <summary>
    /// Checks once per second; with ShowTime 10, the panel collapses about 10 seconds after the
    /// last click or hover. The decrement stops at 0, so IsHidden runs once per countdown.
    /// </summary>
    private IEnumerator CheckState()
    {
        while (true)
        {
            yield return new WaitForSeconds(1.0f);
            if (HiddenTime > 0)
            {
                HiddenTime--;
                if (HiddenTime == 0)
                {
                    IsHidden();
                }
            }
        }
    }

    private void IsHidden()
    {
        // A positive local y on the panel holding btnScore is read as the raised state. Sending
        // OnClick to btnFunc then triggers the same handlers as a user click; if the panel is
        // already down, nothing is sent.
        if (btnScore.transform.parent.transform.localPosition.y > 0)
        {
            btnFunc.SendMessage("OnClick");
        }
    }

    /// <summary>
    /// Entering a panel button restarts the countdown; leaving it changes nothing.
    /// </summary>
    private void IsMouseIn(GameObject obj, bool isOver)
    {
        if (isOver)
        {
            HiddenTime = ShowTime;
        }
    }
}
