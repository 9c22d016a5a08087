/*
 * Plays the game's audio through one AudioSource on this object, which other scripts reach through
 * the static instance set in Start. Music methods swap the source's clip and loop it, while effect
 * methods layer one-shots on the same source. Every playing method is skipped while isSounPlay is
 * false. It also keeps the unlocked-level count, read from and saved to PlayerPrefs under
 * "Unlocked Levels" and capped at 24.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
	
	/// <summary>
	/// Start assigns this, so this class does not set it until its Start has run.
	/// </summary>
	public static SoundManager instance;
	int unlockedLevels;
	int maxLevels;
	public AudioClip backGroundMusic;
	public AudioClip mainMenuBackgroundMusic;
	public AudioClip levelFailBackgroundMusic;
	public AudioClip Blast;
	public AudioClip Bounce;
	public AudioClip HeavyPlayer;
	public AudioClip Ice;
	public AudioClip PlayerRemoval;
	public AudioClip gameWinningSound;
	public AudioClip ohNo;
	public AudioClip women1;
	public AudioClip women2;
	public AudioClip women3;
	public AudioClip cameraSound;
	bool isSounPlay = true;
	
	
	void Start ()
	{
		instance = this;
		// Without a saved value the count starts at 1.
		unlockedLevels = PlayerPrefs.GetInt("Unlocked Levels",1);
		maxLevels = 24;
	}
	
	public void backGroundMusicPlay()
	{
		if(isSounPlay)
		{
			gameObject.GetComponent<AudioSource>().clip = backGroundMusic;
			gameObject.GetComponent<AudioSource>().loop = true;
			gameObject.GetComponent<AudioSource>().Play();
		}
	}
	public void mainMenuBackgroundMusicPlay()
	{
		if(isSounPlay)
		{
			// Returning early when the menu track is already playing keeps repeated calls,
			// including from setSoundPlay, from restarting it.
			if (gameObject.GetComponent<AudioSource>().clip == mainMenuBackgroundMusic &&gameObject.GetComponent<AudioSource>().isPlaying)
			{
				return;
			}
			stopBackGroundMusic();
			gameObject.GetComponent<AudioSource>().clip = mainMenuBackgroundMusic;
			gameObject.GetComponent<AudioSource>().loop = true;
			gameObject.GetComponent<AudioSource>().Play();
		}
	}
	public void levelFailBackgroundMusicPlay()
	{
		if(isSounPlay)
		{
			// Both clips layer as one-shots over whatever the source is already playing, and
			// nothing is stopped first.
			gameObject.GetComponent<AudioSource>().PlayOneShot(Blast);
			gameObject.GetComponent<AudioSource>().PlayOneShot(levelFailBackgroundMusic);
		}
	}
	public void WinningSound()
	{
		if(isSounPlay)
			gameObject.GetComponent<AudioSource>().PlayOneShot(gameWinningSound);
	}
	public void stopBackGroundMusic()
	{
		if(isSounPlay)
		{
			gameObject.GetComponent<AudioSource>().Stop();
		}
	}
	public void blastPlay()
	{
		if(isSounPlay)
			gameObject.GetComponent<AudioSource>().PlayOneShot(Blast);
	}
	public void ohNooo()
	{
		if(isSounPlay)
			gameObject.GetComponent<AudioSource>().PlayOneShot(ohNo);
	}
	public void bouncePlay()
	{
		if(isSounPlay)
			gameObject.GetComponent<AudioSource>().PlayOneShot(Bounce);
	}
	public void heavyPlayerPlay()
	{
		if(isSounPlay)
			gameObject.GetComponent<AudioSource>().PlayOneShot(HeavyPlayer);
	}
	public void icePlay()
	{
		if(isSounPlay)
			gameObject.GetComponent<AudioSource>().PlayOneShot(Ice);
	}
	public void playerRemovalPlay()
	{
		if(isSounPlay)
			gameObject.GetComponent<AudioSource>().PlayOneShot(PlayerRemoval);
	}
	public void cameraClick()
	{
		if(isSounPlay)
				gameObject.GetComponent<AudioSource>().PlayOneShot(cameraSound);
		}
		public void women1FN()
		{
		if(isSounPlay)
			gameObject.GetComponent<AudioSource>().PlayOneShot(women1);
	}
	public void women2FN()
	{
		if(isSounPlay)
			gameObject.GetComponent<AudioSource>().PlayOneShot(women2);
	}
	public void women3FN()
	{
		if(isSounPlay)
			gameObject.GetComponent<AudioSource>().PlayOneShot(women3);
	}
	public void setSoundPlay(bool value)
	{
		isSounPlay = value;
		// Turning sound off stops the source directly, because stopBackGroundMusic would do
		// nothing once the flag is false.
		if(!isSounPlay)
		{
			gameObject.GetComponent<AudioSource>().Stop();
		}
		else
		{
			// Turning sound back on starts the menu track, not the level music.
			mainMenuBackgroundMusicPlay();
		}
	}
	public int getUnlockedLevels()
	{
		return unlockedLevels;
	}
	public void increaseUnlockedLevels()
	{
		// The cap checks the cached count, but the new value is the saved value plus one. With 5
		// saved, unlockedLevels becomes 6 and is saved at once; with a cached 24, nothing changes.
		if(unlockedLevels<maxLevels)
		{
			unlockedLevels = PlayerPrefs.GetInt("Unlocked Levels",1)+1;
			PlayerPrefs.SetInt("Unlocked Levels",unlockedLevels);
			PlayerPrefs.Save();
		}
	}
}
