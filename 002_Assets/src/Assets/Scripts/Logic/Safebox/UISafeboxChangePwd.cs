using UnityEngine;

public class UISafeboxChangePwd : MonoBehaviour
{
	private static UIInput InputPwd;
	private UIInput InputNewPwd;
	private UIInput InputNewPwd2;
	private static UILabel LabelError;
	private static UILabel LabelOK;
	
	private string newpwd = string.Empty;
	
	void Awake()
	{
		InputPwd = this.transform.FindChild("InputPwd").GetComponent<UIInput>() ;
		InputNewPwd = this.transform.FindChild("InputNewPwd").GetComponent<UIInput>() ;
		InputNewPwd2 = this.transform.FindChild("InputNewPwd2").GetComponent<UIInput>() ;
		LabelError = this.transform.FindChild("LabelError").GetComponent<UILabel>() ;
		LabelOK = this.transform.FindChild("LabelOK").GetComponent<UILabel>() ;
		
		LabelError.enabled = false ;
		LabelOK.enabled = false ;
		
		UIEventListener.Get(this.transform.FindChild("btnQuery").gameObject).onClick = this.btnQuery_OnClick ;
		UIEventListener.Get(InputNewPwd2.gameObject).onSubmit = this.btnQuery_OnClick ;
		MessageLogic.event_DecodeMsg_2_31 += new Event_DecodeMsg_2_31(MessageLogic_event_DecodeMsg_2_31);
	}
	
	void MessageLogic_event_DecodeMsg_2_31(int opt,int ret ,long coin1,long coin2)
	{
		if(this.gameObject.active && opt==2)
		{
			if(ret==0)
			{
				UIFrmSafeBox.SafeBoxPwd = this.newpwd;
				InputPwd.text = string.Empty;
				InputNewPwd.text = string.Empty;
				InputNewPwd2.text = string.Empty;
				LabelOK.enabled = true;
			}
			else
			{
				LabelError.enabled = true;
			}
		}
	}
	
	public static void SetShowFouce()
	{
		LabelError.enabled = false;
		LabelOK.enabled = false;
		if(!GameSDK.IsPad())
		{
			UICamera.selectedObject = InputPwd.gameObject;
		}
	}
	
	private bool CheckSafeBoxPwd(string pwd)
	{
		return pwd.Length>=6 && pwd.Length<=20;
	}
	
	void btnQuery_OnClick(GameObject obj)
	{
		string oldpwd = InputPwd.text.Trim();
		string pwd = InputNewPwd.text.Trim();
		LabelOK.enabled = false;
		if(this.CheckSafeBoxPwd(oldpwd) && this.CheckSafeBoxPwd(pwd) && pwd == InputNewPwd2.text.Trim())
		{
			LabelError.enabled = false;
			this.newpwd = MessageDate.JalrevexPwdMd5(pwd);
			MessageLogic.SendMsg_2_31(2,MessageDate.JalrevexPwdMd5(oldpwd),this.newpwd,0);
		}
		else
		{
			LabelError.enabled = true;
		}
	}
}
