/*
 * Loads the text asset at Chinese/gameString through HallResHelper and deserializes its XML into
 * the shared CNString, whose public string fields hold the display texts; cnString stays null
 * until Init has run, so Init must come before any read.
 */
using UnityEngine;

public class GameString {
	public static CNString cnString;
	
	public static void Init(){
		TextAsset xmlfile = HallResHelper.LoadTexgAsset("Chinese/gameString");
		cnString=XMlDesSer.XmlDeserialize<CNString>(xmlfile.text);
	}

}

public class CNString{
	public string Tp_paidui ;
    public string Tp_likai ;
    public string P_WuX;
    public string P_TongHS; 
    public string P_SiT; 
    public string P_HuL; 
    public string P_TongH; 
    public string P_SunZ;
	public string P_SanS; 
    public string P_SanT; 
    public string P_LiangD; 
    public string P_YiD; 
    public string P_SanP; 
    public string btn_Start ;
    public string btn_ChangeDesk ;
    public string btn_QuitDesk ;
	public string gametip_exitDesk;
	public string Tp_wait ;
}
