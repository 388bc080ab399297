/*
 * Splits a hand of up to 17 card codes into a five-card tail, a five-card middle and a three-card
 * head, and shows up to five such arrangements on generated buttons. SetMypai loads the hand into
 * mypai and the Analytical count table, then Find_Allzuh tries each pair of tail and middle target
 * types on fresh copies of both. find_paixin locates and extracts cards for a type, Losepaizu
 * removes them from the counts, Find_tdpai picks the head, BuquanPaizu fills empty slots with
 * leftovers, and Jian_Spaizu re-grades and accepts or rejects the result. Seqencing prunes
 * dominated arrangements and orders the rest, FengXSZ trims the list to five and ShowPaiX binds it
 * to the buttons. Init must run before each new hand because the counts accumulate.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


/// <summary>
/// Exposes its first started instance through the static solf property; the button list exists only
/// after Start has run.
/// </summary>
public class NoopChuPai : MonoBehaviour
{
	/// <summary>
	/// Number of combination buttons Start creates, and also the cap FengXSZ puts on AllZuH, so
	/// ShowPaiX never indexes past Allbutt.
	/// </summary>
	const int paizu_buttnum = 5;//牌组下标按钮的数量

	/// <summary>
	/// Prefab instantiated once per button; Start reads its NoopPaizu component and stores it.
	/// </summary>
	public GameObject Preafd;//预设
	/// <summary>
	/// Parent transform for the buttons; they are laid out in its local space.
	/// </summary>
	public Transform keypos;//index下表位置

	/// <summary>
	/// Filled by Start in creation order, so index 0 is the top button and the one UIdaojishi
	/// clicks.
	/// </summary>
	List<NoopPaizu> Allbutt = new List<NoopPaizu>();//所有的牌组按钮

	/// <summary>
	/// Arrangements accepted by Find_paizu; pruned, sorted and cut to at most five by FengXSZ
	/// before display.
	/// </summary>
	List<NoopPai>   AllZuH = new List<NoopPai>();//可组合的牌组
	/// <summary>
	/// Card codes of the hand. Slots not written by SetMypai stay 0, and throughout the search 0
	/// marks an empty or already taken slot.
	/// </summary>
	int[] mypai = new int[17];//手上的牌
	/// <summary>
	/// Count table. Rows 0–3 are suits and row 4 sums all suits. Columns 2–14 are card values,
	/// column 1 mirrors column 14 so the ace can also count low, and column 16 holds the total for
	/// each suit row.
	/// </summary>
	byte[,] Analytical = new byte[5, 17];//分析数组

	/// <summary>
	/// Set by the first instance whose Start runs; solf returns null before that.
	/// </summary>
	private static NoopChuPai noop = null;
	public static NoopChuPai solf
	{
		get{
			return noop;		
		}
	}
	void Start ()
	{	
		// Only the first instance registers; a later instance still builds its own buttons but is
		// not reachable through solf.
		if(noop == null)
		{
			noop = this;
		}
		for(int i=0;i<paizu_buttnum;i++)
		{
			GameObject obj = Instantiate(Preafd) as GameObject;
			obj.transform.parent = keypos;
			obj.transform.localRotation = Quaternion.identity;
			// Each button sits 20 units below the previous one: y is 0, -20, -40, -60 and -80 for
			// i = 0..4.
			obj.transform.localPosition = new Vector3(0.0f,-i*20,0.0f); 
			obj.transform.localScale = new Vector3(1.0f,1.0f,1.0f);

			NoopPaizu btn = obj.GetComponent<NoopPaizu>();
			Allbutt.Add(btn);
		}
	}

    /// <summary>
    /// Replaces both arrays instead of clearing them. This must happen before SetMypai, because
    /// AddAna adds onto existing counts and SetMypai overwrites only the first handpai.Count slots.
    /// Clearing iscunz also means ShoweffButt shows nothing until the buttons mark themselves
    /// again.
    /// </summary>
    public void Init()
    {
        mypai = new int[17];
        Analytical = new byte[5, 17];

        AllZuH.Clear();

        foreach (NoopPaizu item in Allbutt)
        {
            item.iscunz = false;
        }
    }

    /// <summary>
    /// Fires the first button's click handler, then UIChuapai.Solf.chupai_click, in that order.
    /// After ShowPaiX the first button holds the arrangement that Seqencing placed first.
    /// </summary>
    public void UIdaojishi()
    {
        Allbutt[0].NoopPaizu_click();
        UIChuapai.Solf.chupai_click();
    }
	//处理手牌
	public void SetMypai(List<int> handpai)
	{
		// The index is a byte into a 17-slot array, so the hand may hold at most 17 cards.
		byte num = 0;
		foreach(int i in handpai)
		{
			mypai[num++] = i;
		}
		// Both the counts and mypai must hold the hand before Find_Allzuh, which copies them for
		// every attempt.
		AddAna(mypai);
		Find_Allzuh();
	}
	//增加到牌表中
	private void AddAna(int[] paizu)
	{
		foreach(int i in paizu)
		{
			byte val = Getpaival(i);
			byte huase = Getpaihuase(i);
			
			// Example: a code whose low five bits are 13 and whose bits 5–8 hold 4 adds one to
			// [2,13], [4,13] and [2,16].
			Analytical[huase,val] += 1;
			Analytical[4,val] += 1;//每一个点的总数
			Analytical[huase,16] += 1;//每个花色总数
		}
		// Copies the ace count into column 1 after the update, so scans that reach column 1 see
		// the same ace count as column 14.
		for(int i=0; i<5; i++)
		{
			Analytical[i,1] = Analytical[i,14];
		}	
	}
    //扣掉手牌中的手牌
	private void Losepaizu(int[]paizu,byte[,]ALLHANPAI)
	{
		foreach(int i in paizu)
		{
			byte val = Getpaival(i);
			byte huase = Getpaihuase(i);
			
			ALLHANPAI[huase,val] -= 1;
			ALLHANPAI[4,val] -= 1;//每一个点的总数
			ALLHANPAI[huase,16] -= 1;//每个花色总数
		}
		for(int i=0; i<5; i++)
		{
			// Re-mirrors the ace column, since the loop above may have changed column 14.
			ALLHANPAI[i,1] = ALLHANPAI[i,14];
		}
	}
	//获取牌值	
	private byte Getpaival(int pai)
	{
		if((byte)(pai &31) == 15)
			return 2;
		return (byte)(pai &31);
	}
	//获取花色
	private byte Getpaihuase(int pai)
	{
		byte huase = (byte)((pai>>5)&15);
		
		if(huase == 1)
		{
			huase = 0;
		}else if(huase == 2)
		{
			huase = 1;
		}else if(huase == 4)
		{
			huase = 2;
		}else if(huase == 8)
		{
			huase = 3;
		}
		return huase;
	}
	//查找所有
	private void Find_Allzuh()
	{
		for(int a=(int)PaiType.PAIX_WUX;a>=(int)PaiType.PAIX_LIANGD;--a)
		{
			for(int b=a;b>=(int)PaiType.PAIX_LIANGD;--b)
			{
				// Fresh copies are made per attempt because Find_paizu zeroes taken cards in
				// hanpai and decrements the counts.
				byte[,] allhanpai = new byte[5,17];
				int[] paizu =new int[17];
				
				// Array.Copy walks both 5×17 arrays in row-major order, so all 85 counts keep
				// their positions.
				Array.Copy(Analytical,allhanpai,allhanpai.Length);
				Array.Copy(mypai,paizu,mypai.Length);
				
				Find_paizu(allhanpai,paizu,(PaiType)a,(PaiType)b);
			}
		}
		// Runs once, after every attempt has had the chance to add to AllZuH.
		FengXSZ();	
	}
	//补充细分的牌组类型
	private void FengXSZ()
	{
		Seqencing();

		// Removing from the back keeps the indices of the entries not yet visited valid.
		int num = AllZuH.Count - 1;//从后往前减掉，
		
		for(int i=num;i>0;i--)//0位置的一直都存在
		{               
			if(i<paizu_buttnum)//有5个的话就要把5减掉
				continue;

			AllZuH.RemoveAt(i);
		}
	}
	//显示所有牌组
	public void ShowPaiX()
	{
		foreach(NoopPaizu item in Allbutt)
		{
			item.Visible = false;
		}

		int count = AllZuH.Count;
		for(int i=0;i<count;i++)
		{
			Allbutt[i].Setpaizu(AllZuH[i]);		
		}
	}
    //是否显示被保留下来的牌组按钮
	public void ShoweffButt()
	{
		foreach(NoopPaizu item in Allbutt)
		{  
			if(item.iscunz)
			{		  
				item.Visible = true;
			}
		}
	}
	//对牌组顺序排序
	private void Seqencing()
	{
		int num = AllZuH.Count;//可组合的牌组的数量
		List<NoopPai> NOTUSEZUH = new List<NoopPai>();
		for(int i=0; i<num; i++)
		{
			for(int j= num -1; j>i; j--)
			{
				if(AllZuH[i].wdpaityee <= AllZuH[j].wdpaityee && AllZuH[i].zdpaityee <= AllZuH[j].zdpaityee
					&& AllZuH[i].tdpaityee <= AllZuH[j].tdpaityee)
				{
					// An entry can be added here more than once; removing it a second time finds
					// nothing and leaves the list unchanged.
					NOTUSEZUH.Add(AllZuH[i]);
				}
				else if(AllZuH[i].wdpaityee >= AllZuH[j].wdpaityee && AllZuH[i].zdpaityee >= AllZuH[j].zdpaityee
					&& AllZuH[i].tdpaityee >= AllZuH[j].tdpaityee)
				{
					NOTUSEZUH.Add(AllZuH[j]);
				}
			}
		}
		// Removal waits until all comparisons are done, so the indices stay stable while
		// comparing.
		foreach(NoopPai element in NOTUSEZUH)//去掉无用的牌组
		{
			AllZuH.Remove(element);
		}
		num = AllZuH.Count;
		// Exchange sort: position i is swapped with any later entry that has a greater tail type,
		// or the same tail type and a greater middle type.
		for(int i=0;i<num;i++)
		{
			for(int j = num-1;j>i;j--)
			{
				if(AllZuH[i].wdpaityee < AllZuH[j].wdpaityee)
				{
					NoopPai noop = AllZuH[i];
					AllZuH[i] = AllZuH[j];
					AllZuH[j] = noop;
					
				}else if(AllZuH[i].wdpaityee == AllZuH[j].wdpaityee && AllZuH[i].zdpaityee < AllZuH[j].zdpaityee) 
				{
					NoopPai noop = AllZuH[i];
					AllZuH[i] = AllZuH[j];
					AllZuH[j] = noop;
				}
			}
		}
	}
    
    //寻找牌组
    private void Find_paizu(byte[,] ALLHANPAI, int[] hanpai, PaiType wdtype, PaiType zdtype)
    {
        NoopPai paizu = new NoopPai();

        // Writes the tail cards into paizu.wdpai and zeroes them in hanpai.
        paizu.wdpaityee = Find_max_pai(ALLHANPAI, hanpai, paizu.wdpai, wdtype);

        if(paizu.wdpaityee == PaiType.PAIX_NULL)
        {
            return;
        }
        Losepaizu(paizu.wdpai, ALLHANPAI);
    
        paizu.zdpaityee = Find_max_pai(ALLHANPAI, hanpai, paizu.zdpai, zdtype);

        if (paizu.zdpaityee == PaiType.PAIX_NULL)
        {
            return;
        }
        Losepaizu(paizu.zdpai, ALLHANPAI);

        // The head always gets a type, falling back to PAIX_SANP, so no null check is needed here.
        paizu.tdpaityee= Find_tdpai(ALLHANPAI, hanpai, paizu.tdpai);
        Losepaizu(paizu.tdpai, ALLHANPAI);

        // The arrangement is dropped unless the middle type is greater than the head type in
        // PaiType order.
        if(paizu.zdpaityee > paizu.tdpaityee)//中道的牌比头道的牌大才有效
        {
            // Sorting puts the highest leftovers first, and taken slots (value 0) last, for
            // BuquanPaizu.
            Seqencing(hanpai);

             BuquanPaizu(paizu, hanpai);

            // Jian_Spaizu may swap the middle and tail and re-grade all three types before the
            // arrangement is stored.
            if(Jian_Spaizu(ref paizu)==1)
            {
                AllZuH.Add(paizu); 
            }
        }
    }
    //手牌排序
    private void Seqencing(int[] hanpai)
    {
        for(int points = 0; points<17; points++)
        {
            for(int i = 16; i>points;--i)
            {
                if(Getpaival(hanpai[points]) < Getpaival(hanpai[i]))
                {
                    int temp = hanpai[points];
                    hanpai[points] = hanpai[i];
                    hanpai[i] = temp;
                } 
            }
        }
    }
    //补全牌组成员
    private void BuquanPaizu(NoopPai paizu, int[] hanpai)
    {
        for (int i = 2; i>=0;--i)//补全头道的牌组
        {
            if(paizu.tdpai[i]!=0)
		    {
			    continue;
		    }
		    for (int j = 0; j < 17; j++)
		    {
			    if (hanpai[j] > 0) 
			    {
				    paizu.tdpai[i] = hanpai[j];
				    hanpai[j] = 0;
				    break;
			    }
		    }
        }

        for (int i = 4; i>=0;--i)//补全中道的牌组
        {
            if(paizu.zdpai[i]!=0)
            {
                continue;
            }
            for (int j = 0; j < 17; j++)
		    {
			    if (hanpai[j] > 0) 
			    {
				    paizu.zdpai[i] = hanpai[j];
				    hanpai[j] = 0;
				    break;
			    }
		    }
        }

        for (int i = 4; i>=0;--i)//补全尾道的牌组
        {
            if(paizu.wdpai[i]!=0)
            {
                continue;
            }
            for (int j = 0; j < 17; j++)
		    {
			    if (hanpai[j] > 0) 
			    {  
				    paizu.wdpai[i] = hanpai[j];
				    hanpai[j] = 0;
				    break;
			    }
		    }
        }
    }
    //求出每道牌的牌组
    private PaiType Find_max_pai(byte[,] ALLHANPAI, int[] hanpai, int[] paizu, PaiType paix_index)
    {
        PaiType et = PaiType.PAIX_NULL;

        et = find_paixin(paix_index, ALLHANPAI, hanpai, paizu);

        return et;
    }
    //求出头道的牌组
    private PaiType Find_tdpai(byte[,] ALLHANPAI, int[] hanpai, int[] paizu)
    {
        PaiType paix_type = PaiType.PAIX_SANP;
        byte val = Get_SanT(ALLHANPAI);
        if(val>0)
        {
            Tiqu_sant(hanpai,paizu, val);
             paix_type = PaiType.PAIX_SANT;
			return paix_type;	
        }
        val = Get_YiD(ALLHANPAI);
        if(val > 0)
        {
            Tiqu_yid(hanpai,paizu,val);
            paix_type = PaiType.PAIX_YID;
            return paix_type;    
        }
        return paix_type;
    }
    //查找牌型
    private PaiType find_paixin(PaiType paiytpe, byte[,] ALLHANPAI, int[] hanpai, int[] paizu)
    {
         PaiType type = PaiType.PAIX_NULL;
        switch(paiytpe)
        {
            case PaiType.PAIX_WUX:
                {
                    byte val = Get_WuX(ALLHANPAI);
                    if (val!=0)
                    {
                        Tiqu_wux(hanpai, paizu, val);
                        type = PaiType.PAIX_WUX;
                    }
                    break;
                }
            case PaiType.PAIX_TONGHS:
                {
                    byte[] val = Get_TongHS(ALLHANPAI);
                    // val[0] is a suit row and can be 0, so val[1], the highest value, marks a
                    // hit.
                    if(val[1]>0)
                    {
                        Tiqu_tonghs(hanpai,paizu,val);
                        type = PaiType.PAIX_TONGHS;
                    }
                    break;
                }
            case PaiType.PAIX_SHIT:
                {
                   byte val = Get_SiT(ALLHANPAI);
                   if(val>0)
                   {
                        Tiqu_sit(hanpai, paizu, val);
                       type =  PaiType.PAIX_SHIT;	
                   }
                   break;
                }
            case PaiType.PAIX_HUL:
                {
                    // val[0] is the triple's value; it is 0 when no triple-and-pair was found.
                    byte[] val = Get_HiL(ALLHANPAI);
                    if(val[0]>0)
                    {
                        Tiqu_hul(hanpai,paizu,val);
                        type = PaiType.PAIX_HUL;
                    }
                    break;
                }
            case PaiType.PAIX_TONGH:
                {
                    byte[] val = Get_TongH(ALLHANPAI);
                    // As with the straight flush, the first element is a suit row, so val[1] marks
                    // a hit.
                    if(val[1]>0)
                    {
                        Tiqu_tongh(hanpai,paizu,val);
                        type = PaiType.PAIX_TONGH;
                    }
                    break;
                }
            case PaiType.PAIX_SUNZ:
                {
                    byte[] val = Get_SunZ(ALLHANPAI);
                    if(val[0]>0)
                    {
                        Tiqu_sunz(hanpai,paizu,val);
                        type = PaiType.PAIX_SUNZ;
                    }
                    break;
                } 
            case PaiType.PAIX_SANT:
                {
                    byte val = Get_SanT(ALLHANPAI);
                    if(val>0)
                    {
                        Tiqu_sant(hanpai,paizu,val);
                        type = PaiType.PAIX_SANT;
                    }
                    break;
                }
            case PaiType.PAIX_LIANGD:
                {
                    byte[] val = Get_LiangD(ALLHANPAI);
                    if(val[0]>0)
                    {
                        Tiqu_liangd(hanpai,paizu,val);
                        type = PaiType.PAIX_LIANGD;
                    }
                    break;
                }
            case PaiType.PAIX_YID:
                {
                    byte val = Get_YiD(ALLHANPAI);
                    if(val >0)
                    {
                        Tiqu_yid(hanpai,paizu,val);
                        type = PaiType.PAIX_YID;
                    }
                    break;
                }
            default:
                break;
        }
        return type;
    }

	//查找五小对
	private byte  Get_WuX(byte[,] ALLHANPAI)
	{
		byte val = 0;
		byte num = 5;
		val = Get_XTPAI(num,ALLHANPAI);
		return val;
	}
	//查找同花顺
	public byte[] Get_TongHS(byte[,] ALLHANPAI)
	{
		byte[] val = new byte[6]{0,0,0,0,0,0};
		
		for(byte i = 0;i<4;i++)
		{
			// A suit row with fewer than five cards cannot hold a straight flush and is skipped.
			if(ALLHANPAI[i,16]>=5)//同花顺必须是某一花色有五个才有
			{
				for(byte points = 14;points>4;--points)
				{
					// At 14 it tries A-K-Q-J-10 and then A-5-4-3-2. The low-ace run is returned as
					// 14, 5, 4, 3, 2, which is why the Cont_ methods look at the second card when
					// both lead with 14.
					if(points == 14)//区分A.
					{  
						if(ALLHANPAI[i,points]>0 && ALLHANPAI[i,points-1]>0 && ALLHANPAI[i,points-2]>0
						   && ALLHANPAI[i,points-3]>0 && ALLHANPAI[i,points-4]>0)
						{
							if(points>val[1])
							{
								val[0] = i;			
								val[1] = points;
								val[2] = (byte)(points-1);
								val[3] = (byte)(points-2);
								val[4] = (byte)(points-3);
								val[5] = (byte)(points-4);			
								return val;
							}
						}else if(ALLHANPAI[i,points]>0 && ALLHANPAI[i,5]>0 && ALLHANPAI[i,4]>0 
								 && ALLHANPAI[i,3]>0 && ALLHANPAI[i,2]>0)
						{
								val[0] = i;			
								val[1] = points;
								val[2] = 5;
								val[3] = 4;
								val[4] = 3;
								val[5] = 2;
								return val;
						}
					}else if(ALLHANPAI[i,points]>0 && ALLHANPAI[i,points-1]>0 && ALLHANPAI[i,points-2]>0
						   && ALLHANPAI[i,points-3]>0 && ALLHANPAI[i,points-4]>0)
					{
							val[0] = i;			
							val[1] = points;
							val[2] = (byte)(points-1);
							val[3] = (byte)(points-2);
							val[4] = (byte)(points-3);
							val[5] = (byte)(points-4);			
							return val;
					}

				}
			}
		}
		return val;
	}
	//查找十同
	private byte Get_SiT(byte[,] ALLHANPAI)
	{
		byte val = 0;
		byte num = 4;
		val = Get_XTPAI(num,ALLHANPAI);
		return val;
	}
	//查找葫芦
	private byte[] Get_HiL(byte[,] ALLHANPAI)
	{
		byte[] val = new byte[2];
		
		byte sanpai = 0;
		byte doublepai = 0;
		byte num = 10;
		
		for(byte i=14;i>1;--i)
		{
			if(ALLHANPAI[4,i]>=3 && ALLHANPAI[4,i]<num)
			{
				sanpai = i;
				num=ALLHANPAI[4,i];
			}
		}
		num = 10;
		for(byte i=2;i<15;i++)
		{
			if(ALLHANPAI[4,i]>=2 && i!=sanpai && ALLHANPAI[4,i]<num)
			{
				doublepai = i;
				num = ALLHANPAI[4,i];
			}
		}
		if(sanpai != 0 && doublepai !=0)
		{
			val[0] = sanpai;
			val[1] = doublepai;
		}else
		{
			val[0] = 0;
			val[1] = 0;
		}
		return val;
	}
	//查找同花
	public byte[] Get_TongH(byte[,] ALLHANPAI)
	{
		byte[] ret = new byte[6];
		
		byte[,,] val = new byte[4, 2, 5];
		
		List<byte> lisths = new List<byte>();

		byte fourpai = 0;//去除几个对子
		byte singpai = 0;//已取的牌数
		for (byte i = 0; i < 4; ++i)
		{
			if (ALLHANPAI[i, 16] >= 5)//有5张牌时才算成
			{
				lisths.Add(i);
                fourpai = 0;
                singpai = 0;
                for (byte points = 14; points > 1; --points)
                {
                    if (ALLHANPAI[i, points] == 2 && fourpai < 2)
                    {
                        val[i, 0, fourpai] = points;
                        val[i, 1, fourpai] = ALLHANPAI[i, points];
                        fourpai += 1;
                    }
                }
                // Each pair already counts as two cards. With two pairs, singpai starts at 4, so
                // only one single is added.
                singpai = (byte)(fourpai * 2);
                for (byte points = 14; points > 1; --points)
                {
                    if (ALLHANPAI[i, points] == 1 && singpai < 5)
                    {
                        val[i, 0, fourpai] = points;
                        val[i, 1, fourpai] = ALLHANPAI[i, points];
                        fourpai += 1;
                        singpai += 1;
                    }

                }
			}
		}
		byte num = (byte)lisths.Count;
		if(num == 0)
		{
			return ret;
		}else if(num > 1)
		{
			for(byte point=0;point<5;++point)//比两个同花，如果有一个相对应的点比较大，则小的去掉
			{
				byte val_ = 0;
				List<byte> notlisths = new List<byte>();
				foreach(byte i in lisths)
				{
					if(val[i,1,point]>val_)
					{
						val_ = val[i,1,point];
					}
				}
				foreach(byte i in lisths)
				{
					if(val[i,1,point]<val_)
					{
						notlisths.Add(i);
					}
				}
				foreach(byte i in notlisths)
				{
					lisths.Remove(i);
				}
				notlisths.Clear();
				if(lisths.Count<2)
				{
					break;
				}
			}

			if(lisths.Count>1)
			{
				for(byte point=0;point<5;++point)//如果还是两个同花，则选择相同点时值大的
				{
					byte val_ = 0;
					List<byte> notlisths = new List<byte>();
					foreach(byte i in lisths)
					{
						if(val[i,0,point]>val_)
						{
							val_ = val[i,0,point];
						}
					}
					foreach(byte i in lisths)
					{
						if(val[i,0,point]<val_)
						{
							notlisths.Add(i);
						}
					}
					foreach(byte i in notlisths)
					{
						lisths.Remove(i);
					}
					notlisths.Clear();
					if(lisths.Count<2)
					{
						break;
					}
				}
			}
		}
		// ret[0] is the suit row and ret[1..5] the values, with paired values written twice.
		// Example: a row with two Q (12) and single K, 9, 5 gives [row, 12, 12, 13, 9, 5].
		if(lisths.Count>0)
		{
			// lisths was filled in ascending row order, so a remaining tie resolves to the lowest
			// suit row.
			byte type = lisths[0];
			ret[0] = type;
			byte pos = 1;
			for(byte points=0;points<5;++points)
			{
				if(pos<6)
				{
					if(val[type,1,points]>0)
					{
							for(byte j=0;j<val[type,1,points];j++)
							{
								ret[pos] = val[type,0,points];
								pos++;
							}
					}
				}else break;
			}
		}
		return ret;
	}

	//查找顺子
	public byte[] Get_SunZ(byte[,] ALLHANPAI)
	{
		byte[] val = new byte[5];
		for(byte points=14;points>4;--points)
		{
			if(points == 14)//区分A.
			{  
				if(ALLHANPAI[4,points]>0 && ALLHANPAI[4,points-1]>0 && ALLHANPAI[4,points-2]>0
				   && ALLHANPAI[4,points-3]>0 && ALLHANPAI[4,points-4]>0)
				{
					if(points>val[1])
					{

						val[0] = points;
						val[1] = (byte)(points-1);
						val[2] = (byte)(points-2);
						val[3] = (byte)(points-3);
						val[4] = (byte)(points-4);
						return val;
					}
				}else if(ALLHANPAI[4,points]>0 && ALLHANPAI[4,5]>0 && ALLHANPAI[4,4]>0 
						 && ALLHANPAI[4,3]>0 && ALLHANPAI[4,2]>0)
				{
					val[0] = points;		
					val[1] = 5;
					val[2] = 4;
					val[3] = 3;
					val[4] = 2;
					return val;
				}
			}else if(ALLHANPAI[4,points]>0 && ALLHANPAI[4,points-1]>0 && ALLHANPAI[4,points-2]>0
				   && ALLHANPAI[4,points-3]>0 && ALLHANPAI[4,points-4]>0)
			{
				val[0] = points;		
				val[1] = (byte)(points-1);
				val[2] = (byte)(points-2);
				val[3] = (byte)(points-3);
				val[4] = (byte)(points-4);
				return val;
			}			
		}
		return val;
	}
	//查找三个同点数
	private byte Get_SanT(byte[,] ALLHANPAI)
	{
		byte val = 0;
		byte num = 3;
		val = Get_XTPAI(num,ALLHANPAI);
		return val;
	}
	//查找两对
	private byte[] Get_LiangD(byte[,] ALLHANPAI)
	{
		byte[] val = new byte[2];
		
		byte doublepai1 = 0;
		byte doublepai2 = 0;
		byte num = 5;
		for(byte points=14;points>0;--points)
		{
			if(ALLHANPAI[4,points]>=2 && ALLHANPAI[4,points]<num)
			{
				doublepai1 = points;
				num=ALLHANPAI[4,points];
			}
		}
		num = 5;
		for(byte points=2;points<15;points++)
		{
			if(ALLHANPAI[4,points]>=2 && points!=doublepai1 && ALLHANPAI[4,points]<num)
			{
				doublepai2 = points;
				num = ALLHANPAI[4,points];
			}
		}
		if(doublepai1 != 0 && doublepai2 !=0)
		{
			val[0] = doublepai1;
			val[1] = doublepai2;
		}else
		{
			val[0] = 0;
			val[1] = 0;
		}
		return val;
	}

	//查找对子
	private byte Get_YiD(byte[,] ALLHANPAI)
	{
		 byte val = 0;
		byte num = 2;
		val = Get_XTPAI(num,ALLHANPAI);
		return val;
	}

	//查找手牌中是否有于指定个数相等的牌
	private byte Get_XTPAI(byte num, byte[,] ALLHANPAI)
	{
		byte val = 0;
		byte num_ = 10;
		for(byte points = 14; points>1; --points)
		{
			if(ALLHANPAI[4,points] >= num && ALLHANPAI[4,points]<num_)
			{
				val = points;
                num_ = ALLHANPAI[4,points];
			}
		}
		return val;
	}
	
	//提取五小对
	private void Tiqu_wux(int[] hanpai,int[]paizu,byte paival)
	{
        byte num = 0;
        
        int k = hanpai.Length;

        for (int i = 0; i < k; ++i)
        {
            if (hanpai[i] > 0)
            {
                if (num < 5)
                {
                    if (Getpaival(hanpai[i]) == paival)
                    {
                        paizu[num] = hanpai[i];
                        hanpai[i] = 0;
                        ++num;
                    }
                }
                else
                {
                    return;
                }

            }

        }
	}
	//提取同花顺
	private void Tiqu_tonghs(int[] hanpai,int[]paizu,byte[] paival)
	{
        byte num = 0;
        int k = hanpai.Length;
        for(int i=1;i<6;++i)
        {
            num = 0;
            for (int j = 0; j < k; ++j)
            {
                if (hanpai[j] > 0)
                {
                    if (num < 1)
                    {
                        if (Getpaihuase(hanpai[j]) == paival[0] && Getpaival(hanpai[j]) == paival[i])
                        {
                            paizu[i - 1] = hanpai[j];
                            hanpai[j] = 0;
                            ++num;
                        }
                    }
                    else
                    {
                        break;
                    }
                }
            }
        }
	}
	//提取十同
	private void Tiqu_sit(int[] hanpai,int[]paizu,byte paival)
	{
		byte num = 0;
        int k = hanpai.Length;
        for (int i = 0; i < k; ++i)
        {
            if (hanpai[i] > 0 && num < 4)
            {
                if (Getpaival(hanpai[i]) == paival)
                {
                    paizu[num] = hanpai[i];
                    hanpai[i] = 0;
                    ++num;
                }
            }
        }
	}
	//提取葫芦
	private void Tiqu_hul(int[] hanpai,int[]paizu,byte[]paival)
	{
		byte num = 0;
        int k = hanpai.Length;
        for (int i = 0; i < k; ++i)
        {
            if (hanpai[i] > 0 && num < 3)
            {
                if (Getpaival(hanpai[i]) == paival[0])
                {
                    paizu[num] = hanpai[i];
                    hanpai[i] = 0;
                    ++num;
                }
            }
        }
        for (int i = 0; i < k; ++i)
        {
            if (hanpai[i] > 0 && num < 5)
            {
                if (Getpaival(hanpai[i]) == paival[1])
                {
                    paizu[num] = hanpai[i];
                    hanpai[i] = 0;
                    ++num;
                }
            }
        }
	}
	//提取同花
	private void Tiqu_tongh(int[] hanpai,int[]paizu,byte[]paival)
	{
		byte num = 0;
        int k = hanpai.Length;
        for (int i = 1; i < 6; i++)
        {
            num = 0;
            for (int j = 0; j < k; ++j)
            {
                if (hanpai[j] > 0)
                {
                    if (num < 1)
                    {
                        if (Getpaihuase(hanpai[j]) == paival[0] && Getpaival(hanpai[j]) == paival[i])
                        {
                            paizu[i - 1] = hanpai[j];
                            hanpai[j] = 0;
                            ++num;
                        }
                    }
                    else
                    {
                        break;
                    }
                }
            }
        }
	}
	//提取顺子
	private void Tiqu_sunz(int[] hanpai,int[]paizu,byte[]paival)
	{
		byte num = 0;
        int k = hanpai.Length;
        for (int i = 0; i < 5; ++i)
        {
            num = 0;
            for (int j = 0; j < k; ++j)
            {
                if (hanpai[j] > 0)
                {
                    if (num < 1)
                    {
                        if (Getpaival(hanpai[j]) == paival[i])
                        {
                            paizu[i] = hanpai[j];
                            hanpai[j] = 0;
                            ++num;
                        }
                    }
                    else
                    {
                        break;
                    }

                }
            }
        }
	}
	//提取三个同点数
	private void Tiqu_sant(int[] hanpai,int[]paizu,byte paival)
	{
		byte num = 0;
        int k = hanpai.Length;
        for (int i = 0; i < k; ++i)
        {
            if (hanpai[i] > 0)
            {
                if (num < 3)
                {
                    if (Getpaival(hanpai[i]) == paival)
                    {
                        paizu[num] = hanpai[i];
                        hanpai[i] = 0;
                        ++num;
                    }
                }
                else
                {
                    return;
                }

            }
        }
	}
	//提取两对
	private void Tiqu_liangd(int[] hanpai,int[]paizu,byte[]paival)
	{
		byte num = 0;
        int k = hanpai.Length;
        for (int i = 0; i < k; ++i)
        {
            if (hanpai[i] > 0 && num < 2)
            {
                if (Getpaival(hanpai[i]) == paival[0])
                {
                    paizu[num] = hanpai[i];
                    hanpai[i] = 0;
                    ++num;
                }
            }
        }
        for (int i = 0; i < k; ++i)
        {
            if (hanpai[i] > 0 && num < 4)
            {
                if (Getpaival(hanpai[i]) == paival[1])
                {
                    paizu[num] = hanpai[i];
                    hanpai[i] = 0;
                    ++num;
                }
            }
        }
	}
	//提取一对
	private void Tiqu_yid(int[] hanpai,int[]paizu,byte paival)
	{
		byte num = 0;
        int k = hanpai.Length;
        for (int i = 0; i < k; ++i)
        {
            if (hanpai[i] > 0)
            {
                if (num < 2)
                {
                    if (Getpaival(hanpai[i]) == paival)
                    {
                        paizu[num] = hanpai[i];
                        hanpai[i] = 0;
                        ++num;
                    }
                }
                else
                {
                    return;
                }

            }
        }
	}
	//判断牌组是否有效
	private int Jian_Spaizu(ref NoopPai paizu)//对于冲三和三条需要在判断
	{
		List<int> tdpai = new List<int>();
		List<int> zdpai = new List<int>();
		List<int> wdpai = new List<int>();
		foreach(int i in paizu.tdpai)
		{
			tdpai.Add(i);
		}
		// The ref lets Get_paitype replace the local list with its ordered copy; the arrays in
		// paizu keep their own order.
		paizu.tdpaityee = Get_paitype(ref tdpai);
		foreach(int i in paizu.zdpai)
		{
			zdpai.Add(i);
		}
		paizu.zdpaityee = Get_paitype(ref zdpai);
		foreach(int i in paizu.wdpai)
		{
			wdpai.Add(i);
		}
		paizu.wdpaityee = Get_paitype(ref wdpai);
		// A middle with a greater type than the tail swaps both the types and the cards.
		if(paizu.zdpaityee > paizu.wdpaityee)//中道的牌比尾道的牌大则对调
		{
			PaiType temp = paizu.zdpaityee;
			paizu.zdpaityee = paizu.wdpaityee;
			paizu.wdpaityee = temp;
			
			Genhan(ref paizu.zdpai,ref paizu.wdpai);
		}else if(paizu.zdpaityee == paizu.wdpaityee && Cont_paizu(paizu.zdpaityee, zdpai, wdpai) == 3)
		{
			PaiType temp = paizu.zdpaityee;
			paizu.zdpaityee = paizu.wdpaityee;
			paizu.wdpaityee = temp;
			
			Genhan(ref paizu.zdpai,ref paizu.wdpai);
		}
		//上面是通过类型换牌
		tdpai.Clear();
		// The lists are rebuilt from the arrays because the swap above may have exchanged their
		// cards.
		zdpai.Clear();
		wdpai.Clear();
		foreach(int i in paizu.tdpai)
		{
			tdpai.Add(i);
		}
		foreach(int i in paizu.zdpai)
		{
			zdpai.Add(i);
		}
		foreach(int i in paizu.wdpai)
		{
			wdpai.Add(i);
		}
		//对带类型相同的牌换牌
		if(paizu.tdpaityee <= paizu.zdpaityee && paizu.zdpaityee <= paizu.wdpaityee)
		{
			if(paizu.tdpaityee == paizu.zdpaityee && Cont_paizu(paizu.tdpaityee, tdpai, zdpai) != 2)//头道和中道的牌输
			{
				return 0;
			}else if(paizu.zdpaityee == paizu.wdpaityee && Cont_paizu(paizu.zdpaityee, zdpai, wdpai) == 3)
			{
				return 0;
			}
			return 1;
		}else
		{
			return 0;
		}
	}
	//对换墩的牌
	private void Genhan(ref int[] paizu_1,ref int[] paizu_2)
	{
		if(paizu_1.Length == paizu_2.Length)
		{
			for(int i=0;i<paizu_1.Length;++i)
			{
				int paival = paizu_1[i];
				paizu_1[i] = paizu_2[i];
				paizu_2[i] = paival;
			}
		}
	}
	//将相同数值的牌排序 ，在按数值大小排序
	private void paiorder(ref List<int> paizu)
	{
		byte[] paiwhere = new byte[16];
		int paizucount = paizu.Count;
		byte[,] val = new byte[2,paizucount];
		List<int> paizu_ = new List<int>();
		
		for(int i=0;i<paizucount;++i)
		{
			paiwhere[Getpaival(paizu[i])]++;
		}
		int j=0;
        // Only values 1–14 are collected, so entries of value 0 (empty slots) are left out of the
        // result.
        for (byte val_ = 1; val_ < 15; ++val_)
        {
            if (paiwhere[val_] > 0)
            {
                val[0, j] = val_;
                val[1, j] = paiwhere[val_];
                j++;
            }
        }
		
		// Sorts the (value, count) pairs by count, then value, both descending; unused columns
		// hold zeros and stay at the end.
		for(int i=0;i<paizucount;++i)
		{
			for(int k=paizucount-1;k>i;--k)
			{
				if(val[1,i]<val[1,k])
				{
					byte temp = val[0,i];
					val[0,i] = val[0,k];
					val[0,k] = temp;
					temp = val[1,i];
					val[1,i] = val[1,k];
					val[1,k] = temp;
				}else if(val[1,i]==val[1,k] && val[0,i]<val[0,k])
				{
					byte temp = val[0,i];
					val[0,i] = val[0,k];
					val[0,k] = temp;
					temp = val[1,i];
					val[1,i] = val[1,k];
					val[1,k] = temp;
				}
			}	
		}
		for(int i=0;i<paizucount;i++)
		{
			if(val[1,i]>0)
			{
				foreach(int z in paizu)
				{
					if(Getpaival(z)==val[0,i])
					{
						paizu_.Add(z);
					}
				}
			}
		}
		// Replaces the caller's reference with the new list; the original list object is not
		// reordered.
		paizu = paizu_;
	}
	//比较两个牌组的大小
	public byte Cont_paizu(PaiType type, List<int> paizu_0, List<int> paizu_1)
	{
		byte ret = 0;
		paiorder(ref paizu_0);
		paiorder(ref paizu_1);
		switch(type)
		{
			case PaiType.PAIX_WUX:
			ret = Cont_WuX(paizu_0,paizu_1);
			break;		
			case PaiType.PAIX_TONGHS:
			ret = Cont_TongHS(paizu_0,paizu_1);
			break;			
			case PaiType.PAIX_SHIT:
			ret = Cont_SiT(paizu_0,paizu_1);
			break;			
			case PaiType.PAIX_HUL:
			ret = Cont_HuL(paizu_0,paizu_1);
			break;			
			case PaiType.PAIX_TONGH:
			ret = Cont_TongH(paizu_0,paizu_1);
			break;			
			case PaiType.PAIX_SUNZ:
			ret = Cont_SunZ(paizu_0,paizu_1);
			break;			
			case PaiType.PAIX_SANT:
			ret = Cont_SanT(paizu_0,paizu_1);
			break;			
			case PaiType.PAIX_LIANGD:
			ret = Cont_LiangD(paizu_0,paizu_1);
			break;			
			case PaiType.PAIX_YID:
			ret = Cont_YiD(paizu_0,paizu_1);
			break;
			case PaiType.PAIX_SANP:
			ret = Cont_SanP(paizu_0,paizu_1);
			break;			
			default:
			break;
		}
		
		return ret;
	}
	//五小对牌组数值比较
	private byte Cont_WuX(List<int> paizu_0,List<int> paizu_1)
	{
		byte ret = 0;
		if(Getpaival(paizu_0[0])>Getpaival(paizu_1[0]))
		{
			ret = 3;
		}else if(Getpaival(paizu_0[0])<Getpaival(paizu_1[0]))
		{
			ret = 2;
		}else
		{
			ret = 1;
		}
		return ret;
	}
	//同花顺牌组数值比较
	private byte Cont_TongHS(List<int> paizu_0,List<int> paizu_1)
	{
		byte ret = 0;
		if(Getpaival(paizu_0[0])>Getpaival(paizu_1[0]))
		{
			ret = 3;
		}else if(Getpaival(paizu_0[0])<Getpaival(paizu_1[0]))
		{
			ret = 2;
		}else if(Getpaival(paizu_0[0]) != 14)
		{
			ret = 1;
		}else if(Getpaival(paizu_0[1])>Getpaival(paizu_1[1]))
		{
			ret = 3;
		}else if(Getpaival(paizu_0[1])<Getpaival(paizu_1[1]))
		{
			ret = 2;
		}else
		{
			ret = 1;
		}
		return ret;
	}
	//十同牌组数值比较
	private byte Cont_SiT(List<int> paizu_0,List<int> paizu_1)
	{
		byte ret = 0;
		if(Getpaival(paizu_0[0])>Getpaival(paizu_1[0]))
		{
			ret = 3;
		}else if(Getpaival(paizu_0[0])<Getpaival(paizu_1[0]))
		{
			ret = 2;
		}else if(Getpaival(paizu_0[4])>Getpaival(paizu_1[4]))
		{
			ret = 3;
		}else if(Getpaival(paizu_0[4])<Getpaival(paizu_1[4]))
		{
			ret = 2;
		}else
		{
			ret = 1;
		}
		return ret;
	}
	//葫芦牌组数值比较
	private byte Cont_HuL(List<int> paizu_0,List<int> paizu_1)
	{
		byte ret = 0;
		if(Getpaival(paizu_0[0])>Getpaival(paizu_1[0]))
		{
			ret = 3;
		}else if(Getpaival(paizu_0[0])<Getpaival(paizu_1[0]))
		{
			ret = 2;
		}else if(Getpaival(paizu_0[3])>Getpaival(paizu_1[3]))
		{
			ret = 3;
		}else if(Getpaival(paizu_0[3])<Getpaival(paizu_1[3]))
		{
			ret = 2;
		}else
		{
			ret = 1;
		}
		return ret;
	}
    //同花牌组数值比较
	private byte Cont_TongH(List<int> paizu_0,List<int> paizu_1)
	{
		byte ret = 0;
		byte[] point_0 = new byte[16];
		byte[] point_1 = new byte[16];
		List<byte[]>list_0 = new List<byte[]>();
		List<byte[]>list_1 = new List<byte[]>();
		int num = paizu_0.Count;
		for(int i=0;i<num;++i)
		{
			point_0[Getpaival(paizu_0[i])]++;
			point_1[Getpaival(paizu_1[i])]++;
		}
		for(byte i=14;i>1;--i)
        {
            if(point_0[i] == 2)
			{
				byte[] val = new byte[2];
				val[0] = point_0[i];
				val[1] = i;
				list_0.Add(val);
			}
			
            if(point_1[i] == 2)
			{
				byte[] val = new byte[2];
				val[0] = point_1[i];
				val[1] = i;
				list_1.Add(val);
			}
        }
        for(byte i=14;i>1;--i)
        {
			if(point_0[i] == 1)
			{
				byte[] val = new byte[2];
				val[0] = point_0[i];
				val[1] = i;
				list_0.Add(val);
			}
			
			if(point_1[i] == 1)
			{
				byte[] val = new byte[2];
				val[0] = point_1[i];
				val[1] = i;
				list_1.Add(val);
			}
        }
		int point_num0 = list_0.Count;
		int point_num1 = list_1.Count;
		
		if(point_num0 < point_num1)
		{
			ret = 3;
		}else if(point_num0 == point_num1)
		{
			for(int i=0;i<point_num0;++i)
			{
				if(list_0[i][1]>list_1[i][1])
				{
					ret = 3;
					return ret;
				}else if(list_0[i][1]<list_1[i][1])
				{
					ret = 2;
					return ret;
				}
				if(i == point_num0-1)
				{
					ret = 1;
				}
			}
		}else
		{
			ret = 2;
		}
		return ret;
	}
    //顺子牌组数值比较
	private byte Cont_SunZ(List<int> paizu_0,List<int> paizu_1)
	{
		byte ret = 0;
		if(Getpaival(paizu_0[0])>Getpaival(paizu_1[0]))
		{
			ret = 3;
		}else if(Getpaival(paizu_0[0])<Getpaival(paizu_1[0]))
		{
			ret = 2;
		}else if(Getpaival(paizu_0[0]) != 14)
		{
			ret = 1;
		}else if(Getpaival(paizu_0[1])>Getpaival(paizu_1[1]))
		{
			ret = 3;
		}else if(Getpaival(paizu_0[1])<Getpaival(paizu_1[1]))
		{
			ret = 2;
		}else
		{
			ret = 1;
		}
		return ret;
	}
	//三同三幅
	private byte Cont_SanT(List<int> paizu_0,List<int> paizu_1)
	{
		byte ret = 0;
		if(paizu_0.Count>3 && paizu_1.Count>3)//都不是冲三
		{
			for(byte i=0;i<5;++i)
			{
				if(Getpaival(paizu_0[i])>Getpaival(paizu_1[i]))//与WuX QingHS TongHSD四个类型相比最简单
				{
					ret = 3;
					return ret;
				}else if(Getpaival(paizu_0[i])<Getpaival(paizu_1[i]))
				{
					ret = 2;
					return ret;
				}
				if(i == 4)
				{
					ret = 1;
					return ret;
				}
			}
		}
		else//不是都不是冲三
		{
			for(byte i=0;i<3;++i)
			{
				if(Getpaival(paizu_0[i])>Getpaival(paizu_1[i]))
				{
					ret = 3;
					return ret;
				}else if(Getpaival(paizu_0[i])<Getpaival(paizu_1[i]))
				{
					ret = 2;
					return ret;
				}
				if(paizu_0.Count>3)
				{
					ret = 3;
					return ret;
				}else if(paizu_1.Count>3)
				{
					ret = 2;
					return ret;
				}else
				{
					ret = 1;
					return ret;
				}
			}
		}
		return ret;
	}
	//两对
	private byte Cont_LiangD(List<int> paizu_0,List<int> paizu_1)
	{
		byte ret = 0;
		for(byte i=0;i<5;++i)
		{
			if(Getpaival(paizu_0[i])>Getpaival(paizu_1[i]))
			{
				ret = 3;
				return ret;
			}else if(Getpaival(paizu_0[i])<Getpaival(paizu_1[i]))
			{
				ret = 2;
				return ret;
			}
			if(i==4)
			{
				ret = 1;
			}
		}
		return ret;
	}
	//一对子
	private byte Cont_YiD(List<int> paizu_0,List<int> paizu_1)
	{
		byte ret = 0;
		if(paizu_0.Count>3 && paizu_1.Count>3)
		{
           for(byte i=0;i<5;++i)
			{
				if(Getpaival(paizu_0[i])>Getpaival(paizu_1[i]))//与WuX QingHS TongHSD四个类型相比最简单
				{
					ret = 3;
					return ret;
				}else if(Getpaival(paizu_0[i])<Getpaival(paizu_1[i]))
				{
					ret = 2;
					return ret;
				}
				if(i == 4)
				{
					ret = 1;
					return ret;
				}
			}
		}
		else
		{
			for(byte i=0;i<3;++i)
			{
				if(Getpaival(paizu_0[i])>Getpaival(paizu_1[i]))
				{
					ret = 3;
					return ret;
				}else if(Getpaival(paizu_0[i])<Getpaival(paizu_1[i]))
				{
					ret = 2;
					return ret;
				}
				if(i == 2)
				{				
					if(paizu_0.Count>3)
					{
						ret = 3;
						return ret;
					}else if(paizu_1.Count>3)
					{
						ret = 2;
						return ret;
					}else
					{
						ret = 1;
						return ret;
					}
					
				}
			}
		}
		return ret;
	}
	//三披两幅
	private byte Cont_SanP(List<int> paizu_0,List<int> paizu_1)
	{
		byte ret = 0;
		if(paizu_0.Count>3 && paizu_1.Count>3)
		{
           for(byte i=0;i<5;++i)
			{
				if(Getpaival(paizu_0[i])>Getpaival(paizu_1[i]))//与WuX QingHS TongHSD四个类型相比最简单
				{
					ret = 3;
					return ret;
				}else if(Getpaival(paizu_0[i])<Getpaival(paizu_1[i]))
				{
					ret = 2;
					return ret;
				}
				if(i == 4)
				{
					ret = 1;
					return ret;
				}
			}
		}
		else
		{
			for(byte i=0;i<3;++i)
			{
				if(Getpaival(paizu_0[i])>Getpaival(paizu_1[i]))
				{
					ret = 3;
					return ret;
				}else if(Getpaival(paizu_0[i])<Getpaival(paizu_1[i]))
				{
					ret = 2;
					return ret;
				}
				if(i == 2)
				{				
					if(paizu_0.Count>3)
					{
						ret = 3;
						return ret;
					}else if(paizu_1.Count>3)
					{
						ret = 2;
						return ret;
					}else
					{
						ret = 1;
						return ret;
					}
					
				}
			}
		}
		return ret;
	}

	
	//获取牌组类型
	public PaiType Get_paitype(ref List<int> paizu)
	{
        paiorder(ref paizu);
        if(Is_paityte_WuX(paizu))
        {
            return PaiType.PAIX_WUX;
        }else if (Is_paityte_TongHS(paizu))
        {
            return PaiType.PAIX_TONGHS;
        }else if(Is_paityte_SiT(paizu))
        {
            return PaiType.PAIX_SHIT;
        }else if(Is_paityte_HuL(paizu))
        {
            return PaiType.PAIX_HUL;
        }else if (Is_paityte_TongH(paizu))
        {
            return PaiType.PAIX_TONGH;
        }else if(Is_paityte_SunZ(paizu))
        {
            return PaiType.PAIX_SUNZ;
        }else if(Is_paityte_SanT(paizu))
        {
            return PaiType.PAIX_SANT;
        }else if(Is_paityte_LiangD(paizu))
        {
            return PaiType.PAIX_LIANGD;
        }else if(Is_paityte_YiD(paizu))
        {
            return PaiType.PAIX_YID;
        }else
        {
            return PaiType.PAIX_SANP;
        }
	}
	//判断牌是否是五小对
	public bool Is_paityte_WuX(List<int> paizu)
	{
		bool istrue = false;
		if(paizu.Count>3)
        {
            if(Getpaival(paizu[0]) == Getpaival(paizu[4]))
            {
                istrue = true;
            }
        }
		return istrue;
	}
	//是否是同花顺
	public bool Is_paityte_TongHS(List<int> paizu)
	{
		bool istrue = false;
		if(paizu.Count>3)
        {
            if(Getpaihuase(paizu[0]) == Getpaihuase(paizu[1])
               && Getpaihuase(paizu[1]) == Getpaihuase(paizu[2])
               && Getpaihuase(paizu[2]) == Getpaihuase(paizu[3])
               && Getpaihuase(paizu[3]) == Getpaihuase(paizu[4]))
            {
                if(Getpaival(paizu[0]) - Getpaival(paizu[1]) == 1
                   && Getpaival(paizu[1]) - Getpaival(paizu[2]) == 1
                   && Getpaival(paizu[2]) - Getpaival(paizu[3]) == 1
                   && Getpaival(paizu[3]) - Getpaival(paizu[4]) == 1)
                {
                    istrue = true;
                }else if(Getpaival(paizu[0])==14 && Getpaival(paizu[1]) == 5
                        && Getpaival(paizu[2]) == 4 && Getpaival(paizu[3]) == 3
                        && Getpaival(paizu[4]) == 2)
                {
                    istrue = true;
                }
            }
        }
		return istrue;
	}
	//是否是十同
	public bool Is_paityte_SiT(List<int> paizu)
	{
		bool istrue = false;
		if(paizu.Count>3)
        {
            if(Getpaival(paizu[0]) == Getpaival(paizu[3]))
            {
                istrue = true;
            }
        }
		return istrue;
	}
	//是否是葫芦
	public bool Is_paityte_HuL(List<int> paizu)
	{
		bool istrue = false;
		if(paizu.Count>3)
        {
            if(Getpaival(paizu[0]) == Getpaival(paizu[1])
            && Getpaival(paizu[1]) == Getpaival(paizu[2])
            && Getpaival(paizu[3]) == Getpaival(paizu[4]))
            {
                istrue = true;
            }
        }
		return istrue;
	}
	//是否是同花
	public bool Is_paityte_TongH(List<int> paizu)
	{
		bool istrue = false;
		if(paizu.Count>3)
        {
            if(Getpaihuase(paizu[0]) == Getpaihuase(paizu[1])
               && Getpaihuase(paizu[1]) == Getpaihuase(paizu[2])
               && Getpaihuase(paizu[2]) == Getpaihuase(paizu[3])
               && Getpaihuase(paizu[3]) == Getpaihuase(paizu[4]))
            {
                istrue = true;
            }
        }
		return istrue;
	}
	//是否是顺子
	public bool Is_paityte_SunZ(List<int> paizu)
	{
		bool istrue = false;
		if(paizu.Count>3)
		{
			if(Getpaival(paizu[0]) - Getpaival(paizu[1]) == 1
			   && Getpaival(paizu[1]) - Getpaival(paizu[2]) == 1
			   && Getpaival(paizu[2]) - Getpaival(paizu[3]) == 1
			   && Getpaival(paizu[3]) - Getpaival(paizu[4]) == 1)
			{
				istrue = true;
			}else if(Getpaival(paizu[0])==14 && Getpaival(paizu[1]) == 5
                     && Getpaival(paizu[2]) == 4 && Getpaival(paizu[3]) == 3
                      && Getpaival(paizu[4]) == 2)
            {
				istrue = true;
			}
		}
		return istrue;
	}
	//是否是三同
	public bool Is_paityte_SanT(List<int> paizu)
	{
		bool istrue = false;
		if(Getpaival(paizu[0]) == Getpaival(paizu[1])
		   && Getpaival(paizu[1]) == Getpaival(paizu[2]))
		{
			istrue = true;
		}
		return istrue;
	}
	//是否是两对
	public bool Is_paityte_LiangD(List<int> paizu)
	{
		bool istrue = false;
		if(paizu.Count>3 && Getpaival(paizu[0]) == Getpaival(paizu[1])
		   && Getpaival(paizu[2]) == Getpaival(paizu[3]))
		{
			istrue = true;
		}
		return istrue;
	}
	//是否是一对
	public bool Is_paityte_YiD(List<int> paizu)
	{
		bool istrue = false;
		if(Getpaival(paizu[0]) == Getpaival(paizu[1]))
		{
			istrue = true;
		}
		return istrue;
	}
}
