// The registration window's panels with their scripts (phone, e-mail, sex and head) and its two
// registration-type checkboxes as one radio group, phone first.
using UnityEngine;

public static partial class Scene
{
    static void Reg(UIFrmReg w)
    {
        Transform t = w.transform;
        t.FindChild("PanelPhoneReg").gameObject.AddComponent<UIFrmRegPhone>();
        t.FindChild("PanelEmailReg").gameObject.AddComponent<UIFrmRegEmail>();
        GameObject head = t.FindChild("PanelRegHead").gameObject;
        head.AddComponent<UIPanel>();
        head.AddComponent<UIFrmRegHead>();
        t.FindChild("btnRegType2").GetComponent<UICheckbox>().radioButtonRoot = t;
        UICheckbox phone = t.FindChild("btnRegType1").GetComponent<UICheckbox>();
        phone.radioButtonRoot = t;
        phone.isChecked = true;
    }
}
