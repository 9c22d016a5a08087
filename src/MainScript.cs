/*
 * Runs a bomb-placing level on the main camera. loadInitialData gives every tagged alien an id and
 * shows the bomb counts. Clicks either press Back, Replay or Blast, or else start dragging a new
 * bomb. Releasing a fully opaque bomb uses one bomb and enables Blast. Aliens report their removal
 * through removeFromArrayList, and an empty set marks the game won. After the last bomb is
 * blasted, a delayed CheckIfAnyoneLeft raises the movement flags and animates the replay button.
 */
using UnityEngine;
using System.Collections.Generic;

public class MainScript : MonoBehaviour {	
	
	/// <summary>
	/// Set in Start, so it refers to whichever instance started last.
	/// </summary>
	public static MainScript instance;
	public int stars;
	public int totalBombsForLevel;
	public int bombsForStar;
	public int usedBombs;
	public int CountNoOfPlayerHavToDie =0;
	public GameObject bombPrefab;
	

    public SoundManager soundManagerScriptRef;
    /// <summary>
    /// Keyed by the ids handed out in loadAllAliens. Emptying it sets gameWon.
    /// </summary>
    private SortedDictionary<int,GameObject> players; 
	private bool gameWon;
	private bool isBlastButtonEnabled;
	private GameObject bomb;
	private Vector3 initialPosition;
	private Vector3 movePosition;
	private bool mouseDown;
	private tk2dSprite blastButton;
	private TextMesh numOfBombsMsg;
	/// <summary>
	/// These five flags are all set true by CheckIfAnyoneLeft and all reset to false by Back or
	/// Replay.
	/// </summary>
	public bool checkForMovementOfFire=false;
	public bool checkForMovementOfPlayer=false;
	public bool checkForMovementOfHeavy_Player=false;
	public bool checkForMovementOfBumpy=false;
	public bool checkForMovementOfAntiGrav=false;

	
	public GameObject replayButton;
	
	/// <summary>
	/// Counts CheckIfAnyoneLeft runs since Start.
	/// </summary>
	public int countForEachGameplayTime=0;
	
	// Use this for initialization
	void Start () {
		instance = this;
		
		replayButton.GetComponent<TweenScale>().enabled = false;
		
		countForEachGameplayTime = 0;
		
		
		AdmobAd.Instance().LoadInterstitialAd(true);
	}
	
	/// <summary>
	/// Shows the interstitial only if it is loaded, but always requests a new one a second later.
	/// </summary>
	public void showAD(){
		Debug.Log("AdTime");
		if(AdmobAdListener.checkIfLoaded)
			AdmobAd.Instance().ShowInterstitialAd();
		
		Invoke("LoadAgain", 1f);
	}
	
	private void LoadAgain(){
		AdmobAd.Instance().LoadInterstitialAd(true);
	}
	
	/// <summary>
	/// Must run before play, because it creates players, numOfBombsMsg and blastButton, which later
	/// methods use.
	/// </summary>
	public void loadInitialData(){
		gameWon = false;
		loadAllAliens();
		displayStarAndBombInfo();
		GameObject blastButtonContainer = GameObject.FindWithTag("Blast_Button");
		blastButton = blastButtonContainer.GetComponent<tk2dSprite>();
		setBlastButtonTo(false);
	}
	
	//load all the aliens into the dictionary
	private void loadAllAliens(){
		// Ids start at 0 in search order. Every object with one of the five tags needs a
		// Game_Object_Script to receive its id.
		Object[] allObjects = GameObject.FindObjectsOfType(typeof(GameObject));
		players = new SortedDictionary<int, GameObject>();
		int counter = 0;
		foreach(GameObject go in allObjects){
			if(go.tag.Equals("Bumpy") || go.tag.Equals("Fire") || go.tag.Equals("AnityGravityPlayer") || go.tag.Equals("HeavyPlayer")|| go.tag.Equals("Player")){
				players.Add(counter,go);
				Game_Object_Script gameObjectScript = go.GetComponent<Game_Object_Script>();
				gameObjectScript.objectId = counter; 
				counter++;
			}	
		}		
	}
	//Display the star and bomb status
	private void displayStarAndBombInfo(){
        numOfBombsMsg = GameObject.Find("Num_Of_Bombs").GetComponent<TextMesh>();
        numOfBombsMsg.text = " X  " + totalBombsForLevel;
        
        TextMesh bombsForStarText = GameObject.Find("Bombs_For_Star").GetComponent<TextMesh>();
        bombsForStarText.text = "Use " + bombsForStar + " or fewer bomb(s) for star";
        
        
        
	}

