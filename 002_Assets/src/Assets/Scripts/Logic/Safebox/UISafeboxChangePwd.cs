/*
 * Form for changing the safe-box password. On a click or submit, it checks the trimmed length,
 * hashes the new password with MD5 and sends 2_31 with option 2, the current hash and the new
 * hash. The 2_31 reply is handled only while the form is active and only for option 2. On 0 it
 * stores the new hash as UIFrmSafeBox.SafeBoxPwd and shows the OK label; on anything else it shows
 * the error label.
 */
using UnityEngine;

public class UISafeboxChangePwd : MonoBehaviour
{
	private bool IsInit = false;
	
	/// <summary>
	/// Static so that SetShowFouce can reach it without an instance; it holds the input of the form
	/// that initialised last.
	/// </summary>
	private static UIInput InputPwd;
	private UILabel LabelError;
	private UILabel LabelOK;
	
	private string newpwd = string.Empty;
	
	private GameObject btnQuery;
	
	
	void Awake()
	{
		this.Init() ;
		MessageLogic.event_DecodeMsg_2_31 += new Event_DecodeMsg_2_31(MessageLogic_event_DecodeMsg_2_31);
	}
	
	void MessageLogic_event_DecodeMsg_2_31(int opt,int ret ,long coin1,long coin2)
	{
		if(this.gameObject.active && opt==2)
		{
			if(ret==0)
			{
				InputPwd.text = string.Empty;
				UIFrmSafeBox.SafeBoxPwd = this.newpwd;
				LabelOK.enabled = true;
			}
			else
			{
				LabelError.enabled = true;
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
			LabelOK = this.transform.FindChild("LabelOK").GetComponent<UILabel>() ;
			
			LabelError.enabled = false ;
			LabelOK.enabled = false ;
			
			UIEventListener.Get(this.btnQuery).onClick =  this.btnQuery_OnClick ;
			UIEventListener.Get(InputPwd.gameObject).onSubmit = this.btnQuery_OnClick ;
			
			IsInit = true;
		}
	}
	
	public static void SetShowFouce()
	{
		if(!GameSDK.IsPad())
		{
			UICamera.selectedObject = InputPwd.gameObject;
		}
	}
	
	private bool CheckSafeBoxPwd(string pwd)
	{
		// Accepts 6 to 20 characters inclusive, counted after the caller's Trim.
		return pwd.Length>=6 && pwd.Length<=20;
	}
	
	// 旧密码为打开保险箱时的密码 (UIFrmSafeBox.SafeBoxPwd)
	void btnQuery_OnClick(GameObject obj)
	{
		string pswd = InputPwd.text.Trim();
		LabelOK.enabled = false;
		if(this.CheckSafeBoxPwd(pswd))
		{
			LabelError.enabled = false;
			this.newpwd = MessageDate.JalrevexPwdMd5(pswd);
			MessageLogic.SendMsg_2_31(2, UIFrmSafeBox.SafeBoxPwd, this.newpwd, 0);
		}
		else
		{
			LabelError.enabled = true;
		}
	}
}
