/*
 * Base for UI controls that keep a reference to their parent window and show or hide by activating
 * or deactivating their whole object hierarchy.
 */
using UnityEngine;

/// <summary>
/// 控件
/// </summary>
public class UIControl : MonoBehaviour {
    [HideInInspector]
    public UIWindows parentWindows;

    /// <summary>
    /// 隐藏控件
    /// </summary>
    /// <param name="act"></param>
    public void SetActive( bool act)
    {
        // Skips the recursive pass when the object is already in the wanted state.
        if (gameObject.active != act) gameObject.SetActiveRecursively(act);
    }

    bool mVisible =true;
    bool mEnable = true;
    
    /// <summary>
    /// 显示或隐藏空间
    /// </summary>
    public bool IsVisible 
    {
        get { return mVisible; }
        set
        {
            mVisible = value;
            SetActive(mVisible);
        }
    }
}