	/// <summary>
	/// Invoked three seconds after the final bomb is blasted, unless Back or Replay cancels it
	/// first.
	/// </summary>
	public void CheckIfAnyoneLeft()
               { 

				
				checkForMovementOfFire = true;
				checkForMovementOfAntiGrav = true;
				checkForMovementOfBumpy = true;
				checkForMovementOfHeavy_Player=true;
				checkForMovementOfPlayer=true;

			   
			   		replayButton.GetComponent<TweenScale>().enabled = true;
			 	  	// Resets the tween so the replay button's scale animation plays from its start
			 	  	// each time.
			 	  	replayButton.GetComponent<TweenScale>().ResetToBeginning();	
			   		replayButton.GetComponent<TweenScale>().PlayForward();
			   
			   		countForEachGameplayTime++;
                
}

	
	// Update is called once per frame
	void Update () {
	
		// Input is handled only while the main camera's depth is 2.
		if(Camera.main.depth!=2 ){
			return ;
		}
		if(Input.GetMouseButtonDown(0)){
			
			RaycastHit hit;
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			if(Physics.Raycast(ray,out hit)){
				if(hit.collider != null){
					
					if(hit.collider.transform.tag.Equals("Back_Button")){
						// Cancels a pending out-of-bombs check so it cannot fire after leaving the level.
						CancelInvoke("CheckIfAnyoneLeft");
                    CountNoOfPlayerHavToDie = 0;
                    checkForMovementOfFire = false;
                    checkForMovementOfAntiGrav = false;
                    checkForMovementOfBumpy = false;
                    checkForMovementOfHeavy_Player = false;
                    checkForMovementOfPlayer = false;
						if(Camera.main.depth!=2 ){
							return ;
						}
						GameObject scene = GameObject.FindGameObjectWithTag("Scene");
						scene.SetActive(false);
						Destroy(scene);
                        GameObject UImanager = GameObject.Find("UIManager");
					  
						UIManager uiManagerScript = UImanager.GetComponent<UIManager>();
						uiManagerScript.showLevelSelectionScene();
                   
						soundManagerScriptRef.stopBackGroundMusic();
						soundManagerScriptRef.mainMenuBackgroundMusicPlay();
					}
					///// for replay 
					else if(hit.collider.transform.tag.Equals("Replay_Button")){
						
						CancelInvoke("CheckIfAnyoneLeft");    
                    CountNoOfPlayerHavToDie = 0;
                    checkForMovementOfFire = false;
                    checkForMovementOfAntiGrav = false;
                    checkForMovementOfBumpy = false;
                    checkForMovementOfHeavy_Player = false;
                    checkForMovementOfPlayer = false;
						if(Camera.main.depth!=2 ){
							return ;
						}
						GameObject scene = GameObject.FindGameObjectWithTag("Scene");
						scene.SetActive(false);
						Destroy(scene);
						
						GameObject UImanager = GameObject.Find("UIManager");
						UIManager uiManagerScript = UImanager.GetComponent<UIManager>();
						uiManagerScript.replayLevel();
					}
						
					//If Blast Button is Pressed
					else if(hit.collider.transform.tag.Equals("Blast_Button")){
						// Detonates every Bomb-tagged object at once and then disables the button.
						// If this used the last bomb, fail music starts and the out-of-bombs check
						// is scheduled.
						if(isBlastButtonEnabled){
							GameObject[] bombs = GameObject.FindGameObjectsWithTag("Bomb");
							foreach(GameObject g in bombs){
								g.SendMessage("blast");	
							}
							setBlastButtonTo(false);
							
							if(usedBombs==totalBombsForLevel)
							{
								soundManagerScriptRef.levelFailBackgroundMusicPlay();
								Invoke("CheckIfAnyoneLeft", 3);
							}
						
						}
					}else{
						// Clicks that miss all three buttons, or hit nothing at all, start a new
						// bomb.
						createBombAt(Camera.main.ScreenToWorldPoint(Input.mousePosition));
					}
				}else{
					createBombAt(Camera.main.ScreenToWorldPoint(Input.mousePosition));
				}
			}else{
				createBombAt(Camera.main.ScreenToWorldPoint(Input.mousePosition));
			}				
		}

		// While dragging, the bomb follows the cursor at the same z of -0.1 it was given on
		// creation.
		if(mouseDown){
			Vector3 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			bomb.transform.position = new Vector3(mousePos.x,mousePos.y,-0.1f);
		}
		
		if(Input.GetMouseButtonUp(0)){
			mouseDown = false;
			// No bomb exists if createBombAt returned early, so the release is ignored.
			if(!bomb){
				return;
			}
			// The bomb's own sprite alpha decides the outcome. Anything below full opacity
			// discards it uncounted, while full opacity uses one bomb. The message below still
			// reaches a destroyed bomb, because Unity defers destruction to the end of the frame.
			if(bomb.GetComponent<tk2dSprite>().color.a!=1){
				Destroy(bomb);	
			}else{
				decreaseTotalBombsForLevel();
				setBlastButtonTo(true);
			}
			bomb.SendMessage("setIsCurrentBomb",false,SendMessageOptions.RequireReceiver);
			bomb = null;
		}
	}
	
