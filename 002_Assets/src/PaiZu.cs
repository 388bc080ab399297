/*
 * Displays one player's three piles while hands are compared. Start finds dun_0..2 with 3, 5 and 5
 * cards, saves each pile's start position and calls Init. Setpaizu copies values and types from a
 * Playhandpai onto those card objects. Showpaid then reveals a pile face-up, SetpaizuColor greys a
 * losing pile and MoveTo slides a pile to its place. Init hides and resets every card, returns
 * every pile and clears the types before the next hand.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

//比牌时一个玩家的三墩牌
public class PaiZu : MonoBehaviour
{
	public Transform[] paitran;     //每墩牌比完后放的位置
	public PaiType tdpaitype;
	public PaiType zdpaitype;
	public PaiType wdpaitype;
	public List<Pk> tdpai = new List<Pk>();
	public List<Pk> zdpai = new List<Pk>();
	public List<Pk> wdpai = new List<Pk>();

	Transform[] paidun = new Transform[3];      //三墩牌 dun_0..2, 牌 pai_0..4
	List<Pk>[] allpk = new List<Pk>[3];
	Vector3[] dunpos = new Vector3[3];
	Color32 losecol = new Color32(152, 152, 152, 255);

	void Start()
	{
		for (int i = 0; i < 3; i++)
		{
			paidun[i] = transform.FindChild("dun_" + i);
			dunpos[i] = paidun[i].localPosition;
			allpk[i] = new List<Pk>();
			for (int j = 0; j < (i == 0 ? 3 : 5); j++)
			{
				allpk[i].Add(paidun[i].FindChild("pai_" + j).GetComponent<Pk>());
			}
		}
		Init();
	}

	public void Init()
	{
		for (byte i = 0; i < 3; i++)
		{
			foreach (Pk pai in allpk[i])
			{
				pai.Init();
			}
			Posinit(i);
		}
		tdpaitype = zdpaitype = wdpaitype = PaiType.PAIX_NULL;
		tdpai.Clear();
		zdpai.Clear();
		wdpai.Clear();
	}

	public void Setpaizu(Playhandpai paizu)
	{
		tdpaitype = paizu.tdpaitype;
		zdpaitype = paizu.zdpaitype;
		wdpaitype = paizu.wdpaitype;
		Setdun(0, paizu.tdpai, tdpai);
		Setdun(1, paizu.zdpai, zdpai);
		Setdun(2, paizu.wdpai, wdpai);
	}

	void Setdun(byte index, List<int> val, List<Pk> dunpai)
	{
		dunpai.Clear();
		for (int j = 0; j < val.Count; j++)
		{
			// val must hold no more values than the pile has cards (3 or 5); only the first
			// val.Count cards join the pile list.
			allpk[index][j].RealVal = val[j];
			dunpai.Add(allpk[index][j]);
		}
	}

	List<Pk> Getdun(byte index)
	{
		if (index == 0)
			return tdpai;
		if (index == 1)
			return zdpai;
		return wdpai;
	}

	//亮出一墩牌
	public void Showpaid(byte index)
	{
		foreach (Pk pai in Getdun(index))
		{
			pai.Visible = true;
			pai.TurnRound = false;
		}
		SetpaizuColor(index, 0);
	}

	public PaiType Getpaitype(byte index)
	{
		if (index == 0)
			return tdpaitype;
		if (index == 1)
			return zdpaitype;
		return wdpaitype;
	}

	//1 输了变灰
	public void SetpaizuColor(byte index, int type)
	{
		// Any type other than 1 restores PaiAres.newcolor.
		Color col = type == 1 ? (Color)losecol : (Color)PaiAres.newcolor;
		foreach (UIWidget w in paidun[index].GetComponentsInChildren<UIWidget>())
		{
			w.color = col;
		}
	}

	public void Posinit(byte index)
	{
		paidun[index].localPosition = dunpos[index];
	}

	public void MoveTo(byte index, Transform from, Transform to, float time)
	{
		// With time 0 or less the loop would never move the pile, and an inactive object can't run
		// a coroutine, so both cases set the position at once.
		if (time > 0 && gameObject.active)
			StartCoroutine(MoveAni(paidun[index], from.position, to.position, time));
		else
			paidun[index].position = to.position;
	}

	IEnumerator MoveAni(Transform dun, Vector3 from, Vector3 to, float time)
	{
		float val = 0.0f;
		float bTime = Time.time;
		// The last step can give val/time above 1; Vector3.Lerp clamps it, so the pile ends
		// exactly at to.
		while (val < time)
		{
			val = Time.time - bTime;
			dun.position = Vector3.Lerp(from, to, val / time);
			yield return 1;
		}
	}
}
