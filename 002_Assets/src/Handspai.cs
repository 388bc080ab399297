/*
 * Owns the card objects for every seat: Start creates 17 hidden cards per player under that seat's
 * KeyPoint, with seat 0, the local player, using hanpaiPrefPai. Fapai reveals and moves the next
 * card of a seat and then re-spaces that seat's dealt cards, while the play and settle methods
 * animate, sort and lay out the fixed set of 17. Init must be called before a new deal, since it
 * resets each seat's deal cursor in index.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Handspai : PaiAres {
	const int paiNum = 17;
	public GameObject PrefPai;
	public GameObject hanpaiPrefPai;
	private float y_pyi = 0.005f;
	private const float z_pyi = 0.18f;
	
	List<Pk>[] Allpkpai = new List<Pk>[PaiAres.cnPlayerNum];
	Vector3[] paiPos = new Vector3[paiNum];
	/// <summary>
	/// Next card to deal per seat; Fapai advances it with no bound, so at most 17 deals per seat
	/// fit between Init calls.
	/// </summary>
	private byte[] index = new byte[PaiAres.cnPlayerNum];
	
	private static Handspai handpai=null;
	
	public static Handspai solf{
		get{return handpai;}
	}
	
	public List<Pk> Mypai{
		get{return Allpkpai[0];}
	}

	void Start () {
		
		if(handpai == null){
			handpai = this;
		}
		
		for(int i = 0;i< PaiAres.cnPlayerNum;i++){
			index[i] = 0;
			Allpkpai[i] = new List<Pk>();
			for(int j = 0;j < paiNum;j++){
				GameObject gameObjt;
				if(i==0){
				gameObjt = hanpaiPrefPai;
					}
				else{
					gameObjt = PrefPai;
				}
				GameObject newpai = Instantiate(gameObjt) as GameObject;
				newpai.transform.parent = KeyPoint[i];
				newpai.transform.localPosition = new Vector3(0,0,0);
				newpai.transform.localScale = new Vector3(1,1,1);
				newpai.transform.localRotation = Quaternion.identity;
				Pk pk = newpai.GetComponent<Pk>();
				pk.Visible = false;
				Allpkpai[i].Add(pk);
			}
		}
	}

	// 初始化手牌;
	public void Init(){
		Setpaievent(false);
		for(int i = 0;i < PaiAres.cnPlayerNum ;i++){
			foreach(Pk pai in Allpkpai[i]){
				pai.Init();	
			}
			index[i] = 0;
		}
	}

	// 设置我的手牌数值;
	public void SetMyPaiValue(List<int> mypaival){
		// Values past the 17th are ignored, and if fewer are given the remaining cards keep their
		// earlier RealVal.
		int j = 0;
		foreach(int i in mypaival){
			if(j<paiNum){
				Allpkpai[0][j].RealVal = i;
				j++;
			}

		}
	}

	// 获取这次牌;
	private Pk Find_hidepai(byte playindex){
		Pk findpai = new Pk();
		
		foreach(Pk pai in Allpkpai[playindex]){
			if(!pai.Visible){
				findpai = pai;
				return findpai;
			}
		}
		return findpai;
	}

	// 设置发牌；
	public void Fapai(byte playindex,Transform formtran){
		Pk fatherpai = Allpkpai[playindex][index[playindex]];
		fatherpai.Visible = true;
		Transform totran = fatherpai.transform;
		fatherpai.MoveTo(formtran,totran,0.1f);
		// The coroutine gets the index before it is incremented, so it lays out this card and
		// every earlier one.
		StartCoroutine(SethandpaiPos(index[playindex], playindex));
		index[playindex]++;
	}
	// 设置手牌位置;
	private IEnumerator SethandpaiPos(byte index,byte playindex){
		// The 0.1 s wait matches the MoveTo duration above, so the layout starts once the dealt
		// card has arrived.
		yield return new WaitForSeconds(0.1f);

		if(playindex == 0){
			Allpkpai[playindex][index].TurnRound = false;
			Allpkpai[playindex][index].To2D = true;
			y_pyi = 0.01f;
		}else{
			y_pyi = 0.001f;
		}
		
		// Cards are centred on z with 0.18 spacing: 3 cards (odd, amo_index 1) sit at -0.18, 0,
		// 0.18; 4 cards (even, amo_index 2) at -0.36, -0.18, 0.18, 0.36, the even case skipping z
		// 0. Each later card sits slightly higher in y so it draws on top.
		index++;
		byte amo_index = 0;
		if(index % 2 == 0){
			amo_index = (byte)(index/2);
			for(int i = 0;i < index;i++){
				float z = 0;
				if(i<amo_index){
					z = (i-amo_index) * z_pyi;
				}else{
					z = (i-amo_index) * z_pyi + z_pyi;
				}					
				Allpkpai[playindex][i].transform.localPosition = new Vector3(0,y_pyi*i,z);
			}
		}
		else{
			amo_index = (byte)(index/2);
			for(int i = 0;i < index;i++){
				float z = (i-amo_index) * z_pyi;
				Allpkpai[playindex][i].transform.localPosition = new Vector3(0,y_pyi*i,z);
			}
		}

	}

	// 出牌动画;
	public void PlayChupai(byte playerindex){
		// 我的手牌设置可交互性;
		if(playerindex == 0){
			foreach(Pk pai in Allpkpai[0]){
				pai.PaiCheck = PaiCheckType.No_check;
				pai.eventsate = false;
				pai.TurnRound = true;
				pai.To3D = true;
			}
		}
		StartCoroutine(ChupaiAnim(playerindex));
	}

	private IEnumerator ChupaiAnim(byte playerindex){
		Vector3 totrans = new Vector3(0,0,0);
		int singlecount = 0;
		int doublecount = 0;
		// Moves cards to the origin one per frame, alternating from both ends: i 0, 1, 2, 3 pick
		// cards 16, 0, 15, 1, and i 16 picks the middle card 8.
		for(int i = 0;i < paiNum; i++){
			if(i%2 == 0){
				doublecount = 16-i/2;
				Allpkpai[playerindex][doublecount].MoveTo(Allpkpai[playerindex][doublecount].transform.localPosition,totrans,0.3f);
			}else{
				singlecount = i - i/2 - 1;
				Allpkpai[playerindex][singlecount].MoveTo(Allpkpai[playerindex][singlecount].transform.localPosition,totrans,0.3f);
			}

			yield return 1;
		}
	}

	// 摊牌；
	public void SettleHandpai(){
		// Positions are recorded before the sort reorders the list; the relayout then places all
		// 17 cards in their new order.
		Gethandpaipos();
		ClearPai();
		StartCoroutine(SethandpaiPos(16,0));
	}
	
	private void ClearPai(){
		// Exchange sort of seat 0 into descending Paival, ties broken by higher Huase first, so
		// index 0 ends with the highest card; 16 is the last index of the 17.
		for(int j = 0 ; j < paiNum ;j++){
			for(int i = 16 ;i > j ;i--){
				if(Allpkpai[0][j].Paival < Allpkpai[0][i].Paival){
					Pk temp = Allpkpai[0][j];
					Allpkpai[0][j] = Allpkpai[0][i];
					Allpkpai[0][i] = temp;
				}else if(Allpkpai[0][j].Paival == Allpkpai[0][i].Paival && Allpkpai[0][j].Huase < Allpkpai[0][i].Huase){
					Pk temp = Allpkpai[0][j];
					Allpkpai[0][j] = Allpkpai[0][i];
					Allpkpai[0][i] = temp;
				}
			}
		}
	}
	
	private void Gethandpaipos(){
		for(int i = 0 ;i < paiNum;i++){
			paiPos[i] = Allpkpai[0][i].transform.position;
		}
	}	

	// 设置牌是否可交互;
	public void Setpaievent(bool isevent){
		foreach(Pk pai in Allpkpai[0]){
			pai.eventsate = isevent;
		}
	}	
	
	// 重连显示牌;
	public void Reconnect(byte playindex,byte sate){
		// Below 39 the seat's cards are shown and re-spaced as held cards, face up for seat 0;
		// exactly 39 shows them as a 3D stack; higher values do nothing.
		if(sate<39){
			foreach(Pk pai in Allpkpai[playindex]){
				pai.Visible = true;
				if(playindex==0){
					pai.TurnRound = false;
					pai.To2D = true;
					pai.eventsate = true;				
				}
			}
			if(sate == 35 && playindex ==0){
				UIbuttopt.solf.Show();
				UIDaoJiShi.solf.ShowOper(1,20);
			}	
			StartCoroutine(SethandpaiPos(16,playindex));
			if(playindex==0){
				SettleHandpai();
			}
		}else if(sate == 39){
			Show3dpai(playindex);
			UIchupOk.solf.Showplayok(playindex);
		}

	}	
	
	// 显示3d牌;
	private void Show3dpai(byte playindex){
		float num = 0;
		
		foreach(Pk pai in Allpkpai[playindex]){
			pai.Visible = true;
			pai.eventsate = false;
			pai.To3D = true;
			pai.transform.localPosition = new Vector3(0,0.001f * num,0);
			num++;
		}
	}	
}
