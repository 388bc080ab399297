/*
 * Registration window with two type checkboxes that switch between a phone panel and an e-mail
 * panel, plus return and close buttons that both bring back the Login window. OnAwake caches the
 * children in static fields and wires the checkboxes to their handlers by method name. SetVisible
 * reapplies the panel choice from Checkbox1 each time the window is shown. The static
 * SetRegPanelVisible lets other code hide or show the four controls at once, so it needs OnAwake
 * to have run first.
 */
using UnityEngine;
/*************************[注册界面]*************************/
public class UIFrmReg : UIWindows
{
    private static UICheckbox Checkbox1;
    private static UICheckbox Checkbox2;
    private static UIPanel panelRegPhone;
    private static UIPanel panelRegEmail;
    private static GameObject btnReturn;
    private static GameObject btn_close;
    public override void OnAwake()
    {
        base.OnAwake();

        Checkbox1 = transform.FindChild("btnRegType1").GetComponent<UICheckbox>();
        Checkbox2 = transform.FindChild("btnRegType2").GetComponent<UICheckbox>();
        // The checkbox calls the method with this name on eventReceiver, passing its new checked
        // state, so these strings must match the private handler names below.
        Checkbox1.eventReceiver = gameObject; Checkbox1.functionName = "Checkbox1OnCheck";
        Checkbox2.eventReceiver = gameObject; Checkbox2.functionName = "Checkbox2OnCheck";

        panelRegPhone = transform.FindChild("PanelPhoneReg").GetComponent<UIPanel>();
        panelRegEmail = transform.FindChild("PanelEmailReg").GetComponent<UIPanel>();

        btnReturn = transform.FindChild("btnReturnLogin").gameObject;
        UIEventListener uel = UIEventListener.Get(btnReturn);
        uel.onClick = btnReturn_OnClick;
        btn_close = transform.FindChild("btn_close").gameObject;
        uel = UIEventListener.Get(btn_close);
        uel.onClick = btn_close_OnClick;
    }
    private void btnReturn_OnClick(GameObject obj)
    {
        UIWindows.SetWindowsVisible("Login");
    }
    //关闭按钮
    private void btn_close_OnClick(GameObject obj)
    {
        UIWindows.SetWindowsVisible("Login");
    }
    //手机注册
    private void Checkbox1OnCheck(bool ischeck)
    {
        // The UIFrmRegHead object is hidden on every change of either checkbox, whether it is
        // checked or unchecked.
        UIFrmRegHead.HiddenGameobject();
        if (ischeck)
        {
            // Both the GameObject tree and the UIPanel component are toggled. Choosing phone also
            // reruns UIFrmRegPhone.Init, so that panel is reinitialised each time it is picked.
            panelRegPhone.gameObject.SetActiveRecursively(true);
            UIFrmRegPhone.Init();
            panelRegPhone.enabled = true;
        }
        else
        {
            panelRegPhone.gameObject.SetActiveRecursively(false);
            panelRegPhone.enabled = false;
        }
    }
    //邮箱注册
    private void Checkbox2OnCheck(bool ischeck)
    {
        UIFrmRegHead.HiddenGameobject();
        if (ischeck)
        {
            panelRegEmail.gameObject.SetActiveRecursively(true);
            panelRegEmail.enabled = true;
        }
        else
        {
            panelRegEmail.gameObject.SetActiveRecursively(false);
            panelRegEmail.enabled = false;
        }
    }
    //显示返回按钮，显示关闭按钮控制
    public static void SetRegPanelVisible(bool boo)
    {
        // Only the two type checkboxes and the two buttons are toggled; the registration panels
        // keep their state.
        Checkbox1.gameObject.SetActiveRecursively(boo);
        Checkbox2.gameObject.SetActiveRecursively(boo);
        btnReturn.SetActiveRecursively(boo);
        btn_close.SetActiveRecursively(boo);
    }
    public override void SetVisible(bool Show, bool IsShowBack)
    {
        base.SetVisible(Show, IsShowBack);

        // The hall background follows IsShowBack, not Show.
        UIHall.SetBackgroundVisible(IsShowBack);
        if (Show)
        {
            UIFrmRegHead.HiddenGameobject();
            // Checked Checkbox1 means phone; otherwise the e-mail panel is shown. Unlike the
            // handlers, this sets both panels, so the unchosen one is hidden even if no checkbox
            // event has fired.
            if (Checkbox1.isChecked)
            {
                panelRegPhone.gameObject.SetActiveRecursively(true);
                UIFrmRegPhone.Init();
                panelRegPhone.enabled = true;
                panelRegEmail.gameObject.SetActiveRecursively(false);
                panelRegEmail.enabled = false;
            }
            else
            {
                panelRegPhone.gameObject.SetActiveRecursively(false);
                panelRegPhone.enabled = false;
                panelRegEmail.gameObject.SetActiveRecursively(true);
                panelRegEmail.enabled = true;
            }
        }
    }
}
