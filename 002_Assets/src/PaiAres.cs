/*
 * Shared UI constants: a four-player count and Color32 pairs, of which NoopPaizu uses newcolor as
 * the plain label color and Eff_fcol with Eff_bcol for highlighted hand types.
 */
using UnityEngine;

 public class PaiAres:MonoBehaviour
{
    public static int cnPlayerNum = 4;
     public static Color32 Wfcol = new Color32(255, 255, 0, 255);
         public static Color32 Wbcol = new Color32(255, 73, 0, 255); 
        public static Color32 Lfcol = new Color32(0, 191, 255, 255);
        public static Color32 Lbcol = new Color32(2, 0, 255, 255);
        public static Color32 Eff_fcol = new Color32(255, 230, 0, 255);
        public static Color32 Eff_bcol = new Color32(255, 0, 0, 255);
        public static Color32 newcolor = new Color32(255, 255, 255, 255);

        public Transform[] KeyPoint;
       
 }
