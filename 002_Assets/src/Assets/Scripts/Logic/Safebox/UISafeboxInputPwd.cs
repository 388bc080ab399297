/*
 * Drives the safebox password prompt. Awake caches the child widgets once and subscribes to 2_31
 * responses. A button click or input submit checks the trimmed text is 6 to 20 characters, passes
 * it through MessageDate.JalrevexPwdMd5 and sends it as opt 1. When an accepted opt 1 response
 * arrives while the panel is active, the value is stored in UIFrmSafeBox.SafeBoxPwd and the
 * default safebox panel is shown.
 */
using UnityEngine;

public class UISafeboxInputPwd : MonoBehaviour
{
	
	private bool IsInit = false;
	
	/// <summary>
	/// Static, so the instance that ran Init last owns it; SetLabelInputTipEnable reaches
	/// LabelInputTip through this static path and does nothing while it is still null.
	/// </summary>
	private static UIInput InputPwd;
	private UILabel LabelError;
	
	/// <summary>
	/// Holds the value from the last send; it is copied to UIFrmSafeBox.SafeBoxPwd only once the
	/// server answers opt 1 with ret 0.
	/// </summary>
	private string boxpwd = string.Empty;
	
	private GameObject btnQuery;
	
	private static UILabel LabelInputTip;
	
	
	void Awake()
	{
		this.Init() ;
		MessageLogic.event_DecodeMsg_2_31 += new Event_DecodeMsg_2_31(MessageLogic_event_DecodeMsg_2_31);
		
	}
	
	void MessageLogic_event_DecodeMsg_2_31(int opt,int ret ,long coin1,long coin2)
	{
		// The handler sees every 2_31 response, so an inactive panel ignores them.
		if(this.gameObject.active)
		{
			if(opt==1)
			{
				if(ret==0)
				{
					InputPwd.label.password = false;
					InputPwd.text = string.Empty;
					UIFrmSafeBox.SafeBoxPwd = this.boxpwd;
					
					UISafeboxInputPwd.LabelInputTip.enabled = false;
					UIFrmSafeBox.ShowDefaultPanel();
				}
				else
				{
					LabelError.enabled = true;
					
					if(!GameSDK.IsPad())
					{
						// Focus returns to the input only when GameSDK.IsPad() is false.
						UICamera.selectedObject = InputPwd.gameObject;
					}
				}
			}
	    }
	}
	
	void Init()
	{
		if(!IsInit)
		{
			InputPwd = this.transform.FindChild("InputPwd").GetComponent<UIInput>() ;
			btnQuery = this.transform.FindChild("btnQuery").gameObject;
			LabelError = this.transform.FindChild("LabelError").GetComponent<UILabel>() ;
			UISafeboxInputPwd.LabelInputTip = this.transform.FindChild("LabelInputTip").GetComponent<UILabel>() ;
			
			LabelError.enabled = false ;
			UISafeboxInputPwd.LabelInputTip.enabled = false ;
			
			UIEventListener.Get(this.btnQuery).onClick =  this.btnQuery_OnClick ;
			UIEventListener.Get(InputPwd.gameObject).onSubmit = this.InputPwd_OnSubmit ;
						
			IsInit = true;
		}
	}
	

	
	public static void SetShowFouce()
	{
		
	}
	
	private bool CheckSafeBoxPwd(string pwd)
	{
		// Length alone decides: "12345" (5) fails, and anything from 6 to 20 characters passes.
		if(pwd != string.Empty && pwd.Length>=6 && pwd.Length<=20)
			return true;
		else
			return false;
	}
	
	void btnQuery_OnClick(GameObject obj)
	{
		// Trimming means surrounding spaces do not count toward the length.
		string pswd = InputPwd.text.Trim();
		if(this.CheckSafeBoxPwd(pswd))
		{
			LabelError.enabled = false;
			
			boxpwd = MessageDate.JalrevexPwdMd5(pswd);
				
			MessageLogic.SendMsg_2_31(1,boxpwd,string.Empty,0);
		}
		else
		{
			LabelError.enabled = true;
			
			if(!GameSDK.IsPad())
			{
				UICamera.selectedObject = InputPwd.gameObject;
			}
		}		
	}
	
	void InputPwd_OnSubmit(GameObject obj)
	{
		// Null is passed because btnQuery_OnClick never reads its sender.
		this.btnQuery_OnClick(null);
	}
	
	public static void SetLabelInputTipEnable(bool boo)
	{
		if(UISafeboxInputPwd.LabelInputTip!=null)
		   UISafeboxInputPwd.LabelInputTip.enabled = boo;
	}
}
