/*
 * Each window registers itself by GameObject name in a static registry on Awake and indexes its
 * child UIControl components by name, so windows and controls can be found by string. Showing a
 * window hides every other registered window that shares its parentTransform, which makes those
 * windows mutually exclusive. Visibility is switched directly, or through a UIAniScale when one is
 * attached.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIWindows:MonoBehaviour
{
	public static Dictionary<string,UIWindows> ListWindows = new Dictionary<string, UIWindows>() ;
	public Dictionary<string,UIControl> ListControl = new Dictionary<string, UIControl>() ;
	
	public Transform parentTransform ;
	
	[HideInInspector]
	public UIPanel panel;
	[HideInInspector]
	public bool IsVisible = false;
	
	private UIAniScale ani ;
	
	void Awake()
	{
		// A second window with the same name is left out of the registry, so lookups by that name
		// keep finding the first window.
		if(ListWindows.ContainsKey(this.gameObject.name))
		{
			Debug.LogError("is Exist windows name "+this.gameObject.name+", plase change this windows name");
		}
		else
		{
			ListWindows.Add(this.gameObject.name, this);
			
		}
		
		ani = GetComponent<UIAniScale>();
		panel = GetComponent<UIPanel>();
		UIControl[] listc = GetComponentsInChildren<UIControl>();
		for(int i =0;i<listc.Length;i++)
		{
			if(this.ListControl.ContainsKey(listc[i].gameObject.name))
			{
				Debug.LogError("is Exist control name "+listc[i].gameObject.name+", plase change this control name");
			}
			else
			{
				listc[i].parentWindows = this;
				this.ListControl.Add(listc[i].gameObject.name,listc[i]);
			}
		}
		
		// Subclass hook, called after the registry and the control map are filled so that
		// overrides can use them.
		this.OnAwake();
		
	}
	
	public virtual void OnAwake()
	{
	}
	
	
	public virtual void SetVisible(bool Show,bool IsShowBack)
	{
		if(Show)
		{
			if(this.parentTransform!=null)
			{
				foreach(UIWindows win in UIWindows.ListWindows.Values)
				{
					// The null check skips entries for destroyed windows that remain in the
					// registry.
					if(win!=null && win.parentTransform!=null && win.parentTransform==this.parentTransform && win!=this)
					{
						win.SetVisible(false,IsShowBack);
					}
				}
			}
		}
		
		// Also reacts when the GameObject's active state disagrees with IsVisible, so a window
		// deactivated elsewhere can still be shown again.
		if(Show!=IsVisible || this.gameObject.active!=Show)
		{
			IsVisible = Show ;

		    if(this.ani==null)
			{
			    this.gameObject.SetActiveRecursively(IsVisible);
			
                if(this.panel!=null && this.panel.enabled!=Show)
                   this.panel.enabled = Show;
			}
			else
			{
			   if(Show)
			   {
					this.gameObject.SetActiveRecursively(true);
					this.panel.enabled = true;
					
				  this.ani.Play(true);
			   }
			   else
			   {
				  // Hiding with an animator only plays it in reverse, and the object is left
				  // active here.
				  this.ani.Play(false);
			   }
			}
		}
	}
	
	
	public void SetVisible() { SetVisible(true,true); }
	/// <summary>
	/// Passes Show as IsShowBack as well. In this class, IsShowBack is only forwarded to the
	/// siblings being hidden.
	/// </summary>
	public void SetVisible(bool Show) { SetVisible(Show,Show); }
	public static void SetWindowsVisible(string windowsName) { SetWindowsVisible(windowsName,true); }
	
	public static void SetWindowsVisible(string windowsName,bool Show)
	{
		// Unknown names and destroyed windows are ignored.
		if(ListWindows.ContainsKey(windowsName) && ListWindows[windowsName]!=null)
		{
		   ListWindows[windowsName].SetVisible(Show,Show);
		}
	}
	
	
}
