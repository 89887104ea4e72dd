// Small working replacement of the NGUI widgets the scripts use (NGUI can't be had here): a label's text,
// a progress bar's value, and tweens that move their transform's local position or scale.
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text;
}

public class UIProgressBar : MonoBehaviour
{
	public float value;
}

/// <summary>Play goes from `from` to `to` over duration seconds of game time.</summary>
public abstract class UITweener : MonoBehaviour
{
	public Vector3 from;

	public Vector3 to;

	public float duration = 1f;

	float elapsed = -1f;

	public void Play()
	{
		elapsed = 0f;
		Apply(from);
	}

	void Update()
	{
		if (elapsed < 0f)
			return;
		elapsed += Time.deltaTime;
		Apply(Vector3.Lerp(from, to, elapsed / duration));
		if (elapsed >= duration)
			elapsed = -1f;
	}

	protected abstract void Apply(Vector3 value);
}

public class TweenPosition : UITweener
{
	protected override void Apply(Vector3 value) { transform.localPosition = value; }
}

public class TweenScale : UITweener
{
	protected override void Apply(Vector3 value) { transform.localScale = value; }
}
