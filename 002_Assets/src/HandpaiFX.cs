/*
 * Turns the local player's hand into lists of candidate card groups: FenX_mypai buckets the usable
 * cards by value and by Huase, then anatomydata builds lists of pairs, two pairs, triples,
 * five-value runs, same-Huase fives, triple-plus-pair, fours, same-Huase runs and five of one
 * value. Each Find_ method hands out its list's entries in turn through its own cursor, and the
 * matching Iskeep method tells whether that list has any entry. FenX_mypai must run again after
 * the hand changes, since it rebuilds every list and resets every cursor; the hand itself is read
 * from the Handspai singleton.
 */
using UnityEngine;
using System.Collections.Generic;

public class HandpaiFX : MonoBehaviour {    
	
    /// <summary>
    /// Round-robin cursors, one per group list: each Find_ method returns the entry at its cursor
    /// and moves it on, wrapping to 0 at the list's end; init resets them all to 0.
    /// </summary>
    private byte need_yid = 0;
    private byte need_liangd = 0;
    private byte need_sant = 0;
    private byte need_sunz = 0;
    private byte need_tongh = 0;
    private byte need_hul = 0;
    private byte need_sit = 0;
    private byte need_tonghs = 0;
    private byte need_wux = 0;
    /// <summary>
    /// Cards bucketed by Paival, so a card's value must be below 16 to be indexed here.
    /// </summary>
    private Paival_Fx[] All_paival = new Paival_Fx[16];
    /// <summary>
    /// Cards grouped by Huase: 8 goes to slot 3, 4 to slot 2, 2 to slot 1 and any other value to
    /// slot 0.
    /// </summary>
    private PaiHa_Fx[] All_paihuas = new PaiHa_Fx[4];

    private List<YiD> all_yid = new List<YiD>();
    private List<LiangD> all_liangd = new List<LiangD>();
    private List<SanT> all_sant = new List<SanT>();
    private List<SunZ> all_sunz = new List<SunZ>();
    private List<TongH> all_tongh = new List<TongH>();
    private List<HuL> all_hul = new List<HuL>();
    private List<SiT> all_sit = new List<SiT>();
    private List<TongHS> all_tonghs = new List<TongHS>();
    private List<WuX> all_wux = new List<WuX>();
	
	/// <summary>
	/// Set by the first instance whose Start runs; solf stays null before that, and later instances
	/// leave it unchanged.
	/// </summary>
	private static HandpaiFX handpaiFX=null;
	
    /// <summary>
    /// Reads the live hand of the Handspai singleton, so Handspai's Start must have run and filled
    /// its lists before FenX_mypai is called.
    /// </summary>
    private List<Pk> Mypai {
        get { return Handspai.solf.Mypai; }
    }

    public static HandpaiFX solf
    {
		get{return handpaiFX;}
    }

    private void Start()
    {
		if(handpaiFX==null){
			handpaiFX=this;
		}
    }

    /// <summary>
    /// Replaces both bucket arrays with fresh objects rather than clearing them, so no card from an
    /// earlier analysis survives, and empties every group list along with its cursor.
    /// </summary>
    private void init()
    {
        All_paival = new Paival_Fx[16];
        for (int i = 0 ;i < 16 ;i++)
        {
            All_paival[i] = new Paival_Fx();
        }
        All_paihuas = new PaiHa_Fx[4];
        for (int i = 0; i < 4; i++)
        {
            All_paihuas[i] = new PaiHa_Fx();
        }
        
        need_yid = 0;
        all_yid.Clear();
        need_liangd = 0;
        all_liangd.Clear();
        need_sant = 0;
        all_sant.Clear();
        need_sunz = 0;
        all_sunz.Clear();
        need_tongh = 0;
        all_tongh.Clear();
        need_hul = 0;
        all_hul.Clear();
        need_sit = 0;
        all_sit.Clear();
        need_tonghs = 0;
        all_tonghs.Clear();
        need_wux = 0;
        all_wux.Clear();
    }

