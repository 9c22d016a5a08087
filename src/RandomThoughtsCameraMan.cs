/*
 * Runs two independent repeating timers. One shows a dialogue box of random lines for two seconds
 * without sound. The other spawns a flash sprite under this object and plays the camera click
 * twice, one second apart.
 */
using UnityEngine;

public class RandomThoughtsCameraMan : MonoBehaviour {

	public GameObject randomDialogueBox;

	GameObject instantiateDialogue;
	public GameObject text1;
    public GameObject text2;
	public GameObject flashObject;

	GameObject flashInstance;

	string[] randomText = {"Click Click!","Click!","yieeeeppeee!"};
	void Start () 
	{
		randomDialogueBox.SetActive(false);
		InvokeRepeating("ThoughtOfFire", Random.Range(15, 20), Random.Range(25, 50));
		// The flash starts after 6 to 19 seconds and repeats every 10 to 19, on its own schedule
		// apart from the dialogue timer.
		InvokeRepeating("instantiatingFlash", Random.Range(6, 20), Random.Range(10, 20));
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}

	void instantiatingFlash()
	{
		// Each call makes a new flash; flashInstance keeps only the most recent one.
		flashInstance = Instantiate(flashObject) as GameObject;
		flashInstance.transform.parent = gameObject.transform;
		flashInstance.transform.localPosition = new Vector3(0.92f, 0.3f, 0);
		flashInstance.GetComponent<SpriteRenderer>().renderer.sortingOrder = 20;
		SoundManager.instance.cameraClick();
		// The second click plays one second after the first through clickAgain.
		Invoke("clickAgain", 1f);
	}
	void clickAgain()
	{
		SoundManager.instance.cameraClick();
	}


	private void ThoughtOfFire()
	{
		randomDialogueBox.SetActive(true);
		randomDialogueBox.transform.parent = gameObject.transform;
		randomDialogueBox.transform.localPosition = new Vector3(7.82f,7f,0);
		text1.GetComponent<TextMesh>().text = randomText[Random.Range(0,3)];
        text2.GetComponent<TextMesh>().text = randomText[Random.Range(0, 3)];
		Invoke("deactivateAgain",2);
	}
	void deactivateAgain()
	{
		randomDialogueBox.SetActive(false);
	}
}
