/*
 * Shows one prize as its cost and either its downloaded image or its name over the default texture
 * while the image is missing. Setting award starts the image download and redraws the widget. The
 * static finish event later swaps in the image if this widget still shows that prize.
 */
using UnityEngine;

/// <summary>
/// 奖品控件
/// </summary>
public class UIAwardWidget : MonoBehaviour {
    public UITexture imgAward;//货物图片
    public UILabel LabelCoin;//价值
    public UILabel LabelName;//货物名称
    public Material mat;

    private GameAwards m_award = null;
    private bool IsInit = false;

	public GameAwards award
	{
		get{ return m_award;}
		set{ 
			// Setting the same non-null prize again does nothing, but null always passes, so
			// clearing always hides the widget.
			if(m_award !=value || value == null)
			{
				m_award = value;
				if(m_award != null)
				{
					Award.DownLoadAwardImg(m_award);
				}
				SetAwardVisible();
			}
		}
	}
    void Init()
    {
        if (!IsInit)
        {
            Award.eventLoadImgFinish += new LoadImgFinish(Award_eventLoadImgFinish);
            // Each widget gets its own copy of mat, so changing mainTexture here leaves the shared
            // material and other widgets untouched.
            imgAward.material = new Material(mat);
            IsInit = true;
        }
    }

    void Award_eventLoadImgFinish(GameAwards award)
    {
        if (m_award == award)
        {
            LabelName.text = string.Empty;
            imgAward.material.mainTexture =  m_award.image;
        }
    }

	public void SetAwardVisible () 
	{
        Init();
		if(m_award == null)
		{
			gameObject.SetActiveRecursively(false);
			return;
		}
		LabelCoin.text = m_award.strCoin;
		if(m_award.image != null)
		{
            LabelName.text = string.Empty;
            imgAward.material.mainTexture = m_award.image;         
		}
		else
		{
			LabelName.text = m_award.strName;
            imgAward.material.mainTexture = mat.mainTexture;
		}
        imgAward.MarkAsChanged();//重设uv坐标
		gameObject.SetActiveRecursively(true);
	}

    void Goto_Award()
    {
        if (award != null)
        {
            if (award.awardType != 4)
            {
                UIFrmAwardMore.ShowAward(award);
            }
            else
            {
                UIFrmCoinAward.ShowAward(award);
            }
        }
    }
}
