/*
 * Wires the hall's right-side match and room buttons so that each opens its list window, but only
 * once that list's data or layout reports itself initialised.
 */
using UnityEngine;
/// <summary>
/// 游戏分类列表大厅右边区域
/// </summary>
public class UIFrmRightGame : UIWindows {

    public override void OnAwake()
    {
        UIEventListener.Get(transform.FindChild("btnMatch").gameObject).onClick = delegate { btnMatch_OnClick(); };
        UIEventListener.Get(transform.FindChild("btnRoom").gameObject).onClick = delegate { btnRoom_OnClick(); };
    }

    /// <summary>
    /// 比赛界面
    /// </summary>
    private void btnMatch_OnClick()
    {
        // Until match info has loaded, the click does nothing; once the window is shown,
        // UIFrmMatch.UpdateScroll refreshes the list's scroll.
        if (GameMatchs.IsInitMatchInfo)
        {
            UIWindows.SetWindowsVisible("matchListRoot", true);
            UIFrmMatch.UpdateScroll();
        }
    }

    /// <summary>
    /// 房间事件
    /// </summary>
    private void btnRoom_OnClick()
    {
        if (UIFrmRoom.IsInitTransform)
        {
            UIWindows.SetWindowsVisible("roomList", true);
        }
    }
}
