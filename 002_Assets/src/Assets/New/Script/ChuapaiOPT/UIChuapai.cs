/*
 * Lets the player build the three rows of a 13-card hand from cards picked elsewhere: a 3-card
 * first row and two 5-card rows. Each row's confirm button reads UIbuttopt's current selection,
 * classifies it with PkHelp, and checks it against whichever other rows are already set. On
 * success it copies the card values into that row's Pk display slots and swaps the confirm button
 * for a cancel button. The three PaiType fields are the shared state: PAIX_NULL marks a row as
 * unset, and the checks consult only rows whose type is set. The final button sends all three rows
 * and their types through GameMsg, but only once every row is set.
 */
using UnityEngine;
using System.Collections.Generic;
//出牌界面
public class UIChuapai : MonoBehaviour
{
    /// <summary>
    /// Element 0 must contain the "Chupai" and "btnChupai" children that Start looks up; Show and
    /// Hide toggle every element together.
    /// </summary>
    public Transform[] keytran; //UIChupai 的主父容器
    /// <summary>
    /// Indices 0 to 2 are the confirm buttons for the first, second and third rows, and 3 to 5 are
    /// the matching cancel buttons. Show_butt and the click handlers keep one button of each pair
    /// active.
    /// </summary>
    public Transform[] butt;    //按钮
    /// <summary>
    /// PAIX_NULL means the row is unset. The checks compare enum values, so an earlier row must
    /// hold a lower or equal type than a later one.
    /// </summary>
    private PaiType tdpaityee;//现在玩家手里确定了从头到尾的牌
    private PaiType zdpaityee;//现在玩家手里确定了从中到尾的牌
    private PaiType wdpaityee;//现在玩家手里确定了从尾到头的牌

    private List<Pk> UI_tdpai = new List<Pk>(); //从头到尾的牌的显示
    private List<Pk> UI_zdpai = new List<Pk>(); //从中到尾的牌的显示
    private List<Pk> UI_wdpai = new List<Pk>(); //从尾到头的牌的显示

    /// <summary>
    /// Only the first instance to run Start is stored here; later instances leave it unchanged.
    /// </summary>
    private static UIChuapai uichupai=null;
    public static UIChuapai Solf { get { return UIChuapai.uichupai; } }
    // Use this for initialization
    void Start()
    {
        if (uichupai == null)
        {
            uichupai = this;
        }
        string td_tran = "Chupai_";
        string izd = "UI_puke_";
        Transform itran;
        Transform tit;
        itran = keytran[0].FindChild("Chupai");
        // The break at j > 2 cuts row 0 to three slots, while rows 1 and 2 keep five. The lists
        // end with 3, 5 and 5 Pk objects, matching the card counts the checks demand.
        for (int i = 0; i < 3; i++)
        {
            tit = itran.FindChild(td_tran + i);
            for (int j = 0; j < 5; j++)
            {
                if (i == 0 && j > 2)
                    break;
                Transform tji = tit.FindChild(izd + j);
                Pk tpk = tji.GetComponent<Pk>();
                tpk.Visible = false;
                if (i == 0)
                    UI_tdpai.Add(tpk); //第一墩里取到的牌对象
                else if (i == 1)
                    UI_zdpai.Add(tpk);//第二墩里取到的牌对象
                else
                    UI_wdpai.Add(tpk);//第三墩里取到的牌对象
            }
        }
        // Assigning onClick replaces any earlier handler on the same button object.
        UIEventListener.Get(butt[0].gameObject).onClick = delegate { tdbutt_click(); };
        UIEventListener.Get(butt[1].gameObject).onClick = delegate { zdbutt_click(); };
        UIEventListener.Get(butt[2].gameObject).onClick = delegate { wdbutt_click(); };
        UIEventListener.Get(butt[3].gameObject).onClick = delegate { No_tdbutt_click(); };
        UIEventListener.Get(butt[4].gameObject).onClick = delegate { No_zdbutt_click(); };
        UIEventListener.Get(butt[5].gameObject).onClick = delegate { No_wdbutt_click(); };
        UIEventListener.Get(keytran[0].FindChild("btnChupai").gameObject).onClick = delegate { chupai_click(); };
        // The panel starts hidden; Show must be called to display it.
        Hide();
    }
    //初始化时调用
    public void init() {
        // Show hides the slots but does not reset the types, so this is the call that discards
        // rows confirmed earlier.
        Hide_pai();
        tdpaityee = PaiType.PAIX_NULL;
        zdpaityee = PaiType.PAIX_NULL;
        wdpaityee = PaiType.PAIX_NULL;
    }
    //隐藏extra 牌
    private void Hide_pai()
    {
        // This only hides the slots; RealVal values and the row types are left as they are.
        foreach (Pk tpk in UI_tdpai)
        {
            tpk.Visible = false;
        } 
        foreach (Pk tpk in UI_zdpai)
        {
            tpk.Visible = false;
        }  
        foreach (Pk tpk in UI_wdpai)
        {
            tpk.Visible = false;
        }  
    }
    //隐藏UIChupai
    public void Hide() {
        foreach(Transform tran in keytran)
        {
            tran.gameObject.SetActiveRecursively(false);
        }
    }
    //显示UIChupai
    public void Show()
    {
        foreach (Transform tran in keytran)
        {
            tran.gameObject.SetActiveRecursively(true);
        }
        Hide_pai();
        Show_butt();
        //更新上家出牌的状态
        NoopChuPai.solf.ShowPaiX();
        // There are three outcomes. With Souf and Znkaig both set, NoopChuPai's buttons are shown
        // and ZNkaig is hidden. With Souf set but not Znkaig, ZNkaig is shown instead. Without
        // Souf, ZNkaig is fully hidden and NoopChuPai's buttons are shown.
        if (ZNkaig.Self.Souf)
        {
            if (ZNkaig.Self.Znkaig)
            {
                NoopChuPai.solf.ShoweffButt();
                ZNkaig.Self.Hide( );
            }              
            else
            {
                ZNkaig.Self.Show();
            }
              
        }
        else
        {
            ZNkaig.Self.Hide_all();
            NoopChuPai.solf.ShoweffButt();
        }
    }
    //显示所有按钮
    private void Show_butt()
    {
        butt[0].gameObject.SetActiveRecursively(true);
        butt[1].gameObject.SetActiveRecursively(true);
        butt[2].gameObject.SetActiveRecursively(true);

        butt[3].gameObject.SetActiveRecursively(false);
        butt[4].gameObject.SetActiveRecursively(false);
        butt[5].gameObject.SetActiveRecursively(false);
    }

