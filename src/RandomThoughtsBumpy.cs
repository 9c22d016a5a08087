/*
 * Every so often parents a dialogue box to this object, shows two random lines with a voice clip
 * and hides the box after two seconds. While MainScript's Bumpy flag is set, the first frame with
 * zero velocity counts one death and runs UIManager's game-over check.
 */
using UnityEngine;

public class RandomThoughtsBumpy : MonoBehaviour {

	public GameObject randomDialogueBox;

	GameObject instantiateDialogue;
	public GameObject text1;
    public GameObject text2;

    string[] randomText = {"BABY!BABY!", "BABY!OOOH!","ONE TIME!BABY!"};
	void Start () 
	{
		randomDialogueBox.SetActive(false);
		// The first thought comes after 15 to 19 seconds and repeats every 25 to 49, since the
		// integer Random.Range leaves out its upper bound.
		InvokeRepeating("ThoughtOfFire", Random.Range(15, 20), Random.Range(25, 50));
        InvokeRepeating("ThoughtOfFire2", Random.Range(5, 7), Random.Range(10, 20));
		
	}
	
	// Update is called once per frame
	void Update () 
	{
          if(MainScript.instance.checkForMovementOfBumpy)
        {
            if (gameObject.rigidbody.velocity.magnitude == 0)
            {
                MainScript.instance.CountNoOfPlayerHavToDie++;
                UIManager.instance.CheckForGameOverInUIMANAGER();
                MainScript.instance.checkForMovementOfBumpy = false;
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
		// The two lines are drawn independently, so both bubbles can show the same text.
		text1.GetComponent<TextMesh>().text = randomText[Random.Range(0,3)];
        text2.GetComponent<TextMesh>().text = randomText[Random.Range(0, 3)];
		SoundManager.instance.women1FN();
		Invoke("deactivateAgain",2);
	}
	void deactivateAgain()
	{
		randomDialogueBox.SetActive(false);
	}
}
