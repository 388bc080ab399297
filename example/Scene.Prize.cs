// Prizes and achievements: the achievement window with its 8 widgets, the prize catalogue with its 6 widgets, tabs and
// the bar button that opens it, the redeem and coin-prize windows, and the popups (login prize, game-count prize,
// achievement prize) with their show/hide tweens; the play-N-games bar comes with the hall after login.
using UnityEngine;

public static partial class Scene
{
    /// <summary>
    /// Most windows here are built in three steps: Off makes an inactive object with a UIPanel, the
    /// scene fills labels and fields, then On adds the script and activates the object, so the
    /// script's Awake sees everything in place.
    /// </summary>
    static void Prizes()
    {
        // Window adds the script to an active object, so UIFrmAchieve's Awake has already run when
        // the eight widgets below are attached.
        UIFrmAchieve ach = Window<UIFrmAchieve>("Achieve", true);
        ach.Achieves = new UIAchieveWidget[8];
        // The loop bound and the array length must both stay 8, one slot for each child from ach0
        // to ach7.
        for (int i = 0; i < 8; i++)
        {
            Transform t = ach.transform.FindChild("ach" + i);
            UIAchieveWidget w = ach.Achieves[i] = t.gameObject.AddComponent<UIAchieveWidget>();
            w.LabelName = t.FindChild("LabelName").GetComponent<UILabel>();
            w.LabelDesc = t.FindChild("LabelDesc").GetComponent<UILabel>();
            w.LabelPrize = t.FindChild("LabelPrize").GetComponent<UILabel>();
            w.ico = t.FindChild("ico").GetComponent<UISprite>();
            w.coin = t.FindChild("coin").GetComponent<UISprite>();
            w.uiFrmBack = t.FindChild("back").GetComponent<UISprite>();
        }

        GameObject award = Off("Award");
        for (int i = 0; i < 6; i++)
        {
            Transform t = award.transform.FindChild("UIAwardWidget" + i);
            UIAwardWidget w = t.gameObject.AddComponent<UIAwardWidget>();
            w.imgAward = t.FindChild("imgAward").GetComponent<UITexture>();
            w.LabelCoin = t.FindChild("LabelCoin").GetComponent<UILabel>();
            w.LabelName = t.FindChild("LabelName").GetComponent<UILabel>();
            // Each of the six widgets gets its own new Material instead of sharing one.
            w.mat = new Material();
            // The click sends Goto_Award to the widget's own object, which reaches each
            // MonoBehaviour on it that has that method.
            UIEventListener.Get(t.gameObject).onClick = o => o.SendMessage("Goto_Award");
        }
        // Checkbox1 to Checkbox4 share the window as their radio root, so checking one tab
        // unchecks the others.
        for (int i = 1; i <= 4; i++)
            award.transform.FindChild("Checkbox" + i).GetComponent<UICheckbox>().radioButtonRoot = award.transform;
        On<UIFrmAward>(award, true);
        // The bar button shows the window by the name Award, the same name its object was given
        // above.
        UIEventListener.Get(Engine.Find("ButtomRight/PanelBtns").transform.FindChild("btnAward").gameObject).onClick = o => UIWindows.SetWindowsVisible("Award", true);

        GameObject more = Off("AwardMore");
        more.transform.FindChild("imgAward").GetComponent<UITexture>().material = new Material();
        On<UIFrmAwardMore>(more, true);

        GameObject coin = Off("AwardCoin");
        coin.transform.FindChild("imgAward").GetComponent<UITexture>().material = new Material();
        Text(coin, "PInfo1/LabelMakeTip2", "已存入红包: *");
        Text(coin, "PInfo2/LabelGetResult", "成功领取*");
        Text(coin, "PInfo2/SearchMore/LabelGetCheck", "点击查询");
        Text(coin, "PInfo2/SearchMore/LabelCoinInfo", "输入红包编号查询|红包里有*, 输入密码领取|领取成功|请输入红包编号, 点击查询");
        On<UIFrmCoinAward>(coin, true);

        GameObject login = Off("LoginPrize");
        Text(login, "LabelDesc", "连续登录*天, 获得&");
        Text(login, "LabelDesc1", "明天登录可得*");
        // Tweens runs before On, so both tweens exist when the popup's Awake runs; false leaves
        // the popup without the hall parent.
        On<UIFrmLoginPrize>(Tweens(login), false);

        GameObject game = Off("GamePrize");
        Text(game, "LabelDesc", "获得&");
        Text(game, "LabelDesc2", "完成*局, 获得&");
        On<UIFrmGamePrize>(Tweens(game), false);
        On<UIFrmPrize>(Tweens(Off("Prize")), false);

        // 大厅场景登录后才载入: 那时 1/1 已下发对局数
        MessageLogic.event_Login += (ret, p, desc) =>
        {
            // Builds nothing when ListWindows already holds TimePrize or when ret is neither 1 nor
            // 2; with ret 3, for instance, the handler returns at once.
            if (UIWindows.ListWindows.ContainsKey("TimePrize") || (ret != 1 && ret != 2)) return;
            GameObject time = Off("TimePrize");
            Text(time, "Label", "局 送奖券");
            On<UIFrmTimePrize>(time, false);
        };
    }

    // 先填好检视面板的字段, 再让窗口 Awake
    static GameObject Off(string name)
    {
        // The object is deactivated before any component is added, so the UIPanel and the script
        // that On adds later get Awake only when On activates the object.
        GameObject go = new GameObject(name);
        go.SetActive(false);
        go.AddComponent<UIPanel>();
        return go;
    }

    static void On<T>(GameObject go, bool main) where T : UIWindows
    {
        T w = go.AddComponent<T>();
        if (main) w.parentTransform = Hall.transform;
        go.SetActive(true);
    }

    static void Text(GameObject go, string path, string text)
    {
        Transform t = go.transform;
        foreach (string n in path.Split('/'))
            t = t.FindChild(n);
        t.GetComponent<UILabel>().text = text;
    }

    // 显示和隐藏两个 TweenTransform, 结束时回调窗口
    static GameObject Tweens(GameObject go)
    {
        for (int i = 0; i < 2; i++)
        {
            TweenTransform tw = go.AddComponent<TweenTransform>();
            tw.eventReceiver = go;
            // Both tweens last 0.2 seconds and report to the window's own object.
            tw.duration = 0.2f;
        }
        return go;
    }
}
