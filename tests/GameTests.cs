/*
 * Plays a Unity scene through xUnit tests as a player would, by sending text commands (send,
 * click, drag, wait) to Scene.Do and then checking which objects exist, text mesh contents, sprite
 * alpha, sorting orders, stored unlock counts and console output. Console output goes into one
 * StringWriter, so sound clips and ad events are counted by regex over everything written since
 * the test began. Each test gets a fresh PlayerPrefs file and a newly built scene, and tests that
 * need more levels unlocked save the pref and rebuild. Parallel runs are turned off because the
 * console writer, PlayerPrefs.path, the scene and AdmobAdListener.checkIfLoaded are shared static
 * state.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts the example's scene afresh and plays it as a player would.</summary>
public class GameTests
{
	// Screen pixels: free air left and right of the platform's creatures, and the HUD buttons.
	const string BombLeft = "click 400 245", BombRight = "click 560 245", Blast = "click 820 30";
	/// <summary>
	/// Three placements that touch no creature, so they use up all three bombs of level 1 (the
	/// count reaches "X  0").
	/// </summary>
	static readonly string[] FarBombs = { "click 480 400", "click 480 450", "click 480 500" };
	/// <summary>
	/// Captures everything written to Console, and Heard and the Contains checks search it.
	/// </summary>
	readonly StringWriter heard = new StringWriter();

	public GameTests()
	{
		// A new temp file for each test keeps unlocks saved by an earlier test out of this one,
		// and it is set before Scene.Build so the build reads it.
		PlayerPrefs.path = Path.GetTempFileName();
		// Redirected before the build, so the menu music played at build time is counted, which is
		// why later tests expect one more mainMenuBackgroundMusic than their own actions cause.
		Console.SetOut(heard);
		Scene.Build();
	}

	static void Do(params string[] lines)
	{
		foreach (string line in lines)
			Scene.Do(line);
	}

	static string Text(string name) => GameObject.Find(name).GetComponent<TextMesh>().text;
	static bool Shown(string name) => GameObject.Find(name) != null;
	static SoundManager Sound => Camera.main.GetComponent<SoundManager>();
	/// <summary>
	/// Counts ") " followed by the clip name and a word boundary, so "Blast" does not match ")
	/// Blasting", and clip may be a regex group such as the one used for the voices.
	/// </summary>
	int Heard(string clip) => Regex.Matches(heard.ToString(), "\\) " + clip + "\\b").Count;

	static void StartWithUnlocked(int levels)
	{
		PlayerPrefs.SetInt("Unlocked Levels", levels);
		// Saved before rebuilding, so the new scene starts with this many levels unlocked.
		PlayerPrefs.Save();
		Scene.Build();
	}

	[Fact]
	public void LevelStartsWithItsBombsAndStarRuleAndALockedOneDoesNot()
	{
		// Prefs are fresh, so level 2 is locked and the selection screen stays.
		Do("send UIManager loadLevel 2");
		Assert.False(Shown("Level2(Clone)"));
		Assert.True(Shown("Level_Selection"));

		Do("send UIManager loadLevel 1");
		Assert.True(Shown("Level1(Clone)"));
		Assert.False(Shown("Level_Selection"));
		// The exact text differs before and after a bomb is placed (" X  3" has a leading space,
		// "X  2" does not), so the comparison includes spacing.
		Assert.Equal(" X  3", Text("Num_Of_Bombs"));
		Assert.Equal("Use 2 or fewer bomb(s) for star", Text("Bombs_For_Star"));
		// The blast button stays half transparent until a bomb is placed, and the next test sees
		// alpha 1 after one.
		Assert.Equal(0.5f, GameObject.Find("Blast_Button").GetComponent<tk2dSprite>().color.a);
	}

	[Fact]
	public void DraggedBombFollowsTheMouseAndCounts()
	{
		Do("send UIManager loadLevel 1", "drag 400 245 420 245");
		GameObject bomb = GameObject.FindWithTag("Bomb");
		Assert.Equal(-6, bomb.transform.position.x, 3);
		Assert.Equal("X  2", Text("Num_Of_Bombs"));
		Assert.Equal(1f, GameObject.Find("Blast_Button").GetComponent<tk2dSprite>().color.a);
	}

	[Fact]
	public void BombOnSomethingIsDiscardedAndNoneIsPlacedWithNoneLeft()
	{
		// This point lands on something, so the bomb is discarded and the count stays at 3.
		Do("send UIManager loadLevel 1", "click 350 250");
		Assert.Empty(GameObject.FindGameObjectsWithTag("Bomb"));
		Assert.Equal(" X  3", Text("Num_Of_Bombs"));

		Do(FarBombs);
		// A fourth placement with no bombs left adds nothing, so three bombs remain.
		Do("click 400 245");
		Assert.Equal(3, GameObject.FindGameObjectsWithTag("Bomb").Length);
		Assert.Equal("X  0", Text("Num_Of_Bombs"));
	}

	[Fact]
	public void BlastingEveryCreatureOffWinsTheLevelWithAStar()
	{
		// Lines starting with # are comments in the script file and are not sent.
		Do(File.ReadAllLines("win-level-1.txt").Where(l => !l.StartsWith("#")).ToArray());
		Assert.False(Shown("Level1(Clone)"));
		Assert.True(Shown("Level_Complete"));
		Assert.True(Shown("Star"));
		Assert.Equal(2, Heard("Blast"));
		Assert.Equal(2, Heard("PlayerRemoval"));
		Assert.Equal(1, Heard("gameWinningSound"));
		Assert.Contains("OnPresentScreenInterstitial", heard.ToString());
		// Rebuilding shows that the unlock was saved to PlayerPrefs rather than only held in
		// memory.
		Scene.Build();
		Assert.Equal(2, Sound.getUnlockedLevels());
	}

	[Fact]
	public void StarAndUnlockOnlyWithinTheirRules()
	{
		StartWithUnlocked(2);
		// Three bombs are over the star limit of two, and with level 2 already unlocked, winning
		// level 1 leaves the count at 2.
		Do("send UIManager loadLevel 1", BombLeft, BombRight, FarBombs[0], Blast, "wait 5");
		Assert.True(Shown("Level_Complete"));
		Assert.False(Shown("Star"));
		Assert.Equal(2, Sound.getUnlockedLevels());
	}

	[Fact]
	public void OutOfBombsFailsOnceAfterThreeSeconds()
	{
		Do("send UIManager loadLevel 1");
		Do(FarBombs);
		Do(Blast);
		// The fail music plays at the blast itself, and the fail screen appears between 2.5 and
		// 3.5 seconds later.
		Assert.Equal(1, Heard("levelFailBackgroundMusic"));
		Do("wait 2.5");
		Assert.False(Shown("Level_Failed"));
		Do("wait 1");
		Assert.True(Shown("Level_Failed"));
		Assert.False(Shown("Level1(Clone)"));
		Do("wait 3");
		// After three more seconds ohNo has still been heard only once.
		Assert.Equal(1, Heard("ohNo"));
		Assert.Contains("OnPresentScreenInterstitial", heard.ToString());
	}

	[Fact]
	public void MainPlayerFallingFailsTheLevel()
	{
		StartWithUnlocked(2);
		Do("send UIManager loadLevel 2", BombRight, Blast, "wait 4");
		Assert.True(Shown("Level_Failed"));
		Assert.False(Shown("Level2(Clone)"));
	}

	[Fact]
	public void BackButtonAndDestroyCurrentSceneReturnToLevelSelection()
	{
		// Both exits run in the same scene without a rebuild, one after the other.
		foreach (string back in new[] { "click 50 610", "send Main_Camera destroyCurrentScene" })
		{
			// Back within three seconds of the last blast: the out-of-bombs check must not run later.
			Do("send UIManager loadLevel 1");
			Do(FarBombs);
			Do(Blast, back, "wait 4");
			Assert.False(Shown("Level1(Clone)"));
			Assert.True(Shown("Level_Selection"));
			Assert.False(Camera.main.GetComponent<MainScript>().checkForMovementOfFire);
			Assert.Equal(1, GameObject.Find("Replay_Button").transform.localScale.x);
		}
		// One play from the build plus one for each of the two returns.
		Assert.Equal(3, Heard("mainMenuBackgroundMusic"));
	}

	[Fact]
	public void ReplayCancelsThePendingCheckAndLoadsTheLevelAfresh()
	{
		Do("send UIManager loadLevel 1");
		Do(FarBombs);
		// The click at 910 600 is the replay press, and the wait runs past the three-second check.
		Do(Blast, "click 910 600", "wait 4");
		Assert.False(Shown("Level_Failed"));
		Assert.True(Shown("Level1(Clone)"));
		Assert.Empty(GameObject.FindGameObjectsWithTag("Bomb"));
		Assert.Equal(" X  3", Text("Num_Of_Bombs"));
		Assert.Equal(1, GameObject.Find("Replay_Button").transform.localScale.x);
	}

	[Fact]
	public void InterstitialShowsOnlyWhenLoadedAndReloadsASecondLater()
	{
		// The listener starts loaded, and once the flag is forced false showAD must not present an
		// ad.
		Assert.True(AdmobAdListener.checkIfLoaded);
		AdmobAdListener.checkIfLoaded = false;
		Do("send Main_Camera showAD");
		Assert.DoesNotContain("OnPresentScreenInterstitial", heard.ToString());
		Do("wait 1");
		// One second later the listener has reloaded.
		Assert.True(AdmobAdListener.checkIfLoaded);
		Do("send Main_Camera showAD");
		// Only the second showAD presented, and presenting clears the loaded flag.
		Assert.Single(Regex.Matches(heard.ToString(), "OnPresentScreenInterstitial"));
		Assert.False(AdmobAdListener.checkIfLoaded);

		// After one frame the added listener is gone and the original stays, so only one listener
		// survives.
		new GameObject("Second_Listener").AddComponent<AdmobAdListener>();
		Engine.Frame();
		Assert.False(Shown("Second_Listener"));
		Assert.True(Shown("AdmobAdListener"));
	}

	[Fact]
	public void SoundOffSilencesAndSoundOnBringsBackTheMenuMusic()
	{
		// With sound off, blastPlay produces no Blast clip.
		Do("send Main_Camera setSoundPlay false", "send Main_Camera blastPlay");
		Assert.Equal(0, Heard("Blast"));
		Do("send Main_Camera setSoundPlay true");
		Assert.Equal(2, Heard("mainMenuBackgroundMusic"));
	}

	[Fact]
	public void UnlockIsStoredForTheNextStartAndCappedAt24()
	{
		Do("send Main_Camera increaseUnlockedLevels");
		Scene.Build();
		Assert.Equal(2, Sound.getUnlockedLevels());
		Do("send UIManager loadLevel 2");
		Assert.True(Shown("Level2(Clone)"));

		// At 24 unlocked, another increase leaves the stored value at 24.
		StartWithUnlocked(24);
		Do("send Main_Camera increaseUnlockedLevels");
		Scene.Build();
		Assert.Equal(24, Sound.getUnlockedLevels());
	}

	[Fact]
	public void PlaceObjectPinsTheHudToCornersAndBesideItsTarget()
	{
		Assert.Equal(new[] { 34f, -29f }, Position("Blast_Button"));
		Assert.Equal(new[] { -43f, 29f }, Position("Back_Button"));
		// The bomb counter is checked only after a second, once it has been placed beside its
		// target.
		Do("wait 1");
		Assert.Equal(new[] { -40f, -11f }, Position("Num_Of_Bombs"));
	}

	static float[] Position(string name)
	{
		Vector3 p = GameObject.Find(name).transform.position;
		return new[] { p.x, p.y };
	}

	[Fact]
	public void IceUnderFireMeltsAndIsGone()
	{
		Do("send UIManager loadLevel 1", "wait 0.5");
		Assert.Equal("Ice_Animation", GameObject.Find("Ice").GetComponent<tk2dSpriteAnimator>().CurrentClip.name);
		Do("wait 1");
		Assert.False(Shown("Ice"));
		Do("wait 1");
		Assert.Equal(-7, GameObject.Find("Fire").transform.position.y, 1);
	}

	[Fact]
	public void ThoughtsShowARandomLineWithAVoiceAndHideAfterTwoSeconds()
	{
		StartWithUnlocked(2);
		Do("send UIManager loadLevel 2");
		GameObject bubble = null;
		// Steps frames through up to 25 seconds of game time until some creature's thought bubble
		// appears, since which creature thinks is random.
		for (float t = 0; t < 25 && bubble == null; t += Engine.deltaTime)
		{
			Engine.Frame();
			bubble = Object.FindObjectsOfType(typeof(GameObject)).Cast<GameObject>().FirstOrDefault(g => g.name.EndsWith("_Thought"));
		}
		string creature = bubble.name.Replace("_Thought", "");
		Assert.NotEqual("", Text(creature + "_Line1"));
		// A Camera_Man thought plays no voice, and any other creature's thought plays exactly one
		// clip matching a women voice or PlayerRemoval.
		Assert.Equal(creature == "Camera_Man" ? 0 : 1, Heard("(women\\d|PlayerRemoval)"));
		Do("wait 2");
		Assert.False(bubble.activeInHierarchy);

		Do("wait 20");
		// Twenty seconds later a camera flash exists at sorting order 20, and the camera sound has
		// played at least twice.
		Assert.Equal(20, GameObject.Find("Camera_Flash(Clone)").renderer.sortingOrder);
		Assert.True(Heard("cameraSound") >= 2);
	}

	[Fact]
	public void HelpersSetSortingShadowFontAndFade()
	{
		Assert.Equal(154, GameObject.Find("Level_Selection").GetComponent<TextMesh>().fontSize);
		Do("send UIManager loadLevel 1", BombLeft);
		Assert.Equal(5, GameObject.Find("Num_Of_Bombs").renderer.sortingOrder);
		Assert.Equal(3, GameObject.Find("Fire_Sparks").renderer.sortingOrder);
		Assert.Equal(10, GameObject.Find("Blast_Button").renderer.sortingOrder);
		Assert.Equal(15, GameObject.Find("Bomb_Sparks").renderer.sortingOrder);
		Assert.Equal(Text("Bombs_For_Star"), Text("Bombs_For_Star_Shadow"));
		Assert.Equal(-9.6f, GameObject.Find("Bombs_For_Star_Shadow").transform.position.x, 3);
		Do("wait 6.5");
		// After 6.5 seconds the hint has faded to zero alpha.
		Assert.Equal(0, GameObject.Find("Hint").GetComponent<TweenAlpha>().value);
	}
}
