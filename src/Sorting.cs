using UnityEngine;

public class Sorting : MonoBehaviour {
	
	
	public int sortingOrder;
	// Use this for initialization
	void Start () 
	{
		// This needs a TextMesh on the same object. The order is set once, at Start.
		GetComponent<TextMesh>().renderer.sortingOrder = sortingOrder;
	}
	
	// Update is called once per frame
	void Update () 
	{

	}
}
