/*
 * Adapts card objects to NoopChuPai's value-based hand logic. It maps each Pk to its RealVal,
 * passes the values on, and maps the result back onto the same card objects. A lazily created
 * instance serves every caller through Self.
 */
using System.Collections.Generic;

//牌对象的牌型计算, 用NoopChuPai的算法
public class PkHelp
{
    private static PkHelp pkhelp = null;
    public static PkHelp Self
    {
        get
        {
            if (pkhelp == null)
            {
                pkhelp = new PkHelp();
            }
            return pkhelp;
        }
    }

    List<int> Getval(List<Pk> paizu)
    {
        List<int> val = new List<int>();
        foreach (Pk tpk in paizu)
        {
            val.Add(tpk.RealVal);
        }
        return val;
    }

    //获取牌组类型, 牌组按牌型排好序
    public PaiType Get_paitype(ref List<Pk> paizu)
    {
        List<int> val = Getval(paizu);
        PaiType type = NoopChuPai.solf.Get_paitype(ref val);
        // NoopChuPai may reorder val. Each value is matched to a card still left, so duplicates
        // claim distinct cards: values [5,5,9] map to three different Pk objects.
        List<Pk> left = new List<Pk>(paizu);
        List<Pk> order = new List<Pk>();
        foreach (int i in val)
        {
            Pk tpk = left.Find(p => p.RealVal == i);
            left.Remove(tpk);
            order.Add(tpk);
        }
        paizu = order;
        return type;
    }

    //比较两个牌组: 3 前面大, 2 后面大, 1 一样大
    public byte Cont_paizu(PaiType type, List<Pk> paizu_0, List<Pk> paizu_1)
    {
        return NoopChuPai.solf.Cont_paizu(type, Getval(paizu_0), Getval(paizu_1));
    }

    //出到牌墩的牌从手牌中拿走
    public void Losepaizu(List<Pk> paizu)
    {
        foreach (Pk tpk in paizu)
        {
            tpk.Visible = false;
        }
    }
}
