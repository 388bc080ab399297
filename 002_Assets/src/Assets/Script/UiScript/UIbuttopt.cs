/*
 * Drives nine card-pattern buttons over the hand held in Handspai.solf.Mypai. Each button's
 * clickable state comes from a matching HandpaiFX check. A click clears the current pick, asks
 * HandpaiFX for a matching group, and marks that group's cards as a temporary selection in
 * Tmp_pai. Paizupsaa commits the selection to a given PaiCheckType and Losepaid releases cards of
 * one type; both then rerun HandpaiFX.solf.FenX_mypai and the button check, so availability
 * follows the hand. NoopPai refills Tmp_pai three times from card values and calls UIChuapai's
 * three placement handlers between refills, and Showtis fades a hint label in and out.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIbuttopt : MonoBehaviour {
    const byte tdpainum = 3;    //头道需要出的牌数
    const byte zdpainum = 5;    //中道需要出的牌数
    const byte wdpainum = 5;    //尾道需要出的牌数

    public Transform[] butt;
    public Transform back;  //蒙版

    /// <summary>
    /// Holds the first instance whose Start runs; later instances leave it unchanged, and solf
    /// stays null until some Start has run.
    /// </summary>
    static UIbuttopt uibuutt = null;
    public static UIbuttopt solf
    {
        get
        {
            return uibuutt;
        }
    }

    /// <summary>
    /// Cards picked but not yet committed; AddLosetmp_pai marks each entry TIM_check, and dropping
    /// the pick returns them to No_check.
    /// </summary>
    private List<Pk> Tmp_pai = new List<Pk>();   //记录在选牌时临时记录的牌
    public List<Pk> Tmp_Pai
    {
        get
        {
            return Tmp_pai;
        }
    }
    PaiType tmppaitype;       //当前临时牌类型
    /// <summary>
    /// Every read goes through the Handspai singleton, so Handspai.solf must exist before any
    /// method here touches the hand.
    /// </summary>
    List<Pk> mypai
    {
        get
        {
            return Handspai.solf.Mypai;
        }
    }

    public Transform tishi;
    bool isanim = false;
    /// <summary>
    /// butt[0] to butt[8] are bound to the nine handlers by index, so the array needs at least nine
    /// entries in the order JcButt also uses; Hide runs last so the panel starts invisible.
    /// </summary>
    void Start()
    {
        if (uibuutt == null)
        {
            uibuutt = this;
        }
        UIEventListener.Get(butt[0].gameObject).onClick = delegate { yid_click(); };
        UIEventListener.Get(butt[1].gameObject).onClick = delegate { liangd_click(); };
        UIEventListener.Get(butt[2].gameObject).onClick = delegate { sant_click(); };
        UIEventListener.Get(butt[3].gameObject).onClick = delegate { sunz_click(); };
        UIEventListener.Get(butt[4].gameObject).onClick = delegate { tongh_click(); };
        UIEventListener.Get(butt[5].gameObject).onClick = delegate { hul_click(); };
        UIEventListener.Get(butt[6].gameObject).onClick = delegate { sit_click(); };
        UIEventListener.Get(butt[7].gameObject).onClick = delegate { tonghs_click(); };
        UIEventListener.Get(butt[8].gameObject).onClick = delegate { wux_click(); };
        Hide();
	
	}

    /// <summary>
    /// Only deactivates the buttons and mask; the pending pick in Tmp_pai is left as it is.
    /// </summary>
    public void Hide()
    {
        foreach (var tmp in butt)
        {
            tmp.gameObject.SetActiveRecursively(false);
        }
        back.gameObject.SetActiveRecursively(false);
    }
    /// <summary>
    /// JcButt runs after activation so each button's collider and alpha match the current hand
    /// before the UIChuapai panel appears.
    /// </summary>
    public void Show()
    {
        foreach (var tmp in butt)
        {
            tmp.gameObject.SetActiveRecursively(true);
        }
        back.gameObject.SetActiveRecursively(true);

        JcButt();
        UIChuapai.Solf.Show();
    }


    /// <summary>
    /// Index order here must match the bindings in Start, or a button's enabled state would follow
    /// a different check than the handler it fires.
    /// </summary>
    public void JcButt()
    {
        Seybuttevent(0, HandpaiFX.solf.IskeepYiD());
        Seybuttevent(1, HandpaiFX.solf.IskeepLiangD());
        Seybuttevent(2, HandpaiFX.solf.IskeepSanT());
        Seybuttevent(3, HandpaiFX.solf.IskeepSunZ());
        Seybuttevent(4, HandpaiFX.solf.IskeepTongH());
        Seybuttevent(5, HandpaiFX.solf.IskeepHuL());
        Seybuttevent(6, HandpaiFX.solf.IskeepSiT());
        Seybuttevent(7, HandpaiFX.solf.IskeepTongHS());
        Seybuttevent(8, HandpaiFX.solf.IskeepWuX());
    }

    /// <summary>
    /// A usable button keeps its collider, so clicks reach it, and gets full alpha; an unusable one
    /// loses its collider and drops to alpha 80 of 255, about 31 percent. Each button needs a child
    /// named Background with a UISlicedSprite.
    /// </summary>
    void Seybuttevent(byte buttindex,bool iskedian)
    {
        Collider col=butt[buttindex].GetComponent<Collider>();
        UISlicedSprite background = butt[buttindex].FindChild("Background").GetComponent<UISlicedSprite>();
        if (iskedian)
        {
            col.enabled=true;
            background.color=new Color32(255, 255,255, 255);
        }
        else
        {
            col.enabled=false;
            background.color=new Color32(255, 255, 255, 80);
        }
    }

    /// <summary>
    /// Every card carrying paiCheck goes back to No_check, then the hand is re-analysed and the
    /// buttons refreshed so patterns freed by the release become clickable again.
    /// </summary>
    public void Losepaid(PaiCheckType paiCheck)
    {
        List<Pk> templist = new List<Pk>();
        foreach (var tmp in mypai)
        {
            if (tmp.PaiCheck == paiCheck)
            {
                tmp.PaiCheck = PaiCheckType.No_check;
                templist.Add(tmp);
            }
        }
        HandpaiFX.solf.FenX_mypai();
        JcButt();
    }

    /// <summary>
    /// Clears every card's check, committed ones included, and drops the pick, but neither
    /// re-analyses the hand nor refreshes the buttons.
    /// </summary>
    public void Hidemypai()
    {
        foreach (var tmp in mypai)
        {
            tmp.PaiCheck = PaiCheckType.No_check;
        }
        Tmp_pai.Clear();
        tmppaitype = PaiType.PAIX_NULL;
    }

    /// <summary>
    /// Losepaizu receives the pick before its cards are stamped. FenX_mypai runs after the stamping
    /// so the analysis sees the new checks, and the pick is cleared only afterwards.
    /// </summary>
    public void Paizupsaa(PaiCheckType paiCheck)
    {
        PkHelp.Self.Losepaizu(Tmp_pai);
        foreach (var tmp in Tmp_pai)
        {
            tmp.PaiCheck = paiCheck;
        }
        tmppaitype = PaiType.PAIX_NULL;
        HandpaiFX.solf.FenX_mypai();
        Tmp_pai.Clear();
        JcButt();
    }

    /// <summary>
    /// Toggles one card: a No_check card is marked TIM_check and added, and a card with any other
    /// check, committed types included, is reset to No_check and removed. Calling it twice on the
    /// same free card adds it and then removes it again.
    /// </summary>
    public void AddLosetmp_pai(Pk pk)
    {
        if (pk.PaiCheck == PaiCheckType.No_check)
        {
            pk.PaiCheck = PaiCheckType.TIM_check;
            Tmp_pai.Add(pk);
        }
        else
        {
            pk.PaiCheck = PaiCheckType.No_check;
            Tmp_pai.Remove(pk);
        }
    }
    /// <summary>
    /// Resets picked cards to No_check; on an empty pick nothing changes, tmppaitype included.
    /// </summary>
    void LoseTmp_pai()
    {
        if (Tmp_pai.Count > 0)
        {
            foreach (var tmp in Tmp_pai)
            {
                tmp.PaiCheck = PaiCheckType.No_check;
            }
            Tmp_pai.Clear();
            tmppaitype = PaiType.PAIX_NULL;
        }
    }

    /// <summary>
    /// The pick is dropped first because AddLosetmp_pai toggles: a card still TIM_check from the
    /// previous pick would be removed instead of added. All nine handlers follow this pattern.
    /// </summary>
    void wux_click()
    {
        if (Tmp_pai.Count > 0)
        {
            LoseTmp_pai();
        }
        // The group is used without a check; the button is clickable only when IskeepWuX returned
        // true at the last JcButt.
        WuX wux = HandpaiFX.solf.Find_wux();
        AddLosetmp_pai(wux.pai_1);
        AddLosetmp_pai(wux.pai_2);
        AddLosetmp_pai(wux.pai_3);
        AddLosetmp_pai(wux.pai_4);
        AddLosetmp_pai(wux.pai_5);
        tmppaitype = PaiType.PAIX_WUX;
    }

    void tonghs_click()
    {
        if (Tmp_pai.Count > 0)
        {
            LoseTmp_pai();
        }
        TongHS tonghs = HandpaiFX.solf.Find_tonghs();
        AddLosetmp_pai(tonghs.pai_1);
        AddLosetmp_pai(tonghs.pai_2);
        AddLosetmp_pai(tonghs.pai_3);
        AddLosetmp_pai(tonghs.pai_4);
        AddLosetmp_pai(tonghs.pai_5);
        tmppaitype = PaiType.PAIX_TONGHS;
    }

    void sit_click()
    {
        if (Tmp_pai.Count > 0)
        {
            LoseTmp_pai();
        }
        SiT sit = HandpaiFX.solf.Find_sit();
        AddLosetmp_pai(sit.pai_1);
        AddLosetmp_pai(sit.pai_2);
        AddLosetmp_pai(sit.pai_3);
        AddLosetmp_pai(sit.pai_4);
        tmppaitype = PaiType.PAIX_SHIT;
    }
    /// <summary>
    /// Builds the five-card pick from the three cards of the sant part and the two cards of the yid
    /// part.
    /// </summary>
    void hul_click()
    {
        if (Tmp_pai.Count > 0)
        {
            LoseTmp_pai();
        }
        HuL hul = HandpaiFX.solf.Find_hul();
        AddLosetmp_pai(hul.sant.pai_1);
        AddLosetmp_pai(hul.sant.pai_2);
        AddLosetmp_pai(hul.sant.pai_3);
        AddLosetmp_pai(hul.yid.pai_1);
        AddLosetmp_pai(hul.yid.pai_2);
        tmppaitype = PaiType.PAIX_HUL;
    }
    void tongh_click()
    {
        if (Tmp_pai.Count > 0)
        {
            LoseTmp_pai();
        }
        TongH tongh = HandpaiFX.solf.Find_tongh();
        AddLosetmp_pai(tongh.pai_1);
        AddLosetmp_pai(tongh.pai_2);
        AddLosetmp_pai(tongh.pai_3);
        AddLosetmp_pai(tongh.pai_4);
        AddLosetmp_pai(tongh.pai_5);
        tmppaitype = PaiType.PAIX_TONGH;
    }
    void sunz_click()
    {
        if (Tmp_pai.Count > 0)
        {
            LoseTmp_pai();
        }
        SunZ sunz = HandpaiFX.solf.Find_sunz();
        AddLosetmp_pai(sunz.pai_1);
        AddLosetmp_pai(sunz.pai_2);
        AddLosetmp_pai(sunz.pai_3);
        AddLosetmp_pai(sunz.pai_4);
        AddLosetmp_pai(sunz.pai_5);
        tmppaitype = PaiType.PAIX_SUNZ;
    }
    void sant_click()
    {
        if (Tmp_pai.Count > 0)
        {
            LoseTmp_pai();
        }
        SanT sant = HandpaiFX.solf.Find_sant();
        AddLosetmp_pai(sant.pai_1);
        AddLosetmp_pai(sant.pai_2);
        AddLosetmp_pai(sant.pai_3);
        tmppaitype = PaiType.PAIX_SANT;
    }
    /// <summary>
    /// Builds a four-card pick from the two two-card parts yid_1 and yid_2.
    /// </summary>
    void liangd_click()
    {
        if (Tmp_pai.Count > 0)
        {
            LoseTmp_pai();
        }
        LiangD liangd = HandpaiFX.solf.Find_liangd();
        AddLosetmp_pai(liangd.yid_1.pai_1);
        AddLosetmp_pai(liangd.yid_1.pai_2);
        AddLosetmp_pai(liangd.yid_2.pai_1);
        AddLosetmp_pai(liangd.yid_2.pai_2);
        tmppaitype = PaiType.PAIX_LIANGD;
    }
    void yid_click()
    {
        if (Tmp_pai.Count > 0)
        {
            LoseTmp_pai();
        }
        YiD yid = HandpaiFX.solf.Find_yid();
        AddLosetmp_pai(yid.pai_1);
        AddLosetmp_pai(yid.pai_2);
        tmppaitype = PaiType.PAIX_YID;
    }

    /// <summary>
    /// Clears all three placements, then for tdpai, zdpai and wdpai in turn collects every hand
    /// card whose RealVal equals a listed value and calls the matching placement handler. Tmp_pai
    /// is cleared before each group so each handler sees only its own cards. Matching is by value,
    /// so a value shared by two hand cards adds both, and a value with no match adds nothing.
    /// PaiCheck is not changed here.
    /// </summary>
    public void NoopPai(NoopPai paizu)
    {
        UIChuapai.Solf.No_tdbutt_click();
        UIChuapai.Solf.No_zdbutt_click();
        UIChuapai.Solf.No_wdbutt_click();
        Tmp_pai.Clear();
        foreach (var pro in paizu.tdpai)
        {
            foreach (var tmp in mypai)
            {
                if (pro == tmp.RealVal)
                {
                    Tmp_pai.Add(tmp);
                }
            }
        }
        UIChuapai.Solf.tdbutt_click();

        Tmp_pai.Clear();
        foreach (var pro in paizu.zdpai)
        {
            foreach (var tmp in mypai)
            {
                if (pro == tmp.RealVal)
                {
                    Tmp_pai.Add(tmp);
                }
            }
        }
        UIChuapai.Solf.zdbutt_click();


        Tmp_pai.Clear();
        foreach (var pro in paizu.wdpai)
        {
            foreach (var tmp in mypai)
            {
                if (pro == tmp.RealVal)
                {
                    Tmp_pai.Add(tmp);
                }
            }
        }
        UIChuapai.Solf.wdbutt_click();
        Tmp_pai.Clear();
    }

    /// <summary>
    /// isanim makes a second call during a running fade do nothing; the coroutine clears it when
    /// the fade ends. tishi needs a child named Label with a UILabel.
    /// </summary>
    public void Showtis()
    {
        if (!isanim)
        {
            StartCoroutine(tishianim(tishi.FindChild("Label").GetComponent<UILabel>(), 0.4f, 0.6f));
            isanim = true;
        }
    }

    /// <summary>
    /// Raises both gradient alphas from 0 to 255 over time seconds, holds for waittime, then lowers
    /// them back to 0, keeping the existing rgb. With time 0.4, at 0.1 s smoothval is 0.25 and
    /// alpha is (byte)Lerp(0,255,0.25) = 63. Mathf.Lerp clamps t, so the last frame, where val
    /// passes time, still gives 255 or 0.
    /// </summary>
    IEnumerator tishianim(UILabel label, float time, float waittime)
    {
        float val = 0.0f;
        float smoothval = 0.0f;
        float bTime = Time.time;
        while (val < time)
        {
            val = Time.time - bTime;
            smoothval = val / time;
            byte alpha = (byte)Mathf.Lerp(0, 255, smoothval);
            label.bColor = new Color32((byte)(label.bColor.r * 255), (byte)(label.bColor.g * 255), (byte)(label.bColor.b * 255), alpha);
            label.eColor = new Color32((byte)(label.eColor.r * 255), (byte)(label.eColor.g * 255), (byte)(label.eColor.b * 255), alpha);
            yield return 2; //在下一帧执行代码
        }
        yield return new WaitForSeconds(waittime);
        val = 0.0f;
        smoothval = 0.0f;
        bTime = Time.time;
        while (val < time)
        {
            val = Time.time - bTime;
            smoothval = val / time;
            byte alpha = (byte)Mathf.Lerp(255, 0, smoothval);
            label.bColor = new Color32((byte)(label.bColor.r * 255), (byte)(label.bColor.g * 255), (byte)(label.bColor.b * 255), alpha);
            label.eColor = new Color32((byte)(label.eColor.r * 255), (byte)(label.eColor.g * 255), (byte)(label.eColor.b * 255), alpha);
            yield return 2; //在下一帧执行代码
        }
        isanim = false;
    }
}