    //第一墩牌按钮
    public void tdbutt_click() {
        // The selection must pass td_check before anything is displayed or handed to UIbuttopt.
        List<Pk> tmp_pai = UIbuttopt.solf.Tmp_Pai;//获取选择的牌对象
        bool flas = false;
        // The list goes by ref because Get_paitype takes it by ref, so the loop below copies from
        // whatever list the classification leaves behind.
        flas = td_check(ref tmp_pai);
        if (flas)
        {
            int i=0;
            // td_check only passes three cards, matching the three slots, so index i stays in
            // range.
            foreach (Pk tpk in tmp_pai)
            {
                UI_tdpai[i].RealVal=tpk.RealVal;
                UI_tdpai[i].Visible = true;
                i++;
            }
            UIbuttopt.solf.Paizupsaa(PaiCheckType.TD_check);
            butt[0].gameObject.SetActiveRecursively(false);
            // The confirmed row can now only be undone through its cancel button.
            butt[3].gameObject.SetActiveRecursively(true);
        }
        else
        {
            // td_check has already stored the rejected selection's type, so it is reset here.
            // Otherwise a rejected row would count as set for the other checks and for
            // chupai_click.
            tdpaityee = PaiType.PAIX_NULL;
            UIbuttopt.solf.Showtis();
        }
    }
    /// <summary>
    /// Undoes the first row: hides its slots, marks it unset, calls Losepaid with TD_check and
    /// restores the confirm button. Stale RealVal values stay in the slots but are not read while
    /// the type is PAIX_NULL.
    /// </summary>
    public void No_tdbutt_click()
    {
        foreach (Pk tpk in UI_tdpai)
        {
            tpk.Visible = false;
        } 
        tdpaityee = PaiType.PAIX_NULL;
        UIbuttopt.solf.Losepaid(PaiCheckType.TD_check);
        butt[0].gameObject.SetActiveRecursively(true);
        butt[3].gameObject.SetActiveRecursively(false);
    }
    /// <summary>
    /// Only a count of exactly three reaches classification, and the type is stored before any
    /// comparison. When the second row is set, it alone is compared and the third row is ignored;
    /// otherwise the third row is compared. A lower type passes and a higher one fails. An equal
    /// type passes only when Cont_paizu returns 2, given the first row's cards before the other
    /// row's.
    /// </summary>
    private bool td_check(ref List<Pk> tmp_pai)
    {
        bool flas=false;
        if (tmp_pai.Count == 3)
        {
            tdpaityee = PkHelp.Self.Get_paitype(ref tmp_pai);
            // With neither other row set, any three cards pass.
            if (zdpaityee == PaiType.PAIX_NULL && wdpaityee == PaiType.PAIX_NULL)
            {
                flas = true;
            }
            else if (zdpaityee != PaiType.PAIX_NULL)
            {
                if (tdpaityee < zdpaityee)
                {
                    flas = true;
                }
                else if (tdpaityee == zdpaityee)
                {
                    if (PkHelp.Self.Cont_paizu(tdpaityee, tmp_pai, UI_zdpai) == 2)
                    {
                        flas = true;
                    }
                    else
                    {
                        flas = false;
                        return flas;
                    }
                }
                else
                {
                    flas = false;
                    return flas;
                }
            }
            else if (wdpaityee != PaiType.PAIX_NULL)
            {
                if (tdpaityee < wdpaityee)
                {
                    flas = true;
                }
                else if (tdpaityee == wdpaityee)
                {
                    if (PkHelp.Self.Cont_paizu(tdpaityee, tmp_pai, UI_wdpai) == 2)
                    {
                        flas = true;
                    }
                    else
                    {
                        flas = false;
                        return flas;
                    }
                }
                else
                {
                    flas = false;
                    return flas;
                }
            }
        }
        else {
            flas = false;
            return flas;
        }
        return flas;
    }
    //第二墩牌按钮
    public void zdbutt_click()
    {
        // This follows the same flow as tdbutt_click, for five cards and the second row's slots
        // and buttons.
        List<Pk> tmp_pai = UIbuttopt.solf.Tmp_Pai;//获取选择的牌对象
        bool flas = false;
        flas = zd_check(ref tmp_pai);
        if (flas)
        {
            int i = 0;
            foreach (Pk tpk in tmp_pai)
            {
                UI_zdpai[i].RealVal = tpk.RealVal;
                UI_zdpai[i].Visible = true;
                i++;
            }
            UIbuttopt.solf.Paizupsaa(PaiCheckType.ZD_check);
            butt[1].gameObject.SetActiveRecursively(false);
            butt[4].gameObject.SetActiveRecursively(true);
        }
        else
        {
            zdpaityee = PaiType.PAIX_NULL;
            UIbuttopt.solf.Showtis();
        }
    }

