using UnityEngine;

/// <summary>
/// Tween the object's position, scale and rotation.
/// </summary>

[AddComponentMenu("NGUI/Tween/UIAniTransform")]
public class UIAniTransform : UIAniScale
{
    public Transform from;
    public Transform to;

    Transform mTrans;

	/// <summary>
	/// Tween the value.
	/// </summary>

    protected override void OnUpdate( float factor)
	{
        // Nothing moves until both from and to are set.
        if (from != null && to != null)
        {
            if (mTrans == null) mTrans = transform;

            // Linear blend in world space: factor 0 gives from, 1 gives to.
            mTrans.position = from.position * (1f - factor) + to.position * factor;
            mTrans.localScale = from.localScale * (1f - factor) + to.localScale * factor;
            // Slerp keeps the rotation a unit quaternion along the way.
            mTrans.rotation = Quaternion.Slerp(from.rotation, to.rotation, factor);
        }   
	}

	/// <summary>
	/// Start the tweening operation.
	/// </summary>

    static public UIAniTransform Begin(GameObject go, float duration, Transform from, Transform to)
	{
        UIAniTransform comp = Begin<UIAniTransform>(go, duration);
        comp.from = from;
        comp.to = to;

		return comp;
	}
}
