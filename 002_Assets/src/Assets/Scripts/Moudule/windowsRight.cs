/*
 * A UIWindows subclass whose two private click handlers have empty bodies.
 */
using UnityEngine;

public class windowsRight: UIWindows
{			
	private void btnRoom_OnClick()
	{
		
	}
	
	private void btnMatch_OnClick()
	{
		
	}
}
