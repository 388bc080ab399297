/*
 * Runs scripted client sessions against the server's rooms, then checks both the client log and
 * server state in GameConn.Rooms and the accounts. Server state is read under lock (Conn.Sync),
 * and a test that changes an account while the server holds it takes the same lock. Player creates
 * accounts with set coins and today's LastLogin. Two tests reuse the Create script to build a
 * private desk. FindDeskByPasswordAndJoinIt runs the owner's session on a background task and
 * polls the server until the desk's password appears.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using Xunit;
using static ConstString;

// Rooms and desks in the hall: the room list, entering a room and a desk, relief coins, private desks, the bars.
public class RoomTests
{
    /// <summary>
    /// Clicks btnAdd twice on room 0 before creating; with the room's stake of 10 the new desk
    /// shows 30, then the wait lets the reply arrive.
    /// </summary>
    const string Create = "click roomList/btnDeskCreate; click CreateDesk/btnRoom0/btnAdd; click CreateDesk/btnRoom0/btnAdd; click CreateDesk/btnRoom0/btnCreate; wait 1.5; ";

    public RoomTests() { ConstString.Init(); }

    // an account with these coins and tickets (coin 5), already given today's login prize; its password is 123456
    static Account Player(long coin0, long coin5 = 0, string id = null)
    {
        // The lambda sets fields on the created account; id is passed through, so a caller can fix
        // the user id, as the bars test does with a guest id.
        return Client.Player("room", "e10adc3949ba59abbe56e057f20f883e", a => { a.Coin[0] = coin0; a.Coin[5] = coin5; a.LastLogin = DateTime.Today; }, id);
    }

    /// <summary>
    /// Types pwd into the find-desk box and presses the given button: btnFind looks the desk up,
    /// btnEnter tries to sit at it.
    /// </summary>
    static string Find(string pwd, string button) { return "type FindDesk/Input_DeskPwd " + pwd + "; click FindDesk/" + button + "; wait 0.5; "; }

    [Fact]
    public void RoomListShowsEachRoomsStakeAndLimits()
    {
        // A guest login lands on the room list, where each room's LabelRoomType shows its stake
        // and LabelDesc its coin range.
        string o = Client.Run(Client.LoginAs(Client.Guest()));
        Assert.Contains("[shown] roomList", o);
        Assert.Contains("roomList/btnRoom0/Label: 新手场", o);
        Assert.Contains("roomList/btnRoom0/LabelDesc: 1千-10万金币", o);
        Assert.Contains("roomList/btnRoom0/LabelRoomType: 10 金", o);
        Assert.Contains("roomList/btnRoom2/LabelDesc: 20万金币", o);
        Assert.Contains("roomList/btnRoom2/LabelRoomType: 1千 金", o);
    }

    [Fact]
    public void EnterARoomSitAmongBotsAndLeaveTheDeskAndTheRoomOnQuitting()
    {
        Account a = Player(10000);
        // Skips the tutorial with Teach/btnLogin, ticks CheckboxWindows, enters room 0, then tries
        // to pick a room again from the desk.
        string o = Client.Run(Client.LoginAs(a.UserId) + "; click Teach/btnLogin; click roomList/CheckboxWindows; click roomList/btnRoom0; wait 1; "
            + "click ButtomRight/PanelBtns/btnRoom; click roomList/btnRoom0; wait 0.3");
        Assert.Contains("[hidden] roomList", o);
        Assert.Matches(@"UserInfo/user[1-3]/name: 电脑\d+", o);
        Assert.Contains("roomList/RoomTip: " + Constring.strRoomTip8, o);   // 牌局中不能换房间
        Assert.Equal(0, a.ScreenOpt);   // 全屏
        // Reads RoomIndex and desk seats under Conn.Sync so the server state is not read in the
        // middle of a change.
        lock (Conn.Sync)
        {
            Assert.Equal(0, a.RoomIndex);   // 关掉时离开了桌子和房间, 机器人坐回去
            // No desk in any room still seats this account after the client run has ended.
            Assert.DoesNotContain(GameConn.Rooms.SelectMany(r => r.Desks), d => d.Seats.Contains(a));
        }
    }

    [Fact]
    public void TooPoorForAnyRoomClaimsReliefWithATicketAndSeesTheNewCoins()
    {
        Account a = Player(0);
        // With no coins, btn_0 gives strRoomTip3 and turns into a relief button; with no ticket
        // the claim gives strRoomTip7 and no create-desk button appears.
        string o = Client.Run(Client.LoginAs(a.UserId) + "; click roomList/btn_0; wait 0.5");
        Assert.Contains("roomList/RoomTip: " + Constring.strRoomTip3, o);
        Assert.Contains("roomList/btn_0/Label: 领取救济", o);
        Assert.Contains("roomList/RoomTip: " + Constring.strRoomTip7, o);
        Assert.DoesNotContain("roomList/btnDeskCreate/Label", o);
        // Two tickets: claiming relief should leave one, as asserted at the end.
        lock (Conn.Sync) a.Coin[5] = 2;
        // Claims relief, then opens the player panel so labelCoin0 is logged with the new balance.
        o = Client.Run(Client.LoginAs(a.UserId) + "; click roomList/btn_0; wait 1; click ButtomRight/PanelBtns/btnPlayer; wait 0.3");
        Assert.Contains("roomList/btnDeskCreate/Label: 创建桌子", o);
        Assert.Contains("PlayerInfo/labelCoin0: " + GameConn.ReliefCoin, o);
        // Coin 0 now equals ReliefCoin, and tickets went from 2 to 1.
        Assert.Equal(new long[] { GameConn.ReliefCoin, 1 }, new[] { a.Coin[0], a.Coin[5] });
    }

    [Fact]
    public void CreatePrivateDeskWithTripleStakeShowsItsPasswordAndStake()
    {
        // MsgBox/btnOK closes the desk-created message, and the wait lets the desk tips show the
        // password.
        string o = Client.Run(Client.LoginAs(Client.Guest()) + "; " + Create + "click MsgBox/btnOK; wait 3.5");
        // Captures the six-digit password from the log; if there is no match, Value is an empty
        // string and the following expected texts are built from it.
        string pwd = Regex.Match(o, @"DeskTips/frmTips/Label: 私人桌密码: (\d{6})").Groups[1].Value;
        Assert.Contains("CreateDesk/LabelDesc: 在新手场建私人桌，底金10，可加到5倍", o);
        Assert.Contains("CreateDesk/btnRoom0/LabelDijing: 30", o);
        Assert.Contains("MsgBox/LabelText: 桌子已建好，密码 " + pwd + "，朋友凭密码可以加入", o);
        // The desk tip shows a stake of 30, the same as LabelDijing.
        Assert.Contains("DeskTips/frmTips/Label: " + Constring.strDijin + ":30", o);
    }

    // 一个建桌, 一个金币太多进不了, 一个凭密码找到并坐下, 两人互相看到
    [Fact]
    public void FindDeskByPasswordAndJoinIt()
    {
        Account owner = Player(10000), joiner = Player(10000), rich = Player(200000);
        // The owner's run ends with wait 9, so its desk is still there while the other two
        // accounts look for it.
        Task<string> first = Task.Run(() => Client.Run(Client.LoginAs(owner.UserId) + "; " + Create + "wait 9"));
        int pwd = 0;
        // Polls up to 100 times, 100 ms apart (about 10 s), for a desk in room 0 owned by owner;
        // FirstOrDefault gives 0 while none exists, which keeps the loop going.
        for (int i = 0; i < 100 && pwd == 0; i++, Thread.Sleep(100))
            lock (Conn.Sync) pwd = GameConn.Rooms[0].Desks.Where(d => d.Owner == owner.Uid).Select(d => d.Pwd).FirstOrDefault();
        // The rich account first searches for password 1, where no desk exists. It then tries to
        // enter the real desk with 200000 coins, above the 1千-10万 range of the beginner room, and
        // is refused with strRoomEnterFalse.
        string o = Client.Run(Client.LoginAs(rich.UserId) + "; click roomList/btnDeskFind; " + Find("1", "btnFind") + "click MsgBox/btnOK; " + Find(pwd + "", "btnEnter"));
        Assert.Contains("MsgBox/LabelText: 没有密码为1的桌子", o);
        Assert.Contains("MsgBox/LabelText: " + Constring.strRoomEnterFalse, o);
        // pwd + "" turns the int into text for the type command.
        o = Client.Run(Client.LoginAs(joiner.UserId) + "; click roomList/btnDeskFind; " + Find(pwd + "", "btnFind") + Find(pwd + "", "btnEnter")
            + "wait 1");
        Assert.Matches(@"FindDesk/LabelDeskInfo: \d+号桌 新手场 .* 玩家: " + owner.Nick + "，电脑", o);
        Assert.Contains("[hidden] FindDesk", o);
        Assert.Contains("DeskTips/frmTips/Label: 私人桌密码: " + pwd, o);
        Assert.Contains("name: " + owner.Nick, o);
        // first.Result waits for the owner's run to end; its log must show the joiner in seat 1.
        Assert.Contains("UserInfo/user1/name: " + joiner.Nick, first.Result);
    }

    [Fact]
    public void BarsAroundTheHallOpenTheirWindowsAndATrialPlayerTurnsToRegistration()
    {
        string o = Client.Run("click RightLogin/GameDemos; wait 2; click ButtomRight/PanelBtns/btnPlayer; click ButtomRight/PanelBtns/btnSafeBox; "
            + "click ButtomRight/PanelBtns/btnRule; click ButtomRight/PanelBtns/btnInput; click RightGame/btnRoom; click RightLogin/btnLogin; wait 0.2");
        // at is set to the match index plus one, so each window must appear after the one before
        // it; a missing window gives -1 + 1 = 0 and fails. roomList and Login are expected twice
        // because both are shown again.
        int at = 0;
        foreach (string w in new[] { "Login", "roomList", "PlayerInfo", "SafeBox", "GameRule", "InputMoney", "roomList", "Login" })
            Assert.True((at = o.IndexOf("[shown] " + w, at) + 1) > 0, w);
        // A guest-id account with zero coins, so btn_2 leads to registration.
        Account guest = Player(0, 0, Client.Guest());
        o = Client.Run(Client.LoginAs(guest.UserId) + "; click roomList/btn_2; wait 0.3");
        Assert.Contains("roomList/RoomTip: " + Constring.strRoomTip1, o);
        Assert.Contains("[shown] Regeist", o);
    }
}
