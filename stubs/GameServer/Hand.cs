// Stands in for the game server's hand: the pack, the deal, lane types and comparison, the bots' lanes, points and shooting.
// A card is rank 2..14 (bits 0-4) | suit flag 1/2/4/8 << 5 | copy 0/1 << 21: a double deck, so that one hand holds
// duplicates (five of a kind, two equal cards of a suit) and each card of a hand is still a distinct int.
using System;
using System.Collections.Generic;
using System.Linq;

class Hand
{
    public const int Seats = 4, HandSize = 17;
    public const byte SANP = 1, YID = 2, LIANGD = 3, SANT = 4, SUNZ = 5, TONGH = 6, HUL = 7, SHIT = 8, TONGHS = 9, WUX = 10;
    public const byte Arranging = 35, Submitted = 39;   // 4/60 的状态
    static readonly Random rnd = new Random();

    public List<int>[] Cards = new List<int>[Seats];
    public List<int>[][] Lanes = new List<int>[Seats][];    // 头道 中道 尾道, 没出牌为 null
    public int[,,] LanePts;     // [道, 座位, 对手] 这一道的输赢分
    public int[,] Shoot;        // [打枪的, 被打的] 多得的分
    public int[] Points = new int[Seats];

    public static List<int> Pack()
    {
        List<int> p = new List<int>();
        for (int copy = 0; copy < 2; copy++)
            for (int suit = 1; suit <= 8; suit <<= 1)
                for (int r = 2; r <= 14; r++)
                    p.Add(r | suit << 5 | copy << 21);
        return p;
    }

    public void Deal()
    {
        List<int> p = Pack().OrderBy(c => rnd.Next()).ToList();
        for (int s = 0; s < Seats; s++)
        {
            Cards[s] = p.GetRange(s * HandSize, HandSize);
            Lanes[s] = null;
        }
    }

    public byte State(int seat) { return Lanes[seat] == null ? Arranging : Submitted; }
    public bool AllIn { get { return Lanes.All(l => l != null); } }

    public static int Rank(int c) { int r = c & 31; return r == 15 ? 2 : r; }
    static int Suit(int c) { return c >> 5 & 15; }

    // 点数按 张数多的在前, 再按点数大的在前
    static List<int> Ranks(List<int> l)
    {
        return l.Select(Rank).GroupBy(r => r).OrderByDescending(g => g.Count()).ThenByDescending(g => g.Key).SelectMany(g => g).ToList();
    }

    public static byte Type(List<int> l)
    {
        List<int> r = Ranks(l);
        int[] n = r.GroupBy(x => x).Select(g => g.Count()).ToArray();
        if (l.Count == 3)
            return n[0] == 3 ? SANT : n[0] == 2 ? YID : SANP;
        bool flush = l.All(c => Suit(c) == Suit(l[0]));
        bool straight = n.Length == 5 && (r[0] - r[4] == 4 || r.SequenceEqual(new[] { 14, 5, 4, 3, 2 }));
        if (n[0] == 5) return WUX;
        if (flush && straight) return TONGHS;
        if (n[0] == 4) return SHIT;
        if (n[0] == 3 && n[1] == 2) return HUL;
        if (flush) return TONGH;
        if (straight) return SUNZ;
        if (n[0] == 3) return SANT;
        if (n[0] == 2) return n[1] == 2 ? LIANGD : YID;
        return SANP;
    }

    // >0 a 大, <0 b 大, 0 一样; 先比牌型, 再比点数 (同花: 对子多的大), 三张和五张一样时五张大
    public static int Compare(List<int> a, List<int> b)
    {
        int ta = Type(a), tb = Type(b);
        if (ta != tb) return ta - tb;
        List<int> ka = Ranks(a), kb = Ranks(b);
        if (ta == TONGH && ka.Distinct().Count() != kb.Distinct().Count())
            return kb.Distinct().Count() - ka.Distinct().Count();
        for (int i = 0; i < Math.Min(ka.Count, kb.Count); i++)
            if (ka[i] != kb[i]) return ka[i] - kb[i];
        return a.Count - b.Count;
    }

    // 头道 < 中道 <= 尾道, 13 张都是自己的牌
    public bool Valid(int seat, List<int>[] lanes)
    {
        List<int> all = lanes.SelectMany(l => l).ToList();
        return lanes[0].Count == 3 && lanes[1].Count == 5 && lanes[2].Count == 5 && all.Distinct().Count() == 13
            && all.All(Cards[seat].Contains) && Compare(lanes[0], lanes[1]) < 0 && Compare(lanes[1], lanes[2]) <= 0;
    }

    // 机器人理牌: 先挑最大的尾道, 再从剩下的挑中道, 再挑头道
    public static List<int>[] Arrange(List<int> cards)
    {
        List<int> left = new List<int>(cards);
        List<int>[] lanes = new List<int>[3];
        foreach (int lane in new[] { 2, 1, 0 })
        {
            lanes[lane] = Best(left, lane == 0 ? 3 : 5);
            left.RemoveAll(lanes[lane].Contains);
        }
        return lanes;
    }

    static List<int> Best(List<int> from, int k)
    {
        List<int> best = null;
        foreach (List<int> c in Combos(from, k, 0))
            if (best == null || Compare(c, best) > 0) best = c;
        return best;
    }

    static IEnumerable<List<int>> Combos(List<int> from, int k, int start)
    {
        if (k == 0) { yield return new List<int>(); yield break; }
        for (int i = start; i <= from.Count - k; i++)
            foreach (List<int> rest in Combos(from, k - 1, i + 1))
            {
                rest.Insert(0, from[i]);
                yield return rest;
            }
    }

    // 每道每两家比一次: 赢 1 分; 三道全赢的打枪, 再多得 3 分
    public void Score()
    {
        LanePts = new int[3, Seats, Seats];
        Shoot = new int[Seats, Seats];
        Points = new int[Seats];
        for (int i = 0; i < Seats; i++)
            for (int j = 0; j < Seats; j++)
            {
                if (i == j) continue;
                int won = 0;
                for (int l = 0; l < 3; l++)
                {
                    LanePts[l, i, j] = Math.Sign(Compare(Lanes[i][l], Lanes[j][l]));
                    Points[i] += LanePts[l, i, j];
                    if (LanePts[l, i, j] > 0) won++;
                }
                if (won == 3)
                {
                    Shoot[i, j] = 3;
                    Points[i] += 3;
                    Points[j] -= 3;
                }
            }
    }
}
