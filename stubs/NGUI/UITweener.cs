// Stand-in for NGUI's UITweener: plays a tween once, linearly, from 0 to 1 over duration (real time unless ignoreTimeScale is off).
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public float duration = 1f;
	public bool ignoreTimeScale = true;

	float mDuration;
	float mAmountPerDelta = 1000f;
	float mFactor;

	float amountPerDelta
	{
		get
		{
			if (mDuration != duration)
			{
				mDuration = duration;
				mAmountPerDelta = Mathf.Abs(duration > 0f ? 1f / duration : 1000f) * Mathf.Sign(mAmountPerDelta);
			}
			return mAmountPerDelta;
		}
	}

	void Start() { Update(); }

	void Update()
	{
		float delta = ignoreTimeScale ? RealTime.deltaTime : Time.deltaTime;
		mFactor += duration == 0f ? 1f : amountPerDelta * delta;
		if (duration == 0f || mFactor > 1f || mFactor < 0f)
		{
			mFactor = Mathf.Clamp01(mFactor);
			OnUpdate(mFactor);
			enabled = false;
		}
		else OnUpdate(mFactor);
	}

	public void PlayForward()
	{
		mAmountPerDelta = Mathf.Abs(amountPerDelta);
		enabled = true;
		Update();
	}

	public void ResetToBeginning()
	{
		mFactor = amountPerDelta < 0f ? 1f : 0f;
		OnUpdate(mFactor);
	}

	protected abstract void OnUpdate(float factor);

	// NGUI's UITweener.Begin<T>: the object's tween of that kind (added if missing), restarted forward.
	protected static T Begin<T>(GameObject go, float duration) where T : UITweener
	{
		T comp = go.GetComponent<T>();
		if (comp == null) comp = go.AddComponent<T>();
		comp.duration = duration;
		comp.mFactor = 0f;
		comp.mAmountPerDelta = Mathf.Abs(comp.amountPerDelta);
		comp.enabled = true;
		return comp;
	}
}
