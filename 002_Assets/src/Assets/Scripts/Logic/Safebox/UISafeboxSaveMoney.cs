/*
 * Drives the safebox deposit panel. Init caches the widgets once and sets the deposit step,
 * LimitSaveMoney, from MessageLogic.MinSaveMoney when it is positive. It then writes that step
 * into the input's default text. Every successful 2_31 response for opt 1, 3 or 4 refreshes the
 * shown balances and currMoney, which CheckSaveMoney compares against. A click runs the guards,
 * parses the amount and validates it, then sends opt 3 with the password kept in
 * UIFrmSafeBox.SafeBoxPwd.
 */
using UnityEngine;

public class UISafeboxSaveMoney : MonoBehaviour 
{
	private bool IsInit = false;
	
	/// <summary>
	/// Static, so one value is shared; it stays 1000000 while MinSaveMoney is not positive.
	/// </summary>
	private static int LimitSaveMoney = 1000000;
	
	public static UIInput InputSaveMoney;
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
        MessageLogic.event_Login += new Event_Login(MessageLogic_event_Login);
		
	}

    private void MessageLogic_event_Login(int ret, Player p, string desc)
    {
        // After a successful login (ret 1), the step is re-read from MinSaveMoney and the hint is
        // rebuilt; Init does nothing after its first run.
        if (ret == 1)
        {
            this.Init();

            if (MessageLogic.MinSaveMoney > 0)
            {
                LimitSaveMoney = MessageLogic.MinSaveMoney;
            }
            UISafeboxSaveMoney.InputSaveMoney.mDefaultText
            = ConstString.Constring.strSafeBoxTip13.Replace("*", UISafeboxSaveMoney.GetCoinNumStr(LimitSaveMoney));
            UISafeboxSaveMoney.InputSaveMoney.text = UISafeboxSaveMoney.InputSaveMoney.mDefaultText;
        }
    }
	void MessageLogic_event_DecodeMsg_2_31(int opt,int ret ,long coin1,long coin2)
	{
		// There is no visibility check, so balances also update from opt 1 and opt 4 responses
		// sent by the other safebox panels.
		if(ret==0)
		{
			if(opt==1 || opt==3 || opt==4)
			{
				LabelCoin0.text = coin1.ToString();
				LabelCoin2.text = coin2.ToString();
				
				this.currMoney = coin1;
				this.safeBoxMoney = coin2;
				
				if(opt==3)
				{
					// After a successful deposit, SendMsg_3_5(1) is sent and tip4 is shown.
					MessageLogic.SendMsg_3_5(1);
					
					LabelError.text = ConstString.Constring.strSafeBoxTip4;
					LabelError.enabled = true;
				}


			}
		}
		else
		{
			// Only ret 2 on a deposit produces a message; other failures leave LabelError
			// unchanged.
			if(opt==3 && ret==2)
			{
				LabelError.text = ConstString.Constring.strSafeBoxTip5;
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

            if (MessageLogic.MinSaveMoney > 0)
            {
                LimitSaveMoney = MessageLogic.MinSaveMoney;
            }
			UISafeboxSaveMoney.InputSaveMoney.mDefaultText 
				= ConstString.Constring.strSafeBoxTip13.Replace("*" ,UISafeboxSaveMoney.GetCoinNumStr(LimitSaveMoney)) ;
			// The input starts out holding the hint text itself, so submitting it untouched fails
			// to parse.
			UISafeboxSaveMoney.InputSaveMoney.text = UISafeboxSaveMoney.InputSaveMoney.mDefaultText ;
			
			UIEventListener.Get(this.btnQuery).onClick =  this.btnQuery_OnClick ;
			
			
			IsInit = true;
		}
	}
	
		
	
	public static void SetShowFouce()
	{
		
	}
	
	
	
	/// <summary>
	/// With a step of 1000000 and currMoney 5000000: 3000000 returns 0, 2500000 returns 1 (not a
	/// multiple), and 0 or 6000000 return -1.
	/// </summary>
	private int CheckSaveMoney(long money)
	{	
		if(money>0 && money <= this.currMoney)
		{
			
			if((money % UISafeboxSaveMoney.LimitSaveMoney)!=0)
			{
				return 1 ;
			}
			else
				return 0;
		}
		else
			return -1 ;
	}
		
	
	/// <summary>
	/// The largest matching scale is chosen and integer division truncates: 1500000 gives "150"
	/// plus coinScale[4], 250000000 gives "2" plus coinScale[8], 999 gives "999", and zero or
	/// negative gives an empty string.
	/// </summary>
	public static string GetCoinNumStr(long num)
	{
		string str = string.Empty;
		
		long val = num;
		
		if(val>=100000000)
		{
			long val2 = val/100000000 ;
			
			str += val2.ToString()+ConstString.coinScale[8];
			
			return str;
		}
		else if(val>=10000)
		{
			long val2 = val/10000 ;
			
			str += val2.ToString()+ConstString.coinScale[4];
			
			return str;
		}
		else if(val>=1000)
		{
			long val2 = val/1000 ;
			
			str += val2.ToString()+ConstString.coinScale[3];
			
			return str;
		}
		else if(val>0)
		{
			str += val.ToString();
			return str;
		}
		
		return str;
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

        string coinstr = UISafeboxSaveMoney.InputSaveMoney.text.Trim();
		
		long savemoney = 0 ;

        // long.Parse throws on empty, non-numeric or out-of-range text; any of these shows tip6.
        try
        {
            savemoney = long.Parse(coinstr);
        }
        catch(System.Exception e)
        {
 			LabelError.text = ConstString.Constring.strSafeBoxTip6;
			LabelError.enabled = true;
			return;
		}
		
		
		
		int checkV = this.CheckSaveMoney(savemoney);
		
		if(checkV==0)
		{
			LabelError.enabled = false;
			
			MessageLogic.SendMsg_2_31(3, UIFrmSafeBox.SafeBoxPwd, string.Empty, savemoney);
			
			// The input is cleared as soon as the request is sent, without waiting for the
			// response.
			UISafeboxSaveMoney.InputSaveMoney.text = string.Empty;
		}
		else if(checkV == 1)
		{
			LabelError.text = ConstString.Constring.strSafeBoxTip13.Replace("*" ,UISafeboxSaveMoney.GetCoinNumStr(LimitSaveMoney)) ;
			LabelError.enabled = true;
		}
		else
		{
			LabelError.text = ConstString.Constring.strSafeBoxTip7;
			LabelError.enabled = true;
		}
	}
}
