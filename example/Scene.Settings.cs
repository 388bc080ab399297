// The settings window (sound and music buttons with their labels and marks, volume sliders, desk and tablecloth colours
// as two radio groups) and the bar button that opens it; the sound player, which hears the settings from the start;
// the desk's material the colour paints; the hall camera's UICamera; the first-game tutorial; the floating texts.
using UnityEngine;

public static partial class Scene
{
    static void Settings(UIFrmGameSet w)
    {
        new GameObject("SoundHelper").AddComponent<SoundHelper>();
        Transform t = w.transform;
        w.LabelSound = t.FindChild("btnSound1").FindChild("Label").GetComponent<UILabel>();
        w.LabelSound.text = ConstString.Constring.strSoundOFF;
        w.img_SoundON = t.FindChild("btnSound1").FindChild("off").GetComponent<UISprite>();
        w.img_SoundValue = t.FindChild("Slider_Sound1").FindChild("value").GetComponent<UIFilledSprite>();
        w.LabelMusic = t.FindChild("btnSound2").FindChild("Label").GetComponent<UILabel>();
        w.LabelMusic.text = ConstString.Constring.strMusicOFF;
        w.img_MusicON = t.FindChild("btnSound2").FindChild("off").GetComponent<UISprite>();
        w.img_MusicValue = t.FindChild("Slider_Sound2").FindChild("value").GetComponent<UIFilledSprite>();
        w.img_SoundON.enabled = w.img_MusicON.enabled = false;
        for (int i = 1; i <= 8; i++)
        {
            Transform group = t.FindChild(i < 5 ? "DeskColor" : "ClothColor");
            UICheckbox cb = group.FindChild("checkColor" + i).GetComponent<UICheckbox>();
            cb.radioButtonRoot = group;
            cb.isChecked = i == 1 || i == 5;
        }
        GameObject btnSet = Engine.Find("ButtomRight/PanelBtns").transform.FindChild("btnSet").gameObject;
        UIEventListener.Get(btnSet).onClick = o => w.SetVisible();
    }

    static void Teach()
    {
        Engine.Find("GameRun").GetComponent<GameRun>().deskMian = new Material();
        Hall.transform.FindChild("Camera").gameObject.AddComponent<UICamera>();
        Now_Teach n = new GameObject("Teach").AddComponent<Now_Teach>();
        Transform pages = n.transform.FindChild("Pages");
        pages.gameObject.AddComponent<UIPanel>();
        n.panel = pages.FindChild("Panel");
        n.page = Kids(n.panel, "page", 5);
        n.tran = Kids(n.transform, "Pages", "btnLast", "btnNext", "btnLogin");

        GameObject f = new GameObject("ShowLable");
        f.SetActive(false);     // 先填好检视面板的字段再 Awake
        UIShowLable s = f.AddComponent<UIShowLable>();
        s.m_from = f.transform.FindChild("from");
        s.m_to = f.transform.FindChild("to");
        s.m_to.localPosition = new Vector3(0, 100, 0);
        s.lbStyle = f.transform.FindChild("style").GetComponent<UILabel>();
        s.lbStyle.enabled = false;
        f.SetActive(true);
    }
}
