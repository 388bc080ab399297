/*
 * Builds the match list window: it shows one of three match types as clickable widgets, at most
 * five at a time. All of its state is static: the type buttons, the last clicked button, the
 * widget parent and the list of live widgets. Init must therefore run before that state is used,
 * and each entry point calls it. Picking a type button, or showing the window, clears the widgets
 * and creates new ones from the matching GameMatchs list. Clicking a widget opens the detail view
 * for that match.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIFrmMatch : UIWindows {

    /// <summary>
    /// Set in OnAwake so static code and other windows can reach the single instance, e.g. to call
    /// SetMatchVisible.
    /// </summary>
    public static UIFrmMatch self = null;
    public override void OnAwake()
    {
        self = this;
        base.OnAwake();

        //添加赛事断线重连监听事件
        MessageLogic.event_MatchState += new Event_MatchState(MessageLogic_event_MatchState);
    }

    /// <summary>
    /// Runs for every match state change. Only a login-state notice for a match the player has
    /// already applied for pops up a message box, and unknown type/index pairs are ignored.
    /// </summary>
    private void MessageLogic_event_MatchState(int bs_type, int bs_index, int bs_state)
    {
        //已报名，报名赛事断线重连，弹窗提示
        if (bs_state == (int) MatchState.Match_Login)
        {
            GameMatchInfo match = GameMatchs.GetGameMatchByTypeAndID((byte)bs_type, bs_index);
            if (match != null && match.PlayerState == (int)PlayerMatchState.Applyed)
            {
                HallMsgBox.ShowMsxBox(match.matchName + ConstString.Constring.strMatchTip12, null);
            }
        }
    }

    //私有变量
    static UnityEngine.GameObject[] btnMatchType = new UnityEngine.GameObject[3];
    /// <summary>
    /// The tab that was last shown. A plain click on it again is ignored, and SetVisible reopens
    /// it. Clear resets it to null so the first tab shows next time.
    /// </summary>
    static UnityEngine.GameObject LastClickbtnMatchType = null;
    static bool CheckReConnectMatch = false;
    static Transform matchwidRoot = null;
    static List<MatchWidget> MatchWidgetList = new List<MatchWidget>();
    static bool IsInit = false;


    /// <summary>
    /// Wires the static fields to children of the window registered as matchListRoot, so that
    /// window must already be in UIWindows.ListWindows. Buttons btnMatch1..btnMatch3 fill indices
    /// 0..2, which stand for match types 2..4. IsInit keeps the listeners from being added twice.
    /// </summary>
    static void Init()
    {
        if (!IsInit)
        {
            Transform tranf = UIWindows.ListWindows["matchListRoot"].transform;
            matchwidRoot = tranf.FindChild("matchRoot");

            //按顺序初始化比赛类型按钮
            GameObject go = tranf.FindChild("btn_close").gameObject;
            UIEventListener listener = UIEventListener.Get(go);
            listener.onClick = btn_close_OnClick;

            for(int i = 0 ; i < btnMatchType.Length ; ++i)
            {
                btnMatchType[i] = tranf.FindChild("btnMatch" + (i + 1).ToString()).gameObject;
                listener = UIEventListener.Get(btnMatchType[i]);
                listener.onClick = OnClick_ShowMatch;
            }

            IsInit = true;
        }
    }

    /// <summary>
    /// Creates one widget from the prefab under matchwidRoot and stacks it 75 units lower per
    /// widget already listed. With 0, 1 and 4 widgets listed, the new one sits at y 130, 55 and
    /// -170. Its click opens the match details, and it is appended to MatchWidgetList.
    /// </summary>
    public static MatchWidget AddMatinfo(GameObject pre_MatchWidget, GameMatchInfo matchinfo)
    {
        Init();
        GameObject cell = (GameObject)Instantiate(pre_MatchWidget);
        cell.transform.parent = matchwidRoot;
        cell.transform.localScale = new Vector3(1, 1, 1);
        cell.transform.localPosition = new Vector3(-157f, 130f - MatchWidgetList.Count*75, -0.1f);

        MatchWidget widget = cell.GetComponent<MatchWidget>();
        widget.InitWidgetEvent(matchinfo);
        widget.event_OnClick += new matchWitchOnClick(widget_event_OnClick);
        MatchWidgetList.Add(widget);
        return widget;
    }

    static void widget_event_OnClick(GameMatchInfo match)
    {
        UIFrmMatchMore.ShowMatchMoreInfo(match);
    }

    /// <summary>
    /// 根据比赛的List 创建与显示对应的比赛widget
    /// </summary>
    /// <param name="matchList"></param>
    static void ShowMatchsByMatchList(List<GameMatchInfo> matchList)
    {
        MatchWidget firstwidget = null;
        int count = 0;
        GameMatchInfo tmp_matchinfo = null;
        // Every rebuild starts from an empty list, so the y positions worked out in AddMatinfo
        // restart at the top.
        RemoveMatchWidgetList();
        for (int i = 0; i < matchList.Count; ++i)
        {
            tmp_matchinfo = matchList[i];
            // Skips null entries and matches that IsShowMatch rejects at the current server time.
            // Only the first five that pass get a widget.
            if (tmp_matchinfo != null && tmp_matchinfo.IsShowMatch(MessageLogic.Time_Server))
            {
                if (firstwidget == null)
                {
                    firstwidget = AddMatinfo(UIHall.static_pre_MatchWidget, tmp_matchinfo);
                }
                else
                {
                    AddMatinfo(UIHall.static_pre_MatchWidget, tmp_matchinfo);
                }
                ++count;
                if (count >= 5)
                {
                    break;
                }
            }
        }
        // When at least one widget exists, the first one is selected and its details shown. count
        // > 0 guarantees firstwidget is set.
        if (count > 0)
        {
            UpdateScroll();
            widget_event_OnClick(firstwidget.matchinfo);
            firstwidget.Checkbox.isChecked = true;
        }
    }

    /// <summary>
    /// Calls AddStartCoroutine on each live widget. Both show paths run it after the widgets are
    /// rebuilt.
    /// </summary>
    void ReFAddStartCoroutine()
    {
        for(int i = 0 ; i< MatchWidgetList.Count ;i++)
        {
            MatchWidgetList[i].AddStartCoroutine();
        }
    }
    /// <summary>
    /// 根据比赛类型创建显示对应的比赛
    /// </summary>
    static void ShowMatchsByType(int type)
    {
        // Types other than 2, 3 and 4 leave matches null, so the current widgets stay as they are.
        List<GameMatchInfo> matches = null;
        if (type == 2)
        {
            matches = GameMatchs.matchList2;
        }
        else if (type == 3)
        {
            matches = GameMatchs.matchList3;
        }
        else if (type == 4)
        {
            matches = GameMatchs.matchList4;
        }
        if (matches != null)
        {
            ShowMatchsByMatchList(matches);
        }
    }


    /// 根据比赛类型按钮:创建并显示比赛列表中最前面5个比赛
    static void OnClick_ShowMatch(GameObject obj)
    {
        OnClick_ShowMatch(obj, false);
    }
    /// <summary>
    /// IsRefsh true forces a rebuild even when obj is the tab already shown. An obj that is none of
    /// the three buttons changes nothing, and LastClickbtnMatchType is updated only when a button
    /// matches.
    /// </summary>
    static void OnClick_ShowMatch(GameObject obj, bool IsRefsh)
    {
        if (IsRefsh == false && LastClickbtnMatchType == obj)
        {
            return;
        }
        for (int i = 0; i < btnMatchType.Length; i++)
        {
            if (obj == btnMatchType[i])
            {
                ShowMatchsByType(i + 2);
                LastClickbtnMatchType = obj;
                break;
            }
        }
    }

    static void btn_close_OnClick(GameObject obj)
    {
        UIWindows.ListWindows["matchListRoot"].SetVisible(false, false);
    }
    
    /// <summary>
    /// Only makes sure Init has run. The removal paths call it after changing the widget list.
    /// </summary>
    public  static void UpdateScroll()
    {
        Init();
    }
    public override void SetVisible(bool Show, bool IsShowBack)
    {
        base.SetVisible(Show, IsShowBack);
        UIHall.SetBackgroundVisible(IsShowBack);
        // On show, it rebuilds the last tab, or the first tab when none was clicked yet. It then
        // hides each type button whose match list is empty.
        if (Show)
        {
            Init();
            if (LastClickbtnMatchType == null)
            {
                OnClick_ShowMatch(btnMatchType[0], true);
            }
            else
            {
                OnClick_ShowMatch(LastClickbtnMatchType, true);
            }
            ReFAddStartCoroutine();
            if (GameMatchs.matchList2.Count > 0)
                btnMatchType[0].SetActiveRecursively(true);
            else
                btnMatchType[0].SetActiveRecursively(false);
            if (GameMatchs.matchList3.Count > 0)
                btnMatchType[1].SetActiveRecursively(true);
            else
                btnMatchType[1].SetActiveRecursively(false);
            if (GameMatchs.matchList4.Count > 0)
                btnMatchType[2].SetActiveRecursively(true);
            else
                btnMatchType[2].SetActiveRecursively(false);

        }
    }
    /// <summary>
    /// 指定比赛 显示比赛界面
    /// </summary>
    /// <param name="match"></param>
    public void SetMatchVisible(GameMatchInfo match)
    {
        // Nothing happens for a null match or when all three lists are empty.
        if (match == null)
            return;
        if (GameMatchs.matchList2.Count + GameMatchs.matchList3.Count + GameMatchs.matchList4.Count == 0)
            return;

        // Calls the base SetVisible directly, so UIHall.SetBackgroundVisible and the default-tab
        // logic of the override do not run.
        base.SetVisible(true, true);
        Init();

        // match_type must be 2, 3 or 4 and picks the tab by subtracting 2: type 3 opens button
        // index 1.
        OnClick_ShowMatch(btnMatchType[match.match_type - 2], true);
        if (GameMatchs.matchList2.Count > 0)
            btnMatchType[0].SetActiveRecursively(true);
        else
            btnMatchType[0].SetActiveRecursively(false);
        if (GameMatchs.matchList3.Count > 0)
            btnMatchType[1].SetActiveRecursively(true);
        else
            btnMatchType[1].SetActiveRecursively(false);
        if (GameMatchs.matchList4.Count > 0)
            btnMatchType[2].SetActiveRecursively(true);
        else
            btnMatchType[2].SetActiveRecursively(false);


        // Widgets are matched by reference to the given GameMatchInfo. When none matches, the
        // selection of the first widget made during the rebuild stays.
        for (int i = 0; i < MatchWidgetList.Count; i++)
        {
            if (MatchWidgetList[i].matchinfo == match)
            {
                StartCoroutine(IESetDefaultWid(MatchWidgetList[i]));
                break;
            }
        }
        ReFAddStartCoroutine();
    }

    /// <summary>
    /// Waits 0.1 s, then shows details for this widget and checks its box, replacing the
    /// first-widget selection made during the rebuild.
    /// </summary>
    IEnumerator IESetDefaultWid(MatchWidget mat)
    {
        yield return new WaitForSeconds(0.1f);
        widget_event_OnClick(mat.matchinfo);
        mat.Checkbox.isChecked = true;
    }

    public static Transform GetUIDraggablePanel()
    {
        Init();
        return matchwidRoot;
    }

    /// <summary>
    /// 检查是否比赛过期，移除过期比赛的widget
    /// </summary>
    /// <param name="now"></param>
    public static void CheckMatch(int now)
    {
        int count = 0;
        // Iterates over a copy so entries can be removed from MatchWidgetList inside the loop. A
        // widget is removed once IsShowMatch(now) returns false, and the others keep their current
        // positions.
        MatchWidget[] matchWidgetArr = MatchWidgetList.ToArray();
        foreach (MatchWidget widget in matchWidgetArr)
        {
            if (widget != null && widget.matchinfo.IsShowMatch(now) == false)
            {
                GameObject.Destroy(widget.gameObject);
                MatchWidgetList.Remove(widget);
                ++count;
            }
        }
        if (count > 0)
        {
            UpdateScroll();
        }
    }

    /// <summary>
    /// Destroys every widget object and empties the list. Null entries are dropped without a
    /// Destroy.
    /// </summary>
    private static void RemoveMatchWidgetList()
    {
        int count = 0;
        MatchWidget[] matchWidgetArr = MatchWidgetList.ToArray();
        foreach (MatchWidget widget in matchWidgetArr)
        {
            if (widget != null)
            {
                GameObject.Destroy(widget.gameObject);
                ++count;
            }
            MatchWidgetList.Remove(widget);
        }
        MatchWidgetList.Clear();
        UpdateScroll();
    }

    /// <summary>
    /// Also forgets the last tab, so the next SetVisible opens the first type.
    /// </summary>
    public static void Clear()
    {
        LastClickbtnMatchType = null;
        RemoveMatchWidgetList();
    }
}
