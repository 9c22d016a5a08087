/*
 * Handles an object reaching the top or bottom boundary. Counted objects are removed from
 * MainScript's tracked set through a message to the main camera, which then decides between level
 * complete and plain removal. If the level is won while the main player still moves vertically,
 * completion is retried every second.
 */
using UnityEngine;

public class Game_Object_Script : MonoBehaviour {
	
	public int objectId;
	
	private UIDelegate delegate_;
	private bool waitingForMainPlayer;
	
	// Use this for initialization
	void Start () {
		delegate_ = new UIDelegate();	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Objects tagged AnityGravityPlayer count only on reaching Top_Boundry. All others count only
	/// on Bottom_Boundry, where Main_Player fails the level instead of being counted.
	/// </summary>
	void OnCollisionEnter(Collision collision){
		if(this.transform.tag.Equals("AnityGravityPlayer")){
			if(collision.transform.tag.Equals("Top_Boundry")){
				Camera.main.BroadcastMessage("removeFromArrayList",objectId);
				checkForLevelCompletion();
			}	
		}else{
			if(collision.transform.tag.Equals("Bottom_Boundry")){
               	if(this.transform.tag.Equals("Main_Player")){
               	
					Destroy(this.gameObject.transform.parent.gameObject);
					delegate_.RaiseOnLevelFail();
               	}else{
					Camera.main.BroadcastMessage("removeFromArrayList",objectId);
					checkForLevelCompletion();
				}
			}
		}
	}
	
	void checkForLevelCompletion(){
		
         // The removal sound plays once, not again on each retry while the main player moves.
         if (!waitingForMainPlayer && this.transform.tag.Equals("HeavyPlayer")) 
         {
           Camera.main.SendMessage("heavyPlayerPlay", SendMessageOptions.RequireReceiver);
         }
         else if (!waitingForMainPlayer)
         {
           Camera.main.SendMessage("playerRemovalPlay", SendMessageOptions.RequireReceiver);
         }
		 
		MainScript mainScriptRef = Camera.main.GetComponent<MainScript>();
		if(mainScriptRef.isGameWon()){
			if(mainScriptRef.usedBombs<=mainScriptRef.bombsForStar){
				mainScriptRef.stars = 1;
			}
			GameObject mainplayer = GameObject.FindGameObjectWithTag("Main_Player");
			 if(mainplayer)
			{
				// Any nonzero vertical speed defers completion. The flag set here silences later
				// retries, which repeat each second until the main player stops or is gone.
				if(mainplayer.rigidbody.velocity.y < 0.0f || mainplayer.rigidbody.velocity.y > 0.0f)
				{
						waitingForMainPlayer = true;
						Invoke("checkForLevelCompletion",1f);
						return;
				}
			}
            Destroy(this.gameObject.transform.parent.gameObject);
			//Call Our delegate
			delegate_.RaiseOnLevelComplete();
		}
		else{
			// If the game is not yet won, only this object is removed.
			Destroy(this.gameObject);			
		}
	}
}
