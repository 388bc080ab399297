/*
 * Controls the smart-arrange switch. Allkaig records whether it is charged, and SetZnkaig records
 * the server's result. When enabled while the button shows, SetZnkaig hides the button and asks
 * NoopChuPai to show its effect buttons. Clicking the button, or dealing again after a table
 * change, sends 4_41 with 1 through GameMsg.
 */
using UnityEngine;

//智能理牌开关: 收费时开通了才显示推荐牌组; 子节点 btnZnkaig 开通按钮
public class ZNkaig : MonoBehaviour
{
    private bool souf;          //是否收费 (4_40)
    private bool znkaig;        //是否已开通 (4_41)
    /// <summary>
    /// Starts true; ChecSend4_41 clears it on every call, so the resend happens at most once until
    /// something sets it back to true.
    /// </summary>
    public bool iscf = true;    //换桌后要重新开通
    private Transform btn;

    private static ZNkaig self = null;
    public static ZNkaig Self { get { return self; } }

    public bool Souf { get { return souf; } }
    public bool Znkaig { get { return znkaig; } }

    void Start()
    {
        if (self == null)
        {
            self = this;
        }
        // Start needs a btnZnkaig child; Hide_all then leaves the whole object off until Show is
        // called.
        btn = transform.FindChild("btnZnkaig");
        UIEventListener.Get(btn.gameObject).onClick = Znkaig_click;
        Hide_all();
    }

    public void Allkaig(byte from)
    {
        souf = from != 0;
    }

    public void SetZnkaig(byte ret)
    {
        znkaig = ret == 1;
        // The button check keeps a repeated reply from calling ShoweffButt again once the button
        // is already hidden.
        if (znkaig && btn.gameObject.active)
        {
            Hide();
            NoopChuPai.solf.ShoweffButt();
        }
    }

    //发牌时: 开通过又换了桌子, 重新开通
    public void ChecSend4_41()
    {
        if (souf && znkaig && iscf)
        {
            GameMsg.Self.SendMsg_4_41(1);
        }
        iscf = false;
    }

    void Znkaig_click(GameObject go)
    {
        GameMsg.Self.SendMsg_4_41(1);
    }

    public void Show()
    {
        gameObject.SetActiveRecursively(true);
    }

    public void Hide()
    {
        btn.gameObject.SetActiveRecursively(false);
    }

    public void Hide_all()
    {
        gameObject.SetActiveRecursively(false);
    }
}
