/*
 * Defines a UIWindows subclass whose only member is an empty public constructor.
 */
using UnityEngine;

public class UIFrmButtom : UIWindows
{
	public UIFrmButtom()
	{
	}
}
