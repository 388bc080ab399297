/*
 * Shows a rotating tip bar for desks whose Desk.DeskType is not 0, switching every five seconds
 * between the desk password text and the base rate. event_Desk type 1 turns the bar on or off by
 * desk type, and types 4 and 100 turn it off. ShowTips also turns the bar off itself if the desk
 * type becomes 0.
 */
using UnityEngine; 
using System.Collections.Generic; 
 
public class UIFrmDeskTips : UIWindows 
{ 
    private Transform frmTrans; 
    private UILabel currTip; 
    private static int currTipindex=0; 
    private float updateTime= 5;//gengxin shijian  
 
    private bool flgEnable; 
    /// <summary>
    /// Setting this activates or deactivates the whole GameObject and its panel together.
    /// </summary>
    public bool MatchEnable 
    { 
        get 
        { 
            return flgEnable; 
        } 
        set 
        { 
            flgEnable = value; 
            gameObject.SetActiveRecursively(flgEnable); 
            this.panel.enabled = flgEnable; 
        } 
    } 
 
    private string Tip; 
    private void Start ()  
    { 
        frmTrans = transform.FindChild("frmTips"); 
        currTip = frmTrans.FindChild("Label").GetComponent<UILabel>(); 
        Tip = currTip.text; 
        MessageLogic.event_Desk += MessageLogic_event_Desk; 
        InvokeRepeating("ShowTips",0,updateTime); 
        MatchEnable = false;     
    } 
 
    private void MessageLogic_event_Desk(int type, string desc) 
    { 
        switch(type) 
        { 
            case 1: 
                if(Desk.DeskType == 0) 
                { 
                    if(MatchEnable)  
                        MatchEnable = false; 
                } 
                else 
                { 
                    MatchEnable = true;  
                    // Restarting at index 0 makes the password tip appear first.
                    currTipindex = 0; 
                    ShowTips(); 
                } 
                break; 
            case 4: 
            case 100: 
                if(MatchEnable) 
                    MatchEnable = false; 
                break; 
        } 
    } 
 
    private void ShowTips() 
    { 
        if(!MatchEnable) return;  
        if(Desk.DeskType == 0) 
        { 
            if(MatchEnable) 
                MatchEnable = false; 
            return; 
        } 
 
        // The list is rebuilt on each call so the tips use current desk values; the index wraps
        // after the second tip, giving 0, 1, 0.
        List<string> list = new List<string>();          
        list.Add(Tip.Replace("*", Desk.DeskPwd.ToString())); 
        list.Add(ConstString.Constring.strDijin+":"+Desk.BaseRate.ToString()); 
 
        if(currTipindex>= list.Count)  
            currTipindex = 0; 
        currTip.text = list[currTipindex++]; 
    } 
} 