	/*************************************************************************************/
	
	public void createBombAt(Vector3 pos){
				
		// With totalBombsForLevel 3 and usedBombs 3, no bomb is made and mouseDown stays false.
		if(usedBombs==totalBombsForLevel){
			return ;
		}
		//Create a new instance of bomb at the position specified
		bomb = (GameObject) Instantiate(bombPrefab,pos,Quaternion.identity);
		bomb.transform.position = new Vector3(bomb.transform.position.x,bomb.transform.position.y,-0.1f);
		
		//Parent this bomb with the Scene object
		GameObject scene = GameObject.FindWithTag("Scene");
		// Without a Scene object, the bomb stays at the hierarchy root.
		if(scene){
			bomb.transform.parent = scene.transform;
		}
		//Set the mouse down to true
		mouseDown = true;
		bomb.SendMessage("setIsCurrentBomb",true,SendMessageOptions.RequireReceiver);	
	}
	
	//remove an object from a sorted dictionary if it is dead
	public void removeFromArrayList(int keyValue){
		// Removing an absent key is ignored. gameWon stays true until loadInitialData runs again.
		players.Remove(keyValue);
		if(players.Count==0){
			gameWon = true;
		}
	}
	
	//check to see if the game is Won
	public bool isGameWon(){
		
		// Each call also stops and rewinds the replay button tween, so asking the question has
		// this side effect.
		replayButton.GetComponent<TweenScale>().ResetToBeginning();
		replayButton.GetComponent<TweenScale>().enabled = false;
		
		return gameWon;
	}
	
	//Enable and disable the blast button
	private void setBlastButtonTo(bool state){
		if(blastButton){			
			Color c = blastButton.color;
			// Disabled is shown at half alpha. If no blast button was found, neither the color nor
			// the enabled state changes.
			c.a = (state)?1.0f:0.5f;
			blastButton.color = c;
		
			isBlastButtonEnabled = state;
			
			
			
	    }
    }
	//Decrease the total of the number of bombs remaining for the level by 1
	
	private void decreaseTotalBombsForLevel(){
		usedBombs++;
		
		// With total 3, the first use makes usedBombs 1 and shows "X  2".
		numOfBombsMsg.text = "X  "+(totalBombsForLevel-usedBombs);
	}
	
	//Check for the level to see if it is failed, player out of bombs and game is not won
	public void checkForLevelFailur(){
		// The level fails only when every bomb is used and the game is not won. The fail event is
		// raised through a new UIDelegate.
		if(!gameWon && usedBombs == totalBombsForLevel){
			GameObject scene = GameObject.FindWithTag("Scene");
			if(scene){
				Destroy( scene);
			}
			new UIDelegate().RaiseOnLevelFail();
		}
	}

    /// <summary>
    /// Follows the Back_Button teardown, but leaves CountNoOfPlayerHavToDie and the movement flags
    /// unchanged.
    /// </summary>
    public void destroyCurrentScene()
   {
      CancelInvoke("CheckIfAnyoneLeft");
      GameObject scene = GameObject.FindGameObjectWithTag("Scene");
      scene.SetActive(false);
      Destroy(scene);
      GameObject UImanager = GameObject.Find("UIManager");

      UIManager uiManagerScript = UImanager.GetComponent<UIManager>();
   
      uiManagerScript.showLevelSelectionScene();
      soundManagerScriptRef.stopBackGroundMusic();
      soundManagerScriptRef.mainMenuBackgroundMusicPlay();
 
   }
}
