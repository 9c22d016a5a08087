/*
 * On a random repeating timer, shows a dialogue box above this object with two random lines, plays
 * a voice clip and hides the box after two seconds. Each frame, if MainScript's Fire flag is set
 * and the rigidbody's speed is exactly zero, one death is counted, game over is checked and the
 * flag is cleared.
 */
using UnityEngine;

public class RandomThoughtsFire : MonoBehaviour 
{
	public GameObject randomDialogueBox;

	GameObject instantiateDialogue;
	public GameObject text1;
    public GameObject text2;

    string[] randomText = {"I AM HOTT!","I AM HOTTT!", "I AM HOT!!!"};
	void Start () 
	{
		randomDialogueBox.SetActive(false);
		InvokeRepeating("ThoughtOfFire", Random.Range(15, 25), Random.Range(25, 50));
		InvokeRepeating("ThoughtOfFire2", Random.Range(4, 10), Random.Range(6, 20));
		
	}
	
	// Update is called once per frame
	void Update () 
	{
         if(MainScript.instance.checkForMovementOfFire)
        {
            if (gameObject.rigidbody.velocity.magnitude == 0)
            {
                MainScript.instance.CountNoOfPlayerHavToDie++;
                UIManager.instance.CheckForGameOverInUIMANAGER();
                MainScript.instance.checkForMovementOfFire = false;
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
		// Random.Range(0, 3) yields 0, 1 or 2, always a valid index into the three-entry array.
		text1.GetComponent<TextMesh>().text = randomText[Random.Range(0,3)];
        text2.GetComponent<TextMesh>().text = randomText[Random.Range(0, 3)];
		SoundManager.instance.women2FN();
		Invoke("deactivateAgain",2);
	}
	void deactivateAgain()
	{
		randomDialogueBox.SetActive(false);
	}
}
