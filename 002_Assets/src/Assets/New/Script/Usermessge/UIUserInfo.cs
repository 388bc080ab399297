/*
 * Fills and toggles the per-seat user display for PaiAres.cnPlayerNum seats: a compact badge and a
 * larger detail frame. Start caches every widget by child name ("user"+i and "frm"+i) and hides
 * them all, so it must run before the other methods. ShowUserInfo reads the seat's player from
 * Desk.Players and fills both the badge and the still-hidden detail frame. Only the per-seat show
 * handlers make a frame visible, and the matching out handlers hide it.
 */
using UnityEngine;

public class UIUserInfo : MonoBehaviour {

	private UIAtlas logoAtlas;
	
	/// <summary>
	/// Every array is indexed by seat, 0 to cnPlayerNum - 1.
	/// </summary>
	private UILabel[] userNames = new UILabel[PaiAres.cnPlayerNum];
	private UILabel[] userCoins = new UILabel[PaiAres.cnPlayerNum];
	private UISprite[] userLVimg = new UISprite[PaiAres.cnPlayerNum];
	private UISprite[] backImg = new UISprite[PaiAres.cnPlayerNum];
	private UISprite[] lightImg = new UISprite[PaiAres.cnPlayerNum];
	private TweenColor[] colorAni = new TweenColor[PaiAres.cnPlayerNum];
	private Collider[] enableCollider = new Collider[PaiAres.cnPlayerNum];
	private UISprite[] userLogoimg = new UISprite[PaiAres.cnPlayerNum];
	
	//用户资料
	private UILabel[] uInfo_Name = new UILabel[PaiAres.cnPlayerNum];
	private UILabel[] uInfo_Coin = new UILabel[PaiAres.cnPlayerNum];
	private UILabel[] uInfo_Quan = new UILabel[PaiAres.cnPlayerNum];
	private UISprite[] uInfo_Head = new UISprite[PaiAres.cnPlayerNum];
	private UISprite[] uInfo_Viplv = new UISprite[PaiAres.cnPlayerNum];
	private UILabel[] uInfo_id = new UILabel[PaiAres.cnPlayerNum];
	/// <summary>
	/// Each seat has five star icons, from children lvico0 to lvico4.
	/// </summary>
	private System.Collections.Generic.List<UISprite>[] uInfo_Icon = new System.Collections.Generic.List<UISprite>[PaiAres.cnPlayerNum];
	private Transform[] frm = new Transform[PaiAres.cnPlayerNum];
	
	private static UIUserInfo self = null;
	
	public static UIUserInfo Self
	{
		get{
			return self;
		}
	}
	
	// Use this for initialization
	void Start () {
		// Only the first instance to run Start is stored.
		if(self == null)
			self = this;
		
		Transform tmpTran;
		for(int i=0; i<PaiAres.cnPlayerNum; i++)
		{
			tmpTran = this.transform.FindChild("user" + i);
			userNames[i] = tmpTran.FindChild("name").GetComponent<UILabel>();
			userCoins[i] = tmpTran.FindChild("coin").GetComponent<UILabel>();
			userLogoimg[i] = tmpTran.FindChild("logoImg").GetComponent<UISprite>();
			
			userLVimg[i] = tmpTran.FindChild("lvImg").GetComponent<UISprite>();
			backImg[i] = tmpTran.FindChild("back").GetComponent<UISprite>();
			lightImg[i] = tmpTran.FindChild("light").GetComponent<UISprite>();
			colorAni[i] = lightImg[i].GetComponent<TweenColor>();
			// This is the seat's own collider. It is enabled only while a user is shown in that
			// seat.
			enableCollider[i]  = tmpTran.collider;
			
			userNames[i].enabled = false;
			userCoins[i].enabled = false;
			userLVimg[i].enabled = false;
			userLogoimg[i].enabled = false;
			backImg[i].enabled = false;
			lightImg[i].enabled = false;
			colorAni[i].enabled = false;
			
			enableCollider[i].enabled = false;
		}
		
		for(byte i=0; i<PaiAres.cnPlayerNum; i++)
		{
			frm[i] = this.transform.FindChild("frm" + i);
			
			uInfo_id[i] = frm[i].FindChild("lbid").GetComponent<UILabel>();
			uInfo_Name[i] = frm[i].FindChild("lbName").GetComponent<UILabel>();
			uInfo_Coin[i] = frm[i].FindChild("lbCoin").GetComponent<UILabel>();
			uInfo_Quan[i] = frm[i].FindChild("lbQuan").GetComponent<UILabel>();
			uInfo_Head[i] = frm[i].FindChild("headimg").GetComponent<UISprite>();
			uInfo_Viplv[i] = frm[i].FindChild("lvimg").GetComponent<UISprite>();
			
			uInfo_Icon[i] = new System.Collections.Generic.List<UISprite>();
			
			for(int j=0; j<5; j++)
			{
				UISprite spr = frm[i].FindChild("lvico"+ j).GetComponent<UISprite>();
				uInfo_Icon[i].Add(spr);
			}
			
			// Detail frames start hidden and stay hidden after ShowUserInfo fills them.
			HideFrm(i);
		}
	}
	