    /// <summary>
    /// Undoes the second row the same way No_tdbutt_click undoes the first, using ZD_check.
    /// </summary>
    public void No_zdbutt_click()
    {
        foreach (Pk tpk in UI_zdpai)
        {
            tpk.Visible = false;
        } 
        zdpaityee = PaiType.PAIX_NULL;
        UIbuttopt.solf.Losepaid(PaiCheckType.ZD_check);
        butt[1].gameObject.SetActiveRecursively(true);
        butt[4].gameObject.SetActiveRecursively(false);
    }
    /// <summary>
    /// Only five cards are accepted, and their type is stored first. With both neighbours set, it
    /// needs first &lt;= second &lt;= third. A tie with the first row needs Cont_paizu to return 2,
    /// and a tie with the third row needs any result but 3; both ties are checked when both hold.
    /// With one neighbour set, a strict order passes outright and the same tie rule applies to that
    /// neighbour.
    /// </summary>
    private bool zd_check(ref List<Pk> tmp_pai)
    {
        bool flas = false;
        if (tmp_pai.Count == 5)//计算是牌型
        {
            zdpaityee = PkHelp.Self.Get_paitype(ref tmp_pai);
            if (tdpaityee == PaiType.PAIX_NULL && wdpaityee == PaiType.PAIX_NULL)
            {
                flas = true;
            }
            else if (tdpaityee != PaiType.PAIX_NULL && wdpaityee != PaiType.PAIX_NULL)
            {
                if (tdpaityee <= zdpaityee && zdpaityee <= wdpaityee)
                {
                    flas = true;
                    if (tdpaityee == zdpaityee)
                    {
                        // The earlier row's cards always go first: here, the first row's displayed
                        // slots, then the new selection.
                        if (PkHelp.Self.Cont_paizu(zdpaityee, UI_tdpai, tmp_pai) == 2)
                        {
                            flas = true;
                        }
                        else
                        {
                            flas = false;
                            return flas;
                        }
                    }
                    if(zdpaityee==wdpaityee)
                    {
                        // Here the new selection is the earlier row, so it goes before the third
                        // row's slots.
                        if (PkHelp.Self.Cont_paizu(zdpaityee, tmp_pai, UI_wdpai) !=3)
                        {
                            flas = true;
                        }
                        else
                        {
                            flas = false;
                            return flas;
                        }
                    }
                    return flas;
                }
                else
                {
                    flas = false;
                    return flas;
                }
                
            }
            else if (tdpaityee != PaiType.PAIX_NULL)
            {
                if (tdpaityee < zdpaityee)
                {
                    flas = true;
                }
                else if (tdpaityee == zdpaityee)
                {
                    if (PkHelp.Self.Cont_paizu(zdpaityee, UI_tdpai, tmp_pai) == 2)
                    {
                        flas = true;
                    }
                    else
                    {
                        flas = false;
                        return flas;
                    }
                }
                else
                {
                    flas = false;
                    return flas;
                }
            }
            else 
            {
                // This is reached only when the first row is unset and the third is set, since the
                // both-unset and both-set cases return above.
                if (zdpaityee < wdpaityee)
                {
                    flas = true;
                }
                else if (zdpaityee == wdpaityee)
                {
                    if (PkHelp.Self.Cont_paizu(zdpaityee, tmp_pai, UI_wdpai) != 3)
                    {
                        flas = true;
                    }
                    else
                    {
                        flas = false;
                        return flas;
                    }
                }
                else
                {
                    flas = false;
                    return flas;
                }
            }
        }
        else
        {
            flas = false;
            return flas;
        }
        return flas;
    }
    //第三墩牌按钮
    public void wdbutt_click()
    {
        // This follows the same flow as tdbutt_click, for five cards and the third row's slots and
        // buttons.
        List<Pk> tmp_pai = UIbuttopt.solf.Tmp_Pai;//获取选择的牌对象
        bool flas = false;
        flas = wd_check(ref tmp_pai);
        if (flas)
        {
            int i = 0;
            foreach (Pk tpk in tmp_pai)
            {
                UI_wdpai[i].RealVal = tpk.RealVal;
                UI_wdpai[i].Visible = true;
                i++;
            }
            UIbuttopt.solf.Paizupsaa(PaiCheckType.WD_check);
            butt[2].gameObject.SetActiveRecursively(false);
            butt[5].gameObject.SetActiveRecursively(true);
        }
        else
        {
            wdpaityee = PaiType.PAIX_NULL;
            UIbuttopt.solf.Showtis();
        }
    }

