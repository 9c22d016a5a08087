/*
 * Shows a timed dialogue box of random lines with a voice clip and hides it two seconds later.
 * While MainScript's player flag is set, a frame with zero rigidbody velocity counts one death,
 * runs UIManager's game-over check and clears the flag.
 */
using UnityEngine;

public class RandomThoughtsPlayerMileyCirus : MonoBehaviour 
{
	public GameObject randomDialogueBox;

	GameObject instantiateDialogue;
	public GameObject text1;
    public GameObject text2;
    string[] randomText = { "WRECK ME!!", "CLIMBING BALL!", "WRECK ME!!!" };
	void Start () 
	{
		randomDialogueBox.SetActive(false);
		// Thoughts start after 15 to 24 seconds and repeat every 25 to 59, because the integer
		// bounds exclude the max.
		InvokeRepeating("ThoughtOfFire", Random.Range(15, 25), Random.Range(25, 60));
		InvokeRepeating("ThoughtOfFire2", Random.Range(5, 15), Random.Range(6, 20));
		
	}
	
	// Update is called once per frame
	void Update () 
	{
         if(MainScript.instance.checkForMovementOfPlayer)
        {
            if (gameObject.rigidbody.velocity.magnitude == 0)
            {
                MainScript.instance.CountNoOfPlayerHavToDie++;
                UIManager.instance.CheckForGameOverInUIMANAGER();
                MainScript.instance.checkForMovementOfPlayer = false;
            }
        }

	}
	private void ThoughtOfFire2()
	{
		
	}
	private void ThoughtOfFire()
	{
		randomDialogueBox.SetActive(true);
		// Parenting first makes the localPosition set here an offset from this object.
		randomDialogueBox.transform.parent = gameObject.transform;
		randomDialogueBox.transform.localPosition = new Vector3(7.82f,7f,0);
		text1.GetComponent<TextMesh>().text = randomText[Random.Range(0, 3)];
        text2.GetComponent<TextMesh>().text = randomText[Random.Range(0, 3)];
        SoundManager.instance.women3FN();
		Invoke("deactivateAgain",2);

	}
	void deactivateAgain()
	{
		randomDialogueBox.SetActive(false);
	}
}
