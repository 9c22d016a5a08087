// Stand-in for NGUI's tweens (outside code): from -> to over a duration in game time, while enabled.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public float duration = 1;
	private float factor;

	public void ResetToBeginning()
	{
		factor = 0;
		Sample(0);
	}

	public void PlayForward() => enabled = true;

	void Update()
	{
		factor = System.Math.Min(1, factor + Engine.deltaTime / duration);
		Sample(factor);
		if (factor == 1)
			enabled = false;
	}

	protected abstract void Sample(float f);
}

/// <summary>Tweens the object's localScale.</summary>
public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one, to = Vector3.one;
	protected override void Sample(float f) => transform.localScale = Vector3.Lerp(from, to, f);
}

/// <summary>Tweens an alpha value.</summary>
public class TweenAlpha : UITweener
{
	public float from = 1, to = 1, value = 1;
	protected override void Sample(float f) => value = from + (to - from) * f;
}
