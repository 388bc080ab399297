/*
 * Shows the hall's busy indicator. Awake caches the panel, the first child label and the icoLoad
 * transform in static fields, then hides the panel. ShowProgress enables the panel and starts a
 * coroutine that spins the icon while IsShow stays true. HiddenProgress clears IsShow and disables
 * the panel, which ends that loop.
 */
using UnityEngine;
using System.Collections;
/*************************[大厅进度条]*************************/
public class UIFrmProgress : MonoBehaviour
{
    private static UILabel LabelDesc;
    private static Transform SpriteTransform;

    private static bool IsShow;
    static UIFrmProgress self;
    void Awake()
    {
        self = this;
        Panel = this.GetComponent<UIPanel>();
        LabelDesc = this.GetComponentInChildren<UILabel>();

        SpriteTransform = transform.FindChild("icoLoad");

        Panel.enabled = false;
    }

    static UIPanel Panel = null;
    public static void ShowProgress(string desc)
    {
        if (IsShow)
        {
            return;
        }

        Panel.enabled = true;
        IsShow = true;

        self.StartCoroutine(RotationSprite());
    }
    public static void HiddenProgress()
    {
        IsShow = false;
        Panel.enabled = false;
    }
    static IEnumerator RotationSprite()
    {
        while (IsShow)
        {
            // Each pass turns the icon 5 degrees about z, and yielding a plain number waits one
            // frame, so a full turn takes 72 frames.
            SpriteTransform.localRotation = SpriteTransform.localRotation * Quaternion.Euler(0f, 0f, 5);
            yield return 5;
        }
    }
}
