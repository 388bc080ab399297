// The safe box's panels with their scripts and the texts the scene gives their labels; its tabs are one radio group.
using UnityEngine;

public static partial class Scene
{
    static void SafeBox(UIFrmSafeBox box)
    {
        Transform t = box.transform;
        Panel<UISafeboxInputPwd>(t, "PanelInputPwd", "LabelError", "请输入正确的保险箱密码", "LabelInputTip", "充值的金币已存入保险箱，请输入密码查收");
        Panel<UISafeboxSaveMoney>(t, "PanelSaveMoney");
        Panel<UISafeboxTakeMoney>(t, "PanelTakeMoney");
        Panel<UISafeboxChangePwd>(t, "PanelChangePwd", "LabelError", "修改密码失败，新密码须为6-20位", "LabelOK", "修改密码成功");
        for (int i = 1; i <= 3; i++)
            t.FindChild("checkBox" + i).GetComponent<UICheckbox>().radioButtonRoot = t;
    }

    // a panel with its script and its labels' texts (name, text, ...)
    static void Panel<T>(Transform box, string name, params string[] labels) where T : MonoBehaviour
    {
        GameObject p = box.FindChild(name).gameObject;
        p.AddComponent<UIPanel>();
        p.AddComponent<T>();
        for (int i = 0; i < labels.Length; i += 2)
            p.transform.FindChild(labels[i]).GetComponent<UILabel>().text = labels[i + 1];
    }
}
