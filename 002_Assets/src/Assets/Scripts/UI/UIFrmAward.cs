/*
 * Prize window showing six prize widgets per page from the Award.awardCurrAwardArr list of the
 * selected category. Four checkboxes pick the category and page buttons move within it. Opening
 * the window clicks the first checkbox, redraws the page and may ask for user info. Widgets, page
 * and category are static, so every instance shares them and they persist between openings.
 */
using UnityEngine;

public class UIFrmAward : UIWindows {

    const int eachPageAward = 6;
    /// <summary>
    /// Index into Award.awardCurrAwardArr; it starts at 2, the category the fourth checkbox
    /// selects.
    /// </summary>
    static int m_selectType = 2;//默认币
    static int m_currPage = 0;

    static UIAwardWidget[] AwardWidget = new UIAwardWidget[eachPageAward];
    static UILabel LabelPage;
    static GameObject btnPageUp;
    static GameObject btnPageDown;
    static GameObject btnClose;
    static GameObject Checkbox1;
    public UIFrmAward() {
    }

    static bool IsGetUinfo = false;

    int SelectType
    {
        set 
        {
            // Changing category resets to page 0 and redraws; picking the current category again
            // does nothing.
            if (m_selectType != value)
            {
                currPage = 0;
                m_selectType = value;
                ShowAwards(currPage);
            }
        }
        get 
        {
            return m_selectType;
        }
    }
    int currPage
    {
        get 
        {
            return m_currPage;
        }
        set
        {
            m_currPage = value;
            // Only the label changes here, so callers must call ShowAwards to refresh the widgets.
            LabelPage.text = (m_currPage + 1) + "/" + GetPage();
        }
    }
    int GetPage()
    {
        // 13 prizes give 13/6 = 2, and 12 < 13 makes it 3 pages; an empty list still counts as 1.
        if (Award.awardCurrAwardArr[SelectType] == null) return 0;
        int page = Award.awardCurrAwardArr[SelectType].Count / eachPageAward;
        if (page * eachPageAward < Award.awardCurrAwardArr[SelectType].Count) page++;
        if (page == 0) page = 1;
        return page;
    }
    public override void OnAwake()
    {
        base.OnAwake();
        for (int i = 0; i < AwardWidget.Length; i++)
        {
            AwardWidget[i] = transform.FindChild("UIAwardWidget" + i).GetComponent<UIAwardWidget>();
        }
        LabelPage = transform.FindChild("LabelPage").GetComponent<UILabel>();
        btnPageUp = transform.FindChild("btnPageUp").gameObject;
        btnPageDown = transform.FindChild("btnPageDown").gameObject;
        btnClose = transform.FindChild("btnClose").gameObject;
        Checkbox1 = transform.FindChild("Checkbox1").gameObject;
        // Checkboxes 1 to 4 report to AwardType1_OnCheck through AwardType4_OnCheck, which pick
        // categories 0, 3, 1 and 2.
        for (int i = 1; i <= 4; i++) { UICheckbox cb = transform.FindChild("Checkbox" + i).GetComponent<UICheckbox>(); cb.eventReceiver = gameObject; cb.functionName = "AwardType" + i + "_OnCheck"; }
        UIEventListener.Get(btnPageUp).onClick = new UIEventListener.VoidDelegate(btnPageUp_OnClick);
        UIEventListener.Get(btnPageDown).onClick = new UIEventListener.VoidDelegate(btnPageDown_OnClick);

        UIEventListener.Get(btnClose).onClick = new UIEventListener.VoidDelegate(btnClose_OnClick);
    }

    void GetUserInfo()
    {
        // The request is made only while logged in, and the static flag limits it to the first
        // time.
        if (!IsGetUinfo && MessageLogic.m_LoginState == LogInState.LogIned)
        {
            Award.askGetUserInfo();
            IsGetUinfo = true;
        }
    }
    public override void SetVisible(bool Show, bool IsShowBack)
    {
        bool showchange = false;
        // The flag is read before base.SetVisible changes the state, so only a change from hidden
        // to shown triggers the refresh below.
        if (Show && (Show != IsVisible || gameObject.active != Show))
        {
            showchange = true;
        }
        base.SetVisible(Show, IsShowBack);
        UIHall.SetBackgroundVisible(IsShowBack);
        if (showchange)
        {
            // Sends OnClick to the first checkbox, whose handler maps to category 0; a real
            // category change resets to page 0 and redraws.
            Checkbox1.SendMessage("OnClick");
            ShowAwards(currPage);
            GetUserInfo();
        }
    }


    /// <summary>
    /// 显示奖品图标
    /// </summary>
    /// <param name="page"></param>
    void ShowAwards(int page)
    {
        // Until the prize XML has loaded, every widget is cleared and so hidden.
        if (Award.IsLoadXml)
        {
            currPage = page;
            int start = eachPageAward * page;
            int end = start + eachPageAward;
            // A page past the end clears all six widgets. Example: 8 prizes on page 1 give start 6
            // and end 12, clipped to 8, so widgets 0 and 1 show prizes 6 and 7 and widgets 2 to 5
            // are cleared.
            if (start >= Award.awardCurrAwardArr[SelectType].Count)
            {
                for (int i = 0; i < AwardWidget.Length; i++)
                {
                    AwardWidget[i].award = null;
                }
                return;
            }
            if (end > Award.awardCurrAwardArr[SelectType].Count) end = Award.awardCurrAwardArr[SelectType].Count;
            int index = 0;
            for (int i = start; i < end; i++)
            {
                AwardWidget[index].award = Award.awardCurrAwardArr[SelectType][i];
                index++;
            }
            for (int i = index; i < eachPageAward; i++)
            {
                AwardWidget[i].award = null;
            }
        }
        else
        {
            for (int i = 0; i < AwardWidget.Length; i++)
            {
                AwardWidget[i].award = null;
            }
        }
    }

    #region checkbox
    void btnClose_OnClick(GameObject obj)
    {
        SetVisible(false, false);
    }
    void AwardType1_OnCheck(bool isCheck)
    {
        if (isCheck) SelectType = 0;
    }
    void AwardType2_OnCheck(bool isCheck)
    {
        if (isCheck) SelectType = 3;
    }
    void AwardType3_OnCheck(bool isCheck)
    {
        if (isCheck) SelectType = 1;
    }
    void AwardType4_OnCheck(bool isCheck)
    {
        if (isCheck) SelectType = 2;
    }
    #endregion

    #region 翻页
    void btnPageUp_OnClick(GameObject obj)
    {
        if (currPage <= 0)
        {
            return;
        }
        currPage--;
        ShowAwards(currPage);
    }

    void btnPageDown_OnClick(GameObject obj)
    {
        if (currPage + 1 >= GetPage())
        {
            return;
        }
        currPage++;
        ShowAwards(currPage);
    }
    #endregion
}
