/*
 * Drives the example program through Client.Run with console commands and checks its printed lines
 * for the chat window, the bubbles over heads, the chat history and the rolling banner. Two-player
 * tests start the first client on a background task and poll the in-process server state under
 * Conn.Sync until it is ready. Only then do they run the second client and compare the two
 * outputs. At a desk, each viewer's own nick is tagged 58cf64 in the history and the other
 * player's is tagged 5aaec9.
 */
using System;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using Xunit;
using static ConstString;

// Chat in the hall and at the desk: the chat window and its buttons, lines and phrases passed on by the server stand-in.
public class ChatTests
{
    /// <summary>
    /// The desk test selects this exact text in Chat/PopupDuanYu and then expects the same text in
    /// both the bubbles and the history.
    /// </summary>
    const string Phrase = "交个朋友吧！";

    /// <summary>
    /// Runs before every test, since the assertions compare output with texts reached through
    /// Constring.
    /// </summary>
    public ChatTests() { ConstString.Init(); }

    // an account with this chat level; its password is 123456
    static Account Player(int chatLevel = 1)
    {
        // ChatLevel 1 is enough for desk chat; the room-chat test passes 5 so the talker gets past
        // the level check.
        return Client.Player("chat", "e10adc3949ba59abbe56e057f20f883e", a => { a.ChatLevel = chatLevel; a.LastLogin = DateTime.Today; });
    }

    /// <summary>
    /// Ends in "; " so chunks can be joined directly; Client.Run turns each "; " into a new input
    /// line.
    /// </summary>
    static string Say(string line) { return "type Chat/InputChat " + line + "; click Chat/btnSend; "; }

    [Fact]
    public void ChatButtonAndEnterOpenAndCloseTheInputAndTheHistoryButtonTheHistory()
    {
        // btnChat shows Chat, the first Return hides it and the second shows it again; the two
        // btnChatList clicks then show and hide the history.
        string o = Client.Run("wait 0.3; " + Client.LoginAs(Client.Guest()) + "; click ChatBtns/btnChat; wait 0.2; key Return; wait 0.2; key Return; wait 0.2; "
            + "click ChatBtns/btnChatList; wait 0.2; click ChatBtns/btnChatList; wait 0.2");
        Assert.DoesNotContain("[shown] Chat\n", o.Substring(0, o.IndexOf("[shown] ChatBtns")));   // 开始时不显示
        // The exact order of the printed lines is part of the check.
        Assert.Contains("[shown] Chat\n[hidden] Chat\n[shown] Chat\n[shown] ChatBtns/chatList\n[hidden] ChatBtns/chatList", o);
    }

