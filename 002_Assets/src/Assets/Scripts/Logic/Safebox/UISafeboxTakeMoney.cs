/*
 * Drives the safebox withdrawal panel. Successful 2_31 responses for opt 1, 3 or 4 keep the
 * balances and safeBoxMoney current. A click runs the same guards as a deposit, then parses the
 * amount. It applies the minTakeMoney rules and checks the amount against safeBoxMoney, then sends
 * opt 4 with UIFrmSafeBox.SafeBoxPwd.
 */
using UnityEngine;

public class UISafeboxTakeMoney : MonoBehaviour 
{
	private bool IsInit = false;
	
	private const long minTakeMoney = 500000;
	
	private static UIInput InputSaveMoney;
	private UILabel LabelCoin0;
	private UILabel LabelCoin2;
	private UILabel LabelError;
	
	private GameObject btnQuery;
	
	private long currMoney ;
	private long safeBoxMoney ;
	
	
	void Awake()
	{
		this.Init() ;
		MessageLogic.event_DecodeMsg_2_31 += new Event_DecodeMsg_2_31(MessageLogic_event_DecodeMsg_2_31);
		
	}
	
	void MessageLogic_event_DecodeMsg_2_31(int opt,int ret ,long coin1,long coin2)
	{
		if(ret==0)
		{
			if(opt==1 || opt==3 || opt==4)
			{
				LabelCoin0.text = coin1.ToString();
				LabelCoin2.text = coin2.ToString();
				
				this.currMoney = coin1;
				this.safeBoxMoney = coin2;
				
				if(opt==4)
				{
					// After a successful withdrawal, SendMsg_3_5(1) is sent and tip1 is shown.
					MessageLogic.SendMsg_3_5(1);
					
					LabelError.text = ConstString.Constring.strSafeBoxTip1;
					LabelError.enabled = true;
				}


			}
		}
		else
		{
			if(opt==4 && ret==3)
			{
				LabelError.text = ConstString.Constring.strSafeBoxTip2;
				LabelError.enabled = true;
			}
		}
		
		
	}
	
	void Init()
	{
		if(!IsInit)
		{
			InputSaveMoney  = this.transform.FindChild("InputSaveMoney").GetComponent<UIInput>() ;
			btnQuery = this.transform.FindChild("btnQuery").gameObject;
			LabelError = this.transform.FindChild("LabelError").GetComponent<UILabel>() ;
			LabelCoin0 = this.transform.FindChild("LabelCoin0").GetComponent<UILabel>() ;
			LabelCoin2 = this.transform.FindChild("LabelCoin2").GetComponent<UILabel>() ;
			
			LabelError.enabled = false ;
			
			
			UIEventListener.Get(this.btnQuery).onClick =  this.btnQuery_OnClick ;
			
			
			IsInit = true;
		}
	}
	
		
	
	public static void SetShowFouce()
	{
		
	}
	
	
	
	
	/// <summary>
	/// Returns 0 when 0 &lt; money &lt;= safeBoxMoney, otherwise 1.
	/// </summary>
	private int CheckTakeMoney(long money)
	{	
		if(money>0 && money <= this.safeBoxMoney)
		{
			return 0;
		}
		else
			return 1 ;
	}
		
	
	void btnQuery_OnClick(GameObject obj)
	{
        if (MessageLogic.IsTryPlayer())
        {
            LabelError.text = ConstString.Constring.strSafeBoxTip14;
            LabelError.enabled = true;
            return;
        }

        if (HallConfig.OptSafebox())
        {
            LabelError.text = ConstString.Constring.strSafeBoxTip15;
            LabelError.enabled = true;
            return;
        }	
		
		string coinstr = UISafeboxTakeMoney.InputSaveMoney.text.Trim();
		
		long savemoney = 0 ;
		
		try
		{
			savemoney = System.Int64.Parse(coinstr);
		}
		catch(System.Exception e)
		{
 			LabelError.text = ConstString.Constring.strSafeBoxTip3;
			LabelError.enabled = true;
			
			// On a parse failure the input is cleared as well as showing tip3.
			UISafeboxTakeMoney.InputSaveMoney.text = string.Empty;
			return;
		}
		
		// With 2000000 in the safebox, a request for 100000 is rejected here with tip16.
		if(this.safeBoxMoney >= minTakeMoney && savemoney < minTakeMoney)
		{
			LabelError.text = ConstString.Constring.strSafeBoxTip16;
			LabelError.enabled = true;
			
			UISafeboxTakeMoney.InputSaveMoney.text = string.Empty;
			return ;
		}
		
		// With 300000 in the safebox, any request up to 500000 (for example 100000) becomes
		// 300000, emptying the box. A request for 600000 is left as it is and fails the check
		// below.
		if(savemoney<=minTakeMoney && minTakeMoney >= this.safeBoxMoney)
		{
			savemoney = this.safeBoxMoney ;
		}					
		
		
		int checkV = this.CheckTakeMoney(savemoney);
		
		if(checkV==0)
		{
			LabelError.enabled = false;
			
			MessageLogic.SendMsg_2_31(4, UIFrmSafeBox.SafeBoxPwd, string.Empty, savemoney);
			
			UISafeboxTakeMoney.InputSaveMoney.text = string.Empty;
		}
		else
		{
			LabelError.text = ConstString.Constring.strSafeBoxTip2;
			LabelError.enabled = true;
		}
	}
}
