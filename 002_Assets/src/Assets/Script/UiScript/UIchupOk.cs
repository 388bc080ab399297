/*
 * Keeps the first instance as a shared singleton and hides every entry in Allok at Start.
 * Showplayok then turns on one entry by index, and it stays on until Hide runs again.
 */
using UnityEngine;

public class UIchupOk : MonoBehaviour
{
    public Transform[] Allok;
    static UIchupOk uichupok = null;

    public static UIchupOk solf
    {
        get
        {
            return uichupok;
        }
    }

    void Start()
    {
        if (uichupok == null)
        {
            uichupok = this;
        }
        Hide();
    }

    public void Hide()
    {
        foreach (var tmp in Allok)
        {
            tmp.active = false;
        }
    }

    public void Showplayok(byte playindex)
    {
        Allok[playindex].active = true;
    }
}
