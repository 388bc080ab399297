/*
 * Settings window for sound effects, music, and the desk and cloth colours. Four properties share
 * static backing fields. Each setter acts only when the value changes, refreshes its sprite, label
 * or fill, and reports through MessageLogic.OnGameSoundSet, with channel 1 for sound and 2 for
 * music. On the first SetVisible, Init wires the buttons, and wires the sliders and checkboxes by
 * method-name strings, so those handler names must stay exactly as written. Checkboxes 1–4 pick a
 * desk colour and 5–8 a cloth colour.
 */
using UnityEngine;


/// <summary>
/// 游戏设置界面
/// </summary>
public class UIFrmGameSet : UIWindows {
    #region UI组件定义
    /// <summary>
    /// sound图片显示on
    /// </summary>
    public UISprite img_SoundON;
    public UIFilledSprite img_SoundValue;
    public UILabel LabelSound;

    public UISprite img_MusicON;
    public UIFilledSprite img_MusicValue;
    public UILabel LabelMusic;

    private GameObject btnClose;
    #endregion
   /// <summary>
   /// Static, so on/off and volume survive across window instances.
   /// </summary>
   static bool m_Sound_ON = true;
   static bool m_Music_ON = true;
   /// <summary>
   /// Sound starts at 0 while music starts at 1, so when Init sets both to 1, only the sound setter
   /// fires and reports.
   /// </summary>
   static float m_Sound_Value = 0;
   static float m_Music_Value = 1;

    bool Sound_ON
    {
        get { return m_Sound_ON; }
        set
        { 
            if (m_Sound_ON != value)
            {
                m_Sound_ON = value;
                if (img_SoundON != null)
                {
                    // The "on" sprite is enabled while the channel is off, since enabled is the
                    // inverse of the flag.
                    img_SoundON.enabled = !Sound_ON;
                }
                if (LabelSound != null)
                {
                    // While sound is on the label shows strSoundOFF, and while it is off it shows
                    // strSoundON.
                    if (m_Sound_ON)
                    {
                        LabelSound.text = ConstString.Constring.strSoundOFF;
                    }
                    else
                    {
                        LabelSound.text = ConstString.Constring.strSoundON;
                    }
                }
				MessageLogic.OnGameSoundSet(1, Sound_ON, Sound_Value);
            }
        }
    }

    bool Music_ON
    {
        get { return m_Music_ON; }
        set
        {
            if (m_Music_ON != value)
            {
                m_Music_ON = value;
                if (img_MusicON != null)
                {
                    img_MusicON.enabled = !Music_ON;
                }
                if (LabelMusic != null)
                {
                    if (m_Music_ON)
                    {
                        LabelMusic.text = ConstString.Constring.strMusicOFF;
                    }
                    else
                    {
                        LabelMusic.text = ConstString.Constring.strMusicON;
                    }
                }
				MessageLogic.OnGameSoundSet(2, Music_ON, Music_Value);
            }
        }
    }

    float Sound_Value
    {
        get { return m_Sound_Value; }
        set
        {
            if (m_Sound_Value != value)
            {
                m_Sound_Value = value;
                // Any volume change forces the channel on. For example, with sound off, moving the
                // slider to 0.5 makes the Sound_ON setter report (1, true, 0.5), and then this
                // setter reports it again.
                Sound_ON = true;
                if (img_SoundON != null)
                {
                    img_SoundON.enabled = !Sound_ON;
                }
                if (img_SoundValue!= null)
                {
                    
                    // The fill sprite mirrors the volume directly, so values are expected in the
                    // 0–1 range of a fill amount.
                    img_SoundValue.fillAmount = Sound_Value;
                }
				MessageLogic.OnGameSoundSet(1, Sound_ON, Sound_Value);
            }
        }
    }

    float Music_Value
    {
        get { return m_Music_Value; }
        set
        {
            if (m_Music_Value != value)
            {
                m_Music_Value = value;
                Music_ON = true;
                if (img_MusicON != null)
                {
                    img_MusicON.enabled = !Music_ON;
                }
                if (img_MusicValue!= null)
                {
                    img_MusicValue.fillAmount = Music_Value;
                }
				MessageLogic.OnGameSoundSet(2, Music_ON, Music_Value);
            }
        }
    }