    // 分析获取所有牌型数据
    public void FenX_mypai()
    {
        // Order matters: init must clear the previous results first, and anatomydata at the end
        // relies on the value and Huase buckets filled here.
        init();
        foreach (Pk i in Mypai)
        {
            // Cards whose PaiCheck is neither No_check nor TIM_check stay out of the buckets and
            // therefore out of every group built below.
            if (i.PaiCheck == PaiCheckType.No_check || i.PaiCheck == PaiCheckType.TIM_check)
            {
                All_paival[i.Paival].pai.Add(i);
            }           
        }
        // Walking values from 14 down to 2 leaves each Huase list in descending value order, which
        // the five-card windows in anatomydata depend on; buckets for values 0, 1 and 15 are not
        // copied into the Huase groups.
        for (int i = 14; i > 1; i--)
        {
            if (All_paival[i].painum > 0)
            {
                foreach(Pk j in All_paival[i].pai)
                {
                    if (j.Huase == 8)
                    {
                        All_paihuas[3].pai.Add(j);
                        // Row 0 of tonghs takes the first card of this value and Huase, row 1 the
                        // next; with two 9s of Huase 4, one lands at [0,9] and the other at [1,9],
                        // so each row can be scanned for runs on its own.
                        if (All_paihuas[3].tonghs[0, j.Paival] == null)
                        {
                            All_paihuas[3].tonghs[0, j.Paival] = j;
                        }
                        else
                        {
                            All_paihuas[3].tonghs[1, j.Paival] = j;
                        }   
                    }
                    else if (j.Huase == 4)
                    {
                        All_paihuas[2].pai.Add(j);
                        if (All_paihuas[2].tonghs[0, j.Paival] == null)
                        {
                            All_paihuas[2].tonghs[0, j.Paival] = j;
                        }
                        else
                        {
                            All_paihuas[2].tonghs[1, j.Paival] = j;
                        }
                    }
                    else if (j.Huase == 2)
                    {
                        All_paihuas[1].pai.Add(j);
                        if (All_paihuas[1].tonghs[0, j.Paival] == null)
                        {
                            All_paihuas[1].tonghs[0, j.Paival] = j;
                        }
                        else
                        {
                            All_paihuas[1].tonghs[1, j.Paival] = j;
                        }
                    }
                    else
                    {
                        All_paihuas[0].pai.Add(j);
                        if (All_paihuas[0].tonghs[0, j.Paival] == null)
                        {
                            All_paihuas[0].tonghs[0, j.Paival] = j;
                        }
                        else
                        {
                            All_paihuas[0].tonghs[1, j.Paival] = j;
                        }
                    }
                }
            }
        }
        anatomydata();
    }

