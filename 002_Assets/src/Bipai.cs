/*
 * Settles and animates the comparison stage for all seated players. SetPlayhandpai hands each
 * player's three card groups to that player's PaiZu and computes the per-group winners into
 * whichwin. SetBipaisj later stores the server's round results and starts a coroutine. The
 * coroutine plays the rounds group by group and reads whichwin to recolor the losing groups.
 * WinPlay, Playhandpai and PaiDwin carry this data; the file also holds a static chat-bubble
 * helper, a recursive layer setter and a reconnect state record.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Pojo;

public class Bipai : PaiAres {
	public PaiZu[] Allplaypai;
	public Transform[] Chupaipos;
	public WinPlay whichwin;
	List<PaiDwin> Bipaijs;
	/// <summary>
	/// Single instance reached through solf; only the first Bipai to run Start registers itself.
	/// </summary>
	private static Bipai bipai = null;
	
	public static Bipai solf{
		get{
			return bipai;
		}
	}
	
	void Start(){
		if (bipai == null) {
			bipai = this;
		}
		GameString.Init ();
	}
	
	public void Init(){
		foreach (PaiZu a in Allplaypai) {
			a.Init ();
		}
	}
	
	/// <summary>
	/// Returnwhowin runs at the end, so whichwin is ready before SetBipaisj starts the animation
	/// that reads it.
	/// </summary>
	public void SetPlayhandpai(List<Playhandpai> allplaypai){
		UiSuanfen.solf.SetPlayhandpai (allplaypai);
		foreach (Playhandpai a in allplaypai) {
			Allplaypai [a.playindex].Setpaizu (a);
		}
		Returnwhowin ();
	}
	
	public void SetBipaisj(ref List<PaiDwin> bipaijs){
		Bipaijs = bipaijs;
		PlaybipaiAnim ();
	}
	
	void PlaybipaiAnim(){
		StartCoroutine (BipaiAnim ());
	}
	
	/// <summary>
	/// Plays one pass per entry in Bipaijs. The pass index i is both the card group index for each
	/// PaiZu and the argument to Returnwinindex, so passes 0, 1 and 2 use the td, zd and wd
	/// winners.
	/// </summary>
	IEnumerator BipaiAnim(){
		yield return new WaitForSeconds (1.0f);
		Handspai.solf.Init ();
		UIchupOk.solf.Hide ();
		SoundHelper.Self.PlaySound ("bipai", SoundType.deskSound);
		SoundHelper.Self.SetSmoothSound (SoundType.deskSound,0.0f,80);
		yield return new WaitForSeconds(1.5f);
		SoundHelper.Self.SetSmoothSound (SoundType.deskSound,1.0f,5);
		
		
		int leng = Bipaijs.Count;
		for(byte i=0;i<leng;i++){
			SoundHelper.Self.PlaySound ("fapai", SoundType.deskSound);
			for(byte ii=0;ii<PaiAres.cnPlayerNum;ii++){
				Allplaypai[ii].Showpaid(i);
			    Allplaypai[ii].MoveTo(i,Chupaipos[ii],KeyPoint[ii],0.3f);
			}
			
			yield return new WaitForSeconds(0.5f);
			
			for(byte ii=0;ii<PaiAres.cnPlayerNum;ii++){
				UIbipai.solf.Showplaypdtype(ii,i,Allplaypai[ii].Getpaitype(i));
			}
			
			yield return new WaitForSeconds(0.5f);
			
			// Reads the first three entries of the round, so every PaiDwin must hold at least
			// three players. Groups of players other than the round winner are recolored, and
			// player 0's group is also recolored whenever player 0 did not win.
			for(byte ii=0;ii<3;ii++){
				UIbipai.solf.ShowPlaywin(Bipaijs[i].playindex[ii],Bipaijs[i].win[ii],Bipaijs[i].defen[ii]);
				if(Bipaijs[i].playindex[ii] != whichwin.Returnwinindex(i)){
					Allplaypai[Bipaijs[i].playindex[ii]].SetpaizuColor(i,1);
				}
				if(whichwin.Returnwinindex(i) != 0){
					Allplaypai[0].SetpaizuColor(i,1);
				}
			    yield return new WaitForSeconds(0.5f);
			}
			
			
			yield return new WaitForSeconds(1.5f);
			
			// Resets each group's position, recolors every non-winner again, then sends the group
			// from KeyPoint back to its paitran slot.
			for(byte ii=0;ii<PaiAres.cnPlayerNum;ii++){
				Allplaypai[ii].Posinit(i);  //初始化每赌牌的位置
	             if(ii != whichwin.Returnwinindex(i)){
					Allplaypai[ii].SetpaizuColor(i,1);
				}
				Allplaypai[ii].MoveTo(i,KeyPoint[ii],Allplaypai[ii].paitran[i],0.15f);   //每赌赢的牌移到的坐标
				
			}
			yield return new WaitForSeconds(0.2f);
			UIbipai.solf.Hide();
			UIbipai.solf.ShowJiLu(i);
			yield return new WaitForSeconds(1.0f);
		}
		
		yield return new WaitForSeconds(0.5f);
		UIbipai.solf.init();
		UIdaQiang.Self.DQani();
	
	}
	
	//运算最大牌
	
	public WinPlay Returnwhowin(){
		// Resolves each of the three groups the same way: find the highest PaiType by enum order
		// and collect every player holding it. If more than one player holds it, the tie is broken
		// with PkHelp.Cont_paizu.
		WinPlay winplay = new WinPlay();
		PaiType maxtype = PaiType.PAIX_NULL;
		List<byte> maxplay = new List<byte>();
		
		for(byte i=0;i<PaiAres.cnPlayerNum;i++){    //天地牌大小的比较
			if(Allplaypai[i].tdpaitype>maxtype){
				maxtype = Allplaypai[i].tdpaitype;
			}
		}
		for(byte i=0;i<PaiAres.cnPlayerNum;i++){
			if(Allplaypai[i].tdpaitype == maxtype){
				maxplay.Add(i);
			}
		}
		int leng = maxplay.Count;
		if(leng == 1){
			winplay.tdpai_winplayindex = maxplay[0];
		}else{
			byte temp= 0;
			// temp indexes maxplay, not the player. A result of 2 makes the challenger the new
			// leader, and any other result keeps the current leader. Example: maxplay is [1,3] and
			// Cont_paizu returns 2, so temp becomes 1 and the winner is player 3.
			for(byte i=1;i<leng;i++){
				int ret = PkHelp.Self.Cont_paizu(Allplaypai[maxplay[temp]].tdpaitype,Allplaypai[maxplay[temp]].tdpai,Allplaypai[maxplay[i]].tdpai);
				if(ret == 1){
					temp = temp;
				}else if(ret == 2){
					temp = i;
				}else if(ret == 3){
					temp = temp;
				}
			}
            winplay.tdpai_winplayindex = maxplay[temp];		
		}
		maxplay.Clear();
		
		
		
		maxtype = PaiType.PAIX_NULL;
		for(byte i=0;i<PaiAres.cnPlayerNum;i++){    //天地牌大小的比较
			if(Allplaypai[i].zdpaitype>maxtype){
				maxtype = Allplaypai[i].zdpaitype;
			}
		}
		for(byte i=0;i<PaiAres.cnPlayerNum;i++){
			if(Allplaypai[i].zdpaitype == maxtype){
				maxplay.Add(i);
			}
		}
		leng = maxplay.Count;
		if(leng == 1){
			winplay.zdpai_winplayindex = maxplay[0];
		}else{
			byte temp= 0;
			for(byte i=1;i<leng;i++){
				int ret = PkHelp.Self.Cont_paizu(Allplaypai[maxplay[temp]].zdpaitype,Allplaypai[maxplay[temp]].zdpai,Allplaypai[maxplay[i]].zdpai);
				if(ret == 1){
					temp = temp;
				}else if(ret == 2){
					temp = i;
				}else if(ret == 3){
					temp = temp;
				}
			}
			winplay.zdpai_winplayindex = maxplay[temp];		
		}
		maxplay.Clear();
		
		
		
		
		
		
		maxtype = PaiType.PAIX_NULL;
		for(byte i=0;i<PaiAres.cnPlayerNum;i++){    //天地牌大小的比较
			if(Allplaypai[i].wdpaitype>maxtype){
				maxtype = Allplaypai[i].wdpaitype;
			}
		}
		for(byte i=0;i<PaiAres.cnPlayerNum;i++){
			if(Allplaypai[i].wdpaitype == maxtype){
				maxplay.Add(i);
			}
		}
		leng = maxplay.Count;
		if(leng == 1){
			winplay.wdpai_winplayindex = maxplay[0];
		}else{
			byte temp= 0;
			for(byte i=1;i<leng;i++){
				int ret = PkHelp.Self.Cont_paizu(Allplaypai[maxplay[temp]].wdpaitype,Allplaypai[maxplay[temp]].wdpai,Allplaypai[maxplay[i]].wdpai);
				if(ret == 1){
					temp = temp;
				}else if(ret == 2){
					temp = i;
				}else if(ret == 3){
					temp = temp;
				}
			}
			winplay.wdpai_winplayindex = maxplay[temp];		
		}
		
		// Stored as well as returned so BipaiAnim can look up the winners later.
		whichwin = winplay;
		return winplay;
	}
}

public class WinPlay {
	public byte tdpai_winplayindex;
	public byte zdpai_winplayindex;
	public byte wdpai_winplayindex;
	
	/// <summary>
	/// Maps group 0, 1 and 2 to the td, zd and wd winner; any other value returns 0.
	/// </summary>
	public byte Returnwinindex(byte i){
		byte j = 0;
		switch(i){
		case 0:
			j = tdpai_winplayindex;
			break;
		case 1:
			j = zdpai_winplayindex;
			break;
		case 2:
			j =wdpai_winplayindex;
			break;
		default:
			break;
		}
		return j;
	}
}

public class Playhandpai{
	public byte playindex;
	public PaiType tdpaitype;
	public List<int> tdpai = new List<int> ();
	public PaiType zdpaitype;
	public List<int> zdpai = new List<int> ();
	public PaiType wdpaitype;
	public List<int> wdpai = new List<int> ();
}

public class PaiDwin{
	
	public PaiCheckType paitype;
	public List<byte> playindex = new List<byte> ();
	public List<byte> win = new List<byte> ();
	public List<int> defen = new List<int> ();
	
	/// <summary>
	/// Sorts by playindex in descending order and swaps win and defen alongside, so the three lists
	/// stay aligned. Example: during the pass with i = 0, playindex [0,2,1] becomes [1,2,0] and
	/// then [2,1,0].
	/// </summary>
	public void Order(){
		int lenth = playindex.Count;
		for(int i=0;i<lenth;i++){
			for(int ii=lenth-1;ii>i;ii--){
				if(playindex[i] < playindex[ii]){
					int temp = playindex[i];
					playindex[i] = playindex[ii];
					playindex[ii] = (byte)temp;
					
					temp = win[i];
					win[i] = win[ii];
					win[ii] = (byte)temp;
					
					temp = defen[i];
					defen[i] = defen[ii];
					defen[ii] = temp;
				}
			}
		}
	}
	
}


public class ChatBoxex : MonoBehaviour
{
    const float ShowTime = 10f;
    public UIGameTip[] ChatBox;

    static UIGameTip[] staticChatBox;

    void Awake()
    {
        // Copies the inspector array into the static field, so ShowChatBox works only after this
        // Awake has run.
        staticChatBox = ChatBox;
    }

    public static void ShowChatBox(int index, string msg)
    {
        // Indexes past the end of the array and empty slots are ignored; a shown bubble stays for
        // ShowTime, 10 seconds.
        if (index < staticChatBox.Length && staticChatBox[index] != null)
        {
            staticChatBox[index].ShowTip(msg, ShowTime);
        }
    }
}


public class LayerHelper
{
    /// <summary>
    /// Layer numbers are looked up once, when the class is first used.
    /// </summary>
    static int Layer2d = LayerMask.NameToLayer("2d");
    static int Layer3d = LayerMask.NameToLayer("3d");

    /// <summary>
    /// Applies the layer to the transform and, recursively, to every descendant.
    /// </summary>
    public static void SetLayer(Transform transform, bool is2d)
    {
        int layer = Layer3d;
        if (is2d)
        {
            layer = Layer2d;
        }

        transform.gameObject.layer = layer;
        int count = transform.GetChildCount();
        if (count > 0)
        {
            for (int i = 0; i < count; i++)
            {
                SetLayer(transform.GetChild(i), is2d);
            }
        }
    }

}
/// <summary>
/// Per-player state entry filled from the reconnect message.
/// </summary>
public class Playsate{
	public byte playindex;
	public byte sate;
}
