/*
 * Shows a two-second dialogue box of random lines with a voice clip on a random timer. Each frame,
 * while MainScript's heavy-player flag is set, a stopped rigidbody adds one to the shared death
 * count and triggers UIManager's game-over check.
 */
using UnityEngine;

public class RandomThoughtsAntiGravityNickieMinaj : MonoBehaviour {

	public GameObject randomDialogueBox;
    	
	GameObject instantiateDialogue;
    public GameObject text1;
    public GameObject text2;
    string[] randomText = {"TURN ME OFF!!", "MY ANACONDA!", "TURN ME ON!!!"};
    void Start () 
	{
		randomDialogueBox.SetActive(false);
		// Integer Random.Range excludes its max, so the first thought comes after 10 to 14
		// seconds, then repeats every 25 to 49.
		InvokeRepeating("ThoughtOfFire", Random.Range(10, 15), Random.Range(25, 50));
		InvokeRepeating("ThoughtOfFire2", Random.Range(7, 7), Random.Range(6, 20));
		
	}
	
	// Update is called once per frame
	void Update () 
	{
        if (MainScript.instance.checkForMovementOfHeavy_Player)
        {
            if (gameObject.rigidbody.velocity.magnitude == 0)
            {
                MainScript.instance.CountNoOfPlayerHavToDie++;
                UIManager.instance.CheckForGameOverInUIMANAGER();
                // Lowering the flag makes one stop count only once instead of again on every
                // following frame.
                MainScript.instance.checkForMovementOfHeavy_Player = false;
            }
        }
	}
	private void ThoughtOfFire2()
	{
		
	}
	private void ThoughtOfFire()
	{
		randomDialogueBox.SetActive(true);
		randomDialogueBox.transform.parent = gameObject.transform;
		randomDialogueBox.transform.localPosition = new Vector3(7.82f,7f,0);
		text1.GetComponent<TextMesh>().text = randomText[Random.Range(0,3)];
        text2.GetComponent<TextMesh>().text = randomText[Random.Range(0, 3)];
		SoundManager.instance.women3FN();
		Invoke("deactivateAgain",2);
	}
	void deactivateAgain()
	{
		randomDialogueBox.SetActive(false);
	}
}
