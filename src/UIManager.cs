using UnityEngine;

/// <summary>
/// Loads the levels and shows the level selection, level complete and level failed screens. NGUI
/// buttons reach it by SendMessage, e.g. loadLevel with the level's number.
/// </summary>
public class UIManager : MonoBehaviour {
	
	public static UIManager instance;
	public MainScript mainScriptRef;
	public SoundManager soundManagerScriptRef;
	// Level N is levels[N-1], with its total bombs and the bombs allowed for a star.
	public GameObject[] levels;
	public int[] totalBombs;
	public int[] bombsForStar;
	public GameObject levelSelectionScreen;
	public GameObject levelCompleteScreen;
	public GameObject star;
	public GameObject levelFailedScreen;
	private int currentLevel;
	private bool isLevelInPlay;
	
	void Awake () {
		instance = this;
	}
	
	void OnEnable () {
		UIDelegate.OnLevelComplete += levelComplete;
		UIDelegate.OnLevelFail += levelFailed;
	}
	
	void OnDisable () {
		UIDelegate.OnLevelComplete -= levelComplete;
		UIDelegate.OnLevelFail -= levelFailed;
	}
	
	// Use this for initialization
	void Start () {
		showLevelSelectionScene();
		soundManagerScriptRef.mainMenuBackgroundMusicPlay();
	}
	
	public void loadLevel(int level){
		// A level above the unlocked ones does not load.
		if(level > soundManagerScriptRef.getUnlockedLevels()){
			return;
		}
		currentLevel = level;
		levelSelectionScreen.SetActive(false);
		levelCompleteScreen.SetActive(false);
		levelFailedScreen.SetActive(false);
		Instantiate(levels[level-1]);
		
		mainScriptRef.usedBombs = 0;
		mainScriptRef.stars = 0;
		mainScriptRef.CountNoOfPlayerHavToDie = 0;
		mainScriptRef.totalBombsForLevel = totalBombs[level-1];
		mainScriptRef.bombsForStar = bombsForStar[level-1];
		mainScriptRef.loadInitialData();
		
		// MainScript takes input only at depth 2.
		Camera.main.depth = 2;
		soundManagerScriptRef.backGroundMusicPlay();
		isLevelInPlay = true;
	}
	
	public void replayLevel(){
		loadLevel(currentLevel);
	}
	
	public void showLevelSelectionScene(){
		levelCompleteScreen.SetActive(false);
		levelFailedScreen.SetActive(false);
		levelSelectionScreen.SetActive(true);
		Camera.main.depth = 0;
		isLevelInPlay = false;
	}
	
	// Called by each creature counted at rest once the bombs have run out. Failing ends the play, so
	// the level fails once.
	public void CheckForGameOverInUIMANAGER(){
		if(isLevelInPlay){
			mainScriptRef.checkForLevelFailur();
		}
	}
	
	void levelComplete(){
		Camera.main.depth = 0;
		isLevelInPlay = false;
		levelCompleteScreen.SetActive(true);
		star.SetActive(mainScriptRef.stars > 0);
		soundManagerScriptRef.stopBackGroundMusic();
		soundManagerScriptRef.WinningSound();
		// Only winning the highest unlocked level unlocks the next one.
		if(currentLevel == soundManagerScriptRef.getUnlockedLevels()){
			soundManagerScriptRef.increaseUnlockedLevels();
		}
		mainScriptRef.showAD();
	}
	
	void levelFailed(){
		Camera.main.depth = 0;
		isLevelInPlay = false;
		levelFailedScreen.SetActive(true);
		soundManagerScriptRef.stopBackGroundMusic();
		soundManagerScriptRef.ohNooo();
		mainScriptRef.showAD();
	}
}