    public override void SetVisible(bool Show, bool IsShowBack)
    {
        base.SetVisible(Show, IsShowBack);

        UIHall.SetBackgroundVisible(IsShowBack);
        // Init runs on hide as well as show, but does its work only once.
        Init();
    }


    static bool IsInit = false;
    void Init()
    {
        if (!IsInit)
        {
            Sound_ON = true;
            Music_ON = true;
            Sound_Value = 1;
            Music_Value = 1;

            btnClose = transform.FindChild("btn_close").gameObject;
            UIEventListener ue = UIEventListener.Get(btnClose);
            ue.onClick = btnClose_OnClick;

            UISlider1 = transform.FindChild("Slider_Sound1").GetComponent<UISlider>();
            UISlider2 = transform.FindChild("Slider_Sound2").GetComponent<UISlider>();
            // Both sliders call back on this object through the method named in functionName.
            UISlider1.eventReceiver = UISlider2.eventReceiver = gameObject;
            UISlider1.functionName = "OnSlider1Change";
            UISlider2.functionName = "OnSlider2Change";
            // Each lambda ignores the clicked object and just flips its channel.
            UIEventListener.Get(transform.FindChild("btnSound1").gameObject).onClick = o => btnSound1_OnClick();
            UIEventListener.Get(transform.FindChild("btnSound2").gameObject).onClick = o => btnSound2_OnClick();
            for (int i = 1; i <= 8; i++)
            {
                // Checkboxes 1–4 are looked up under DeskColor and 5–8 under ClothColor, and each
                // calls its matching "checkColorN_OnCheck".
                UICheckbox cb = transform.FindChild(i < 5 ? "DeskColor" : "ClothColor").FindChild("checkColor" + i).GetComponent<UICheckbox>();
                cb.eventReceiver = gameObject;
                cb.functionName = "checkColor" + i + "_OnCheck";
            }
            IsInit = true;
        }
    }

    #region 选择牌桌背景颜色
    /// <summary>
    /// Desk colour handlers send kind 1 with a colour index 0–3, acting only when checked, not when
    /// unchecked.
    /// </summary>
    private void checkColor1_OnCheck(bool ischeck)
    {
        if (ischeck)
        {
            MessageLogic.OnChangeDeskColor(1, 0);
        }
    }

    private void checkColor2_OnCheck(bool ischeck)
    {
        if (ischeck)
        {
            MessageLogic.OnChangeDeskColor(1, 1);
        }
    }
    private void checkColor3_OnCheck(bool ischeck)
    {
        if (ischeck)
        {
            MessageLogic.OnChangeDeskColor(1, 2);
        }
    }
    private void checkColor4_OnCheck(bool ischeck)
    {
        if (ischeck)
        {
            MessageLogic.OnChangeDeskColor(1, 3);
        }
    }
    #endregion

    #region 选择桌布颜色
    /// <summary>
    /// Cloth colour handlers send kind 2 with a colour index 0–3.
    /// </summary>
    private void checkColor5_OnCheck(bool ischeck)
    {
        if (ischeck)
        {
            MessageLogic.OnChangeDeskColor(2, 0);
        }
    }

    private void checkColor6_OnCheck(bool ischeck)
    {
        if (ischeck)
        {
            MessageLogic.OnChangeDeskColor(2, 1);
        }
    }
    private void checkColor7_OnCheck(bool ischeck)
    {
        if (ischeck)
        {
            MessageLogic.OnChangeDeskColor(2, 2);
        }
    }
    private void checkColor8_OnCheck(bool ischeck)
    {
        if (ischeck)
        {
            MessageLogic.OnChangeDeskColor(2, 3);
        }
    }
    #endregion


    void btnClose_OnClick(GameObject obj)
    {
        SetVisible(false, false);
    }

    void btnSound1_OnClick()
    {
        Sound_ON = !Sound_ON;
    }

    void btnSound2_OnClick()
    {
        Music_ON = !Music_ON;
    }

    void btnSound3_OnClick()
    {

    }

    static UISlider UISlider1;
    static UISlider UISlider2;
    /// <summary>
    /// Called by Slider_Sound1 with its new value, which goes through the volume setter above.
    /// </summary>
    void OnSlider1Change(float val)
    {
        Sound_Value = val;
    }

    void OnSlider2Change(float val)
    {
        Music_Value = val;
    }
}
