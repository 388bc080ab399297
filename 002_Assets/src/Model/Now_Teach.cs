/*
 * Runs a five-page tutorial shown when a successful login reports a player with no wins or losses.
 * While it is up, the hall UI camera and its script are disabled and GameRun.Self.TeachState is
 * true; the login button restores both. Next and last buttons slide the panel one page, while a
 * coroutine shrinks the old page and grows the new one, and inanim blocks clicks until the slide
 * ends.
 */
using UnityEngine;
using System.Collections;

public class Now_Teach : MonoBehaviour {
    public Transform[] tran;
    public Transform[] page;
    public Transform panel;

    /// <summary>
    /// Holds the first instance to start; later instances leave it unchanged.
    /// </summary>
    private static Now_Teach teach = null;
    public static Now_Teach Self
    {
        get
        {
            return teach;
        }
    }
	void Start () {
        if (teach == null)
        { teach = this; }
        MessageLogic.event_LoginGame +=new Event_LoginGame(MessageLogic_event_LoginGame);
        UIEventListener.Get(transform.FindChild("btnNext").gameObject).onClick = o => nextpage_click();
        UIEventListener.Get(transform.FindChild("btnLast").gameObject).onClick = o => lastpage_click();
        UIEventListener.Get(transform.FindChild("btnLogin").gameObject).onClick = o => GameLongin_click();
        // Starts hidden; only the login event calls Show.
        Hide();
	    
	}

    void MessageLogic_event_LoginGame(int ret, Player p)
    {
        if (ret == 1 && p.GameLoseNum + p.GameWinNum == 0)
        {
            UIHall.static_hallUICamera.enabled = false;
            UIHall.static_hallUICamera.gameObject.GetComponent<MonoBehaviour>().enabled = false;
            GameRun.Self.TeachState = true;
            Show();
        }
    }
    void Hide()
    {
        foreach (Transform tf in tran)
        {
            tf.gameObject.SetActive(false);
        }
    }
    public void Show()
    {
        foreach (Transform tf in tran)
        {
            tf.gameObject.SetActive(true);
        }
    }


    bool inanim;
    /// <summary>
    /// Current page, 0 to 4; lastindex is the enlarged page, updated when a slide finishes.
    /// </summary>
    int index;
    int lastindex;
    void nextpage_click()
    {
        if (!inanim && index < 4)
        {
            inanim = true;
            index++;
            // Page n sits at x = -550 * n, e.g. index 3 moves the panel to (-1650, 15, 0).
            Vector3 pos = new Vector3(-1 * index * 550,15,0);
            MoveTo(pos, 0.3f);
        }
    }

    void lastpage_click()
    {


        if (!inanim && index > 0)
        {
            inanim = true;
            index--;
            Vector3 pos = new Vector3(-1 * index * 550,15,0);
            MoveTo(pos, 0.3f);
        }
    }

    void GameLongin_click()
    {
        Hide();
        GameRun.Self.TeachState = false;
        UIHall.static_hallUICamera.enabled = true;
        UIHall.static_hallUICamera.gameObject.GetComponent<MonoBehaviour>().enabled = true;
    }
    public void MoveTo(Vector3 pos , float time)
    {
        // With zero time or an inactive object the panel jumps straight to pos.
        if (time > 0 && gameObject.active)
        {
            StartCoroutine(moveScale(pos, time));
        }
        else
        {

            panel.localPosition = pos;
        }
    }
    IEnumerator moveScale( Vector3 endPos, float time)
    {

        float val = 0;
        float smoothval = 0;
        float bTime = Time.time;
        Vector3 begPos = panel.localPosition;

       Vector3 minsacle = new Vector3(10, 10,10);
        Vector3 maxsacle = new Vector3(17, 17, 17);
        while (val < time)
        {
            val = Time.time - bTime;
            // Vector3.Lerp clamps this to 1, so the final pass lands exactly on endPos and scales
            // 10 and 17.
            smoothval = val / time;
           
            page[lastindex].localScale = Vector3.Lerp(maxsacle, minsacle, smoothval);
           
            page[index].localScale = Vector3.Lerp(minsacle, maxsacle, smoothval);
            panel.localPosition = Vector3.Lerp(begPos, endPos, smoothval);
            // A plain value yields one frame.
            yield return 2;
        }
        
        inanim = false;
        lastindex = index;
    }
	
}
