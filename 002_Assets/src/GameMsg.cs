/*
 * Translates between game messages and game state. Start registers DealGameMsg on MessageLogic's
 * arrival event. DealGameMsg keeps only GAME commands and routes each subcommand to a DealMsg_4_x
 * reader. Each reader parses fields in a fixed order and passes them to GameRun, Bipai or UI
 * singletons. The SendMsg_4_x methods build the outgoing counterparts with MessageManage, and seat
 * ids read from messages are converted to local player indexes through Desk before use.
 */
using UnityEngine;
using System.Collections.Generic;
using Pojo;

public class GameMsg : MonoBehaviour {
	
	private static GameMsg self = null;
	public static GameMsg Self{
		get{
			return self;
		}
	}
	
	void Start () {
		
		// The first instance registers as Self, but each Start still subscribes its own handler.
		if(self == null){
			self = this;
		}
		MessageLogic.event_MessageArrivaled+= this.DealGameMsg;
	}
	
	//接收到消息
	void DealGameMsg(MessageDate msg){
		// Messages from other command groups and unlisted subcommands are ignored.
		if(msg.MessageCmd ==MessageConst.CMD.GAME){
			switch(msg.MessageSCmd){
			case MessageConst.GAME.PlayerReady:
				DealMsg_4_1(msg);
				break;
			case MessageConst.GAME.InitPaiRule:
				DealMsg_4_10(msg);
				break;
			case MessageConst.GAME.CallOper:
				DealMsg_4_11(msg);
				break;
			case MessageConst.GAME.CallResult:
				DealMsg_4_12(msg);
				break;
			case MessageConst.GAME.CheckPai:
				DealMsg_4_21(msg);
				break;
			case MessageConst.GAME.RenzhengReq:
				DealMsg_4_40(msg);
				break;
			case MessageConst.GAME.RenzhengResp:
				DealMsg_4_41(msg);
				break;
			case MessageConst.GAME.PaiShow:
				DealMsg_4_49(msg);
				break;
			case MessageConst.GAME.PaiResult:
				DealMsg_4_50(msg);
				break;
			case MessageConst.GAME.OperDaqiang:
				DealMsg_4_51(msg);
				break;
			case MessageConst.GAME.OperDaqiang_Resp:
				DealMsg_4_52(msg);
				break;
			case MessageConst.GAME.Reconnect:
				DealMsg_4_60(msg);
				break;
			case MessageConst.GAME.BackGameHall:
				DealMsg_4_100(msg);
				break;
			default: break;
			}
		}
	}
	
	/// <summary>
	/// Skipped in teach mode; sends OK when ready and READY otherwise.
	/// </summary>
	public void SendMsg_4_1(bool isReady){
		if (GameRun.Self.TeachState) {
			return;
		}
		MessageDate msg = new MessageDate ();
		MessageManage.InitMessageHead (msg, MessageConst.CMD.GAME, MessageConst.GAME.PlayerReady);
		byte val = MessageConst.GAME_PROG.READY;
		if(isReady){
			val = MessageConst.GAME_PROG.OK;
		}
		msg.WriteDate(val);
		MessageManage.SendMessage(msg);
	}
	
	public void SendMsg_4_10(){
		MessageDate msg = new MessageDate ();
		MessageManage.InitMessageHead (msg, MessageConst.CMD.GAME, MessageConst.GAME.InitPaiRule);
		byte val = 1;
		msg.WriteDate(val);
		MessageManage.SendMessage(msg);
	}
	
	/// <summary>
	/// Each group is written as its type byte, then a card count byte, then one RealVal per card,
	/// in td, zd, wd order.
	/// </summary>
	public void SendMsg_4_21(PaiType tdpaitype,List<Pk> tdpai,PaiType zdpaitype,List<Pk> zdpai,PaiType wdpaitype,List<Pk> wdpai){
		MessageDate msg = new MessageDate ();
		MessageManage.InitMessageHead (msg, MessageConst.CMD.GAME, MessageConst.GAME.CheckPai);
		msg.WriteDate((byte)tdpaitype);
		msg.WriteDate((byte)tdpai.Count);
		for(byte i=0;i<tdpai.Count;i++){
			msg.WriteDate(tdpai[i].RealVal);
		}
		msg.WriteDate((byte)zdpaitype);
		msg.WriteDate((byte)zdpai.Count);
		for(byte i=0;i<zdpai.Count;i++){
			msg.WriteDate(zdpai[i].RealVal);
		}
		msg.WriteDate((byte)wdpaitype);
        msg.WriteDate((byte)wdpai.Count);
		for(byte i=0;i<wdpai.Count;i++){
			msg.WriteDate(wdpai[i].RealVal);
		}
		MessageManage.SendMessage(msg);
	}

