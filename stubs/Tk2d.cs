// Stand-in for 2D Toolkit (outside code): a sprite's colour, and an animator that plays a clip for its
// length in game time.
using UnityEngine;

public class tk2dSprite : Component
{
	public Color color = Color.white;
}

public class tk2dSpriteAnimationClip
{
	public string name;
	public float length;
}

public class tk2dSpriteAnimator : Component
{
	public tk2dSpriteAnimationClip[] clips = new tk2dSpriteAnimationClip[0];
	private float startTime;

	public tk2dSpriteAnimationClip CurrentClip { get; private set; }

	public void Play(string name)
	{
		CurrentClip = System.Array.Find(clips, c => c.name == name);
		startTime = Time.time;
	}

	public bool IsPlaying(tk2dSpriteAnimationClip clip) => clip != null && clip == CurrentClip && Time.time < startTime + clip.length;
}
