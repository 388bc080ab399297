/*
 * Runs the table side of a card game client, wired up in Start. Start registers the first instance
 * as the shared GameRun.Self, fetches the Handspai and DeskPai components on the same GameObject,
 * and subscribes handlers to card mouse events and MessageLogic events. Desk and player events
 * switch UI panels and tips, and some of them send replies through GameMsg. A new deal resets the
 * UI and hand data, then runs the Playdeskpai coroutine: a shuffle, a 68-card round-robin deal, a
 * hand settle, enabling clicks and a final message. Reconnection restores hand values and each
 * seat's state without the deal animation.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameRun : MonoBehaviour
{
    private DeskPai playerDeskpai;
    private Handspai playerHandpai;

    /// <summary>
    /// When true, the desk event of type 4 skips the ready button and tip but still resets the
    /// score panel.
    /// </summary>
    public bool issuanfen;
    /// <summary>
    /// Starts at 1 and nothing in this class changes it; the type 4 desk event compares it to 3.
    /// </summary>
    private int currGameState = 1;

    private bool teachstate;
    public Material deskMian;

    /// <summary>
    /// Set only by the first instance whose Start runs, because of the null check below.
    /// </summary>
    private static GameRun self = null;
    public static GameRun Self
    {
        get { return self; }
    }

    public int CurrGameState
    {
        get { return currGameState; }
    }

    public bool TeachState
    {
        get
        {
            return teachstate;
        }

        set
        {
            teachstate = value;
        }
    }

    // Use this for initialization 初始化
    void Start()
    {
        if (self == null)
            self = this;
        playerHandpai = transform.GetComponent<Handspai>();
        playerDeskpai = transform.GetComponent<DeskPai>();
        Pk.paiClick       += new paiEvent(pk_Mouse_Click);
        Pk.paiMouseIn     += new paiEvent(pk_MouseIn);
        Pk.paiMouseOut    += new paiEvent(pk_MouseOut);
        MessageLogic.event_DecodeMsg_2_11 += MessageLogic_event_DecodeMsg_2_11;

        MessageLogic.event_Desk                 += MessageLogic_event_Desk;
        MessageLogic.event_DeskPlayerChangeInfo += MessageLogic_event_DeskPlayerChangeInfo;
        MessageLogic.event_ChangeDeskColor      += MessageLogic_event_ChangeDeskColor;
    }

    private void MessageLogic_event_DecodeMsg_2_11(int ret, int opt, CurrRoomInfo roomInfo, string desc)
    {
        // Only the combination ret 1 with opt 2 hides these panels; any other pair is ignored.
        if (ret == 1 && opt == 2)
        {
            UIMainOper.Self.Hide();
            UIDaoJiShi.solf.Hide();
            UIFrmTips.Self.HideTip();
        }
    }

    private void MessageLogic_event_Desk(int type, string desc)
    {
        switch (type)
        {
            case 1:
                // A G_SuanFenOverState of 8 sends an extra SendMsg_4_1(true) first; SendMsg_4_40
                // is sent on every type 1 path.
                if (MessageLogic.G_SuanFenOverState == 8)
                {
                    GameMsg.Self.SendMsg_4_1(true);
                }
                // DeskType 0 hides the operation panel and tip; any other type shows the start tip
                // and the Ready operation.
                if (Desk.DeskType == 0)
                {
                    UIMainOper.Self.Hide();
                    UIFrmTips.Self.HideTip();
                }
                else
                {
                    UIFrmTips.Self.ShowTip(TipsIndex.CurrGameStartTip, 0f);
                    UIMainOper.Self.ShowGameOper(UIStatus.Ready);

                }
                GameMsg.Self.SendMsg_4_40();
                break;
            case 2:
                GameMsg.Self.SendMsg_4_1(true);
                break;
            case 3:
                UIfanjiandj.solf.Hide();
                break;
            //加载算分界面
            case 4:
                // The ready prompt appears only when the state is not 3 and issuanfen is false;
                // the coin reset and the iscf flag run in either case.
                if (CurrGameState != 3 && !issuanfen)
                {
                    UIMainOper.Self.ShowGameOper(UIStatus.Ready);
                    if (Desk.DeskPwd == 0)
                    {
                        UIFrmTips.Self.ShowTip(TipsIndex.GameReadyTip, 4);
                    }
                    else
                    {
                        UIFrmTips.Self.ShowTip(TipsIndex.EndgameReadyTip, 4);
                    }
                }
                UiSuanfen.solf.Allplaycoininit();
                ZNkaig.Self.iscf = true;
                break;
            case 5: // 每局结束
                UIFrmTips.Self.ShowTip(TipsIndex.GameEndTip, -1f);
                UIMainOper.Self.Hide();
                break;
            default:
                break;
        }
    }

    private void MessageLogic_event_DeskPlayerChangeInfo(Player p, int type)
    {
        switch (type)
        {
            case 20://飘分
                UIfanjiandj.solf.Showfanjdj(Desk.BaseRate);
                break;
            case 21://退出房间
                // Seat 0 is never hidden on exit; only other seats' user info is removed.
                if (p.PlayerIndex != 0)
                {
                    UIUserInfo.Self.HideUser(p.PlayerIndex);
                }
                break;
            default:
                // Every type other than 20 and 21 refreshes that player's displayed info.
                UIUserInfo.Self.ShowUserInfo(p.PlayerIndex);
                break;
        }
    }

    private void MessageLogic_event_ChangeDeskColor(byte type, int index)
    {
        // Only type 1 with an index of 0 to 3 recolours the shared desk material; a negative index
        // passes this test but matches no branch, so the colour stays unchanged.
        if (index < 4 && type == 1)
        {
            if (index == 0)
            {
                deskMian.color = new Color32(0x10, 0x46, 0x26, 0xff);
            }
            else if (index == 1)
            {
                deskMian.color = new Color32(0x19, 0x4b, 0x5b, 0xff);
            }
            else if (index == 2)
            {
                deskMian.color = new Color32(0x0e, 0x36, 0x54, 0xff);
            }
            else if (index == 3)
            {
                deskMian.color = new Color32(0x30, 0x1c, 0x4a, 0xff);
            }
        }
    }

    //鼠标左键点击，那个牌被点击了
    void pk_Mouse_Click(Pk pk)
    {

        // A left click hands the card to UIbuttopt; the mouse-in and mouse-out handlers do
        // nothing.
        UIbuttopt.solf.AddLosetmp_pai(pk);

    }
    //鼠标移到那个牌上
    void pk_MouseIn(Pk pk)
    {

    }
    //鼠标没有移动到那个牌上
    void pk_MouseOut(Pk pk)
    {

    }

    //数据初始化
    public void G_Init()
    {

    }
    //断线重连处理
    public void G_Reconnect(List<Playsate> playsate, List<int> mypaival)
    {
        // Clears the UI first, then loads this player's hand, then applies each seat's saved
        // state; an empty list restores only the own hand.
        MessageLogic.OnGameStart();
        UIMainOper.Self.Hide();
        UIFrmTips.Self.HideTip();
        UIChuapai.Solf.init();

        playerHandpai.SetMyPaiValue(mypaival);
        NoopChuPai.solf.Init();
        NoopChuPai.solf.SetMypai(mypaival);
        HandpaiFX.solf.FenX_mypai();
        foreach (Playsate t in playsate)
        {
            playerHandpai.Reconnect(t.playindex, t.sate);
        }
    }

    //准备
    public void G_PlayerReady(byte playerindex, byte state)
    {
        Desk.Players[playerindex].State = state;
    }
    //发牌
    public void G_Fapai(List<int> paival)
    {
        // Resets the UI and hand data before starting the coroutine, which performs the animation
        // and sends SendMsg_4_10 at the end.
        ZNkaig.Self.ChecSend4_41();
        MessageLogic.OnGameStart();
        UIMainOper.Self.Hide();
        UIFrmTips.Self.HideTip();
        NoopChuPai.solf.Init();
        UIChuapai.Solf.init();

        playerHandpai.SetMyPaiValue(paival);
        NoopChuPai.solf.SetMypai(paival);
        StartCoroutine(Playdeskpai());
    }
    //处理出牌相关
    public void G_playChupai(byte playindex, byte ret)
    {
        // 如果出牌失败，不显示动画
        if (ret == 1)
        {
            if (playindex == 0)
            {
                UIDaoJiShi.solf.Hide();
                UIbuttopt.solf.Hide();
                UIChuapai.Solf.Hide();
            }
            SoundHelper.Self.PlaySound("fapai", SoundType.majiangSound);
            UIchupOk.solf.Showplayok(playindex);
            playerHandpai.PlayChupai(playindex);
        }
    }
    //发牌
    IEnumerator Playdeskpai()
    {
        // Yielding an int waits one frame, so FenX_mypai and the shuffle start on separate frames.
        yield return 1;
        HandpaiFX.solf.FenX_mypai();
        yield return 1;
        float xipaitime = 2.0f;
        playerDeskpai.Xipai(xipaitime);
        yield return new WaitForSeconds(0.5f);

        byte playindex = 0;
        //playindex代表那个玩家发牌,1为右边,2,为对面,3为左边
        //根据发牌总数发几组
        for (int i = 0; i < 68; i++)
        {
            playindex = (byte)(i % 4);
            if (playindex == 0)
            { 
                SoundHelper.Self.PlaySound("fapai", SoundType.majiangSound);
            }
            // Tou is read again on each pass because the desk's Fapai call that follows advances
            // the deal source.
            Transform fromtran = playerDeskpai.Tou;
            playerHandpai.Fapai(playindex, fromtran);
            playerDeskpai.Fapai();
            yield return 2;
        }
        
        // The desk resets after the last card; clicks are enabled only after the settle delay,
        // just before SendMsg_4_10 is sent.
        playerDeskpai.Init();
        yield return new WaitForSeconds(1.0f);
        playerHandpai.SettleHandpai();
        yield return new WaitForSeconds(0.5f);//修改播放动画后发送可点击命令的延时
        playerHandpai.Setpaievent(true);
        GameMsg.Self.SendMsg_4_10();
    }
    //reconnection animation
    IEnumerator RecAnim()
    {
        //here we just settle handpai
        playerHandpai.SettleHandpai();
        yield return new WaitForSeconds(0.5f);
        playerHandpai.Setpaievent(true);
    }
}
