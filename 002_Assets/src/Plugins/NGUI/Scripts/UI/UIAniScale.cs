using UnityEngine;
using System;

/// <summary>
/// Base class for all tweened animations.
/// </summary>

public abstract class UIAniScale : IgnoreTimeScale
{
	public enum Method
	{
		Linear,
		EaseIn,
		EaseOut,
		EaseInOut,
	}

	public enum Style
	{
		Once,
		Loop,
		PingPong,
	}

	/// <summary>
	/// Tweening method used.
	/// </summary>

	public Method method = Method.Linear;

	/// <summary>
	/// Does the tweening happen from beginning to end, or end to beginning?
	/// </summary>

    public Style style = Style.Once;

	/// <summary>
	/// Acceleration/deceleration.
	/// </summary>

	public bool steeperCurves = false;

	/// <summary>
	/// Optional tween group, used for triggering.
	/// </summary>

	public int tweenGroup = 0;

	/// <summary>
	/// Which object to send the OnFinished notification to.
	/// </summary>

    public GameObject eventReceiver;
    private bool IsFindWindows = false;
    private UIWindows win = null;

	/// <summary>
	/// Function to call on the event receiver when finished.
	/// </summary>

    public string callWhenFinished;

	/// <summary>
	/// Duration of the tweening process, in seconds.
	/// </summary>

	public float duration = 0.3f;

	float mDuration = 0f;
	float mAmountPerDelta = 1f;
	float mFactor = 0f;

	/// <summary>
	/// Apply the tweening factor. 0-1 range.
	/// </summary>
    protected abstract void OnUpdate(float factor);

	/// <summary>
	/// Amount advanced per delta time.
	/// </summary>

	public float amountPerDelta
	{
		get
		{
			if (mDuration != duration)
			{
				mDuration = duration;
				mAmountPerDelta = Mathf.Abs((duration > 0f) ? 1f / duration : 1000f);
			}
			return mAmountPerDelta;
		}
	}

	/// <summary>
	/// Direction that the tweening process is currently playing in.
	/// </summary>

	public AnimationOrTween.Direction direction
	{
		get { return (mAmountPerDelta < 0f) ? AnimationOrTween.Direction.Reverse : AnimationOrTween.Direction.Forward; }
	}

    void Init()
    {
        if (!IsFindWindows)
        {
            win = GetComponent<UIWindows>();
            IsFindWindows = true;
        }
    }

	/// <summary>
	/// Starting the tweening process.
	/// </summary>

	void Start () { Update(); }

	/// <summary>
	/// Update the tweening factor and call the virtual update function.
	/// </summary>
    void Update()
    {
        float delta = UpdateRealTimeDelta();

        mFactor += amountPerDelta * delta;

        // Loop style simply resets the play factor after it exceeds 1.
        if (style == Style.Loop)
        {
            if (mFactor > 1f)
            {
                mFactor -= Mathf.Floor(mFactor);
            }
        }
        else if (style == Style.PingPong)
        {
            // Ping-pong style reverses the direction
            if (mFactor > 1f)
            {
                mFactor = 1f - (mFactor - Mathf.Floor(mFactor));
                mAmountPerDelta = -mAmountPerDelta;
            }
            else if (mFactor < 0f)
            {
                mFactor = -mFactor;
                mFactor -= Mathf.Floor(mFactor);
                mAmountPerDelta = -mAmountPerDelta;
            }
        }

        float val = Mathf.Clamp01(mFactor);

        if (method != Method.Linear)
        {
            if (method == Method.EaseIn)
            {
                val = 1f - Mathf.Sin(0.5f * Mathf.PI * (1f - val));
                if (steeperCurves) val *= val;
            }
            else if (method == Method.EaseOut)
            {
                val = Mathf.Sin(0.5f * Mathf.PI * val);
                if (steeperCurves)
                {
                    val = 1f - val;
                    val = 1f - val * val;
                }
            }
            else if (method == Method.EaseInOut)
            {
                const float pi2 = Mathf.PI * 2f;
                val = val - Mathf.Sin(val * pi2) / pi2;

                if (steeperCurves)
                {
                    val = val * 2f - 1f;
                    float sign = Mathf.Sign(val);
                    val = 1f - Mathf.Abs(val);
                    val = 1f - val * val;
                    val = sign * val * 0.5f + 0.5f;
                }
            }
        }
		// Call the virtual update
        OnUpdate( val);

        if (style == Style.Once)
        {
            if (mFactor > 1f || mFactor < 0f)
            {
                mFactor = Mathf.Clamp01(mFactor);
                GameObject go = eventReceiver;

                if (go == null) go = gameObject;

                Init();

                if (win != null)
                {
                    if (go.transform.localScale.x <= 0.001f)
                    {
                        win.gameObject.SetActiveRecursively(false);
                        win.panel.enabled = false;
                    }
                    else
                    {
                        win.panel.enabled = false;
                        win.panel.enabled = true;
                    } 
                }
                // Disable this script unless this is an infinite loop
                if ((mFactor == 1f && mAmountPerDelta > 0f) || (mFactor == 0f && mAmountPerDelta < 0f))
                {
                    enabled = false;  
            }
            }
        }
    }

	/// <summary>
	/// Play the tween.
	/// </summary>

	public void Play (bool forward)
	{
		mAmountPerDelta = Mathf.Abs(amountPerDelta);
		if (!forward) mAmountPerDelta = -mAmountPerDelta;
		enabled = true;
	}

	/// <summary>
	/// Manually activate the tweening process, reversing it if necessary.
	/// </summary>

    [Obsolete("Use Tweener.Play instead")]
    public void Animate(bool forward) { Play(forward); }

    /// <summary>
    /// Manually reset the tweener's state to the beginning.
    /// If the tween is playing forward, this means the tween's start.
    /// </summary>

    public void Reset() { 
        mFactor = (mAmountPerDelta < 0f ? 1f : 0f);}

    /// <summary>
    /// Manually start the tweening process, reversing its direction.
    /// </summary>

    public void Toggle() {
        if (mFactor > 0f)
        {
            mAmountPerDelta = -amountPerDelta;
        }
        else
        {
            mAmountPerDelta = Mathf.Abs(amountPerDelta);
        }
        enabled = true;
    }

	static public T Begin<T> (GameObject go, float duration) where T : UIAniScale
	{
		T comp = go.GetComponent<T>();
		if (comp == null) comp = go.AddComponent<T>();
		comp.duration = duration;
		comp.mFactor = 0f;
		comp.style = Style.Once;
		comp.enabled = true;
		return comp;
	}
}
