/*
 * One shared message box whose OK and Cancel buttons run callbacks kept in static fields. Each
 * Show replaces the callbacks of any box still open. Show uses self directly, so OnAwake must have
 * run first.
 */
using UnityEngine;

/// <summary>
/// 大厅消息框：确定执行第一个回调，取消执行第二个
/// </summary>
public class HallMsgBox : UIWindows
{
    private static HallMsgBox self;
    private static ExeFunction OkFun;
    private static ExeFunction CancelFun;
    private UILabel LabelText;
    private GameObject btnCancel;

    public override void OnAwake()
    {
        base.OnAwake();
        self = this;
        LabelText = transform.FindChild("LabelText").GetComponent<UILabel>();
        UIEventListener listener = UIEventListener.Get(transform.FindChild("btnOK").gameObject);
        listener.onClick = btnOK_OnClick;
        btnCancel = transform.FindChild("btnCancel").gameObject;
        listener = UIEventListener.Get(btnCancel);
        listener.onClick = btnCancel_OnClick;
        SetVisible(false, false);
    }

    //只有确定按钮
    public static void ShowMsxBox(string text, ExeFunction ok)
    {
        Show(text, ok, null, false);
    }

    public static void ShowMsxBox(string text, ExeFunction ok, ExeFunction cancel)
    {
        Show(text, ok, cancel, true);
    }

    static void Show(string text, ExeFunction ok, ExeFunction cancel, bool IsCancel)
    {
        OkFun = ok;
        CancelFun = cancel;
        self.SetVisible(true, false);
        self.LabelText.text = text;
        // The one-callback overload hides Cancel and leaves CancelFun null.
        self.btnCancel.SetActiveRecursively(IsCancel);
    }

    public static void Clear()
    {
        OkFun = null;
        CancelFun = null;
        if (self != null)
        {
            self.SetVisible(false, false);
        }
    }

    private void btnOK_OnClick(GameObject obj)
    {
        // The callback is read before Clear empties the fields and hides the box. A callback that
        // opens a new box therefore keeps that box's callbacks and visibility.
        ExeFunction fun = OkFun;
        Clear();
        if (fun != null)
        {
            fun();
        }
    }

    private void btnCancel_OnClick(GameObject obj)
    {
        ExeFunction fun = CancelFun;
        Clear();
        if (fun != null)
        {
            fun();
        }
    }
}
