/*
 * Shows a message bubble and hides it after time seconds. Each call raises showid, so only the
 * latest call's timer hides it, and an older one can't cut a newer message short.
 */
using UnityEngine;
using System.Collections;

//玩家头上的聊天框, 显示time秒
public class UIGameTip : MonoBehaviour
{
    int showid;     //新的提示顶掉旧的计时

    public void ShowTip(string msg, float time)
    {
        gameObject.SetActiveRecursively(true);
        transform.FindChild("Label").GetComponent<UILabel>().text = msg;
        StartCoroutine(Hide(time, ++showid));
    }

    IEnumerator Hide(float time, int id)
    {
        yield return new WaitForSeconds(time);
        if (id == showid)
        {
            gameObject.SetActiveRecursively(false);
        }
    }
}
