/*
 * Shows a single tip panel. Start registers the first instance as Self, caches the child label and
 * hides the panel. ShowTip activates the panel, picks the label text from the tip type and can
 * schedule an automatic hide through a coroutine.
 */
using UnityEngine;
using System.Collections;

public class UIFrmTips : MonoBehaviour {

	private static UIFrmTips self = null;

	public static UIFrmTips Self
	{
		get
		{
			return self;
		}
	}

	private UILabel lbTip;
	
	void Start()
	{
		// Only the first instance that starts becomes Self; later instances never replace it.
		if(UIFrmTips.self == null)
			UIFrmTips.self = this;
		
		lbTip = this.gameObject.transform.FindChild("lbTip").GetComponent<UILabel>();
		
		HideTip();
	}
	
	/// <summary>
	/// Start must have run first, because lbTip is only assigned there. A type matching no branch
	/// keeps the label's previous text.
	/// </summary>
	public void ShowTip(int type,float time)
	{
		this.gameObject.SetActiveRecursively(true);
        if (type == TipsIndex.GameEndTip)
        {
            lbTip.text = GameString.cnString.Tp_paidui;
        }
		else if(type == TipsIndex.GameReadyTip)
		{
            if (lbTip == null)
                Debug.Log("meizd label");
            if (GameString.cnString.Tp_likai == null)
                Debug.Log("meizd Tp_likai");
			lbTip.text = GameString.cnString.Tp_likai;
		}
		else if(type == TipsIndex.CurrGameStartTip)
		{
			lbTip.text = GameString.cnString.Tp_wait;
		}
		
		if (type == TipsIndex.EndgameReadyTip)
		{
			lbTip.text = GameString.cnString.gametip_exitDesk;
		}
		StopAllCoroutines();	//前一个提示的计时不再隐藏这个提示
		// A time of zero or less keeps the tip visible until HideTip is called.
		if(time > 0)
			StartCoroutine(Hide(time));
	}
	
	
	private IEnumerator Hide(float tm)
	{
		yield return new WaitForSeconds(tm);
		HideTip();
	}
	
	public void HideTip()
	{
		this.gameObject.SetActiveRecursively(false);
	}
}
