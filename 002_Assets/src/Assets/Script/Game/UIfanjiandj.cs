/*
 * Shows the base score and the wealth number in two child labels. Start hides everything. Each
 * Show call reactivates only the root and its own label, so one value can appear while the other
 * label stays hidden.
 */
using UnityEngine;

//底分(飘分)和财富显示: 子节点 fanjdj, caifu
public class UIfanjiandj : MonoBehaviour
{
    private UILabel fanjdj;
    private UILabel caifu;

    private static UIfanjiandj self = null;
    public static UIfanjiandj solf
    {
        get { return self; }
    }

    void Start()
    {
        if (self == null)
            self = this;
        fanjdj = transform.FindChild("fanjdj").GetComponent<UILabel>();
        caifu = transform.FindChild("caifu").GetComponent<UILabel>();
        Hide();
    }

    public void Hide()
    {
        gameObject.SetActiveRecursively(false);
    }

    public void Showfanjdj(int baseRate)
    {
        Show(fanjdj, baseRate);
    }

    public void Showcaifu(int n)
    {
        Show(caifu, n);
    }

    void Show(UILabel label, int n)
    {
        gameObject.active = true;
        label.gameObject.SetActiveRecursively(true);
        label.text = n.ToString();
    }
}
