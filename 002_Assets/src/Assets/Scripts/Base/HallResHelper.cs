/*
 * Loads text assets from Resources and downloads an asset bundle whose main GameObject carries a
 * UIAtlas, keeping that atlas in a static field. DownLoadRes runs the download as a coroutine on
 * the MonoBehaviour it is given. GetUinfo_Logo returns null until a download has stored an atlas,
 * then looks up the sprite named by the platform number.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 大厅资源：Resources 文本、平台标志图集下载
/// </summary>
public class HallResHelper
{
    private static UIAtlas LogoAtlas;

    public static TextAsset LoadTexgAsset(string path)
    {
        return Resources.Load(path) as TextAsset;
    }

    public static void DownLoadRes(string path, MonoBehaviour mono, DownLoadCallBack callback)
    {
        mono.StartCoroutine(IEDownLoadRes(path, callback));
    }

    static IEnumerator IEDownLoadRes(string path, DownLoadCallBack callback)
    {
        string[] host = GameConfig.URLSP_Head;
        // Random.Range(0, 100) yields 0..99, and % Length maps it onto the host list; with one
        // host this is always index 0.
        WWW www = new WWW(host[Random.Range(0, 100) % host.Length] + path);
        yield return www;
        if (www.error == null && www.assetBundle != null)
        {
            GameObject go = www.assetBundle.mainAsset as GameObject;
            if (go != null)
            {
                LogoAtlas = go.GetComponent<UIAtlas>();
            }
        }
        if (callback != null)
        {
            callback(www);
        }
    }

    //玩家平台标志，图集未下载时返回null
    public static UIAtlas.Sprite GetUinfo_Logo(int platformType, ref UIAtlas atlas)
    {
        // Until a download has succeeded, atlas is left untouched and the result is null.
        if (LogoAtlas == null)
        {
            return null;
        }
        atlas = LogoAtlas;
        return LogoAtlas.GetSprite(platformType.ToString());
    }
}