    // 两人凭密码坐到一张私人桌: 互相看到对方的话和短语 (头上的气泡, 聊天记录), 自己的昵称换色
    [Fact]
    public void TwoAtOneDeskSeeEachOthersLinesAndPhrases()
    {
        Account owner = Player(), joiner = Player();
        Task<string> first = Task.Run(() => Client.Run(Client.LoginAs(owner.UserId) + "; click roomList/btnDeskCreate; click CreateDesk/btnRoom0/btnCreate; wait 10; "
            + "click ChatBtns/btnChat; " + Say("庄家的话") + "click Chat/btnDaunYu; select Chat/PopupDuanYu " + Phrase + "; wait 1; click ChatBtns/btnChatList; wait 0.2"));
        int pwd = 0;
        // Polls up to 100 times, 100 ms apart (about 10 s), for the desk this owner created. If
        // the desk never appears, pwd stays 0 and the join fails.
        for (int i = 0; i < 100 && pwd == 0; i++, Thread.Sleep(100))
            lock (Conn.Sync) pwd = GameConn.Rooms[0].Desks.Find(d => d.Owner == owner.Uid)?.Pwd ?? 0;
        // Here key Return opens the input in place of btnChat.
        string o = Client.Run(Client.LoginAs(joiner.UserId) + "; click roomList/btnDeskFind; type FindDesk/Input_DeskPwd " + pwd + "; click FindDesk/btnEnter; wait 1.5; "
            + "key Return; " + Say("来了") + "wait 7; click ChatBtns/btnChatList; wait 0.2");
        string f = first.Result;
        // The other player's bubble may be chat1, chat2 or chat3 depending on seat; the viewer's
        // own seat is chat0, as the owner's check shows.
        Assert.Matches(@"GameRun/chat[1-3]/Label: 庄家的话\n", o);
        Assert.Matches(@"GameRun/chat[1-3]/Label: " + Phrase, o);
        Assert.Contains("ChatBtns/chatList/textList: [58cf64]" + joiner.Nick + ":[-]来了\nChatBtns/chatList/textList: [5aaec9]" + owner.Nick + ":[-]庄家的话\n"
            + "ChatBtns/chatList/textList: [5aaec9]" + owner.Nick + ":[-]" + Phrase, o);
        Assert.Matches(@"GameRun/chat[1-3]/Label: 来了\n", f);
        Assert.Contains("GameRun/chat0/Label: 庄家的话", f);
        Assert.Contains("ChatBtns/chatList/textList: [5aaec9]" + joiner.Nick + ":[-]来了\nChatBtns/chatList/textList: [58cf64]" + owner.Nick + ":[-]庄家的话\n"
            + "ChatBtns/chatList/textList: [58cf64]" + owner.Nick + ":[-]" + Phrase, f);
        Assert.DoesNotContain("Exception", o + f);   // 短语的语音 (SoundHelper) 在记录之前播放
    }

    // 会员等级够的人对本房间说话: 房间里的人都看到滚动公告和记录
    [Fact]
    public void ALineToTheRoomRollsAsABannerForEveryoneInTheRoom()
    {
        Account talker = Player(5), listener = Player();
        Task<string> heard = Task.Run(() => Client.Run(Client.LoginAs(listener.UserId) + "; click roomList/btnRoom0; wait 8; click ChatBtns/btnChatList; wait 0.2"));
        // Polls until the server changes the listener's RoomIndex from 0, so the talker speaks
        // only after the listener is recorded.
        for (int i = 0; i < 100 && listener.RoomIndex == 0; i++)
            Thread.Sleep(100);
        string o = Client.Run(Client.LoginAs(talker.UserId) + "; click roomList/btnRoom0; wait 0.5; click ChatBtns/btnChat; select Chat/PopupLevel 本房间; " + Say("大家好") + "wait 0.5");
        // A room line is the strChatTip2 prefix followed by the tagged nick and the text; the same
        // string must reach the banner and the history.
        string line = Constring.strChatTip2 + "[5aaec9]" + talker.Nick + ":[-]大家好";
        Assert.Contains("RollText/Label: " + line, o);
        Assert.Contains("RollText/Label: " + line, heard.Result);
        Assert.Contains("ChatBtns/chatList/textList: " + line, heard.Result);
        Assert.DoesNotContain("Chat/LableChatTip", o);
    }

    // 等级不够不能对本房间说话, 回到本桌; 空行不发
    [Fact]
    public void TooLowALevelForTheRoomIsRefusedAndAnEmptyLineIsNotSent()
    {
        // The first send has empty text; the second is sent after the room scope is refused.
        string o = Client.Run(Client.LoginAs(Client.Guest()) + "; click ChatBtns/btnChat; select Chat/PopupLevel 本房间; type Chat/InputChat ; click Chat/btnSend; "
            + Say("在吗") + "wait 0.5; click ChatBtns/btnChatList; wait 0.2");
        Assert.Contains("Chat/LableChatTip: " + Constring.strChatTip3, o);
        // Exactly one history line, so the empty send added nothing.
        Assert.Single(Regex.Matches(o, "textList: "));
        Assert.Contains(":[-]在吗", o);
        Assert.DoesNotContain("RollText", o);
    }
}