    /// <summary>
    /// Builds every group list from the buckets filled by FenX_mypai; the lists come out ordered
    /// from the highest value down because each scan starts at 14.
    /// </summary>
    private void anatomydata()
    {
        for (int i = 14; i > 1; i--)
        {
            // At most one entry per value for each size, always made from the first cards in the
            // bucket: a value held three times yields one pair and one triple, not three different
            // pairs.
            if (All_paival[i].painum >= 2)
            {
                YiD yid = new YiD();
                yid.pai_1 = All_paival[i].pai[0];
                yid.pai_2 = All_paival[i].pai[1];
                all_yid.Add(yid);
            }
            if (All_paival[i].painum >= 3)
            {
                SanT sant = new SanT();
                sant.pai_1 = All_paival[i].pai[0];
                sant.pai_2 = All_paival[i].pai[1];
                sant.pai_3 = All_paival[i].pai[2];
                all_sant.Add(sant);
            }
            if (All_paival[i].painum >= 4)
            {
                SiT sit = new SiT();
                sit.pai_1 = All_paival[i].pai[0];
                sit.pai_2 = All_paival[i].pai[1];
                sit.pai_3 = All_paival[i].pai[2];
                sit.pai_4 = All_paival[i].pai[3];
                all_sit.Add(sit);
            }
            if (All_paival[i].painum >= 5)
            {
                WuX wux = new WuX();
                wux.pai_1 = All_paival[i].pai[0];
                wux.pai_2 = All_paival[i].pai[1];
                wux.pai_3 = All_paival[i].pai[2];
                wux.pai_4 = All_paival[i].pai[3];
                wux.pai_5 = All_paival[i].pai[4];
                all_wux.Add(wux);
            }
        }

        //    生成两对牌集合
        int allyidcount = all_yid.Count;
        // Joins every two pair entries once, each combination holding two different values since
        // there is at most one pair per value; with pairs at 14, 9 and 5 (indices 0, 1, 2) the
        // order is 14+5, 14+9, 9+5, giving n(n-1)/2 entries.
        for (int i = 0; i < allyidcount;i++ )
        {
            for (int j = allyidcount - 1; j > i; j--)
            {
                LiangD lighd = new LiangD();
                lighd.yid_1 = all_yid[i];
                lighd.yid_2 = all_yid[j];
                all_liangd.Add(lighd);
            }
        }

        foreach (SanT i in all_sant)
        {
            foreach (YiD j in all_yid)
            {
                // Skips the pair made from the triple's own value, which always exists because any
                // value with three cards also produced a pair above.
                if (i.pai_1.Paival != j.pai_1.Paival)
                {
                    HuL hul = new HuL();
                    hul.sant = i;
                    hul.yid = j;
                    all_hul.Add(hul);
                }
            }
        }

        // 生产顺子;
        for (byte i = 14; i > 5; i--)
        {
            // Each pass checks the five values i down to i-4, so i stops at 6 to cover 6-5-4-3-2;
            // at 14 the run 14-5-4-3-2 is also tried after the 14-down-to-10 run, and both can be
            // added. The first card of each value is used, whatever its Huase.
            if (i == 14)
            {
                if (All_paival[i].painum > 0 && All_paival[i-1].painum > 0 && All_paival[i-2].painum > 0 && All_paival[i-3].painum > 0 && All_paival[i-4].painum > 0)
                {
                    SunZ sunz = new SunZ();
                    sunz.pai_1 = All_paival[i].pai[0];
                    sunz.pai_2 = All_paival[i-1].pai[0];
                    sunz.pai_3 = All_paival[i-2].pai[0];
                    sunz.pai_4 = All_paival[i-3].pai[0];
                    sunz.pai_5 = All_paival[i-4].pai[0];
                    all_sunz.Add(sunz);
                }
                if(All_paival[i].painum > 0 && All_paival[5].painum > 0 && All_paival[4].painum > 0 && All_paival[3].painum > 0 && All_paival[2].painum > 0){
                    SunZ sunz = new SunZ();
                    sunz.pai_1 = All_paival[i].pai[0];
                    sunz.pai_2 = All_paival[5].pai[0];
                    sunz.pai_3 = All_paival[4].pai[0];
                    sunz.pai_4 = All_paival[3].pai[0];
                    sunz.pai_5 = All_paival[2].pai[0];
                    all_sunz.Add(sunz);
                }
            }
            else if (All_paival[i].painum > 0 && All_paival[i - 1].painum > 0 && All_paival[i - 2].painum > 0 && All_paival[i - 3].painum > 0 && All_paival[i - 4].painum > 0)
            {
                SunZ sunz = new SunZ();
                sunz.pai_1 = All_paival[i].pai[0];
                sunz.pai_2 = All_paival[i - 1].pai[0];
                sunz.pai_3 = All_paival[i - 2].pai[0];
                sunz.pai_4 = All_paival[i - 3].pai[0];
                sunz.pai_5 = All_paival[i - 4].pai[0];
                all_sunz.Add(sunz);
            }		
        }
        // Only a Huase group with at least five cards can hold a same-Huase five or a same-Huase
        // run, so both scans sit behind this check.
        for (int hs = 0; hs < 4; hs++)
        {
            if (All_paihuas[hs].painum >= 5)
            {
                // Slides a window of five consecutive entries over the descending list: 7 cards
                // give windows starting at 0, 1 and 2, so three entries, not every five-card
                // combination.
                for (int i = All_paihuas[hs].painum,j = 0;j<i-4;j++)
                {
                    TongH tongh = new TongH();
                    tongh.pai_1 = All_paihuas[hs].pai[j];
                    tongh.pai_2 = All_paihuas[hs].pai[j+1];
                    tongh.pai_3 = All_paihuas[hs].pai[j+2];
                    tongh.pai_4 = All_paihuas[hs].pai[j+3];
                    tongh.pai_5 = All_paihuas[hs].pai[j+4];
                    all_tongh.Add(tongh);
                }
                // Scans row 0 and row 1 of tonghs separately, so a run is only found when all five
                // cards sit in the same row.
                for (int l = 0; l < 2; l++)
                {
                    for (byte i = 14; i > 5; i--)
                    {
                        
                        // Unlike the plain run scan above, the 14-5-4-3-2 run here is tried only
                        // when the 14-down-to-10 run is absent in this row.
                        if (i == 14)
                        {                   
                            if (All_paihuas[hs].tonghs[l, i] != null && All_paihuas[hs].tonghs[l, i - 1] != null && All_paihuas[hs].tonghs[l, i - 2] != null && All_paihuas[hs].tonghs[l, i - 3] != null && All_paihuas[hs].tonghs[l, i - 4] != null)
                            {
                                TongHS tongh = new TongHS();
                                tongh.pai_1 = All_paihuas[hs].tonghs[l, i];
                                tongh.pai_2 = All_paihuas[hs].tonghs[l, i - 1];
                                tongh.pai_3 = All_paihuas[hs].tonghs[l, i - 2];
                                tongh.pai_4 = All_paihuas[hs].tonghs[l, i - 3];
                                tongh.pai_5 = All_paihuas[hs].tonghs[l, i - 4];
                                all_tonghs.Add(tongh);
                            }
                            else if (All_paihuas[hs].tonghs[l, i] != null && All_paihuas[hs].tonghs[l, 5] != null && All_paihuas[hs].tonghs[l, 4] != null && All_paihuas[hs].tonghs[l, 3] != null && All_paihuas[hs].tonghs[l, 2] != null)
                            {
                                TongHS tongh = new TongHS();
                                tongh.pai_1 = All_paihuas[hs].tonghs[l, i];
                                tongh.pai_2 = All_paihuas[hs].tonghs[l, 5];
                                tongh.pai_3 = All_paihuas[hs].tonghs[l, 4];
                                tongh.pai_4 = All_paihuas[hs].tonghs[l, 3];
                                tongh.pai_5 = All_paihuas[hs].tonghs[l, 2];
                                all_tonghs.Add(tongh);
                            }
                        }
                        else if (All_paihuas[hs].tonghs[l, i] != null && All_paihuas[hs].tonghs[l, i - 1] != null && All_paihuas[hs].tonghs[l, i - 2] != null && All_paihuas[hs].tonghs[l, i - 3] != null && All_paihuas[hs].tonghs[l, i - 4] != null)
                        {
                            TongHS tongh = new TongHS();
                            tongh.pai_1 = All_paihuas[hs].tonghs[l, i];
                            tongh.pai_2 = All_paihuas[hs].tonghs[l, i - 1];
                            tongh.pai_3 = All_paihuas[hs].tonghs[l, i - 2];
                            tongh.pai_4 = All_paihuas[hs].tonghs[l, i - 3];
                            tongh.pai_5 = All_paihuas[hs].tonghs[l, i - 4];
                            all_tonghs.Add(tongh);
                        }
                    }
                }
               
            }
        }
    }

