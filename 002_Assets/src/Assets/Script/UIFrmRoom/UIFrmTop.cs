/*
 * Toggles full screen by writing the given flag to Screen.fullScreen.
 */
using UnityEngine;

/// <summary>
/// 窗口顶部：全屏切换
/// </summary>
public class UIFrmTop
{
    public static void SetFull(bool IsFull)
    {
        Screen.fullScreen = IsFull;
    }
}
