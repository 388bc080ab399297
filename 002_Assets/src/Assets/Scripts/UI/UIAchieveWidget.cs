/*
 * Fills one achievement row from an achieve record, using the display type that AchieveConfig
 * returns for it, and leaves the row unchanged when no type is found.
 */
using UnityEngine;

/// <summary>
/// 成就控件
/// </summary>
public class UIAchieveWidget : MonoBehaviour {
    public UILabel LabelName;
    public UILabel LabelDesc;
    public UILabel LabelPrize;
    public UISprite ico;
    public UISprite coin;
    public UISprite uiFrmBack;
    //成就
    public achieve ach;

    public void SetAchieve(achieve ach) 
    {
        AchieveType at = AchieveConfig.GetAchieveType(ach);
        if (at != null)
        {
            ico.spriteName = "ico_" + ach.id;
            coin.spriteName = "coin_" + at.PrizeType;
            LabelName.text = at.strName;
            // Each "*" in the description becomes the record's value. With index 0 the whole text
            // is grey and the back frame is shown; otherwise only the value is yellow and the
            // frame is hidden.
            if (at.index == 0)
            {
                LabelDesc.text = "[808080]" + at.strDesc.Replace("*", ach.val.ToString()) + "[-]";
            }
            else
            {
                LabelDesc.text = at.strDesc.Replace("*", "[fff000]" + ach.val.ToString() + "[-]");
            }
            if (at.index == 0)
            {
                uiFrmBack.enabled = true;
            }
            else
            {
                uiFrmBack.enabled = false;
            }
            // A prize of zero or less leaves the prize label empty; otherwise the label shows the
            // amount and the coin name for the prize type.
            if (at.PrizeVal > 0)
            {
                LabelPrize.text = at.PrizeVal + ConstString.CoinName[at.PrizeType];
            }
            else
            {
                LabelPrize.text = string.Empty;
            }
        }
    }
	
}