    /// <summary>
    /// Precondition: the list must be non-empty (check IskeepYiD first), otherwise indexing at
    /// cursor 0 throws. Repeated calls cycle: with 3 entries they return entries 0, 1, 2, 0 and so
    /// on. The other Find_ methods behave the same on their own lists.
    /// </summary>
    public YiD Find_yid()
    {
        YiD yid = all_yid[need_yid];
        need_yid++;
        if (need_yid >= all_yid.Count)
        {
            need_yid = 0;
        }
        return yid;
    }

    public LiangD Find_liangd()
    {
        LiangD liangd = all_liangd[need_liangd];
        need_liangd++;
        if (need_liangd >= all_liangd.Count)
        {
            need_liangd = 0;
        }
        return liangd;
    }

    public SanT Find_sant()
    {
        SanT sant = all_sant[need_sant];
        need_sant++;
        if (need_sant >= all_sant.Count)
        {
            need_sant = 0;
        }
        return sant;
    }

    public SunZ Find_sunz()
    {
        SunZ sunz = all_sunz[need_sunz];
        need_sunz++;
        if (need_sunz >= all_sunz.Count)
        {
            need_sunz = 0;
        }
        return sunz;
    }

    public TongH Find_tongh()
    {
        TongH tongh = all_tongh[need_tongh];
        need_tongh++;
        if (need_tongh >= all_tongh.Count)
        {
            need_tongh = 0;
        }
        return tongh;
    }

    public HuL Find_hul()
    {
        HuL hul = all_hul[need_hul];
        need_hul++;
        if (need_hul >= all_hul.Count)
        {
            need_hul = 0;
        }
        return hul;
    }

    public SiT Find_sit()
    {
        SiT sit = all_sit[need_sit];
        need_sit++;
        if (need_sit >= all_sit.Count)
        {
            need_sit = 0;
        }
        return sit;
    }

