/*
 * Spawns a text label styled after a template label and animates it from one transform to another
 * over one second, then destroys it. Awake copies the inspector references into statics so that
 * the static CreateLable can be called from anywhere. It works only after some instance has woken,
 * and the last instance to wake supplies the parent, template and endpoints.
 */
using UnityEngine;
using System.Collections;

public class UIShowLable : MonoBehaviour
{
	public Transform m_from;
	public Transform m_to;
    public UILabel lbStyle;

    private static GameObject parent;
    private static UILabel LabelStyle;
    private static Transform from;
    private static Transform to;
    private static UIShowLable self;

    void Awake()
    {
        parent = this.gameObject;
        self = this;
        from = m_from;
        to = m_to;
        LabelStyle = lbStyle;
    }

    public static UIWidget CreateLable(string desc, Color bcolor, Color ecolor)
     {
         GameObject go = NGUITools.AddChild(parent);
         UILabel lable = NGUITools.AddWidget<UILabel>(go);
         lable.pivot = LabelStyle.pivot;
         lable.font = LabelStyle.font;
         lable.text = desc;
         lable.effectStyle = LabelStyle.effectStyle;
         lable.effectColor = LabelStyle.effectColor;
         lable.EffectPix = LabelStyle.EffectPix;

         lable.bColor = bcolor;
         lable.eColor = ecolor;

         // Scale is applied again after MakePixelPerfect so that the template's scale is the one
         // that remains.
         lable.transform.localScale = LabelStyle.transform.localScale;
         lable.MakePixelPerfect();
         lable.cachedTransform.localScale = LabelStyle.transform.localScale;

         self.StartCoroutine(LableShow(go.transform, 1, from, to, lable));

         return lable;
     }
     static IEnumerator LableShow(Transform mTrans, float t, Transform from, Transform to, UILabel lable)
     {
         float btime = Time.time;
         float factor = 0;
         // factor is not clamped, so the last frame can overshoot slightly: with t of 1 and 1.02 s
         // elapsed, factor is 1.02 and the label lands just past the target before being
         // destroyed. The endpoint transforms are read every frame, so moving them bends the path.
         while (factor < 1)
         {
            factor = (Time.time - btime) / t;

            mTrans.position = from.position * (1-factor) + to.position * factor;
            mTrans.localScale = from.localScale * (1 - factor) + to.localScale * factor;
            mTrans.rotation = Quaternion.Slerp(from.rotation,to.rotation,factor);

            yield return 1;
         }
         NGUITools.Destroy(mTrans.gameObject);
     }
}