	private void HideFrm(byte playerIndex)
	{
		frm[playerIndex].gameObject.SetActiveRecursively(false);
	}
	
	private void ShowFrm(byte playerIndex)
	{
		frm[playerIndex].gameObject.SetActiveRecursively(true);
	}
	
	/// <summary>
	/// 初始化（lightImg隐藏）
	/// </summary>
	public void Init()
	{
		// Only the light highlight and its color tween are switched off; names, coins and
		// colliders stay as they are.
		for(int i=0; i<PaiAres.cnPlayerNum; i++)
		{
			lightImg[i].enabled = false;
			colorAni[i].enabled = false;		
		}
	}

	public void ShowUserInfo(byte playerIdx)
	{
		long ownCoin = Desk.Players[playerIdx].m_Coin6;
		userNames[playerIdx].text = Desk.Players[playerIdx].shortNick;
        // The badge shows the coin of the room's coin type, while the detail frame shows m_Coin0
        // and m_Coin5.
        userCoins[playerIdx].text = Desk.Players[playerIdx].GetCoin(Room.currRoomInfo.coinType).ToString();
		userLVimg[playerIdx].spriteName = "lv" + GameSDK.GetVipLevelByCoin6(ownCoin).ToString();
		
		// GetUinfo_Logo fills logoAtlas through ref. The logo is used only when a sprite comes
		// back, and its sprite name is the platform type as text.
		UIAtlas.Sprite logoInfo = HallResHelper.GetUinfo_Logo(Desk.Players[playerIdx].PlatformType, ref logoAtlas);
		if(logoInfo != null)
		{
			userLogoimg[playerIdx].enabled = true;
			userLogoimg[playerIdx].atlas = logoAtlas;
			userLogoimg[playerIdx].spriteName = Desk.Players[playerIdx].PlatformType.ToString();
		} else{
			userLogoimg[playerIdx].enabled = false;
		}
			
		userNames[playerIdx].enabled = true;
		userCoins[playerIdx].enabled = true;
		userLVimg[playerIdx].enabled = true;
		backImg[playerIdx].enabled = true;
		
		// Re-enables the collider that Start and HideUser turn off.
		enableCollider[playerIdx].enabled = true;
		
		//显示个人信息
		showUserInfoFrm(playerIdx);
	}
	
	public void HideUser(byte playerIdx)
	{
		// Hides the badge and disables the collider; the detail frame keeps its text and its
		// visibility is not changed here.
		userNames[playerIdx].enabled = false;
		userCoins[playerIdx].enabled = false;
		userLVimg[playerIdx].enabled = false;
		userLogoimg[playerIdx].enabled = false;
		backImg[playerIdx].enabled = false;
		lightImg[playerIdx].enabled = false;
		colorAni[playerIdx].enabled = false;
		enableCollider[playerIdx].enabled = false;
	}
	
	//显示个人信息
	private void showUserInfoFrm(byte playerIdx)
	{
		long ownCoin = Desk.Players[playerIdx].m_Coin6;
		uInfo_id[playerIdx].text = "ID:" + Desk.Players[playerIdx].Uid;
		uInfo_Name[playerIdx].text = Desk.Players[playerIdx].shortNick;
		uInfo_Coin[playerIdx].text = Desk.Players[playerIdx].m_Coin0.ToString();
		uInfo_Quan[playerIdx].text = Desk.Players[playerIdx].m_Coin5.ToString();
		uInfo_Head[playerIdx].spriteName = Desk.Players[playerIdx].HeadImgName; 
		
		int Level = GameSDK.GetVipLevelByCoin6(ownCoin);
		// For a non-negative level, starNum is 1 to 5. A level of 7 gives 7 % 5 + 1 = 3, so icons
		// 0 to 2 get "ico0" and icons 3 to 4 get "ico6". The level sprite uses a different call,
		// GetVipLevelByCoin6.
		int starNum = (GameSDK.GetVIPLevel(ownCoin)%5 + 1);
		
		uInfo_Viplv[playerIdx].spriteName = "lv"+Level;
		string spName = "ico0";
		for(int j=0; j<starNum; j++)
		{
			uInfo_Icon[playerIdx][j].spriteName = spName;
		}
		
		for(int j=starNum; j<5; j++)
		{
			uInfo_Icon[playerIdx][j].spriteName = "ico"+ 6;
		}
	}
	
	/// <summary>
	/// Shows seat 0's detail frame. There is one show and one hide handler per seat 0 to 3, each
	/// acting on that seat's frame only.
	/// </summary>
	void sm_mousein_user0()
	{
		ShowFrm(0);
	}
	
	void sm_mousein_user1()
	{
		ShowFrm(1);
	}
	
	void sm_mousein_user2()
	{
		ShowFrm(2);
	}
	
	void sm_mousein_user3()
	{
		ShowFrm(3);
	}
	
	void sm_mouseout_user0()
	{
		HideFrm(0);
	}
	
	void sm_mouseout_user1()
	{
		HideFrm(1);
	}
	
	void sm_mouseout_user2()
	{
		HideFrm(2);
	}
	
	void sm_mouseout_user3()
	{
		HideFrm(3);
	}
}