    public TongHS Find_tonghs()
    {
        TongHS tonghs = all_tonghs[need_tonghs];
        need_tonghs++;
        if (need_tonghs >= all_tonghs.Count)
        {
            need_tonghs = 0;
        }
        return tonghs;
    }

    public WuX Find_wux()
    {
        WuX wux = all_wux[need_wux];
        need_wux++;
        if (need_wux >= all_wux.Count)
        {
            need_wux = 0;
        }
        return wux;
    }

    /// <summary>
    /// Each Iskeep method reports whether its list has at least one entry, the guard needed before
    /// calling the matching Find_ method.
    /// </summary>
    public bool IskeepWuX()
    {
        if (all_wux.Count > 0)
        {
            return true;
        }
        return false;
    }

    public bool IskeepTongHS()
    {
        if (all_tonghs.Count > 0)
        {
            return true;
        }
        return false;
    }

    public bool IskeepSiT()
    {
        if (all_sit.Count > 0)
        {
            return true;
        }
        return false;
    }

    public bool IskeepHuL()
    {
        if (all_hul.Count > 0)
        {
            return true;
        }
        return false;
    }

    public bool IskeepTongH()
    {
        if (all_tongh.Count > 0)
        {
            return true;
        }
        return false;
    }
	
    public bool IskeepSunZ()
    {
        if (all_sunz.Count > 0)
        {
            return true;
        }
        return false;
    }

    public bool IskeepSanT()
    {
        if (all_sant.Count > 0)
        {
            return true;
        }
        return false;
    }

    public bool IskeepLiangD()
    {
        if (all_liangd.Count > 0)
        {
            return true;
        }
        return false;
    }

    public bool IskeepYiD()
    {
        if (all_yid.Count > 0)
        {
            return true;
        }
        return false;
    }
}

/// <summary>
/// One value bucket; its cards keep the order in which FenX_mypai walked the hand.
/// </summary>
public class Paival_Fx
{
    public List<Pk> pai = new List<Pk>();

    /// <summary>
    /// Value of the first card, or 0 for an empty bucket.
    /// </summary>
    public byte paival
    {
        get
        {
            if (pai.Count > 0)
            {
                return pai[0].Paival;
            }
            return 0;
        }
    }

    /// <summary>
    /// Card count, which anatomydata compares against 2 through 5.
    /// </summary>
    public byte painum
    {
        get
        {
            return (byte)pai.Count;
        }
    }
}

public class PaiHa_Fx
{
    public List<Pk> pai = new List<Pk>();
    /// <summary>
    /// Indexed as [row, value] with values up to 15; a null cell means no card of that value in
    /// that row.
    /// </summary>
    public Pk[,] tonghs = new Pk[2, 16];

    /// <summary>
    /// Huase of the first card, or 0 when the group is empty.
    /// </summary>
    public byte paihuas
    {
        get
        {
            if (pai.Count > 0)
            {
                return pai[0].Huase;
            }
            return 0;
        }
    }

    public byte painum
    {
        get
        {
            return (byte)pai.Count;
        }
    }
}

public class YiD
{
    public Pk pai_1;
    public Pk pai_2;
}

/// <summary>
/// Two pair entries; as built by anatomydata they always hold different values.
/// </summary>
public class LiangD
{
    public YiD yid_1;
    public YiD yid_2;
}

public class SanT
{
    public Pk pai_1;
    public Pk pai_2;
    public Pk pai_3;
}

public class SunZ
{
    public Pk pai_1;
    public Pk pai_2;
    public Pk pai_3;
    public Pk pai_4;
    public Pk pai_5;
}

public class TongH
{
    public Pk pai_1;
    public Pk pai_2;
    public Pk pai_3;
    public Pk pai_4;
    public Pk pai_5;
}

/// <summary>
/// A triple and a pair of another value, as built by anatomydata.
/// </summary>
public class HuL
{
    public SanT sant;
    public YiD yid;
}

public class SiT
{
    public Pk pai_1;
    public Pk pai_2;
    public Pk pai_3;
    public Pk pai_4;
}

public class TongHS
{
    public Pk pai_1;
    public Pk pai_2;
    public Pk pai_3;
    public Pk pai_4;
    public Pk pai_5;
}

public class WuX
{
    public Pk pai_1;
    public Pk pai_2;
    public Pk pai_3;
    public Pk pai_4;
    public Pk pai_5;
}
