/*
 * One card. RealVal drives its face label, and eventsate decides whether clicks and hovers reach
 * the static events paiClick, paiMouseIn and paiMouseOut. Init puts the card face-down, on the 3D
 * layer, hidden and ignoring input. MoveTo animates it in world space from transforms, or in local
 * space from vectors.
 */
using UnityEngine;
using System.Collections;

//一张牌
public class Pk : MonoBehaviour
{
	public static event paiEvent paiClick;
	public static event paiEvent paiMouseIn;
	public static event paiEvent paiMouseOut;

	public bool eventsate;      //是否响应鼠标
	int realVal;
	PaiCheckType paiCheck = PaiCheckType.No_check;
	bool turnRound = true;      //背面朝上

	//牌值 低5位点数, 5-8位花色
	public int RealVal {
		get { return realVal; }
		set {
			realVal = value;
			// Both lookups index by value: Huase 0 or above 8, or Paival above 14, is out of
			// range. X is shown as 10.
			transform.FindChild("face").GetComponent<UILabel>().text = "♦♣?♥???♠"[Huase - 1] + "??23456789XJQKA"[Paival].ToString().Replace("X", "10");   //牌面
		}
	}

	//点数 2..14, 15当2
	public byte Paival {
		get {
			// Example: realVal 79 has low bits 15, so Paival is 2; Huase is (79 >> 5) & 15 = 2.
			if ((realVal & 31) == 15)
				return 2;
			return (byte)(realVal & 31);
		}
	}

	//花色 1/2/4/8
	public byte Huase {
		get { return (byte)((realVal >> 5) & 15); }
	}

	public bool Visible {
		get { return gameObject.active; }
		set { gameObject.SetActiveRecursively(value); }
	}

	//放进牌墩的牌从手牌里拿走, 取消后放回
	public PaiCheckType PaiCheck {
		get { return paiCheck; }
		set {
			// The card reappears only when a check is cleared from a state other than No_check or
			// TIM_check, undoing the hiding done in PkHelp.Losepaizu.
			if (value == PaiCheckType.No_check && paiCheck != PaiCheckType.TIM_check && paiCheck != PaiCheckType.No_check)
				Visible = true;
			paiCheck = value;
		}
	}

	//翻牌
	public bool TurnRound {
		set {
			// Rotates 180° about z only when the value changes, so setting the same side twice
			// leaves the card as it is.
			if (turnRound != value)
				transform.localRotation = transform.localRotation * Quaternion.Euler(0, 0, 180);
			turnRound = value;
		}
	}

	/// <summary>
	/// Setting false does nothing; To3D switches back.
	/// </summary>
	public bool To2D {
		set { if (value) LayerHelper.SetLayer(transform, true); }
	}

	public bool To3D {
		set { if (value) LayerHelper.SetLayer(transform, false); }
	}

	public void Init()
	{
		paiCheck = PaiCheckType.No_check;
		eventsate = false;
		TurnRound = true;
		To3D = true;
		Visible = false;
	}

	public void MoveTo(Transform from, Transform to, float time)
	{
		MoveTo(from.position, to.position, time, false);
	}

	public void MoveTo(Vector3 from, Vector3 to, float time)
	{
		MoveTo(from, to, time, true);
	}

	void MoveTo(Vector3 from, Vector3 to, float time, bool islocal)
	{
		// An inactive object can't start a coroutine, and time 0 or less would never step the
		// loop, so both cases place the card at once.
		if (time > 0 && gameObject.active)
			StartCoroutine(MoveAni(from, to, time, islocal));
		else
			SetPos(to, islocal);
	}

	IEnumerator MoveAni(Vector3 from, Vector3 to, float time, bool islocal)
	{
		float val = 0.0f;
		float bTime = Time.time;
		while (val < time)
		{
			val = Time.time - bTime;
			// Vector3.Lerp clamps the last overshooting step, so the card ends exactly at to.
			SetPos(Vector3.Lerp(from, to, val / time), islocal);
			yield return 1;
		}
	}

	void SetPos(Vector3 pos, bool islocal)
	{
		if (islocal)
			transform.localPosition = pos;
		else
			transform.position = pos;
	}

	void OnClick()
	{
		if (eventsate && paiClick != null)
			paiClick(this);
	}

	void OnHover(bool isOver)
	{
		if (!eventsate)
			return;
		if (isOver && paiMouseIn != null)
			paiMouseIn(this);
		else if (!isOver && paiMouseOut != null)
			paiMouseOut(this);
	}
}
