using UnityEngine;

public class ShowText : MonoBehaviour {

	// Use this for initialization
	void OnEnable () 
	{
		// Each time the object is enabled the font size is reset to 154.
		gameObject.GetComponent<TextMesh>().fontSize = 154;
	}

	// Update is called once per frame
	void Update () 
	{

	}
}
