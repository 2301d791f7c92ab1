// Stand-in for the NGUI asset's tweens (UITweener, TweenPosition, TweenScale), written for this project's scripts.
using UnityEngine;

public abstract class UITweener : MonoBehaviour {
	public float duration = 1f;
	float mFactor;
	bool mForward = true;

	// Moves the factor towards the end of the current direction; the tween turns itself off there.
	void Update() {
		float step = duration > 0f ? Time.deltaTime / duration : 1f;
		mFactor = Mathf.Clamp01(mFactor + (mForward ? step : -step));
		Sample(mFactor);
		if (mFactor == (mForward ? 1f : 0f)) enabled = false;
	}

	public void Play(bool forward) {
		mForward = forward;
		enabled = true;
	}

	public void PlayForward() {
		Play(true);
	}

	public void PlayReverse() {
		Play(false);
	}

	public void ResetToBeginning() {
		mFactor = mForward ? 0f : 1f;
		Sample(mFactor);
	}

	protected abstract void Sample(float factor);
}

public class TweenPosition : UITweener {
	public Vector3 from;
	public Vector3 to;

	protected override void Sample(float factor) {
		transform.localPosition = Vector3.Lerp(from, to, factor);
	}
}

public class TweenScale : UITweener {
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	protected override void Sample(float factor) {
		transform.localScale = Vector3.Lerp(from, to, factor);
	}
}
