// Stands in for the game server's chat (3/10): a line or a canned phrase passed on to the players its range reaches.
using System.Collections.Generic;
using System.Linq;
using System.Text;

partial class GameConn
{
    // 3/10: 类型 b, 类型2 b (1 说话, 3 短语), 范围 b (0 本桌, 1 本房间, 2 各房间), 来源 i32 (&2: 滚动公告), 3个 i32, 长度 i32, 座位 b, 文字 (到消息尾)
    // -> 范围内每人 (和自己): 类型, 类型2, 范围, 来源 i32, 会员 i32, 0, 0, 字节数 i32, 说话人的座位 b (不同桌的收到 255), 文字
    void Chat(MessageDate m)
    {
        byte type = m.ReadByte(), type2 = m.ReadByte(), range = m.ReadByte();
        int frm = m.ReadInt32();
        string text = Encoding.UTF8.GetString(m.MessageValue, 24, m.MessageSize - 24);
        int n = Encoding.UTF8.GetByteCount(text);
        Desk d = DeskOf(Acc);
        GameRoom g = RoomOf(Acc);
        IEnumerable<Account> to = range == 0 ? (d == null ? null : d.Humans) : range == 1 ? (g == null ? null : g.In) : Rooms.SelectMany(x => x.In);
        foreach (Account h in (to ?? new Account[0]).Append(Acc).Distinct())
        {
            if (h.Game == null)
                continue;
            MessageDate r = NewMsg(3, 10);
            r.WriteDate(type);
            r.WriteDate(type2);
            r.WriteDate(range);
            r.WriteDate(frm);
            r.WriteDate(Acc.PlayerType > 0 ? 1 : 0);
            r.WriteDate(0);
            r.WriteDate(0);
            r.WriteDate(n);
            r.WriteDate(h == Acc || d != null && d.Seats.Contains(h) ? (byte)Acc.SiteId : (byte)255);
            r.WriteDate(text, n);
            h.Game.Send(r);
        }
    }
}
