/*
 * Shows a thought bubble with random captions on a repeating timer, and reports to MainScript and
 * UIManager once this object's rigidbody has stopped while MainScript.checkForMovementOfAntiGrav
 * is set.
 */
using UnityEngine;

public class RandomThoughtsAntiGravityKK : MonoBehaviour {

	public GameObject randomDialogueBox;
	
	GameObject instantiateDialogue;
	
	public GameObject text1,text2;
	
	string[] randomText = {"PAPARAZZI!","JUST DANCE GUY!","I LOVE U & I"};

	// Use this for initialization
	void Start () 
	{
		randomDialogueBox.SetActive(false);
	
		// Integer Random.Range excludes its maximum: the first call comes after 15–19 s and
		// repeats every 25–49 s, with both values chosen once.
		InvokeRepeating("ThoughtOfFire",Random.Range(15,20),Random.Range(25,50));
	}
	void Update()
	{
		if(MainScript.instance.checkForMovementOfAntiGrav)
		{
			// Clearing the flag afterward means the counter goes up only once each time the flag
			// is set.
			if(this.gameObject.rigidbody.velocity.magnitude == 0)
			{
				MainScript.instance.CountNoOfPlayerHavToDie ++ ;
				
				UIManager.instance.CheckForGameOverInUIMANAGER();
				
				MainScript.instance.checkForMovementOfAntiGrav = false;
			}
		}
	}
	void ThoughtOfFire()
	{
		randomDialogueBox.SetActive(true);
		
		randomDialogueBox.transform.parent = this.gameObject.transform;	
		
		randomDialogueBox.transform.localPosition = new Vector3(7.82f,7f,0);
		
	    // Range(0,3) yields 0–2, matching the three captions; the two texts are picked
	    // independently and may match.
	    text1.GetComponent<TextMesh>().text = randomText[Random.Range(0,3)];
		
		text2.GetComponent<TextMesh>().text = randomText[Random.Range(0,3)];
		
		SoundManager.instance.playerRemovalPlay();
		
		Invoke("deactivateAgain",2f);
	}
   void deactivateAgain()
   {
		randomDialogueBox.SetActive(false);
   }
}
