/*
 * Scoring screen shown after a hand. The game passes the players' hands through SetPlayhandpai and
 * the results through Setplaydef. PlaySuanf then shows the object and runs Suanf, which fills each
 * play_N row, waits ShowTime seconds, ends scoring and hides the screen. isover is false from
 * SetPlayhandpai until the screen ends, either in Suanf or in Allplaycoininit when the desk is
 * left. needSend4_100 holds the reply to the server's back-to-hall question until then.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Pojo;

//算分界面: 每个玩家的牌型, 得分, 金币; play_0..3
public class UiSuanfen : MonoBehaviour
{
	const float ShowTime = 5f;
	Transform[] play = new Transform[PaiAres.cnPlayerNum];
	List<Playhandpai> allpai = new List<Playhandpai>();
	List<SuanFSJ> allsj = new List<SuanFSJ>();
	bool isover = true;     //算分界面已结束
	bool needsend = false;

	private static UiSuanfen suanfen = null;
	public static UiSuanfen solf {
		get { return suanfen; }
	}

	//服务器询问是否回大厅, 算分界面结束后回复
	public bool needSend4_100 {
		get { return needsend; }
		set {
			// Setting it true while isover sends at once. Otherwise Suanf or Allplaycoininit sends
			// when scoring ends, and Send4_100 clears the flag so the reply goes out once.
			needsend = value;
			if (needsend && isover)
				Send4_100();
		}
	}

	void Start() {
		// The first instance to start becomes the static one.
		if (suanfen == null)
			suanfen = this;
		for (int i = 0; i < PaiAres.cnPlayerNum; i++)
			play[i] = transform.FindChild("play_" + i);
		Hide();
	}

	void Hide() {
		gameObject.SetActiveRecursively(false);
	}

	public void SetPlayhandpai(List<Playhandpai> allplaypai) {
		isover = false;
		allpai = allplaypai;
	}

	public void Setplaydef(List<SuanFSJ> sj) {
		allsj = sj;
	}

	//离开桌子时清空
	public void Allplaycoininit() {
		allpai = new List<Playhandpai>();
		allsj = new List<SuanFSJ>();
		foreach (Transform t in play) {
			t.FindChild("name").GetComponent<UILabel>().text = "";
			t.FindChild("defen").GetComponent<UILabel>().text = "";
			t.FindChild("coin").GetComponent<UILabel>().text = "";
		}
		if (!isover) {     //算分界面没看完就离开了桌子: 隐藏会停掉 Suanf, 在这里结束它
			MessageLogic.OnSuanFenOver();
			GameRun.Self.issuanfen = false;
			isover = true;
			if (needsend)
				Send4_100();
		}
		Hide();
	}

	public void PlaySuanf() {
		gameObject.SetActiveRecursively(true);
		StartCoroutine(Suanf());
	}

	IEnumerator Suanf() {
		MessageLogic.OnGameSuanFen();
		UIbipai uibipai = UIbipai.solf;
		foreach (Playhandpai a in allpai) {
			// Rows are indexed by playindex, so it must be below PaiAres.cnPlayerNum.
			play[a.playindex].FindChild("td").GetComponent<UISprite>().spriteName = uibipai.Getpaitype(0, a.tdpaitype);
			play[a.playindex].FindChild("zd").GetComponent<UISprite>().spriteName = uibipai.Getpaitype(1, a.zdpaitype);
			play[a.playindex].FindChild("wd").GetComponent<UISprite>().spriteName = uibipai.Getpaitype(2, a.wdpaitype);
		}
		foreach (SuanFSJ s in allsj) {
			play[s.playindex].FindChild("name").GetComponent<UILabel>().text = Desk.Players[s.playindex].shortNick;
			// win 0 puts "-" before defen and any other value puts "+"; for example, win 0 with
			// defen 12 shows "-12".
			play[s.playindex].FindChild("defen").GetComponent<UILabel>().text = (s.win == 0 ? "-" : "+") + s.defen;
			play[s.playindex].FindChild("coin").GetComponent<UILabel>().text = s.coin.ToString();
		}
		yield return new WaitForSeconds(ShowTime);
		MessageLogic.OnSuanFenOver();
		GameRun.Self.issuanfen = false;
		isover = true;
		if (needsend)
			Send4_100();
		Hide();
	}

	void Send4_100() {
		needsend = false;
		GameMsg.Self.SendMsg_4_100();
	}
}
