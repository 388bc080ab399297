/*
 * Fills the match detail panel and handles its apply button, all through static members. Awake
 * stores the transform, and the first ShowMatchMoreInfo call runs Init, which looks up the child
 * widgets once and hooks the apply button. ShowMatchMoreInfo writes a GameMatchInfo into the
 * labels and keeps it in matchinfo, which OnClickApply later submits on behalf of the first desk
 * player.
 */
using UnityEngine;
using static ConstString;

public class UIFrmMatchMore : MonoBehaviour
{
    static UILabel LabelApplyMoney = null;
    static UILabel LabelMatchName = null;
    static UILabel LabelApplyPeople = null;
    static UILabel LabelPrizeDes = null;
    static UILabel LabelTime = null;
    static UILabel LabelmTime = null;
    static UILabel LabelRule = null;
    static UILabel LableApply = null;
    static UISprite sprite_matchIco = null;
    static BoxCollider btnApply = null;
    /// <summary>
    /// Set once Init has found every widget. Init needs Awake to have stored static_transform
    /// first, or the lookups have no transform to search.
    /// </summary>
    static bool IsInit = false;
    public static Transform static_transform = null;
    public static GameMatchInfo matchinfo = null;

    void Awake()
    {
        static_transform = transform;
    }

    static void Init()
    {
        if (IsInit == false)
        {
            LabelApplyMoney = static_transform.FindChild("LabelApplyMoney").GetComponent<UILabel>();
            LabelMatchName = static_transform.FindChild("LabelMatchName").GetComponent<UILabel>();
            LabelApplyPeople = static_transform.FindChild("LabelApplyPeople").GetComponent<UILabel>();
            LabelPrizeDes = static_transform.FindChild("LabelPrizeDes").GetComponent<UILabel>();
            LabelTime = static_transform.FindChild("LabelTime").GetComponent<UILabel>();
            LabelmTime = static_transform.FindChild("LabelmTime").GetComponent<UILabel>();
            LabelRule = static_transform.FindChild("LabelRule").GetComponent<UILabel>();
            btnApply = static_transform.FindChild("btnApply").GetComponent<BoxCollider>();
            LableApply = btnApply.transform.FindChild("Label").GetComponent<UILabel>();
            sprite_matchIco = static_transform.FindChild("match_ico").GetComponent<UISprite>();

            UIEventListener listener = UIEventListener.Get(btnApply.gameObject);
            listener.onClick = OnClickApply;

            IsInit = true;
        }
    }

    static void OnClickApply(GameObject obj)
    {
        // Before any match has been shown, matchinfo is null and the click does nothing.
        if (matchinfo != null)
        {
            if (matchinfo.PlayerState == (int)PlayerMatchState.CannotApply)
            {
                HallMsgBox.ShowMsxBox(Constring.strMatchTip17, null);
                return;
            }
            // Return codes 1, 2 and 11 each show their own message. Code 10 hides the window
            // registered as matchListRoot and opens the match tips. Any other value does nothing.
            int returnValue = GameMatchInfo.ApplyMatch(matchinfo, Desk.Players[0]);
            switch (returnValue)
            {
                case 1:
                    HallMsgBox.ShowMsxBox(Constring.strMatchTip13, null);
                    break;
                case 2:
                    HallMsgBox.ShowMsxBox(Constring.strMatchTip10, null);
                    break;
                case 10:
                    UIWindows.ListWindows["matchListRoot"].SetVisible(false, false);
                    UIFrmMatchTips1.self.ShowTips(matchinfo);//比赛提示弹出
                    break;
                case 11:
                    HallMsgBox.ShowMsxBox(Constring.strMatchTip11, null);
                    break;
                default:
                    break;
            }
        }
    }
    /// <summary>
    /// 更新比赛详细内容界面
    /// </summary>
    /// <param name="match"></param>
    public static void ShowMatchMoreInfo(GameMatchInfo match)
    {
        Init();
        // A null match leaves the labels and the stored matchinfo unchanged.
        if (match != null)
        {
            matchinfo = match;
            LabelApplyMoney.text = match.GetApplyMoneyDesc();
            LabelMatchName.text = match.matchName;
            // Example: minimum 4 and maximum 8 show "4-8"; 8 and 8 show "8"; minimum 4 with no
            // maximum shows "4" plus strYiShang; no minimum shows "--".
            if (match.match_minnum > 0 && match.match_maxnum > 0)
            {
                if( match.match_minnum == match.match_maxnum)
                {
                    LabelApplyPeople.text = match.match_minnum.ToString()  ;
                }else
                {
                    LabelApplyPeople.text = match.match_minnum.ToString() + "-" + match.match_maxnum.ToString();
                }
            }
            else if (match.match_minnum > 0)
            {
                LabelApplyPeople.text = match.match_minnum.ToString() + Constring.strYiShang;
            }
            else
            {
                LabelApplyPeople.text = "--";
            }


            LabelPrizeDes.text = match.GetMatchPrizeDesc();
            // Type 4 shows no start time. Other types format btime against the server time.
            if (match.match_type == 4)
            {
                LabelTime.text = "-- : --";
            }
            else
            {
                LabelTime.text = GameSDK.GetDateTimeString(MessageLogic.Time_Server.ToString(), match.btime.ToString());
            }

            // The duration shown is etime minus btime, formatted by GameSDK.GetTime.
            LabelmTime.text = GameSDK.GetTime(match.etime - match.btime);

            LabelRule.text = match.GetMatchRuleDesc();

            // An empty icon name hides the sprite instead of leaving the previous match's icon
            // visible.
            if (match.spriteICO.Length > 0)
            {
                sprite_matchIco.spriteName = match.spriteICO;
                sprite_matchIco.enabled = true;
            }
            else
            {
                sprite_matchIco.enabled = false;
            }

            // The button reads as enter-match once the player has applied, and as apply otherwise.
            if (match.PlayerState == (int)PlayerMatchState.Applyed)
            {
                LableApply.text = Constring.strJinRuBiSai;
            }
            else
            {
                LableApply.text = Constring.strBaoMingBiSai;
            }
        }
    }
}
