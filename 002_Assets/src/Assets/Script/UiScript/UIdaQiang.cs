/*
 * Animates shooting rounds between seats indexed up to PaiAres.cnPlayerNum. Start builds per-seat
 * lists of three hole sprites and three smoke particle systems. Setplaydq stores a list of Daqiang
 * records, and DQani starts allani, which plays them one by one. For each record it aims the
 * shooter's fanpao at each target, plays smoke, sound and animation, reveals holes, shows score
 * labels, then hides everything. After the last record it calls UIbipai.solf.Hide_jifen,
 * Bipai.solf.Init and UiSuanfen.solf.PlaySuanf in that order.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIdaQiang : MonoBehaviour
{
    public Transform quanleda;        //全垒打
    public Transform[] defen;         //分数
    public List<Daqiang> playdq;     //打枪的玩家
    public Transform[] fanpao = new Transform[PaiAres.cnPlayerNum];       //炮号
    public Transform[] miaozj = new Transform[PaiAres.cnPlayerNum];       //描粗的字体
    public Transform[] dank = new Transform[PaiAres.cnPlayerNum];         //打枪显示的弹孔

    /// <summary>
    /// Start fills each seat with children dank_0 to dank_2 and ex_0 to ex_2 of dank[i]; allani
    /// indexes slot k up to 2, so all three must exist.
    /// </summary>
    List<Transform>[] play_dank = new List<Transform>[PaiAres.cnPlayerNum];     //各个玩家弹孔
    List<ParticleSystem>[] baoz = new List<ParticleSystem>[PaiAres.cnPlayerNum];//爆炸小烟雾

    /// <summary>
    /// Loser labels use Lfcol as bColor and Lbcol as eColor, and winners use Wfcol and Wbcol, both
    /// set in Showplaydefen.
    /// </summary>
    Color32 Lfcol = new Color32(0, 169, 255, 255);      //失败背景颜色
    Color32 Lbcol = new Color32(0, 95, 255, 255);

    Color32 Wfcol = new Color32(230, 227, 0, 255);      //胜利背景颜色
    Color32 Wbcol = new Color32(255, 27, 0, 255);

    /// <summary>
    /// Set by the first instance whose Start runs; later instances do not replace it.
    /// </summary>
    static UIdaQiang self = null;
    public static UIdaQiang Self
    {
        get
        {
            return self;
        }
    }

    /// <summary>
    /// Hide is called only after the lists are built, because it iterates play_dank and baoz and
    /// would hit null entries earlier.
    /// </summary>
    void Start()
    {
        if (self == null)
        {
            self = this;
        }
        string dankanme = "dank_";
        string expname = "ex_";
        for (int i = 0; i < PaiAres.cnPlayerNum; i++)
        {
            play_dank[i] = new List<Transform>();
            baoz[i] = new List<ParticleSystem>();
            for (int j = 0; j < 3; j++)
            {
                play_dank[i].Add(dank[i].FindChild(dankanme + j.ToString()));
                baoz[i].Add(dank[i].FindChild(expname + j.ToString()).GetComponent<ParticleSystem>());
            }
        }

        Hide();
    }

    /// <summary>
    /// With fewer than three targets, each target gets its own aimed shot using slot 0, taking 0.7
    /// s (0.2 s smoke lead plus 0.5 s). With three or more, three volleys hit every target at slots
    /// 0, 1 and 2 without re-aiming, so the cannon keeps the zero rotation from Hide. quanleda then
    /// appears with its sound. A record with bdnum 2 gives two shots; one with bdnum 3 gives three
    /// volleys.
    /// </summary>
    IEnumerator allani()
    {
        int lunum = playdq.Count;       //打枪的轮数
        for (int i = 0; i < lunum; i++)
        {
            int bdnum = playdq[i].bdqplayindex.Count;
            byte dpplay = playdq[i].dqplayindex;

            fanpao[dpplay].gameObject.SetActiveRecursively(true);
            if (bdnum < 3)
            {
                for (int j = 0; j < bdnum; j++)
                {
                    byte bdpplay = playdq[i].bdqplayindex[j];
                    fanpao[dpplay].localRotation = Quaternion.Euler(Turnjiaodu(dpplay, bdpplay));
                    //播放爆炸烟雾ui特效
                    baoz[bdpplay][0].Play();
                    yield return new WaitForSeconds(0.2f);
                    SoundHelper.Self.PlaySound("daqiang", SoundType.effectSound);
                    //播放爆炸动画
                    fanpao[dpplay].animation.Play("daqiang");
                    play_dank[bdpplay][0].gameObject.SetActiveRecursively(true);

                    yield return new WaitForSeconds(0.5f);
                }
            }
            else
            {
                for (int k = 0; k < 3; k++)
                {
                    for (int j = 0; j < bdnum; j++)
                    {
                        byte bdpplay = playdq[i].bdqplayindex[j];

                        //播放爆炸烟雾ui特效
                        baoz[bdpplay][k].Play();
                    }
                    yield return new WaitForSeconds(0.2f);
                    fanpao[dpplay].animation.Play("daqiang");
                    SoundHelper.Self.PlaySound("daqiang", SoundType.effectSound);
                    for (int j = 0; j < bdnum; j++)
                    {
                        byte bdpplay = playdq[i].bdqplayindex[j];
                        play_dank[bdpplay][k].gameObject.SetActiveRecursively(true);
                    }
                    // Stops every smoke system after each volley so slot k does not keep emitting
                    // into the next volley.
                    Hide_baoz();
                    yield return new WaitForSeconds(0.5f);
                }
                yield return new WaitForSeconds(0.8f);
                quanleda.gameObject.SetActiveRecursively(true);
                yield return new WaitForSeconds(0.2f);
                SoundHelper.Self.PlaySound("gaizhang", SoundType.effectSound);
            }
            yield return new WaitForSeconds(1.0f);

            //显示分数
            int alldenfen = 0;
            // ewzfdians must run parallel to bdqplayindex: each target shows its own loss, and the
            // shooter shows the sum as a gain. Targets losing 3 and 5 give the shooter +8.
            for (int j = 0; j < bdnum; j++)
            {
                alldenfen += playdq[i].ewzfdians[j];
                Showplaydefen(playdq[i].bdqplayindex[j], 0, playdq[i].ewzfdians[j]);
            }
            Showplaydefen(playdq[i].dqplayindex, 1, alldenfen);

            yield return new WaitForSeconds(1.5f);
            // Hiding after each record resets cannons, holes, labels and rotation, so the next
            // record starts from a blank screen.
            Hide();
        }
        yield return new WaitForSeconds(1.0f);
        UIbipai.solf.Hide_jifen();
        Bipai.solf.Init();

        UiSuanfen.solf.PlaySuanf();

    }

    void Hide_baoz()
    {
        foreach (var panl in baoz)
        {
            foreach (var tmp in panl)
            {
                tmp.Stop();
            }
        }
    }

    /// <summary>
    /// playdq must already be set, through Setplaydq or the inspector, before this runs.
    /// </summary>
    public void DQani()
    {
        StartCoroutine(allani());
    }

    public void Setplaydq(List<Daqiang> dq)
    {
        playdq = dq;
    }

    /// <summary>
    /// Each fanpao needs a child named smoke with a ParticleSystem; its renderer is turned off
    /// along with the cannon.
    /// </summary>
    void Hide()
    {
        foreach (var tmp in fanpao)
        {
            ParticleSystem fan = tmp.FindChild("smoke").GetComponent<ParticleSystem>();
            fan.renderer.enabled = false;
            tmp.gameObject.SetActiveRecursively(false);
        }
        quanleda.gameObject.SetActiveRecursively(false);

        foreach (var tmp in miaozj)
        {
            tmp.gameObject.SetActiveRecursively(false);
        }

        foreach (var tmp in play_dank)
        {
            foreach (var panl in tmp)
            {
                panl.gameObject.SetActiveRecursively(false);
            }
        }

        foreach (var tmp in defen)
        {
            tmp.gameObject.SetActiveRecursively(false);
        }
        Initjiaodu();
        Hide_baoz();
    }

    void Initjiaodu()
    {
        for (int i = 0; i < PaiAres.cnPlayerNum; i++)
        {
            fanpao[i].localRotation = Quaternion.Euler(0, 0, 0);

        }
    }


    /// <summary>
    /// Animates only when time is positive and the object is active, since a coroutine cannot run
    /// otherwise; in every other case it snaps straight to the target position and scale.
    /// </summary>
    void ZhunXMove(GameObject zxtmp, Transform fromtran, Transform totran, float time)
    {
        if (time > 0 && gameObject.active)
        {
            StartCoroutine(ZhunXAni(zxtmp, fromtran, totran, time));
        }
        else
        {
            zxtmp.transform.localPosition = totran.localPosition;
            zxtmp.transform.localScale = totran.localScale;
        }
    }

    /// <summary>
    /// Start and end values are captured once, so moving fromtran or totran during the run does not
    /// change the path. Vector3.Lerp clamps t, so the last frame lands exactly on the target. The
    /// closing one-second wait only delays the coroutine's end.
    /// </summary>
    IEnumerator ZhunXAni(GameObject zxtmp, Transform fromtran, Transform totran, float time)
    {
        float val = 0.0f;
        float smoothval = 0.0f;
        float bTime = Time.time;
        Vector3 fpos = fromtran.localPosition;
        Vector3 tpos = totran.localPosition;
        Vector3 fscale = fromtran.localScale;
        Vector3 tscale = totran.localScale;
        while (val < time)
        {
            val = Time.time - bTime;
            smoothval = val / time;
            zxtmp.transform.localPosition = Vector3.Lerp(fpos, tpos, smoothval);
            zxtmp.transform.localScale = Vector3.Lerp(fscale, tscale, smoothval);
            yield return 3; //在下一帧执行代码
        }
        yield return new WaitForSeconds(1.0f);
    }

    /// <summary>
    /// A win of 0 gives loss colours and a minus sign; any other value gives win colours and a plus
    /// sign before dianshu.
    /// </summary>
    void Showplaydefen(byte playindex, byte win, int dianshu)
    {
        defen[playindex].gameObject.SetActiveRecursively(true);
        UILabel dstext = defen[playindex].FindChild("Label").GetComponent<UILabel>();
        if (win == 0)
        {
            dstext.bColor = Lfcol;
            dstext.eColor = Lbcol;
            dstext.text = "-" + dianshu.ToString();
        }
        else
        {
            dstext.bColor = Wfcol;
            dstext.eColor = Wbcol;
            dstext.text = "+" + dianshu.ToString();
        }
    }

    /// <summary>
    /// Turns the Returnret code into a z rotation: 0 means none, 1 a positive angle and 2 a
    /// negative one. Seats 0 and 2 use 30 degrees and other seats 15. Shooter 0 at target 1 gets
    /// code 2, so -30.
    /// </summary>
    public Vector3 Turnjiaodu(byte dqplayindex,byte bdplayindex)
    {
        Vector3 vec;
        byte tmp=Returnret(dqplayindex, bdplayindex);
        if (dqplayindex==0 || dqplayindex==2)
        {
            if (tmp == 0)
            {
                vec = new Vector3(0f, 0f, 0f);
            }
            else if(tmp==1)
            {
                vec = new Vector3(0f, 0f, 30f);
            }
            else
            {
                vec = new Vector3(0f, 0f, -30f);
            }
        }
        else
        {
            if (tmp == 0)
            {
                vec = new Vector3(0f, 0f, 0f);
            }
            else if (tmp == 1)
            {
                vec = new Vector3(0f, 0f, 15f);
            }
            else
            {
                vec = new Vector3(0f, 0f, -15f);
            }
        }
        return vec;
    }

    /// <summary>
    /// Codes the target's seat relative to the shooter's: one seat after the shooter (wrapping 3 to
    /// 0) gives 2, two seats after gives 0, and anything else, the same seat included, gives 1. Any
    /// shooter index other than 0, 1 or 2 falls into the last branch.
    /// </summary>
    public byte Returnret(byte dqplayindex,byte bdplayindex)
    {
        byte ret = 0;
        if (dqplayindex == 0)
        {
            if (bdplayindex == 1)
            {
                ret=2;
            }
            else if(bdplayindex==2)
            {
                ret = 0;
            }
            else
            {
                ret = 1;
            }
        }
        else if (dqplayindex == 1)
        {
            if (bdplayindex == 2)
            {
                ret = 2;
            }
            else if (bdplayindex == 3)
            {
                ret = 0;
            }
            else
            {
                ret = 1;
            }
        }
        else if (dqplayindex == 2)
        {
            if (bdplayindex == 3)
            {
                ret = 2;
            }
            else if (bdplayindex == 0)
            {
                ret = 0;
            }
            else
            {
                ret = 1;
            }
        }
        else
        {
            if (bdplayindex == 0)
            {
                ret = 2;
            }
            else if (bdplayindex == 1)
            {
                ret = 0;
            }
            else
            {
                ret = 1;
            }
        }
        return ret;
    }
}
