/*
 * Drives a three-seat result display. Start stores the first instance as the shared singleton and
 * collects three record slots per seat under the "Jiludefen" child, then resets and hides
 * everything. Showplaypdtype turns on a seat's panel, sets its sprite from Getpaitype, and picks
 * an animation and sound by hand type. ShowPlaywin writes a signed score into both the seat's win
 * panel and that seat's next record slot, then advances a per-seat counter that init clears.
 * ShowJiLu reveals one slot column across all seats.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIbipai : MonoBehaviour
{
    /// <summary>
    /// Indexed directly by seat number in Showplaypdtype, ShowPlaywin and Hide, and assigned in the
    /// Inspector.
    /// </summary>
    public Transform[] Allplay;
    public Transform[] Allwin;
    /// <summary>
    /// One list per seat, each holding three record slots filled in Start; the row is the seat
    /// minus one and the column is the slot order.
    /// </summary>
    List<Transform>[] AllpalyJf=new List<Transform>[3];
    /// <summary>
    /// Per-seat index of the next record slot that ShowPlaywin writes; only the values 0 to 2
    /// address a slot.
    /// </summary>
    byte[] pai_index = new byte[3];

    Color32 win_ecol = new Color32(130, 46, 1, 255);    //胜利背景色
    Color32 win_bcol = new Color32(130, 46, 1, 255);
    Color32 win_efcol = new Color32(226, 204, 0, 255);

    Color32 los_ecol = new Color32(41, 91, 8, 255);    //失败背景色
    Color32 los_bcol = new Color32(41, 91, 8, 255);
    Color32 los_efcol = new Color32(140, 215, 91, 255);

    /// <summary>
    /// Grey used for both colours of every record label, for a win or a loss.
    /// </summary>
    Color32 yans = new Color32(152, 152, 152, 255);
    /// <summary>
    /// Only the first instance to run Start is kept here; later instances leave it untouched.
    /// </summary>
    static UIbipai uibipai = null;
    public static UIbipai solf
    {
        get
        {
            return uibipai;
        }
    }

    void Start()
    {
        if (uibipai == null)
        {
            uibipai = this;
        }
        string playtr = "play_";
        string painame = "pai_";

        // i runs from 1 to 3 to match the child names play_1 to play_3, and each list is stored at
        // i - 1; the slot children are pai_0 to pai_2.
        for (int i = 1; i < 4; i++)
        {
            AllpalyJf[i - 1] = new List<Transform>();
            Transform playT = transform.FindChild("Jiludefen").FindChild(playtr + i.ToString());
            for (int j = 0; j < 3; j++)
            {
                AllpalyJf[i - 1].Add(playT.FindChild(painame + j.ToString()));
            }
        }

        // Slots must be collected before this point, because Hide_jifen walks them.
        init();
        Hide_jifen();
    }

    /// <summary>
    /// Resets the record slot counters for a new round; it hides the seat panels but leaves the
    /// record slots as they are.
    /// </summary>
    public void init()
    {
        Hide();
        for (int i = 0; i < 3; i++)
        {
            pai_index[i] = 0;
        }
    }

    public void Hide_jifen()
    {
        foreach (var tmpA in AllpalyJf)
        {
            foreach (var tmp in tmpA)
            {
                tmp.gameObject.SetActiveRecursively(false);
            }
        }
    }

    public void Hide()
    {
        foreach (var tmp in Allplay)
        {
            tmp.gameObject.SetActiveRecursively(false);
        }
        foreach (var tmp in Allwin)
        {
            tmp.gameObject.SetActiveRecursively(false);
        }
    }

    /// <summary>
    /// playindex indexes Allplay directly; paiindex matters only for PAIX_SANT, where 0 selects the
    /// special sprite and animation.
    /// </summary>
    public void Showplaypdtype(byte playindex, byte paiindex, PaiType paitype)
    {
        Allplay[playindex].gameObject.SetActiveRecursively(true);
        UISlicedSprite paitexobj = Allplay[playindex].FindChild("paitype").GetComponent<UISlicedSprite>();
        paitexobj.spriteName = Getpaitype(paiindex,paitype);
        // These six types share one animation, except PAIX_SANT at paiindex 0, which also plays a
        // sound. Any type not matched below keeps its sprite but plays no animation.
        if (paitype == PaiType.PAIX_SANP || paitype == PaiType.PAIX_YID || paitype == PaiType.PAIX_LIANGD || paitype == PaiType.PAIX_SANT
            || paitype == PaiType.PAIX_SUNZ || paitype == PaiType.PAIX_TONGH)
        {
            if (paitype == PaiType.PAIX_SANT && paiindex == 0)
            {
                Allplay[playindex].animation.Play("sansha");
                SoundHelper.Self.PlaySound("paiefect", SoundType.effectSound);
            } 
            else
            {
                Allplay[playindex].animation.Play("pt_type");
            }
        }
        else if (paitype == PaiType.PAIX_WUX)
        {
            Allplay[playindex].animation.Play("tiezhi");
            SoundHelper.Self.PlaySound("paiefect", SoundType.effectSound);
        }
        else if (paitype == PaiType.PAIX_TONGHS)
        {
            Allplay[playindex].animation.Play("tonghuashun");
            SoundHelper.Self.PlaySound("paiefect", SoundType.effectSound);
        }
        else if (paitype == PaiType.PAIX_SHIT)
        {
            Allplay[playindex].animation.Play("sitiao");
            SoundHelper.Self.PlaySound("paiefect", SoundType.effectSound);
        }
        else if (paitype == PaiType.PAIX_HUL)
        {
            Allplay[playindex].animation.Play("hulu");
        }
    }

    /// <summary>
    /// Maps a hand type to a sprite name; any unlisted value falls back to "P_SanP".
    /// </summary>
    public string Getpaitype(byte paiindex, PaiType paitype)
    {
        string nstr = "P_SanP";
        switch (paitype)
        {
            case PaiType.PAIX_WUX:
                nstr = "P_WuX";
                break;
            case PaiType.PAIX_TONGHS:
                nstr = "P_TongHS";
                break;
            case PaiType.PAIX_SHIT:
                nstr = "P_SiT";
                break;
            case PaiType.PAIX_HUL:
                nstr = "P_HuL";
                break;
            case PaiType.PAIX_TONGH:
                nstr = "P_TongH";
                break;
            case PaiType.PAIX_SUNZ:
                nstr = "P_SunZ";
                break;
            case PaiType.PAIX_SANT:
                if (paiindex == 0)
                {
                    nstr = "P_SanS";
                }
                else
                {
                    nstr = "P_SanT";
                }
                break;
            case PaiType.PAIX_LIANGD:
                nstr = "P_LiangD";
                break;
            case PaiType.PAIX_YID:
                nstr = "P_YiD";
                break;
            case PaiType.PAIX_SANP:
                nstr = "P_SanP";
                break;
        }
        return nstr;

    }

    /// <summary>
    /// playindex is 1 to 3 here. Allwin uses it directly, while the record row uses playindex - 1,
    /// so seat 1 writes Allwin[1] and AllpalyJf[0]. A win of 0 means a loss, and any other value
    /// means a win.
    /// </summary>
    public void ShowPlaywin(byte playindex,byte win,int defen)
    {
        Allwin[playindex].gameObject.SetActiveRecursively(true);
        UISlicedSprite back = Allwin[playindex].FindChild("back").GetComponent<UISlicedSprite>();
        UILabel jds=Allwin[playindex].FindChild("win").GetComponent<UILabel>();

        // The slot is chosen by pai_index before it is advanced; for example, the second call for
        // seat 2 writes AllpalyJf[1][1].
        UISlicedSprite backji = AllpalyJf[playindex - 1][pai_index[playindex - 1]].FindChild("back").GetComponent<UISlicedSprite>();
        UILabel jfji = AllpalyJf[playindex - 1][pai_index[playindex - 1]].FindChild("win").GetComponent<UILabel>();


        if (win == 0)
        {
            back.spriteName = "lose_button";
            backji.spriteName = "lose_button";
            // defen is shown after a fixed sign, so a loss of 5 reads "-5".
            jds.text = "-" + defen.ToString();
            jds.eColor = los_ecol;
            jds.bColor = los_bcol;
            jds.effectColor = los_efcol;

            jfji.text = "-" + defen.ToString();
            jfji.eColor = yans;
            jfji.bColor = yans;
            SoundHelper.Self.PlaySound("lose", SoundType.uiSound);
        }
        else
        {
            back.spriteName = "win_button";
            backji.spriteName = "win_button";
            jds.text = "+" + defen.ToString();
            jds.eColor = win_ecol;
            jds.bColor = win_bcol;
            jds.effectColor = win_efcol;

            jfji.text = "+" + defen.ToString();
            jfji.eColor = yans;
            jfji.bColor = yans;
            SoundHelper.Self.PlaySound("win", SoundType.uiSound);
        }

        // After three calls for a seat, a further call goes out of range until init resets the
        // counter.
        pai_index[playindex - 1]++;
       
    }

    /// <summary>
    /// Shows slot column paid_index (0 to 2) for all three seats at once.
    /// </summary>
    public void ShowJiLu(int paid_index)
    {
        for (int i = 0; i < 3; i++)
        {
            AllpalyJf[i][paid_index].gameObject.SetActiveRecursively(true);
        }
    }
}