    public void SendMsg_4_40()
    {
        MessageDate msg = new MessageDate();
        MessageManage.InitMessageHead(msg, MessageConst.CMD.GAME, MessageConst.GAME.RenzhengReq);
        byte val = 1;
        msg.WriteDate(val);
        MessageManage.SendMessage(msg);
    }

    public void SendMsg_4_41(byte ret)
    {
        MessageDate msg = new MessageDate();
        MessageManage.InitMessageHead(msg, MessageConst.CMD.GAME, MessageConst.GAME.RenzhengResp);
        msg.WriteDate(ret);
        MessageManage.SendMessage(msg);
    }

	/// <summary>
	/// Skipped in teach mode, like SendMsg_4_1.
	/// </summary>
	public void SendMsg_4_100(){
		if (GameRun.Self.TeachState) {
			return;
		}
		MessageDate msg = new MessageDate ();
		MessageManage.InitMessageHead (msg, MessageConst.CMD.GAME, MessageConst.GAME.BackGameHall);
		byte val = 1;
		msg.WriteDate(val);
		MessageManage.SendMessage(msg);
	}
	
	//=============================================================
	
	void DealMsg_4_1(MessageDate msg){
		// Reads must follow the sender's field order exactly: seat id first, then the ready flag.
		byte siteid = msg.ReadByte();
		byte ready = msg.ReadByte();
		byte playindex = Desk.GetPlayerIndexBySiteId(siteid);
		GameRun.Self.G_PlayerReady(playindex,ready);
	}
	
	void DealMsg_4_10(MessageDate msg){
		// A count byte followed by that many Int32 rule values, handed to G_Fapai.
		byte n = msg.ReadByte();
		List<int> pairule = new List<int>();
		for(int i=0;i<n;i++){
			pairule.Add(msg.ReadInt32());
		}
		GameRun.Self.G_Fapai(pairule);
	}
	void DealMsg_4_11(MessageDate msg){
		// Opens the operation buttons with a countdown of opertime.
		byte opertime = msg.ReadByte();
		UIbuttopt.solf.Show ();
		UIDaoJiShi.solf.ShowOper (1,opertime);
	}
	void DealMsg_4_12(MessageDate msg){
		int n = msg.ReadInt32();
		UIfanjiandj.solf.Showcaifu(n);
	}
	/// <summary>
	/// Reports a player's submitted hand state by local index.
	/// </summary>
	void DealMsg_4_21(MessageDate msg){
		byte playindex = Desk.GetPlayerIndexBySiteId(msg.ReadByte());
		byte state = msg.ReadByte();
		GameRun.Self.G_playChupai(playindex,state);
	}
	/// <summary>
	/// Authentication request; the byte read is passed on unchanged to ZNkaig.
	/// </summary>
	void DealMsg_4_40(MessageDate msg){
		byte from = msg.ReadByte();
		ZNkaig.Self.Allkaig(from);
	}
	void DealMsg_4_41(MessageDate msg){
		byte ret = msg.ReadByte();
		ZNkaig.Self.SetZnkaig(ret);
	}
	/// <summary>
	/// Each player record is a seat id followed by the group layout of SendMsg_4_21, with cards
	/// read as Int32. SetPlayhandpai also computes the group winners that the later result
	/// animation reads, so this message must arrive before PaiResult.
	/// </summary>
	void DealMsg_4_49(MessageDate msg){
		List<Playhandpai> allp = new List<Playhandpai>();
		byte n = msg.ReadByte();
		for(int i=0;i<n;i++){
			Playhandpai pp = new Playhandpai();
			pp.playindex = Desk.GetPlayerIndexBySiteId(msg.ReadByte());
			pp.tdpaitype = (PaiType)msg.ReadByte();
			byte ll = msg.ReadByte();
			for(int ii=0;ii<ll;ii++){
				pp.tdpai.Add(msg.ReadInt32());
			}
			pp.zdpaitype = (PaiType)msg.ReadByte();
			ll = msg.ReadByte();
			for(int ii=0;ii<ll;ii++){
				pp.zdpai.Add(msg.ReadInt32());
			}
			pp.wdpaitype = (PaiType)msg.ReadByte();
			ll = msg.ReadByte();
			for(int ii=0;ii<ll;ii++){
				pp.wdpai.Add(msg.ReadInt32());
			}
			allp.Add(pp);
		}
		GameRun.Self.issuanfen = true;
		Bipai.solf.SetPlayhandpai(allp);
	}
	/// <summary>
	/// Each round lists nn players, each as seat, win flag and Int32 score. Order sorts them by
	/// descending player index before the list starts the comparison animation.
	/// </summary>
	void DealMsg_4_50(MessageDate msg){
		List<PaiDwin> bipaijs = new List<PaiDwin>();
		byte n = msg.ReadByte();
		for(int i=0;i<n;i++){
			PaiDwin pp = new PaiDwin();
			pp.paitype = (PaiCheckType)msg.ReadByte();
			byte nn = msg.ReadByte();
			for(int ii=0;ii<nn;ii++){
				pp.playindex.Add(Desk.GetPlayerIndexBySiteId(msg.ReadByte()));
				pp.win.Add(msg.ReadByte());
				pp.defen.Add(msg.ReadInt32());
			}
			pp.Order();
			bipaijs.Add(pp);
		}
		Bipai.solf.SetBipaisj(ref bipaijs);
	}
	/// <summary>
	/// Builds one Daqiang per shooter, with parallel lists of target players and Int32 values.
	/// </summary>
	void DealMsg_4_51(MessageDate msg){
		List<Daqiang> alldq = new List<Daqiang>();
		byte n = msg.ReadByte();
		for(int i=0;i<n;i++){
			Daqiang dd = new Daqiang();
			dd.dqplayindex = Desk.GetPlayerIndexBySiteId(msg.ReadByte());
			byte nn = msg.ReadByte();
			for(int ii=0;ii<nn;ii++){
				dd.bdqplayindex.Add(Desk.GetPlayerIndexBySiteId(msg.ReadByte()));
				dd.ewzfdians.Add(msg.ReadInt32());
			}
			alldq.Add(dd);
		}
		UIdaQiang.Self.Setplaydq(alldq);
	}
	
