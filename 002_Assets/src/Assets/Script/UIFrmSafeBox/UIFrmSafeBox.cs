/*
 * Runs the safe-box window. Showing it always starts on the password panel, with the three tab
 * checkboxes hidden and their colliders off. ShowDefaultPanel later shows and enables the tabs and
 * selects the take-money tab. Each tab callback, found by name through UICheckbox's eventReceiver
 * and functionName, switches panels only while SafeBoxPwd is not empty. SetPanelVisible keeps a
 * single one of the four panels active. Hiding the window clears SafeBoxPwd. The InputMoney event
 * opens the window with the input tip shown.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIFrmSafeBox : UIWindows
{
    private static BoxCollider[] Checkbox = new BoxCollider[3];

    /// <summary>
    /// An instance flag while the panels are static. Init is called from several entry points and
    /// does nothing after the first run.
    /// </summary>
    private bool IsInit;

    private static GameObject PanelInputPwd;
    public static GameObject PanelSaveMoney;
    private static GameObject PanelTakeMoney;
    private static GameObject PanelChangePwd;

    /// <summary>
    /// Holds all four panels, so SetPanelVisible can turn off every panel except the chosen one.
    /// </summary>
    private static List<GameObject> panels = new List<GameObject>();

    /// <summary>
    /// Empty means no password is held. Tab switching is refused then, and hiding the window resets
    /// it.
    /// </summary>
    public static string SafeBoxPwd = string.Empty;

    public override void OnAwake()
    {
        base.OnAwake();
        Init();
    }
    private void Init()
    {
        if (!IsInit)
        {

            MessageLogic.event_InputMoney += new Event_InputMoney(MessageLogic_event_InputMoney);
          
		    PanelInputPwd = transform.FindChild("PanelInputPwd").gameObject;
            panels.Add(PanelInputPwd);
		    PanelSaveMoney = transform.FindChild("PanelSaveMoney").gameObject;
            panels.Add(PanelSaveMoney);
		    PanelTakeMoney = transform.FindChild("PanelTakeMoney").gameObject;
            panels.Add(PanelTakeMoney);
		    PanelChangePwd = transform.FindChild("PanelChangePwd").gameObject;
            panels.Add(PanelChangePwd);
		    
            for (int i = 0;i < Checkbox.Length;i ++)
            {
			    Checkbox[i] = transform.FindChild("checkBox" + (i + 1).ToString()).GetComponent<BoxCollider>();
			    Checkbox[i].GetComponent<UICheckbox>().eventReceiver = gameObject;
			    // This name must match one of the Checkbox1OnCheck..Checkbox3OnCheck methods
			    // exactly, or the check event reaches nothing.
			    Checkbox[i].GetComponent<UICheckbox>().functionName = "Checkbox" + (i + 1).ToString() + "OnCheck";
            }
		    GameObject btnClose = transform.FindChild("btn_close").gameObject;
		    UIEventListener lister = UIEventListener.Get(btnClose);
		    lister.onClick = btn_close_OnClick;

            IsInit = true;
        }        
    }

    private void MessageLogic_event_InputMoney()
    {
        UISafeboxInputPwd.SetLabelInputTipEnable(true);
        SetVisible(true, true);            
    }
    private void Checkbox1OnCheck (bool ischeck)
    {
        // Init does nothing after its first run, so calling it here only makes sure the panels
        // exist before use.
        Init();
	    if (ischeck && gameObject.active) 
	    {
            if (SafeBoxPwd != string.Empty)
            {
                SetPanelVisible(PanelSaveMoney, true);                
                UISafeboxSaveMoney.SetShowFouce();
            }
	    }
    }
    private void Checkbox2OnCheck (bool ischeck)
    {
        Init();
	    if (ischeck && gameObject.active)  
	    {
            if (SafeBoxPwd != string.Empty)
            {
                SetPanelVisible(PanelTakeMoney,true);
                UISafeboxTakeMoney.SetShowFouce();
            }
	    }
    }
    private void Checkbox3OnCheck (bool ischeck)
    {
        Init();
	    if (ischeck && gameObject.active)  
	    {
            if (SafeBoxPwd != string.Empty)
            {
                SetPanelVisible(PanelChangePwd,true);
                UISafeboxChangePwd.SetShowFouce();
            }
	    }
    }
    public override void SetVisible(bool Show, bool IsShowBack)
    {
        base.SetVisible(Show, IsShowBack);
        UIHall.SetBackgroundVisible(IsShowBack);
        Init();
        if (Show)
        {
            // Password entry always comes first, with tabs hidden and colliders off until
            // ShowDefaultPanel turns them back on.
            SetPanelVisible(PanelInputPwd, true);
	        for (int i = 0;i < Checkbox.Length;i ++)
	        {
		        Checkbox[i].gameObject.SetActiveRecursively(false);
	        }
            UISafeboxInputPwd.SetShowFouce();
            setCheckEnable(false);
        }
        else
        {
            SafeBoxPwd = string.Empty;
        }
        
    }
    public static void setCheckEnable(bool enable)
    {
        for (int i = 0; i < Checkbox.Length; i++)
        {
            if (Checkbox[i] != null)
            {
                Checkbox[i].enabled = enable;
            }
        }
    }
    public static void ShowDefaultPanel()
    {
        SetPanelVisible(PanelTakeMoney, true);
	    for (int i = 0;i < Checkbox.Length;i ++)
	    {
		    Checkbox[i].gameObject.SetActiveRecursively(true);
	    }
        setCheckEnable(true);
	
	    // Tab 2 (take money) is selected to match the panel shown above. Setting alpha shows the
	    // check mark at once.
	    Checkbox[1].GetComponent<UICheckbox>().isChecked = true;
	    Checkbox[1].GetComponent<UICheckbox>().checkSprite.alpha = 1;
    }
    /// <summary>
    /// Changes the panel's state only when it differs. On show, the other active panels are turned
    /// off; for example, showing PanelTakeMoney while PanelInputPwd is active leaves only
    /// PanelTakeMoney.
    /// </summary>
    private static void SetPanelVisible(GameObject panel,bool Show)
    {
        if (panel.active != Show)
        {
            panel.SetActiveRecursively(Show);
        }
        if (Show)
        {
            for (int i = 0; i < panels.Count; i++)
            {
                if (panels[i] != panel && panels[i].active)
                {
                    panels[i].SetActiveRecursively(false);
                }
            }
        }
    }
    private void btn_close_OnClick(GameObject obj)
    {
        SetVisible(false, false);
    }
}
