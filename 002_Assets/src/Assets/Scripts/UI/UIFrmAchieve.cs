/*
 * Achievement window that pages a fixed set of row widgets, four per page. The
 * event_DecodeMsg_2_60 event fills the rows, while paging only shows or hides rows according to
 * the count in AchieveConfig.achList. Opening the window goes to page 0, and every currPage set
 * updates the label and the visible rows.
 */
using UnityEngine;

/// <summary>
/// 成就
/// </summary>
public class UIFrmAchieve : UIWindows {

    const int eachCount = 4;
    static bool IsInit = false;
    public UIAchieveWidget[] Achieves;
    public UILabel LabelPage;
    private GameObject btnPageUp;
    private GameObject btnPageDown;

    private int m_currPage = 0;
    private GameObject btnClose;

    int currPage
    {
        get
        {
            return m_currPage;
        }
        set
        {
            m_currPage = value;
            LabelPage.text = (m_currPage + 1) + "/" + GetPage();
            ShowAchieve();
        }
    }

    int GetPage()
    {
        if (Achieves == null) return 0;
        // Ceiling division with at least one page: 9 rows give 9/4 = 2, and 2*4 < 9 makes it 3; 0
        // rows give 1, so the label never reads "1/0".
        int page = Achieves.Length / eachCount;
        if (page * eachCount < Achieves.Length) page++;
        if (page == 0) page = 1;
        return page;
    }

    void Init()
    {
        if (!IsInit)
        {
            // Config loading and page-button wiring wait for the first message, and IsInit is
            // static, so they run once for all instances.
            AchieveConfig.Init();
            btnPageUp = transform.FindChild("btnPageUp").gameObject;
            btnPageDown = transform.FindChild("btnPageDown").gameObject;
            LabelPage = transform.FindChild("LabelPage").GetComponent<UILabel>();
            UIEventListener.Get(btnPageUp).onClick = new UIEventListener.VoidDelegate(btnPageUp_OnClick);
            UIEventListener.Get(btnPageDown).onClick = new UIEventListener.VoidDelegate(btnPageDown_OnClick);
            IsInit = true;
        }
    }

    public override void OnAwake()
    {
        base.OnAwake();
        MessageLogic.event_DecodeMsg_2_60 += new Event_DecodeMsg_2_60(MessageLogic_event_DecodeMsg_2_60);
        btnClose = transform.FindChild("btnClose").gameObject;
        UIEventListener.Get(btnClose).onClick = new UIEventListener.VoidDelegate(btnClose_OnClick);
    }

    public override void SetVisible(bool Show, bool IsShowBack)
    {
        base.SetVisible(Show, IsShowBack);
        if (Show)
        {
            currPage = 0;
        }
    }

    void MessageLogic_event_DecodeMsg_2_60(System.Collections.Generic.List<achieve> list)
    {
        Init();
        // List entries go to row widgets by position, and entries past the widget count are
        // dropped.
        for (int i = 0; i < list.Count; i++)
        {
            if (i < Achieves.Length)
            {
                Achieves[i].SetAchieve(list[i]);
            }
        }
    }

    void ShowAchieve()
    {
        // While the window is inactive this returns, so row visibility stays as it was.
        if (!gameObject.active) return;
        // Example: page 1 with 6 entries gives start 4 and end 8, clipped to 6, so rows 4 and 5
        // show and every other row hides.
        int start = currPage * eachCount;
        int end = start + eachCount;
        if (start > AchieveConfig.achList.Count) 
        {
            start = 0;
            end = 0;
        }
        if (end > AchieveConfig.achList.Count) end = AchieveConfig.achList.Count;
        for (int i = 0; i < start; i++)
        {
            Achieves[i].gameObject.SetActiveRecursively(false);
        }
        for (int i = start; i < end; i++)
        {
            Achieves[i].gameObject.SetActiveRecursively(true);
        }

        for (int i = end; i < Achieves.Length; i++)
        {
            Achieves[i].gameObject.SetActiveRecursively(false);
        }
    }

    void btnPageUp_OnClick(GameObject obj)
    {
        if (currPage <= 0)
        {
            return;
        }
        currPage--;
    }

    void btnPageDown_OnClick(GameObject obj)
    {
        if (currPage +1>=GetPage()) 
        {
            return;
        }
        currPage++;
    }

    void btnClose_OnClick(GameObject obj)
    {
        SetVisible(false, false);
    }
}