	/// <summary>
	/// Per player: seat, win flag, Int32 score and Int64 coin total, all passed to the score
	/// screen.
	/// </summary>
	void DealMsg_4_52(MessageDate msg){
		byte n = msg.ReadByte();
		List<SuanFSJ> allsj = new List<SuanFSJ>();
		for(int i=0;i<n;i++){
			SuanFSJ ss = new SuanFSJ();
			ss.playindex = Desk.GetPlayerIndexBySiteId(msg.ReadByte());
			ss.win = msg.ReadByte();
			ss.defen = msg.ReadInt32();
			ss.coin = msg.ReadInt64();
			allsj.Add(ss);
		}
		UiSuanfen.solf.Setplaydef (allsj);
	}
	
	/// <summary>
	/// Player states come first, then a rule list in the same form as InitPaiRule; both go to
	/// G_Reconnect.
	/// </summary>
	void DealMsg_4_60(MessageDate msg){
		byte n = msg.ReadByte();
		List<Playsate> allst = new List<Playsate>();
		for(int i=0;i<n;i++){
			Playsate pt = new Playsate();
			pt.playindex = Desk.GetPlayerIndexBySiteId(msg.ReadByte());
			pt.sate = msg.ReadByte();
			allst.Add(pt);
		}
		byte l = msg.ReadByte();
		List<int> pairule = new List<int>();
		for(int i=0;i<l;i++){
			pairule.Add(msg.ReadInt32());
		}
		GameRun.Self.G_Reconnect(allst,pairule);
	}
	
	/// <summary>
	/// Ques only flags that UiSuanfen should send 4_100 later. QuesOk resets the game and offers
	/// matching again only when OnGameOver returns 0.
	/// </summary>
	void DealMsg_4_100(MessageDate msg){
		byte isQues = msg.ReadByte();
		if(isQues == MessageConst.BACK_GAME_HALL.Ques){
			UiSuanfen.solf.needSend4_100 = true;
		}
		if(isQues == MessageConst.BACK_GAME_HALL.QuesOk){
			GameRun.Self.G_Init();
			if(MessageLogic.OnGameOver()==0){   //判断桌子上面的人数  必须前面的人回去了 后来的才能坐在桌子上打牌
				UIMainOper.Self.ShowGameOper(UIStatus.Ready);   //可以匹配游戏
			}
		}
	}
}
