/*
 * Tracks sound settings and the name of the last sound allowed to play; nothing is output.
 * MessageLogic.event_SetSound updates the settings: type 1 for effects, type 2 for music. Play
 * checks musicOn for backSound and soundOn for every other type. Volume fades run as coroutines,
 * and each SoundType has its own id.
 */
using UnityEngine;
using System.Collections;

//播放声音, 由游戏设置的开关决定是否播放 (没有声卡, 只记下声音名)
public class SoundHelper : MonoBehaviour
{
    public bool soundOn = true;     //音效 设置类型1
    public bool musicOn = true;     //音乐 设置类型2
    public float soundValue = 1.0f;
    public float musicValue = 1.0f;
    public float[] volume = { 1, 1, 1, 1, 1, 1, 1 };    //每种声音的音量, 按SoundType
    public string lastSound;        //最后播放的声音
    int[] smoothid = new int[7];

    static SoundHelper self = null;
    public static SoundHelper Self
    {
        get
        {
            if (self == null)
            {
                self = new GameObject("SoundHelper").AddComponent<SoundHelper>();
            }
            return self;
        }
    }

    void Awake()
    {
        if (self == null)
        {
            self = this;
        }
        MessageLogic.event_SetSound += MessageLogic_event_SetSound;
    }

    void MessageLogic_event_SetSound(int type, bool On_Off, float value)
    {
        if (type == 1)
        {
            soundOn = On_Off;
            soundValue = value;
        }
        else if (type == 2)
        {
            musicOn = On_Off;
            musicValue = value;
        }
    }

    public void PlaySound(string name, SoundType type)
    {
        Play(name, type);
    }

    public void PlayChatSound(string name, SoundType type)
    {
        Play(name, type);
    }

    void Play(string name, SoundType type)
    {
        if (type == SoundType.backSound ? musicOn : soundOn)
        {
            lastSound = name;
        }
    }

    //n帧内把音量变到value
    public void SetSmoothSound(SoundType type, float value, int n)
    {
        // Raising this type's id makes any earlier fade of the same type stop at its next step, so
        // only the newest fade keeps writing.
        StartCoroutine(Smooth((int)type, value, n, ++smoothid[(int)type]));
    }

    IEnumerator Smooth(int type, float value, int n, int id)
    {
        float from = volume[type];
        // Example: fading from 1 to 0 with n = 4 sets 0.75, 0.5, 0.25 and 0 on successive frames.
        // With n of 0 or less, the loop never runs.
        for (int i = 1; i <= n && id == smoothid[type]; i++)
        {
            volume[type] = Mathf.Lerp(from, value, (float)i / n);
            yield return 1;
        }
    }
}
