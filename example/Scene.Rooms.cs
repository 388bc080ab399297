// The room list's buttons with their texts and sprites, and the texts the scene gives the desk windows:
// the found desk's template (# desk, % room, & players), the private desk's banner (* password) and the creation notice.
using UnityEngine;

public static partial class Scene
{
    static void Rooms(UIFrmRoom w)
    {
        Transform t = w.transform;
        UIImageButton b = t.FindChild("btnRoom0").GetComponent<UIImageButton>();
        b.normalSprite = "room_normal";
        b.hoverSprite = "room_hover";
        b.pressedSprite = "room_pressed";
        b.disEnableSprite = "room_disable";
        Texts(t, "btn_0/Label", "领取救济", "btn_1/Label", "充值", "btn_2/Label", "注册", "btn_3/Label", "保险箱",
            "btnDeskCreate/Label", "创建桌子", "btnDeskFind/Label", "查找桌子", "CheckboxWindows/Label", "全屏", "LabelRule", "游戏规则");

        Texts(Window<UIFrmFindDesk>("FindDesk", false).transform, "LabelDeskInfo", "#号桌 % 玩家: &");
        Texts(Window<UIFrmDeskTips>("DeskTips", false).transform, "frmTips/Label", "私人桌密码: *");
        GameObject go = new GameObject("CreateDesk");
        go.SetActive(false);    // 先填好检视面板的字段再 Awake
        go.AddComponent<UIPanel>();
        go.AddComponent<UIFrmCreateDesk>().Desc_Create = "桌子已建好，密码 *，朋友凭密码可以加入";
        go.SetActive(true);
    }

    // labels' texts: path, text, ...
    static void Texts(Transform t, params string[] pathText)
    {
        for (int i = 0; i < pathText.Length; i += 2)
        {
            Transform c = t;
            foreach (string n in pathText[i].Split('/'))
                c = c.FindChild(n);
            c.GetComponent<UILabel>().text = pathText[i + 1];
        }
    }
}
