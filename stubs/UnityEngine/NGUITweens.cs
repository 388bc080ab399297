// Stand-in for the NGUI plugin (tweens: they only keep time, finish after their duration and send callWhenFinished)
using UnityEngine;

public abstract class UITweener : IgnoreTimeScale
{
	public float duration = 1f;
	public GameObject eventReceiver;
	public string callWhenFinished;
	float mFactor, mAmount = 1f;

	// idle until played or enabled
	protected UITweener() { enabled = false; }

	void Start() { Update(); }

	void Update()
	{
		mFactor += (duration > 0f ? 1f / duration : 1000f) * mAmount * UpdateRealTimeDelta();
		if (mAmount > 0f ? mFactor < 1f : mFactor > 0f) return;
		mFactor = Mathf.Clamp01(mFactor);
		enabled = false;
		if (!string.IsNullOrEmpty(callWhenFinished))
			(eventReceiver != null ? eventReceiver : gameObject).SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
	}

	public void Play(bool forward)
	{
		mAmount = forward ? 1f : -1f;
		enabled = true;
	}

	public void Reset() { mFactor = mAmount < 0f ? 1f : 0f; }
}

/// <summary>
/// TweenTransform, TweenScale and TweenColor here have empty bodies, so they never move, scale or
/// tint anything, unlike NGUI's; only the timing and the callWhenFinished message are kept.
/// </summary>
public class TweenTransform : UITweener { }

public class TweenScale : UITweener { }

public class TweenColor : UITweener { }
