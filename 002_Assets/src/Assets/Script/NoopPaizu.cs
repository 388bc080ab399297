/*
 * Shows one arranged hand as a clickable row of three type labels and keeps the NoopPai it shows.
 * Setpaizu stores the hand, resets label colors, fills each label with the text Paitype picks and
 * highlights rows of special types. A click hands the stored NoopPai to UIbuttopt.solf.NoopPai.
 * Visible toggles sprite, labels and collider together, so a hidden entry takes no clicks.
 */
using UnityEngine;
public class NoopPaizu : MonoBehaviour {
   
    public NoopPai Paizu; 
    public UISlicedSprite back;
    public UILabel tdlabei;
    public UILabel zdlabei;
    public UILabel wdlabei;
    public Collider coll;
    /// <summary>
    /// Set true by Setpaizu once a hand is assigned; nothing shown resets it.
    /// </summary>
    public bool iscunz =false;


    public bool Visible { set { ShowHide(value); } }

    void Start() { UIEventListener.Get(gameObject).onClick = delegate { NoopPaizu_click(); }; }

    void ShowHide(bool isshow)
    {
        back.enabled = isshow;
        tdlabei.enabled = isshow;
        zdlabei.enabled = isshow;
        wdlabei.enabled = isshow;
        coll.enabled = isshow;
    }
    public void Setpaizu(NoopPai paizu)
    {
        // Every color is reset to newcolor first, so a reused entry drops highlight colors left
        // from an earlier hand before the checks below apply.
        tdlabei.bColor = PaiAres.newcolor;
        tdlabei.eColor =PaiAres.newcolor;
        zdlabei.bColor = PaiAres.newcolor;
        zdlabei.eColor = PaiAres.newcolor;
        wdlabei.bColor = PaiAres.newcolor;
        wdlabei.eColor = PaiAres.newcolor;
        Paizu = paizu;
        // The first argument is the row (0, 1, 2); it matters only for PAIX_SANT.
        tdlabei.text = Paitype(0,paizu.tdpaityee);
        // The top row is highlighted only for PAIX_SANT, while the middle and bottom rows use
        // PAIX_TONGHS, PAIX_SHIT or PAIX_WUX.
        if (paizu.tdpaityee == PaiType.PAIX_SANT)
        {
            tdlabei.eColor = PaiAres.Eff_fcol;
            tdlabei.bColor = PaiAres.Eff_bcol;
        }
        zdlabei.text = Paitype(1,paizu.zdpaityee);
        if (paizu.zdpaityee == PaiType.PAIX_TONGHS || paizu.zdpaityee == PaiType.PAIX_SHIT ||paizu.zdpaityee == PaiType.PAIX_WUX)
            {
            zdlabei.eColor = PaiAres.Eff_fcol;
            zdlabei.bColor = PaiAres.Eff_bcol;
        }
        wdlabei.text = Paitype(2, paizu.wdpaityee);
        if (paizu.wdpaityee == PaiType.PAIX_TONGHS || paizu.wdpaityee ==  PaiType.PAIX_SHIT || paizu.wdpaityee == PaiType.PAIX_WUX)
        {
            wdlabei.eColor = PaiAres.Eff_fcol;
            wdlabei.bColor = PaiAres.Eff_bcol;
        }
        iscunz = true;
    }
    
         
      string  Paitype(byte pai_index, PaiType  paitype)
        {
            // A type with no case keeps this P_SanP text; PAIX_SANT gives P_SanS for row 0 and
            // P_SanT otherwise.
            string TypeS = GameString.cnString.P_SanP;
         switch(paitype)
            {
                case PaiType.PAIX_WUX:
                    TypeS=GameString.cnString.P_WuX;break;
                case PaiType.PAIX_TONGHS:
                    TypeS=GameString.cnString.P_TongHS;
                    break;
                case PaiType.PAIX_SHIT:
                    TypeS=GameString.cnString.P_SiT;
                    break;
                case PaiType.PAIX_HUL:
                    TypeS=GameString.cnString.P_HuL;
                    break;
                case PaiType.PAIX_TONGH:
                    TypeS=GameString.cnString.P_TongH;
                    break;
                case PaiType.PAIX_SUNZ:
                    TypeS=GameString.cnString.P_SunZ;
                    break;
                case PaiType.PAIX_SANT:
                    if (pai_index == 0)
                        TypeS = GameString.cnString.P_SanS;
                    else
                        {
                            TypeS=GameString.cnString.P_SanT;
                        }
                    break;
                case PaiType.PAIX_LIANGD:
                    TypeS=GameString.cnString.P_LiangD;
                    break;
                case PaiType.PAIX_YID:
                    TypeS=GameString.cnString.P_YiD;
                    break;
                case PaiType.PAIX_SANP:
                    TypeS=GameString.cnString.P_SanP;
                    break;
                default: break;
         }

            return TypeS;
        }

    public void NoopPaizu_click()
    {
      
        // Passes whatever hand Setpaizu last stored.
        UIbuttopt.solf.NoopPai(Paizu);
      
    }


  

   byte Get_paiindex(int pai)
    {
        // Reads bits 21 to 25; e.g. pai = (3 << 21) | (2 << 5) | 7 gives 3 here, 2 from
        // Get_paihuanse (bits 5 to 8) and 7 from Get_paival (bits 0 to 4).
        byte val = (byte)(pai >> 21 & 0x1f);
        return val;
    }
   byte Get_paihuanse(int pai)
   {
       byte val = (byte)(pai >> 5 & 0xf);
       return val;
   }

   public byte Get_paival(int pai)
   {
       byte val = (byte)(pai & 0x1f);
       return val;
   }

	
}

public class NoopPai
{
  public PaiType tdpaityee;
    public PaiType zdpaityee;
    public PaiType wdpaityee;
    /// <summary>
    /// Fixed sizes 3, 5 and 5, one array per row, matching the type field of the same prefix.
    /// </summary>
    public int[] tdpai = new int[3];
    public int[] zdpai = new int[5];
    public int[] wdpai = new int[5];
   
}
