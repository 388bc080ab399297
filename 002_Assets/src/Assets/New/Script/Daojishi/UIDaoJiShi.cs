/*
 * Shows a countdown label that ticks once per second, flashing the background and playing a sound
 * in each of the last seven seconds. When time runs out, it runs the action chosen by the opt
 * code. flaAni acts as the shown flag: ShowOper starts a countdown only while it is false. Hide
 * clears it, which also ends a running countdown before its action fires.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIDaoJiShi : MonoBehaviour {                                

	public  UILabel zi;
    public Animation zi_ani;
    public UISlicedSprite back;
    private byte opt;
    private bool flaAni = true;  //是否正在播放动画！
    private float ExpAniTime=1;  //动画时长
    private static UIDaoJiShi uidjs=null;
    public static UIDaoJiShi solf { get { return UIDaoJiShi.uidjs; } }
	// Use this for initialization
	void Start () {

        if (uidjs == null)
        {
            uidjs = this;
        }
		Hide();
	}

	public void Hide()
	{
		if(flaAni)
		{
            this.gameObject.SetActiveRecursively(false);
			flaAni = false;
		    opt=0;
		}
	}
	/// <summary>
	/// tm is the length in seconds. opt 1 calls NoopChuPai, opt 2 sends MessageLogic messages for a
	/// seated player and shows the game menu, and any other value just hides.
	/// </summary>
	public void ShowOper(byte djopt,float tm)
	{
		if(!flaAni)
		{
            this.gameObject.SetActiveRecursively(true);
			this.flaAni = true;
		    this.opt=djopt;
		    ExpAniTime=tm;
		    StartCoroutine(playAni(tm));
		}

	}
	IEnumerator playAni(float time)
	{		
        zi.transform.localScale = new Vector3(30f, 30f, 0);
		float begTime = Time.time;
		float delteTime = 0;
		float smoothval = 0;
		int lastTime=0; 	
		while(delteTime < time && flaAni)
		{
			delteTime = Time.time - begTime;
			smoothval = 1-(delteTime/ExpAniTime);
            // Example: with tm 10 and 1.2 s elapsed, (int)9.8 gives 9. The label reads 10 during
            // the first second and 1 in the last.
            int leftTime=(int)(ExpAniTime-delteTime+1);
            if(!this.transform.active)
                break;
            if (leftTime<=time&&leftTime!=lastTime)
            {
                if (leftTime <8)
                {
                    StartCoroutine(BackAnim());
                    zi_ani.Play();
                    SoundHelper.Self.PlaySound("jishi", SoundType.uiSound);
                }
                zi.text=leftTime.ToString();
                lastTime=leftTime;
            }				
			// An int yield resumes the coroutine on the next frame.
			yield return 3;
		}
		// Skipped if Hide ran during the countdown.
		if(flaAni)
		{	
		    switch(opt)
		    {
			case 1:
                NoopChuPai.solf.UIdaojishi();
				break;
			case 2:
				if(Desk.Players[0].State != PlayerState.DESK_WATCH)
				{
                    if (Desk.DeskType == 0)
						MessageLogic.SendMsg_3_1(2, 0, 0);
                    else if (Desk.DeskType == 1 && Desk.Owner != Desk.Players[0].Uid)
                    {
                        MessageLogic.SendMsg_3_1(2, 0, 0);
                        MessageLogic.SendMsg_2_11(2, Room.currRoomInfo.roomIndex, 0, 0, 0, 0);
                    }
				}
				UIMainOper.Self.ShowGameOper(1);
				break;
		    }
			Hide();	
		}
	}

    /// <summary>
    /// Fades the background tint from white to red over 0.5 s and back over another 0.5 s, with
    /// alpha fixed at 125. At 0.25 s, col is (byte)127.5 = 127.
    /// </summary>
    IEnumerator BackAnim()
    {
        float time = 0.5f;
        float val = 0;
        float smoothval = 0;
        float bTime = Time.time;
        byte col = 0;

        while (val < time)
        {
            val = Time.time - bTime;
            smoothval = val / time;
            col = (byte)Mathf.Lerp(255, 0, smoothval);
            back.color = new Color32(255, col, col, 125);
            yield return 2;
        }

        val = 0;
        smoothval = 0;
        bTime = Time.time;

        while (val < time)
        {
            val = Time.time - bTime;
            smoothval = val / time;
            col = (byte)Mathf.Lerp(0, 255, smoothval);
            back.color = new Color32(255, col, col, 125);
            yield return 2;
        }
    }

}
