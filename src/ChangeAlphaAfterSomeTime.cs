/*
 * Fades the object out: timeAfterWhichAlphaBecomeZero seconds after Start, its TweenAlpha is
 * retargeted to zero alpha and replayed.
 */
using UnityEngine;

public class ChangeAlphaAfterSomeTime : MonoBehaviour {
	public static ChangeAlphaAfterSomeTime instance;
	public int timeAfterWhichAlphaBecomeZero;

	// Use this for initialization
	public void Start () {
		instance = this;
		Invoke ("ChangeAlpha", timeAfterWhichAlphaBecomeZero);
	}

	void ChangeAlpha()
	{
		gameObject.GetComponent<TweenAlpha> ().to = 0;
		// Rewinds first so the tween replays from its start value.
		gameObject.GetComponent<TweenAlpha> ().ResetToBeginning ();
		gameObject.GetComponent<TweenAlpha> ().PlayForward ();	}

}