    /// <summary>
    /// Undoes the third row the same way as the other cancel handlers, using WD_check.
    /// </summary>
    public void No_wdbutt_click()
    {
        foreach (Pk tpk in UI_wdpai)
        {
            tpk.Visible = false;
        } 
        wdpaityee = PaiType.PAIX_NULL;
        UIbuttopt.solf.Losepaid(PaiCheckType.WD_check);
        butt[2].gameObject.SetActiveRecursively(true);
        butt[5].gameObject.SetActiveRecursively(false);
    }
    /// <summary>
    /// Five cards, with the type stored first. If the second row is set, it is the only one
    /// compared: the third row's type must be higher, or equal with Cont_paizu(second row's slots,
    /// selection) not returning 3. Only when the second row is unset is the first row compared, and
    /// there a tie needs a result of 2.
    /// </summary>
    private bool wd_check(ref List<Pk> tmp_pai)
    {
        bool flas = false;
        if (tmp_pai.Count == 5)
        {
            wdpaityee = PkHelp.Self.Get_paitype(ref tmp_pai);
            if (tdpaityee == PaiType.PAIX_NULL && zdpaityee == PaiType.PAIX_NULL)
            {
                flas = true;
            }
            else if (zdpaityee != PaiType.PAIX_NULL )
            {
                if (zdpaityee < wdpaityee)
                {
                    flas = true;
                }
                else if (zdpaityee == wdpaityee)
                {
                    if (PkHelp.Self.Cont_paizu(wdpaityee, UI_zdpai, tmp_pai) !=3)
                    {
                        flas = true;
                    }
                    else
                    {
                        flas = false;
                        return flas;
                    }
                }
                else
                {
                    flas = false;
                    return flas;
                }
            }
            else if (tdpaityee != PaiType.PAIX_NULL)
            {
                if (tdpaityee < wdpaityee )
                {
                    flas = true;
                }
                else if (tdpaityee == wdpaityee)
                {
                    if (PkHelp.Self.Cont_paizu(wdpaityee, UI_tdpai, tmp_pai) == 2)
                    {
                        flas = true;
                    }
                    else
                    {
                        flas = false;
                        return flas;
                    }
                }
                else
                {
                    flas = false;
                    return flas;
                }
            }

        }
        else
        {
            flas = false;
            return flas;
        }
        return flas;
    }

   

    //理牌完成,知道所有的牌墩类型
    public void chupai_click()
    {
        // Nothing is sent, and no hint is shown, unless all three rows are set.
        if (tdpaityee != PaiType.PAIX_NULL && zdpaityee != PaiType.PAIX_NULL && wdpaityee != PaiType.PAIX_NULL)
        {
            GameMsg.Self.SendMsg_4_21(tdpaityee, UI_tdpai, zdpaityee, UI_zdpai, wdpaityee, UI_wdpai);
        }
    }

    /// <summary>
    /// Cancels all three rows, each restoring its confirm button and calling Losepaid, then hides
    /// the player's selectable cards.
    /// </summary>
    private void No_losepai()
    {
        No_tdbutt_click();
        No_zdbutt_click();
        No_wdbutt_click();
        UIbuttopt.solf.Hidemypai();//隐藏用户选牌时的牌
    }


}
