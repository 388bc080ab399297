/*
 * Shows the game rules, read from the "Chinese/gameRule" text asset and deserialized into
 * GameRuleXml. The text is put into the static label only on the first show, guarded by IsInit.
 * The close button opens the "roomList" window with its background.
 */
using UnityEngine;

/// <summary>
/// 游戏规则
/// </summary>
public class UIFrmGameRule : UIWindows {
    static UILabel LabelRule;
    static GameObject btnClose = null;
    public override void OnAwake()
    {
        base.OnAwake();
        LabelRule = transform.FindChild("LabelRule").GetComponent<UILabel>();
        btnClose = transform.FindChild("btn_close").gameObject;

        UIEventListener ue = UIEventListener.Get(btnClose);
        ue.onClick = btnClose_OnClick;
    }

    void btnClose_OnClick(GameObject obj)
    {
        // Closing shows the room list window; this window does not hide itself here.
        UIWindows.ListWindows["roomList"].SetVisible(true,true);
    }

    public override void SetVisible(bool Show, bool IsShowBack)
    {
        base.SetVisible(Show, IsShowBack);

        UIHall.SetBackgroundVisible(IsShowBack);
        if (Show)
        {
            Init();
        }
    }


    static bool IsInit = false;
    static void Init()
    {
        if (!IsInit)
        {
            LabelRule.text = GetRule();
            IsInit = true;
        }
    }

    /// <summary>
    /// 解析游戏规则
    /// </summary>
    private static string GetRule()
    {
        TextAsset ta = HallResHelper.LoadTexgAsset("Chinese/gameRule");
        GameRuleXml gr = XMlDesSer.XmlDeserialize<GameRuleXml>(ta.text);
        if (gr != null)
        {
            return gr.RuleText;
        }

        // Fallback text used when the XML yields no object.
        return "rule is null";
    }
}


/// <summary>
/// XML shape for the rules asset: one RuleText element holding the whole text.
/// </summary>
public class GameRuleXml
{
    public string RuleText;
}
